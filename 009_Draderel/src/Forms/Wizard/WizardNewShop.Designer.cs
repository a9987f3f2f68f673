namespace Draderel.Forms.Wizard
{
    public partial class WizardNewShop : Draderel.Forms.Templates.FormPopupTemplate
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardNewShop));
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.pbPanelStep = new DevExpress.XtraEditors.ProgressBarControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.lblWelcome5 = new System.Windows.Forms.Label();
            this.lblWelcome6 = new System.Windows.Forms.Label();
            this.lblWelcome4 = new System.Windows.Forms.Label();
            this.lblwelcome3 = new System.Windows.Forms.Label();
            this.lblwelcome2 = new System.Windows.Forms.Label();
            this.lnkForum = new System.Windows.Forms.LinkLabel();
            this.lnkDocu = new System.Windows.Forms.LinkLabel();
            this.wpAllgemein = new DevExpress.XtraWizard.WizardPage();
            this.cheFunctionCategories = new DevExpress.XtraEditors.CheckEdit();
            this.cheFunctionArticle = new DevExpress.XtraEditors.CheckEdit();
            this.cheFunctionOrder = new DevExpress.XtraEditors.CheckEdit();
            this.lblEnabledFunctionsDescription = new System.Windows.Forms.Label();
            this.cheShopAktiv = new DevExpress.XtraEditors.CheckEdit();
            this.lblShopAktivDescription = new System.Windows.Forms.Label();
            this.txtShopName = new DevExpress.XtraEditors.TextEdit();
            this.lblShopname = new System.Windows.Forms.Label();
            this.lblShopnameDescription = new System.Windows.Forms.Label();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.wpWawiZugang = new DevExpress.XtraWizard.WizardPage();
            this.wawiPanel = new System.Windows.Forms.Panel();
            this.picJTLWawi = new DevExpress.XtraEditors.PictureEdit();
            this.lblWawiZugangDescription = new System.Windows.Forms.Label();
            this.wpMarktplatzZugang = new DevExpress.XtraWizard.WizardPage();
            this.marketPanel = new System.Windows.Forms.Panel();
            this.picMarketplace = new DevExpress.XtraEditors.PictureEdit();
            this.lblMarketplaceHeader = new System.Windows.Forms.Label();
            this.wpMarktplatzEinstellungen = new DevExpress.XtraWizard.WizardPage();
            this.marketSettingsPanel = new System.Windows.Forms.Panel();
            this.picMarketplace2 = new DevExpress.XtraEditors.PictureEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.wpVersandklassenMapping = new DevExpress.XtraWizard.WizardPage();
            this.dgvVersandKlassenMapping = new System.Windows.Forms.DataGridView();
            this.colVersandklasseWawi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMapping = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.label2 = new System.Windows.Forms.Label();
            this.wpVersandkosten = new DevExpress.XtraWizard.WizardPage();
            this.btnShippingGroup5 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup4 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup3 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnShippingGroup1 = new DevExpress.XtraEditors.SimpleButton();
            this.label4 = new System.Windows.Forms.Label();
            this.picVersandkosten = new DevExpress.XtraEditors.PictureEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.wpZahlungsarten = new DevExpress.XtraWizard.WizardPage();
            this.dgvZahlungsarten = new System.Windows.Forms.DataGridView();
            this.label5 = new System.Windows.Forms.Label();
            this.picZahlungsarten = new DevExpress.XtraEditors.PictureEdit();
            this.wpBestellungen1 = new DevExpress.XtraWizard.WizardPage();
            this.grpOrderState = new DevExpress.XtraEditors.GroupControl();
            this.lblBestellung3 = new System.Windows.Forms.Label();
            this.cheEditable = new DevExpress.XtraEditors.CheckEdit();
            this.chePending = new DevExpress.XtraEditors.CheckEdit();
            this.grpMarketname = new DevExpress.XtraEditors.GroupControl();
            this.lblBestellung2 = new System.Windows.Forms.Label();
            this.cheAddMarketplaceName = new DevExpress.XtraEditors.CheckEdit();
            this.grpBestellnummer = new DevExpress.XtraEditors.GroupControl();
            this.lblBestellung1 = new System.Windows.Forms.Label();
            this.cheBestellNr = new DevExpress.XtraEditors.CheckEdit();
            this.wpBestellungen2 = new DevExpress.XtraWizard.WizardPage();
            this.grpCheckProcent = new DevExpress.XtraEditors.GroupControl();
            this.lblDifferenceLimit = new System.Windows.Forms.Label();
            this.nudDifferenceLimit = new System.Windows.Forms.NumericUpDown();
            this.lblBeschreibung5 = new System.Windows.Forms.Label();
            this.picPCMaps = new DevExpress.XtraEditors.PictureEdit();
            this.cheCheckLieferadressen = new DevExpress.XtraEditors.CheckEdit();
            this.lblBeschreibung4 = new System.Windows.Forms.Label();
            this.btnArtikelFilter = new DevExpress.XtraEditors.SimpleButton();
            this.picArtikelFilter = new DevExpress.XtraEditors.PictureEdit();
            this.lblArtikel1 = new System.Windows.Forms.Label();
            this.btnPreisanpassung = new DevExpress.XtraEditors.SimpleButton();
            this.picPreisanpassung = new DevExpress.XtraEditors.PictureEdit();
            this.lblArtikel2 = new System.Windows.Forms.Label();
            this.wpTemplates = new DevExpress.XtraWizard.WizardPage();
            this.btnTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.lblArtikel3 = new System.Windows.Forms.Label();
            this.picTemplate = new DevExpress.XtraEditors.PictureEdit();
            this.wpArtikelAllgemein = new DevExpress.XtraWizard.WizardPage();
            this.grpTranslate = new DevExpress.XtraEditors.GroupControl();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.txtGoogelTranslatorKey = new DevExpress.XtraEditors.TextEdit();
            this.cheTranslate = new DevExpress.XtraEditors.CheckEdit();
            this.lblArtikel6 = new System.Windows.Forms.Label();
            this.grpCurrency = new DevExpress.XtraEditors.GroupControl();
            this.cheCurrency = new DevExpress.XtraEditors.CheckEdit();
            this.lblArtikel5 = new System.Windows.Forms.Label();
            this.grpHTML = new DevExpress.XtraEditors.GroupControl();
            this.cheHTMLErase = new DevExpress.XtraEditors.CheckEdit();
            this.lblArtikel4 = new System.Windows.Forms.Label();
            this.wpArtikelAllgemein2 = new DevExpress.XtraWizard.WizardPage();
            this.grpArtikelPortalkat = new DevExpress.XtraEditors.GroupControl();
            this.cheArtikelPortalkat = new DevExpress.XtraEditors.CheckEdit();
            this.lblArtikel8 = new System.Windows.Forms.Label();
            this.grpSuppressActualyze = new DevExpress.XtraEditors.GroupControl();
            this.lblSuppressAcutalyzeDo = new System.Windows.Forms.Label();
            this.lblSuppressAcutalyze = new System.Windows.Forms.Label();
            this.txtArtikelSyncCooldown = new DevExpress.XtraEditors.TextEdit();
            this.cheSuppressActualyze = new DevExpress.XtraEditors.CheckEdit();
            this.lblArtikel7 = new System.Windows.Forms.Label();
            this.picSuppressActualyze = new DevExpress.XtraEditors.PictureEdit();
            this.wpKategorieMapping = new DevExpress.XtraWizard.WizardPage();
            this.pbLoadCategories = new DevExpress.XtraWaitForm.ProgressPanel();
            this.dgvCategoryMapping = new System.Windows.Forms.DataGridView();
            this.txeKategorie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.picKatMap = new System.Windows.Forms.DataGridViewImageColumn();
            this.txeMPKategorie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnZuordnen = new System.Windows.Forms.DataGridViewButtonColumn();
            this.txeCategorieId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label6 = new System.Windows.Forms.Label();
            this.wpPortalRequired = new DevExpress.XtraWizard.WizardPage();
            this.pbLoadCategories2 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.dgvCategoryPortalRequired = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblPortalkat1 = new System.Windows.Forms.Label();
            this.wpPortalOptional = new DevExpress.XtraWizard.WizardPage();
            this.pbLoadCategories3 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.dgvCategoryPortalOptional = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblPortalkat2 = new System.Windows.Forms.Label();
            this.wpTextspinning = new DevExpress.XtraWizard.WizardPage();
            this.grpTextspinning = new DevExpress.XtraEditors.GroupControl();
            this.lblTextspinning3 = new System.Windows.Forms.Label();
            this.cheTextspinning = new DevExpress.XtraEditors.CheckEdit();
            this.lblTextspining2 = new System.Windows.Forms.Label();
            this.lblTextspinning = new System.Windows.Forms.Label();
            this.wpKatalogdaten = new DevExpress.XtraWizard.WizardPage();
            this.grpKatalogdaten = new DevExpress.XtraEditors.GroupControl();
            this.lblKatalogdaten4 = new System.Windows.Forms.Label();
            this.grpIcecat = new DevExpress.XtraEditors.GroupControl();
            this.lblIcecatlanguage = new System.Windows.Forms.Label();
            this.lblIcecatPass = new System.Windows.Forms.Label();
            this.lblIcecatUser = new System.Windows.Forms.Label();
            this.txtIcecatFullUsername = new DevExpress.XtraEditors.TextEdit();
            this.txtIcecatFullPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblKatalogdatenIntervall = new System.Windows.Forms.Label();
            this.cheKatalogdaten = new DevExpress.XtraEditors.CheckEdit();
            this.lblKatalogdaten3 = new System.Windows.Forms.Label();
            this.lblKatalogdaten2 = new System.Windows.Forms.Label();
            this.lblKatalogdaten = new System.Windows.Forms.Label();
            this.wpEANVerwaltung = new DevExpress.XtraWizard.WizardPage();
            this.grpEANVerwaltung = new DevExpress.XtraEditors.GroupControl();
            this.cheEANVerwaltung = new DevExpress.XtraEditors.CheckEdit();
            this.lblEANVerwaltung3 = new System.Windows.Forms.Label();
            this.lblEANVerwaltung2 = new System.Windows.Forms.Label();
            this.lblEANVerwaltung = new System.Windows.Forms.Label();
            this.wpBenachrichtigung = new DevExpress.XtraWizard.WizardPage();
            this.grpBenachrichtigung = new DevExpress.XtraEditors.GroupControl();
            this.grpEMail = new DevExpress.XtraEditors.GroupControl();
            this.lblBenachrichtigung5 = new System.Windows.Forms.Label();
            this.cheBenachrichtigungUseEMail = new DevExpress.XtraEditors.CheckEdit();
            this.btnBenachrichtigungEMailSettings = new DevExpress.XtraEditors.SimpleButton();
            this.grpSMS = new DevExpress.XtraEditors.GroupControl();
            this.label7 = new System.Windows.Forms.Label();
            this.lblSMSSenderMaxChars = new System.Windows.Forms.Label();
            this.lblSMSSender = new System.Windows.Forms.Label();
            this.cheBenachrichtigungUseSms = new DevExpress.XtraEditors.CheckEdit();
            this.txtSmsAbsender = new DevExpress.XtraEditors.TextEdit();
            this.lblBenachrichtigung4 = new System.Windows.Forms.Label();
            this.lblBenachrichtigung3 = new System.Windows.Forms.Label();
            this.lblBenachrichtigung2 = new System.Windows.Forms.Label();
            this.lblBenachrichtigung = new System.Windows.Forms.Label();
            this.wpLieferzeiten = new DevExpress.XtraWizard.WizardPage();
            this.pbLoadLieferzeiten = new DevExpress.XtraWaitForm.ProgressPanel();
            this.lblLieferzeiten1 = new System.Windows.Forms.Label();
            this.dgvLieferzeitMapping = new System.Windows.Forms.DataGridView();
            this.colLieferzeitWawi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true);
            this.cbeKatalogdatenUpdateIntervall = new DevExpress.XtraEditors.LookUpEdit();
            this.cbeIcecatPreferedLanguage = new DevExpress.XtraEditors.LookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPanelStep.Properties)).BeginInit();
            this.welcomeWizardPage1.SuspendLayout();
            this.wpAllgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionCategories.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionArticle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionOrder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheShopAktiv.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopName.Properties)).BeginInit();
            this.wpWawiZugang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picJTLWawi.Properties)).BeginInit();
            this.wpMarktplatzZugang.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMarketplace.Properties)).BeginInit();
            this.wpMarktplatzEinstellungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMarketplace2.Properties)).BeginInit();
            this.wpVersandkosten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVersandkosten.Properties)).BeginInit();
            this.wpVersandklassenMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVersandKlassenMapping)).BeginInit();
            this.wpZahlungsarten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZahlungsarten.Properties)).BeginInit();
            this.wpBestellungen1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpOrderState)).BeginInit();
            this.grpOrderState.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheEditable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePending.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMarketname)).BeginInit();
            this.grpMarketname.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheAddMarketplaceName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBestellnummer)).BeginInit();
            this.grpBestellnummer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBestellNr.Properties)).BeginInit();
            this.wpBestellungen2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckProcent)).BeginInit();
            this.grpCheckProcent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDifferenceLimit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPCMaps.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheCheckLieferadressen.Properties)).BeginInit();
            this.wpTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTemplate.Properties)).BeginInit();
            this.wpArtikelAllgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTranslate)).BeginInit();
            this.grpTranslate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGoogelTranslatorKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTranslate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCurrency)).BeginInit();
            this.grpCurrency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheCurrency.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHTML)).BeginInit();
            this.grpHTML.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheHTMLErase.Properties)).BeginInit();
            this.wpArtikelAllgemein2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpArtikelPortalkat)).BeginInit();
            this.grpArtikelPortalkat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheArtikelPortalkat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSuppressActualyze)).BeginInit();
            this.grpSuppressActualyze.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtArtikelSyncCooldown.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSuppressActualyze.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuppressActualyze.Properties)).BeginInit();
            this.wpKategorieMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryMapping)).BeginInit();
            this.wpPortalRequired.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryPortalRequired)).BeginInit();
            this.wpPortalOptional.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryPortalOptional)).BeginInit();
            this.wpTextspinning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTextspinning)).BeginInit();
            this.grpTextspinning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheTextspinning.Properties)).BeginInit();
            this.wpKatalogdaten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpKatalogdaten)).BeginInit();
            this.grpKatalogdaten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIcecat)).BeginInit();
            this.grpIcecat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheKatalogdaten.Properties)).BeginInit();
            this.wpEANVerwaltung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEANVerwaltung)).BeginInit();
            this.grpEANVerwaltung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheEANVerwaltung.Properties)).BeginInit();
            this.wpBenachrichtigung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBenachrichtigung)).BeginInit();
            this.grpBenachrichtigung.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEMail)).BeginInit();
            this.grpEMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseEMail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMS)).BeginInit();
            this.grpSMS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseSms.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmsAbsender.Properties)).BeginInit();
            this.wpLieferzeiten.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLieferzeitMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKatalogdatenUpdateIntervall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIcecatPreferedLanguage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.pbPanelStep);
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.wpAllgemein);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.wpWawiZugang);
            this.wizardControl1.Controls.Add(this.wpMarktplatzZugang);
            this.wizardControl1.Controls.Add(this.wpMarktplatzEinstellungen);
            this.wizardControl1.Controls.Add(this.wpVersandkosten);
            this.wizardControl1.Controls.Add(this.wpVersandklassenMapping);
            this.wizardControl1.Controls.Add(this.wpZahlungsarten);
            this.wizardControl1.Controls.Add(this.wpBestellungen1);
            this.wizardControl1.Controls.Add(this.wpBestellungen2);
            this.wizardControl1.Controls.Add(this.wpTemplates);
            this.wizardControl1.Controls.Add(this.wpArtikelAllgemein);
            this.wizardControl1.Controls.Add(this.wpArtikelAllgemein2);
            this.wizardControl1.Controls.Add(this.wpKategorieMapping);
            this.wizardControl1.Controls.Add(this.wpPortalRequired);
            this.wizardControl1.Controls.Add(this.wpPortalOptional);
            this.wizardControl1.Controls.Add(this.wpTextspinning);
            this.wizardControl1.Controls.Add(this.wpKatalogdaten);
            this.wizardControl1.Controls.Add(this.wpEANVerwaltung);
            this.wizardControl1.Controls.Add(this.wpBenachrichtigung);
            this.wizardControl1.Controls.Add(this.wpLieferzeiten);
            this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardControl1.Image = global::Draderel.Properties.Resources.Install;
            this.wizardControl1.Location = new System.Drawing.Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wpAllgemein,
            this.wpWawiZugang,
            this.wpMarktplatzZugang,
            this.wpMarktplatzEinstellungen,
            this.wpVersandkosten,
            this.wpVersandklassenMapping,
            this.wpZahlungsarten,
            this.wpBestellungen1,
            this.wpBestellungen2,
            this.wpTemplates,
            this.wpArtikelAllgemein,
            this.wpArtikelAllgemein2,
            this.wpLieferzeiten,
            this.wpKategorieMapping,
            this.wpPortalRequired,
            this.wpPortalOptional,
            this.wpTextspinning,
            this.wpKatalogdaten,
            this.wpEANVerwaltung,
            this.wpBenachrichtigung,
            this.completionWizardPage1});
            this.wizardControl1.Size = new System.Drawing.Size(784, 497);
            this.wizardControl1.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl1_SelectedPageChanged);
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_CancelClick);
            this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
            // 
            // pbPanelStep
            // 
            this.pbPanelStep.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPanelStep.Location = new System.Drawing.Point(0, 54);
            this.pbPanelStep.Name = "pbPanelStep";
            this.pbPanelStep.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbPanelStep.Size = new System.Drawing.Size(784, 11);
            this.pbPanelStep.TabIndex = 21;
            this.pbPanelStep.Visible = false;
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.Controls.Add(this.lblWelcome5);
            this.welcomeWizardPage1.Controls.Add(this.lblWelcome6);
            this.welcomeWizardPage1.Controls.Add(this.lblWelcome4);
            this.welcomeWizardPage1.Controls.Add(this.lblwelcome3);
            this.welcomeWizardPage1.Controls.Add(this.lblwelcome2);
            this.welcomeWizardPage1.Controls.Add(this.lnkForum);
            this.welcomeWizardPage1.Controls.Add(this.lnkDocu);
            this.welcomeWizardPage1.IntroductionText = "\r\n!! MISSING TRANSLATION !!";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new System.Drawing.Size(567, 364);
            this.welcomeWizardPage1.Text = "!! MISSING TRANSLATION !!";
            this.welcomeWizardPage1.PageInit += new System.EventHandler(this.welcomeWizardPage1_PageInit);
            // 
            // lblWelcome5
            // 
            this.lblWelcome5.AutoSize = true;
            this.lblWelcome5.Location = new System.Drawing.Point(0, 96);
            this.lblWelcome5.Name = "lblWelcome5";
            this.lblWelcome5.Size = new System.Drawing.Size(144, 13);
            this.lblWelcome5.TabIndex = 6;
            this.lblWelcome5.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblWelcome6
            // 
            this.lblWelcome6.AutoSize = true;
            this.lblWelcome6.Location = new System.Drawing.Point(0, 312);
            this.lblWelcome6.Name = "lblWelcome6";
            this.lblWelcome6.Size = new System.Drawing.Size(144, 13);
            this.lblWelcome6.TabIndex = 5;
            this.lblWelcome6.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblWelcome4
            // 
            this.lblWelcome4.AutoSize = true;
            this.lblWelcome4.Location = new System.Drawing.Point(0, 35);
            this.lblWelcome4.Name = "lblWelcome4";
            this.lblWelcome4.Size = new System.Drawing.Size(144, 13);
            this.lblWelcome4.TabIndex = 4;
            this.lblWelcome4.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblwelcome3
            // 
            this.lblwelcome3.AutoSize = true;
            this.lblwelcome3.Location = new System.Drawing.Point(0, 247);
            this.lblwelcome3.Name = "lblwelcome3";
            this.lblwelcome3.Size = new System.Drawing.Size(144, 13);
            this.lblwelcome3.TabIndex = 3;
            this.lblwelcome3.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblwelcome2
            // 
            this.lblwelcome2.AutoSize = true;
            this.lblwelcome2.Location = new System.Drawing.Point(0, 185);
            this.lblwelcome2.Name = "lblwelcome2";
            this.lblwelcome2.Size = new System.Drawing.Size(144, 13);
            this.lblwelcome2.TabIndex = 2;
            this.lblwelcome2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lnkForum
            // 
            this.lnkForum.AutoSize = true;
            this.lnkForum.Location = new System.Drawing.Point(38, 216);
            this.lnkForum.Name = "lnkForum";
            this.lnkForum.Size = new System.Drawing.Size(136, 13);
            this.lnkForum.TabIndex = 1;
            this.lnkForum.TabStop = true;
            this.lnkForum.Text = "forum.vendor-portal.example";
            this.lnkForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkForum_LinkClicked);
            // 
            // lnkDocu
            // 
            this.lnkDocu.AutoSize = true;
            this.lnkDocu.Location = new System.Drawing.Point(38, 155);
            this.lnkDocu.Name = "lnkDocu";
            this.lnkDocu.Size = new System.Drawing.Size(179, 13);
            this.lnkDocu.TabIndex = 0;
            this.lnkDocu.TabStop = true;
            this.lnkDocu.Text = "dokumentation.vendor-portal.example";
            this.lnkDocu.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDocu_LinkClicked);
            // 
            // wpAllgemein
            // 
            this.wpAllgemein.Controls.Add(this.cheFunctionCategories);
            this.wpAllgemein.Controls.Add(this.cheFunctionArticle);
            this.wpAllgemein.Controls.Add(this.cheFunctionOrder);
            this.wpAllgemein.Controls.Add(this.lblEnabledFunctionsDescription);
            this.wpAllgemein.Controls.Add(this.cheShopAktiv);
            this.wpAllgemein.Controls.Add(this.lblShopAktivDescription);
            this.wpAllgemein.Controls.Add(this.txtShopName);
            this.wpAllgemein.Controls.Add(this.lblShopname);
            this.wpAllgemein.Controls.Add(this.lblShopnameDescription);
            this.wpAllgemein.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpAllgemein.Name = "wpAllgemein";
            this.wpAllgemein.Size = new System.Drawing.Size(752, 352);
            this.wpAllgemein.Text = "!! MISSING TRANSLATION !!";
            this.wpAllgemein.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpAllgemein_PageValidating);
            // 
            // cheFunctionCategories
            // 
            this.cheFunctionCategories.EditValue = true;
            this.cheFunctionCategories.Location = new System.Drawing.Point(80, 282);
            this.cheFunctionCategories.Name = "cheFunctionCategories";
            this.cheFunctionCategories.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheFunctionCategories.Size = new System.Drawing.Size(652, 19);
            this.cheFunctionCategories.TabIndex = 8;
            // 
            // cheFunctionArticle
            // 
            this.cheFunctionArticle.EditValue = true;
            this.cheFunctionArticle.Location = new System.Drawing.Point(80, 257);
            this.cheFunctionArticle.Name = "cheFunctionArticle";
            this.cheFunctionArticle.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheFunctionArticle.Size = new System.Drawing.Size(652, 19);
            this.cheFunctionArticle.TabIndex = 7;
            // 
            // cheFunctionOrder
            // 
            this.cheFunctionOrder.EditValue = true;
            this.cheFunctionOrder.Location = new System.Drawing.Point(80, 232);
            this.cheFunctionOrder.Name = "cheFunctionOrder";
            this.cheFunctionOrder.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheFunctionOrder.Size = new System.Drawing.Size(652, 19);
            this.cheFunctionOrder.TabIndex = 6;
            // 
            // lblEnabledFunctionsDescription
            // 
            this.lblEnabledFunctionsDescription.AutoSize = true;
            this.lblEnabledFunctionsDescription.Location = new System.Drawing.Point(15, 206);
            this.lblEnabledFunctionsDescription.Name = "lblEnabledFunctionsDescription";
            this.lblEnabledFunctionsDescription.Size = new System.Drawing.Size(144, 13);
            this.lblEnabledFunctionsDescription.TabIndex = 5;
            this.lblEnabledFunctionsDescription.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheShopAktiv
            // 
            this.cheShopAktiv.EditValue = true;
            this.cheShopAktiv.Location = new System.Drawing.Point(80, 147);
            this.cheShopAktiv.Name = "cheShopAktiv";
            this.cheShopAktiv.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheShopAktiv.Size = new System.Drawing.Size(652, 19);
            this.cheShopAktiv.TabIndex = 4;
            // 
            // lblShopAktivDescription
            // 
            this.lblShopAktivDescription.AutoSize = true;
            this.lblShopAktivDescription.Location = new System.Drawing.Point(15, 109);
            this.lblShopAktivDescription.Name = "lblShopAktivDescription";
            this.lblShopAktivDescription.Size = new System.Drawing.Size(144, 13);
            this.lblShopAktivDescription.TabIndex = 3;
            this.lblShopAktivDescription.Text = "!! MISSING TRANSLATION !!";
            // 
            // txtShopName
            // 
            this.txtShopName.Location = new System.Drawing.Point(82, 48);
            this.txtShopName.Name = "txtShopName";
            this.txtShopName.Size = new System.Drawing.Size(650, 20);
            this.txtShopName.TabIndex = 2;
            // 
            // lblShopname
            // 
            this.lblShopname.AutoSize = true;
            this.lblShopname.Location = new System.Drawing.Point(15, 51);
            this.lblShopname.Name = "lblShopname";
            this.lblShopname.Size = new System.Drawing.Size(148, 13);
            this.lblShopname.TabIndex = 1;
            this.lblShopname.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblShopnameDescription
            // 
            this.lblShopnameDescription.AutoSize = true;
            this.lblShopnameDescription.Location = new System.Drawing.Point(15, 10);
            this.lblShopnameDescription.Name = "lblShopnameDescription";
            this.lblShopnameDescription.Size = new System.Drawing.Size(144, 13);
            this.lblShopnameDescription.TabIndex = 0;
            this.lblShopnameDescription.Text = "!! MISSING TRANSLATION !!";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.FinishText = "!! MISSING TRANSLATION !!:\r\n\r\n";
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.ProceedText = "";
            this.completionWizardPage1.Size = new System.Drawing.Size(567, 364);
            this.completionWizardPage1.Text = "!! MISSING TRANSLATION !!!";
            // 
            // wpWawiZugang
            // 
            this.wpWawiZugang.Controls.Add(this.wawiPanel);
            this.wpWawiZugang.Controls.Add(this.picJTLWawi);
            this.wpWawiZugang.Controls.Add(this.lblWawiZugangDescription);
            this.wpWawiZugang.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpWawiZugang.Name = "wpWawiZugang";
            this.wpWawiZugang.Size = new System.Drawing.Size(752, 352);
            this.wpWawiZugang.Text = "!! MISSING TRANSLATION !!";
            this.wpWawiZugang.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpWawiZugang_PageValidating);
            // 
            // wawiPanel
            // 
            this.wawiPanel.Location = new System.Drawing.Point(3, 72);
            this.wawiPanel.Name = "wawiPanel";
            this.wawiPanel.Size = new System.Drawing.Size(467, 278);
            this.wawiPanel.TabIndex = 3;
            // 
            // picJTLWawi
            // 
            this.picJTLWawi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picJTLWawi.EditValue = global::Draderel.Properties.Resources.logo_jtlwawi;
            this.picJTLWawi.Location = new System.Drawing.Point(524, 72);
            this.picJTLWawi.Name = "picJTLWawi";
            this.picJTLWawi.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picJTLWawi.Properties.Appearance.Options.UseBackColor = true;
            this.picJTLWawi.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picJTLWawi.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picJTLWawi.Size = new System.Drawing.Size(169, 96);
            this.picJTLWawi.TabIndex = 2;
            // 
            // lblWawiZugangDescription
            // 
            this.lblWawiZugangDescription.AutoSize = true;
            this.lblWawiZugangDescription.Location = new System.Drawing.Point(23, 10);
            this.lblWawiZugangDescription.Name = "lblWawiZugangDescription";
            this.lblWawiZugangDescription.Size = new System.Drawing.Size(144, 13);
            this.lblWawiZugangDescription.TabIndex = 1;
            this.lblWawiZugangDescription.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpMarktplatzZugang
            // 
            this.wpMarktplatzZugang.Controls.Add(this.marketPanel);
            this.wpMarktplatzZugang.Controls.Add(this.picMarketplace);
            this.wpMarktplatzZugang.Controls.Add(this.lblMarketplaceHeader);
            this.wpMarktplatzZugang.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpMarktplatzZugang.Name = "wpMarktplatzZugang";
            this.wpMarktplatzZugang.Size = new System.Drawing.Size(752, 352);
            this.wpMarktplatzZugang.Text = "!! MISSING TRANSLATION !!";
            this.wpMarktplatzZugang.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpMarktplatzZugang_PageValidating);
            // 
            // marketPanel
            // 
            this.marketPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marketPanel.AutoScroll = true;
            this.marketPanel.AutoSize = true;
            this.marketPanel.Location = new System.Drawing.Point(0, 88);
            this.marketPanel.Name = "marketPanel";
            this.marketPanel.Size = new System.Drawing.Size(752, 264);
            this.marketPanel.TabIndex = 4;
            // 
            // picMarketplace
            // 
            this.picMarketplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMarketplace.EditValue = global::Draderel.Properties.Resources.logo_jtlwawi;
            this.picMarketplace.Location = new System.Drawing.Point(496, 3);
            this.picMarketplace.Name = "picMarketplace";
            this.picMarketplace.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picMarketplace.Properties.Appearance.Options.UseBackColor = true;
            this.picMarketplace.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMarketplace.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picMarketplace.Size = new System.Drawing.Size(188, 79);
            this.picMarketplace.TabIndex = 3;
            // 
            // lblMarketplaceHeader
            // 
            this.lblMarketplaceHeader.AutoSize = true;
            this.lblMarketplaceHeader.Location = new System.Drawing.Point(23, 10);
            this.lblMarketplaceHeader.Name = "lblMarketplaceHeader";
            this.lblMarketplaceHeader.Size = new System.Drawing.Size(148, 13);
            this.lblMarketplaceHeader.TabIndex = 2;
            this.lblMarketplaceHeader.Text = "!! MISSING TRANSLATION !!:";
            // 
            // wpMarktplatzEinstellungen
            // 
            this.wpMarktplatzEinstellungen.Controls.Add(this.marketSettingsPanel);
            this.wpMarktplatzEinstellungen.Controls.Add(this.picMarketplace2);
            this.wpMarktplatzEinstellungen.Controls.Add(this.label1);
            this.wpMarktplatzEinstellungen.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpMarktplatzEinstellungen.Name = "wpMarktplatzEinstellungen";
            this.wpMarktplatzEinstellungen.Size = new System.Drawing.Size(752, 352);
            this.wpMarktplatzEinstellungen.Text = "!! MISSING TRANSLATION !!";
            this.wpMarktplatzEinstellungen.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpMarktplatzEinstellungen_PageValidating);
            // 
            // marketSettingsPanel
            // 
            this.marketSettingsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.marketSettingsPanel.AutoScroll = true;
            this.marketSettingsPanel.AutoSize = true;
            this.marketSettingsPanel.Location = new System.Drawing.Point(0, 88);
            this.marketSettingsPanel.Name = "marketSettingsPanel";
            this.marketSettingsPanel.Size = new System.Drawing.Size(752, 264);
            this.marketSettingsPanel.TabIndex = 5;
            // 
            // picMarketplace2
            // 
            this.picMarketplace2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMarketplace2.EditValue = global::Draderel.Properties.Resources.logo_jtlwawi;
            this.picMarketplace2.Location = new System.Drawing.Point(496, 3);
            this.picMarketplace2.Name = "picMarketplace2";
            this.picMarketplace2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picMarketplace2.Properties.Appearance.Options.UseBackColor = true;
            this.picMarketplace2.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMarketplace2.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picMarketplace2.Size = new System.Drawing.Size(188, 79);
            this.picMarketplace2.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "!! MISSING TRANSLATION !!:";
            // 
            // wpVersandklassenMapping
            // 
            this.wpVersandklassenMapping.Controls.Add(this.dgvVersandKlassenMapping);
            this.wpVersandklassenMapping.Controls.Add(this.label2);
            this.wpVersandklassenMapping.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpVersandklassenMapping.Name = "wpVersandklassenMapping";
            this.wpVersandklassenMapping.Size = new System.Drawing.Size(752, 352);
            this.wpVersandklassenMapping.Text = "!! MISSING TRANSLATION !!";
            this.wpVersandklassenMapping.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpVersandklassenMapping_PageValidating);
            // 
            // dgvVersandKlassenMapping
            // 
            this.dgvVersandKlassenMapping.AllowUserToAddRows = false;
            this.dgvVersandKlassenMapping.AllowUserToDeleteRows = false;
            this.dgvVersandKlassenMapping.AllowUserToResizeColumns = false;
            this.dgvVersandKlassenMapping.AllowUserToResizeRows = false;
            this.dgvVersandKlassenMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvVersandKlassenMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvVersandKlassenMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvVersandKlassenMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colVersandklasseWawi,
            this.colMapping});
            this.dgvVersandKlassenMapping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvVersandKlassenMapping.Location = new System.Drawing.Point(3, 36);
            this.dgvVersandKlassenMapping.MultiSelect = false;
            this.dgvVersandKlassenMapping.Name = "dgvVersandKlassenMapping";
            this.dgvVersandKlassenMapping.RowHeadersVisible = false;
            this.dgvVersandKlassenMapping.Size = new System.Drawing.Size(746, 313);
            this.dgvVersandKlassenMapping.TabIndex = 2;
            // 
            // colVersandklasseWawi
            // 
            this.colVersandklasseWawi.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colVersandklasseWawi.HeaderText = "!! MISSING TRANSLATION !!";
            this.colVersandklasseWawi.Name = "colVersandklasseWawi";
            this.colVersandklasseWawi.ReadOnly = true;
            // 
            // colMapping
            // 
            this.colMapping.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colMapping.HeaderText = "!! MISSING TRANSLATION !!";
            this.colMapping.Name = "colMapping";
            this.colMapping.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colMapping.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(148, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "!! MISSING TRANSLATION !!:";
            // 
            // wpVersandkosten
            // 
            this.wpVersandkosten.Controls.Add(this.btnShippingGroup5);
            this.wpVersandkosten.Controls.Add(this.btnShippingGroup4);
            this.wpVersandkosten.Controls.Add(this.btnShippingGroup3);
            this.wpVersandkosten.Controls.Add(this.btnShippingGroup2);
            this.wpVersandkosten.Controls.Add(this.btnShippingGroup1);
            this.wpVersandkosten.Controls.Add(this.label4);
            this.wpVersandkosten.Controls.Add(this.picVersandkosten);
            this.wpVersandkosten.Controls.Add(this.label3);
            this.wpVersandkosten.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpVersandkosten.Name = "wpVersandkosten";
            this.wpVersandkosten.Size = new System.Drawing.Size(752, 352);
            this.wpVersandkosten.Text = "!! MISSING TRANSLATION !!";
            this.wpVersandkosten.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpVersandkosten_PageValidating);
            // 
            // btnShippingGroup5
            // 
            this.btnShippingGroup5.Location = new System.Drawing.Point(26, 289);
            this.btnShippingGroup5.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup5.Name = "btnShippingGroup5";
            this.btnShippingGroup5.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup5.TabIndex = 17;
            this.btnShippingGroup5.Text = "!! MISSING TRANSLATION !! 5";
            this.btnShippingGroup5.Click += new System.EventHandler(this.btnShippingGroup5_Click);
            // 
            // btnShippingGroup4
            // 
            this.btnShippingGroup4.Location = new System.Drawing.Point(26, 260);
            this.btnShippingGroup4.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup4.Name = "btnShippingGroup4";
            this.btnShippingGroup4.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup4.TabIndex = 16;
            this.btnShippingGroup4.Text = "!! MISSING TRANSLATION !! 4";
            this.btnShippingGroup4.Click += new System.EventHandler(this.btnShippingGroup4_Click);
            // 
            // btnShippingGroup3
            // 
            this.btnShippingGroup3.Location = new System.Drawing.Point(26, 231);
            this.btnShippingGroup3.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup3.Name = "btnShippingGroup3";
            this.btnShippingGroup3.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup3.TabIndex = 15;
            this.btnShippingGroup3.Text = "!! MISSING TRANSLATION !! 3";
            this.btnShippingGroup3.Click += new System.EventHandler(this.btnShippingGroup3_Click);
            // 
            // btnShippingGroup2
            // 
            this.btnShippingGroup2.Location = new System.Drawing.Point(26, 202);
            this.btnShippingGroup2.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup2.Name = "btnShippingGroup2";
            this.btnShippingGroup2.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup2.TabIndex = 14;
            this.btnShippingGroup2.Text = "!! MISSING TRANSLATION !! 2";
            this.btnShippingGroup2.Click += new System.EventHandler(this.btnShippingGroup2_Click);
            // 
            // btnShippingGroup1
            // 
            this.btnShippingGroup1.Location = new System.Drawing.Point(26, 173);
            this.btnShippingGroup1.LookAndFeel.SkinName = "Office 2013 Light Gray";
            this.btnShippingGroup1.Name = "btnShippingGroup1";
            this.btnShippingGroup1.Size = new System.Drawing.Size(145, 23);
            this.btnShippingGroup1.TabIndex = 13;
            this.btnShippingGroup1.Text = "!! MISSING TRANSLATION !! 1";
            this.btnShippingGroup1.Click += new System.EventHandler(this.btnShippingGroup1_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(206, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "!! MISSING TRANSLATION !!";
            // 
            // picVersandkosten
            // 
            this.picVersandkosten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picVersandkosten.EditValue = global::Draderel.Properties.Resources.hood_angepasst;
            this.picVersandkosten.Location = new System.Drawing.Point(537, 41);
            this.picVersandkosten.Name = "picVersandkosten";
            this.picVersandkosten.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picVersandkosten.Properties.Appearance.Options.UseBackColor = true;
            this.picVersandkosten.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picVersandkosten.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picVersandkosten.Size = new System.Drawing.Size(179, 96);
            this.picVersandkosten.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpZahlungsarten
            // 
            this.wpZahlungsarten.Controls.Add(this.dgvZahlungsarten);
            this.wpZahlungsarten.Controls.Add(this.label5);
            this.wpZahlungsarten.Controls.Add(this.picZahlungsarten);
            this.wpZahlungsarten.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpZahlungsarten.Name = "wpZahlungsarten";
            this.wpZahlungsarten.Size = new System.Drawing.Size(752, 352);
            this.wpZahlungsarten.Text = "!! MISSING TRANSLATION !!";
            this.wpZahlungsarten.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpZahlungsarten_PageValidating);
            // 
            // dgvZahlungsarten
            // 
            this.dgvZahlungsarten.AllowDrop = true;
            this.dgvZahlungsarten.AllowUserToAddRows = false;
            this.dgvZahlungsarten.AllowUserToDeleteRows = false;
            this.dgvZahlungsarten.AllowUserToResizeColumns = false;
            this.dgvZahlungsarten.AllowUserToResizeRows = false;
            this.dgvZahlungsarten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvZahlungsarten.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvZahlungsarten.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvZahlungsarten.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvZahlungsarten.ColumnHeadersVisible = false;
            this.dgvZahlungsarten.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvZahlungsarten.Location = new System.Drawing.Point(26, 41);
            this.dgvZahlungsarten.Name = "dgvZahlungsarten";
            this.dgvZahlungsarten.RowHeadersVisible = false;
            this.dgvZahlungsarten.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvZahlungsarten.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvZahlungsarten.Size = new System.Drawing.Size(460, 286);
            this.dgvZahlungsarten.TabIndex = 34;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "!! MISSING TRANSLATION !!";
            // 
            // picZahlungsarten
            // 
            this.picZahlungsarten.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picZahlungsarten.EditValue = global::Draderel.Properties.Resources.hood_angepasst;
            this.picZahlungsarten.Location = new System.Drawing.Point(537, 41);
            this.picZahlungsarten.Name = "picZahlungsarten";
            this.picZahlungsarten.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picZahlungsarten.Properties.Appearance.Options.UseBackColor = true;
            this.picZahlungsarten.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picZahlungsarten.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picZahlungsarten.Size = new System.Drawing.Size(179, 96);
            this.picZahlungsarten.TabIndex = 4;
            // 
            // wpBestellungen1
            // 
            this.wpBestellungen1.Controls.Add(this.grpOrderState);
            this.wpBestellungen1.Controls.Add(this.grpMarketname);
            this.wpBestellungen1.Controls.Add(this.grpBestellnummer);
            this.wpBestellungen1.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpBestellungen1.Name = "wpBestellungen1";
            this.wpBestellungen1.Size = new System.Drawing.Size(752, 352);
            this.wpBestellungen1.Text = "!! MISSING TRANSLATION !!";
            this.wpBestellungen1.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpBestellungen1_PageValidating);
            // 
            // grpOrderState
            // 
            this.grpOrderState.Controls.Add(this.lblBestellung3);
            this.grpOrderState.Controls.Add(this.cheEditable);
            this.grpOrderState.Controls.Add(this.chePending);
            this.grpOrderState.Location = new System.Drawing.Point(13, 221);
            this.grpOrderState.Name = "grpOrderState";
            this.grpOrderState.Size = new System.Drawing.Size(723, 121);
            this.grpOrderState.TabIndex = 9;
            this.grpOrderState.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBestellung3
            // 
            this.lblBestellung3.AutoSize = true;
            this.lblBestellung3.Location = new System.Drawing.Point(16, 21);
            this.lblBestellung3.Name = "lblBestellung3";
            this.lblBestellung3.Size = new System.Drawing.Size(144, 13);
            this.lblBestellung3.TabIndex = 4;
            this.lblBestellung3.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheEditable
            // 
            this.cheEditable.Location = new System.Drawing.Point(320, 98);
            this.cheEditable.Name = "cheEditable";
            this.cheEditable.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheEditable.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.cheEditable.Size = new System.Drawing.Size(303, 19);
            this.cheEditable.TabIndex = 5;
            this.cheEditable.CheckedChanged += new System.EventHandler(this.cheBestellungArt_CheckedChanged);
            // 
            // chePending
            // 
            this.chePending.EditValue = true;
            this.chePending.Location = new System.Drawing.Point(17, 98);
            this.chePending.Name = "chePending";
            this.chePending.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.chePending.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this.chePending.Size = new System.Drawing.Size(273, 19);
            this.chePending.TabIndex = 6;
            this.chePending.CheckedChanged += new System.EventHandler(this.cheBestellungArt_CheckedChanged);
            // 
            // grpMarketname
            // 
            this.grpMarketname.Controls.Add(this.lblBestellung2);
            this.grpMarketname.Controls.Add(this.cheAddMarketplaceName);
            this.grpMarketname.Location = new System.Drawing.Point(13, 108);
            this.grpMarketname.Name = "grpMarketname";
            this.grpMarketname.Size = new System.Drawing.Size(723, 107);
            this.grpMarketname.TabIndex = 8;
            this.grpMarketname.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBestellung2
            // 
            this.lblBestellung2.AutoSize = true;
            this.lblBestellung2.Location = new System.Drawing.Point(16, 21);
            this.lblBestellung2.Name = "lblBestellung2";
            this.lblBestellung2.Size = new System.Drawing.Size(144, 13);
            this.lblBestellung2.TabIndex = 2;
            this.lblBestellung2.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheAddMarketplaceName
            // 
            this.cheAddMarketplaceName.Location = new System.Drawing.Point(17, 84);
            this.cheAddMarketplaceName.Name = "cheAddMarketplaceName";
            this.cheAddMarketplaceName.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheAddMarketplaceName.Size = new System.Drawing.Size(464, 19);
            this.cheAddMarketplaceName.TabIndex = 3;
            // 
            // grpBestellnummer
            // 
            this.grpBestellnummer.Controls.Add(this.lblBestellung1);
            this.grpBestellnummer.Controls.Add(this.cheBestellNr);
            this.grpBestellnummer.Location = new System.Drawing.Point(13, 3);
            this.grpBestellnummer.Name = "grpBestellnummer";
            this.grpBestellnummer.Size = new System.Drawing.Size(723, 99);
            this.grpBestellnummer.TabIndex = 7;
            this.grpBestellnummer.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBestellung1
            // 
            this.lblBestellung1.AutoSize = true;
            this.lblBestellung1.Location = new System.Drawing.Point(16, 30);
            this.lblBestellung1.Name = "lblBestellung1";
            this.lblBestellung1.Size = new System.Drawing.Size(144, 13);
            this.lblBestellung1.TabIndex = 0;
            this.lblBestellung1.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheBestellNr
            // 
            this.cheBestellNr.EditValue = true;
            this.cheBestellNr.Location = new System.Drawing.Point(17, 76);
            this.cheBestellNr.Name = "cheBestellNr";
            this.cheBestellNr.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBestellNr.Size = new System.Drawing.Size(464, 19);
            this.cheBestellNr.TabIndex = 1;
            // 
            // wpBestellungen2
            // 
            this.wpBestellungen2.Controls.Add(this.grpCheckProcent);
            this.wpBestellungen2.Controls.Add(this.picPCMaps);
            this.wpBestellungen2.Controls.Add(this.cheCheckLieferadressen);
            this.wpBestellungen2.Controls.Add(this.lblBeschreibung4);
            this.wpBestellungen2.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpBestellungen2.Name = "wpBestellungen2";
            this.wpBestellungen2.Size = new System.Drawing.Size(752, 352);
            this.wpBestellungen2.Text = "!! MISSING TRANSLATION !!";
            this.wpBestellungen2.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpBestellungen2_PageValidating);
            // 
            // grpCheckProcent
            // 
            this.grpCheckProcent.Controls.Add(this.lblDifferenceLimit);
            this.grpCheckProcent.Controls.Add(this.nudDifferenceLimit);
            this.grpCheckProcent.Controls.Add(this.lblBeschreibung5);
            this.grpCheckProcent.Location = new System.Drawing.Point(51, 215);
            this.grpCheckProcent.Name = "grpCheckProcent";
            this.grpCheckProcent.ShowCaption = false;
            this.grpCheckProcent.Size = new System.Drawing.Size(658, 125);
            this.grpCheckProcent.TabIndex = 12;
            this.grpCheckProcent.Text = "groupControl1";
            // 
            // lblDifferenceLimit
            // 
            this.lblDifferenceLimit.AutoSize = true;
            this.lblDifferenceLimit.Location = new System.Drawing.Point(86, 84);
            this.lblDifferenceLimit.Name = "lblDifferenceLimit";
            this.lblDifferenceLimit.Size = new System.Drawing.Size(144, 13);
            this.lblDifferenceLimit.TabIndex = 46;
            this.lblDifferenceLimit.Text = "!! MISSING TRANSLATION !!";
            // 
            // nudDifferenceLimit
            // 
            this.nudDifferenceLimit.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDifferenceLimit.Location = new System.Drawing.Point(32, 82);
            this.nudDifferenceLimit.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudDifferenceLimit.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudDifferenceLimit.Name = "nudDifferenceLimit";
            this.nudDifferenceLimit.Size = new System.Drawing.Size(48, 21);
            this.nudDifferenceLimit.TabIndex = 45;
            this.nudDifferenceLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudDifferenceLimit.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // lblBeschreibung5
            // 
            this.lblBeschreibung5.AutoSize = true;
            this.lblBeschreibung5.Location = new System.Drawing.Point(7, 15);
            this.lblBeschreibung5.Name = "lblBeschreibung5";
            this.lblBeschreibung5.Size = new System.Drawing.Size(144, 13);
            this.lblBeschreibung5.TabIndex = 0;
            this.lblBeschreibung5.Text = "!! MISSING TRANSLATION !!";
            // 
            // picPCMaps
            // 
            this.picPCMaps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPCMaps.EditValue = global::Draderel.Properties.Resources.pcmaps;
            this.picPCMaps.Location = new System.Drawing.Point(578, 14);
            this.picPCMaps.Name = "picPCMaps";
            this.picPCMaps.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPCMaps.Properties.Appearance.Options.UseBackColor = true;
            this.picPCMaps.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPCMaps.Size = new System.Drawing.Size(141, 142);
            this.picPCMaps.TabIndex = 11;
            // 
            // cheCheckLieferadressen
            // 
            this.cheCheckLieferadressen.EditValue = true;
            this.cheCheckLieferadressen.Location = new System.Drawing.Point(49, 161);
            this.cheCheckLieferadressen.Name = "cheCheckLieferadressen";
            this.cheCheckLieferadressen.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheCheckLieferadressen.Size = new System.Drawing.Size(464, 19);
            this.cheCheckLieferadressen.TabIndex = 10;
            // 
            // lblBeschreibung4
            // 
            this.lblBeschreibung4.AutoSize = true;
            this.lblBeschreibung4.Location = new System.Drawing.Point(48, 38);
            this.lblBeschreibung4.Name = "lblBeschreibung4";
            this.lblBeschreibung4.Size = new System.Drawing.Size(144, 13);
            this.lblBeschreibung4.TabIndex = 9;
            this.lblBeschreibung4.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnArtikelFilter
            // 
            this.btnArtikelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnArtikelFilter.Location = new System.Drawing.Point(516, 263);
            this.btnArtikelFilter.Name = "btnArtikelFilter";
            this.btnArtikelFilter.Size = new System.Drawing.Size(187, 56);
            this.btnArtikelFilter.TabIndex = 8;
            this.btnArtikelFilter.Text = "!! MISSING TRANSLATION !!";
            this.btnArtikelFilter.Click += new System.EventHandler(this.btnArtikelFilter_Click);
            // 
            // picArtikelFilter
            // 
            this.picArtikelFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picArtikelFilter.EditValue = global::Draderel.Properties.Resources.artikelfilter;
            this.picArtikelFilter.Location = new System.Drawing.Point(604, 14);
            this.picArtikelFilter.Name = "picArtikelFilter";
            this.picArtikelFilter.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picArtikelFilter.Properties.Appearance.Options.UseBackColor = true;
            this.picArtikelFilter.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picArtikelFilter.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picArtikelFilter.Size = new System.Drawing.Size(108, 189);
            this.picArtikelFilter.TabIndex = 7;
            // 
            // lblArtikel1
            // 
            this.lblArtikel1.AutoSize = true;
            this.lblArtikel1.Location = new System.Drawing.Point(48, 38);
            this.lblArtikel1.Name = "lblArtikel1";
            this.lblArtikel1.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel1.TabIndex = 6;
            this.lblArtikel1.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnPreisanpassung
            // 
            this.btnPreisanpassung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreisanpassung.Location = new System.Drawing.Point(516, 263);
            this.btnPreisanpassung.Name = "btnPreisanpassung";
            this.btnPreisanpassung.Size = new System.Drawing.Size(187, 56);
            this.btnPreisanpassung.TabIndex = 9;
            this.btnPreisanpassung.Text = "Preisanpassung einstellen";
            this.btnPreisanpassung.Click += new System.EventHandler(this.btnPreisanpassung_Click);
            // 
            // picPreisanpassung
            // 
            this.picPreisanpassung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picPreisanpassung.EditValue = global::Draderel.Properties.Resources.stock;
            this.picPreisanpassung.Location = new System.Drawing.Point(502, 28);
            this.picPreisanpassung.Name = "picPreisanpassung";
            this.picPreisanpassung.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPreisanpassung.Properties.Appearance.Options.UseBackColor = true;
            this.picPreisanpassung.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPreisanpassung.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPreisanpassung.Size = new System.Drawing.Size(225, 140);
            this.picPreisanpassung.TabIndex = 8;
            // 
            // lblArtikel2
            // 
            this.lblArtikel2.AutoSize = true;
            this.lblArtikel2.Location = new System.Drawing.Point(48, 38);
            this.lblArtikel2.Name = "lblArtikel2";
            this.lblArtikel2.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel2.TabIndex = 0;
            this.lblArtikel2.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpTemplates
            // 
            this.wpTemplates.Controls.Add(this.btnTemplate);
            this.wpTemplates.Controls.Add(this.lblArtikel3);
            this.wpTemplates.Controls.Add(this.picTemplate);
            this.wpTemplates.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpTemplates.Name = "wpTemplates";
            this.wpTemplates.Size = new System.Drawing.Size(752, 352);
            this.wpTemplates.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnTemplate
            // 
            this.btnTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTemplate.Location = new System.Drawing.Point(516, 263);
            this.btnTemplate.Name = "btnTemplate";
            this.btnTemplate.Size = new System.Drawing.Size(187, 56);
            this.btnTemplate.TabIndex = 10;
            this.btnTemplate.Text = "!! MISSING TRANSLATION !!";
            this.btnTemplate.Click += new System.EventHandler(this.btnTemplate_Click);
            // 
            // lblArtikel3
            // 
            this.lblArtikel3.AutoSize = true;
            this.lblArtikel3.Location = new System.Drawing.Point(48, 38);
            this.lblArtikel3.Name = "lblArtikel3";
            this.lblArtikel3.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel3.TabIndex = 1;
            this.lblArtikel3.Text = "!! MISSING TRANSLATION !!";
            // 
            // picTemplate
            // 
            this.picTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picTemplate.EditValue = ((object)(resources.GetObject("picTemplate.EditValue")));
            this.picTemplate.Location = new System.Drawing.Point(528, 18);
            this.picTemplate.Name = "picTemplate";
            this.picTemplate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTemplate.Properties.Appearance.Options.UseBackColor = true;
            this.picTemplate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTemplate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picTemplate.Size = new System.Drawing.Size(175, 206);
            this.picTemplate.TabIndex = 0;
            // 
            // wpArtikelAllgemein
            // 
            this.wpArtikelAllgemein.Controls.Add(this.grpTranslate);
            this.wpArtikelAllgemein.Controls.Add(this.grpCurrency);
            this.wpArtikelAllgemein.Controls.Add(this.grpHTML);
            this.wpArtikelAllgemein.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpArtikelAllgemein.Name = "wpArtikelAllgemein";
            this.wpArtikelAllgemein.Size = new System.Drawing.Size(752, 352);
            this.wpArtikelAllgemein.Text = "!! MISSING TRANSLATION !!";
            this.wpArtikelAllgemein.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpArtikelAllgemein_PageValidating);
            // 
            // grpTranslate
            // 
            this.grpTranslate.Controls.Add(this.linkLabel1);
            this.grpTranslate.Controls.Add(this.txtGoogelTranslatorKey);
            this.grpTranslate.Controls.Add(this.cheTranslate);
            this.grpTranslate.Controls.Add(this.lblArtikel6);
            this.grpTranslate.Location = new System.Drawing.Point(3, 168);
            this.grpTranslate.Name = "grpTranslate";
            this.grpTranslate.ShowCaption = false;
            this.grpTranslate.Size = new System.Drawing.Size(746, 183);
            this.grpTranslate.TabIndex = 2;
            this.grpTranslate.Text = "groupControl1";
            this.grpTranslate.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(19, 152);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(133, 13);
            this.linkLabel1.TabIndex = 25;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Google Translate API Key:";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // txtGoogelTranslatorKey
            // 
            this.txtGoogelTranslatorKey.Enabled = false;
            this.txtGoogelTranslatorKey.Location = new System.Drawing.Point(157, 149);
            this.txtGoogelTranslatorKey.Name = "txtGoogelTranslatorKey";
            this.txtGoogelTranslatorKey.Properties.NullValuePrompt = "Google Translator Key";
            this.txtGoogelTranslatorKey.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtGoogelTranslatorKey.Size = new System.Drawing.Size(584, 20);
            this.txtGoogelTranslatorKey.TabIndex = 26;
            // 
            // cheTranslate
            // 
            this.cheTranslate.Enabled = false;
            this.cheTranslate.Location = new System.Drawing.Point(16, 124);
            this.cheTranslate.Name = "cheTranslate";
            this.cheTranslate.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheTranslate.Size = new System.Drawing.Size(512, 19);
            this.cheTranslate.TabIndex = 1;
            // 
            // lblArtikel6
            // 
            this.lblArtikel6.AutoSize = true;
            this.lblArtikel6.Location = new System.Drawing.Point(15, 12);
            this.lblArtikel6.Name = "lblArtikel6";
            this.lblArtikel6.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel6.TabIndex = 0;
            this.lblArtikel6.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpCurrency
            // 
            this.grpCurrency.Controls.Add(this.cheCurrency);
            this.grpCurrency.Controls.Add(this.lblArtikel5);
            this.grpCurrency.Location = new System.Drawing.Point(3, 72);
            this.grpCurrency.Name = "grpCurrency";
            this.grpCurrency.ShowCaption = false;
            this.grpCurrency.Size = new System.Drawing.Size(746, 90);
            this.grpCurrency.TabIndex = 2;
            this.grpCurrency.Text = "groupControl1";
            // 
            // cheCurrency
            // 
            this.cheCurrency.EditValue = true;
            this.cheCurrency.Location = new System.Drawing.Point(16, 67);
            this.cheCurrency.Name = "cheCurrency";
            this.cheCurrency.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheCurrency.Size = new System.Drawing.Size(512, 19);
            this.cheCurrency.TabIndex = 1;
            // 
            // lblArtikel5
            // 
            this.lblArtikel5.AutoSize = true;
            this.lblArtikel5.Location = new System.Drawing.Point(15, 12);
            this.lblArtikel5.Name = "lblArtikel5";
            this.lblArtikel5.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel5.TabIndex = 0;
            this.lblArtikel5.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpHTML
            // 
            this.grpHTML.Controls.Add(this.cheHTMLErase);
            this.grpHTML.Controls.Add(this.lblArtikel4);
            this.grpHTML.Location = new System.Drawing.Point(3, 3);
            this.grpHTML.Name = "grpHTML";
            this.grpHTML.ShowCaption = false;
            this.grpHTML.Size = new System.Drawing.Size(746, 63);
            this.grpHTML.TabIndex = 0;
            this.grpHTML.Text = "groupControl1";
            // 
            // cheHTMLErase
            // 
            this.cheHTMLErase.Location = new System.Drawing.Point(16, 41);
            this.cheHTMLErase.Name = "cheHTMLErase";
            this.cheHTMLErase.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheHTMLErase.Size = new System.Drawing.Size(512, 19);
            this.cheHTMLErase.TabIndex = 1;
            // 
            // lblArtikel4
            // 
            this.lblArtikel4.AutoSize = true;
            this.lblArtikel4.Location = new System.Drawing.Point(15, 12);
            this.lblArtikel4.Name = "lblArtikel4";
            this.lblArtikel4.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel4.TabIndex = 0;
            this.lblArtikel4.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpArtikelAllgemein2
            // 
            this.wpArtikelAllgemein2.Controls.Add(this.grpArtikelPortalkat);
            this.wpArtikelAllgemein2.Controls.Add(this.grpSuppressActualyze);
            this.wpArtikelAllgemein2.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpArtikelAllgemein2.Name = "wpArtikelAllgemein2";
            this.wpArtikelAllgemein2.Size = new System.Drawing.Size(752, 352);
            this.wpArtikelAllgemein2.Text = "!! MISSING TRANSLATION !!";
            this.wpArtikelAllgemein2.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpArtikelAllgemein2_PageValidating);
            // 
            // grpArtikelPortalkat
            // 
            this.grpArtikelPortalkat.Controls.Add(this.cheArtikelPortalkat);
            this.grpArtikelPortalkat.Controls.Add(this.lblArtikel8);
            this.grpArtikelPortalkat.Location = new System.Drawing.Point(3, 219);
            this.grpArtikelPortalkat.Name = "grpArtikelPortalkat";
            this.grpArtikelPortalkat.ShowCaption = false;
            this.grpArtikelPortalkat.Size = new System.Drawing.Size(746, 134);
            this.grpArtikelPortalkat.TabIndex = 2;
            this.grpArtikelPortalkat.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheArtikelPortalkat
            // 
            this.cheArtikelPortalkat.Location = new System.Drawing.Point(5, 109);
            this.cheArtikelPortalkat.Name = "cheArtikelPortalkat";
            this.cheArtikelPortalkat.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheArtikelPortalkat.Size = new System.Drawing.Size(572, 19);
            this.cheArtikelPortalkat.TabIndex = 1;
            // 
            // lblArtikel8
            // 
            this.lblArtikel8.AutoSize = true;
            this.lblArtikel8.Location = new System.Drawing.Point(6, 2);
            this.lblArtikel8.Name = "lblArtikel8";
            this.lblArtikel8.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel8.TabIndex = 0;
            this.lblArtikel8.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpSuppressActualyze
            // 
            this.grpSuppressActualyze.Controls.Add(this.lblSuppressAcutalyzeDo);
            this.grpSuppressActualyze.Controls.Add(this.lblSuppressAcutalyze);
            this.grpSuppressActualyze.Controls.Add(this.txtArtikelSyncCooldown);
            this.grpSuppressActualyze.Controls.Add(this.cheSuppressActualyze);
            this.grpSuppressActualyze.Controls.Add(this.lblArtikel7);
            this.grpSuppressActualyze.Controls.Add(this.picSuppressActualyze);
            this.grpSuppressActualyze.Location = new System.Drawing.Point(3, 3);
            this.grpSuppressActualyze.Name = "grpSuppressActualyze";
            this.grpSuppressActualyze.ShowCaption = false;
            this.grpSuppressActualyze.Size = new System.Drawing.Size(746, 210);
            this.grpSuppressActualyze.TabIndex = 1;
            this.grpSuppressActualyze.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSuppressAcutalyzeDo
            // 
            this.lblSuppressAcutalyzeDo.AutoSize = true;
            this.lblSuppressAcutalyzeDo.Location = new System.Drawing.Point(161, 187);
            this.lblSuppressAcutalyzeDo.Name = "lblSuppressAcutalyzeDo";
            this.lblSuppressAcutalyzeDo.Size = new System.Drawing.Size(144, 13);
            this.lblSuppressAcutalyzeDo.TabIndex = 32;
            this.lblSuppressAcutalyzeDo.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSuppressAcutalyze
            // 
            this.lblSuppressAcutalyze.AutoSize = true;
            this.lblSuppressAcutalyze.Location = new System.Drawing.Point(6, 187);
            this.lblSuppressAcutalyze.Name = "lblSuppressAcutalyze";
            this.lblSuppressAcutalyze.Size = new System.Drawing.Size(144, 13);
            this.lblSuppressAcutalyze.TabIndex = 31;
            this.lblSuppressAcutalyze.Text = "!! MISSING TRANSLATION !!";
            // 
            // txtArtikelSyncCooldown
            // 
            this.txtArtikelSyncCooldown.Enabled = false;
            this.txtArtikelSyncCooldown.Location = new System.Drawing.Point(113, 184);
            this.txtArtikelSyncCooldown.Name = "txtArtikelSyncCooldown";
            this.txtArtikelSyncCooldown.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtArtikelSyncCooldown.Properties.Mask.BeepOnError = true;
            this.txtArtikelSyncCooldown.Properties.Mask.EditMask = "d";
            this.txtArtikelSyncCooldown.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtArtikelSyncCooldown.Size = new System.Drawing.Size(42, 20);
            this.txtArtikelSyncCooldown.TabIndex = 30;
            // 
            // cheSuppressActualyze
            // 
            this.cheSuppressActualyze.Location = new System.Drawing.Point(7, 165);
            this.cheSuppressActualyze.Name = "cheSuppressActualyze";
            this.cheSuppressActualyze.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheSuppressActualyze.Size = new System.Drawing.Size(571, 19);
            this.cheSuppressActualyze.TabIndex = 2;
            // 
            // lblArtikel7
            // 
            this.lblArtikel7.AutoSize = true;
            this.lblArtikel7.Location = new System.Drawing.Point(6, 2);
            this.lblArtikel7.Name = "lblArtikel7";
            this.lblArtikel7.Size = new System.Drawing.Size(144, 13);
            this.lblArtikel7.TabIndex = 1;
            this.lblArtikel7.Text = "!! MISSING TRANSLATION !!";
            // 
            // picSuppressActualyze
            // 
            this.picSuppressActualyze.EditValue = global::Draderel.Properties.Resources.artikelaktualisierung;
            this.picSuppressActualyze.Location = new System.Drawing.Point(607, 23);
            this.picSuppressActualyze.Name = "picSuppressActualyze";
            this.picSuppressActualyze.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuppressActualyze.Properties.Appearance.Options.UseBackColor = true;
            this.picSuppressActualyze.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuppressActualyze.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picSuppressActualyze.Size = new System.Drawing.Size(100, 96);
            this.picSuppressActualyze.TabIndex = 0;
            // 
            // wpKategorieMapping
            // 
            this.wpKategorieMapping.Controls.Add(this.pbLoadCategories);
            this.wpKategorieMapping.Controls.Add(this.dgvCategoryMapping);
            this.wpKategorieMapping.Controls.Add(this.label6);
            this.wpKategorieMapping.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpKategorieMapping.Name = "wpKategorieMapping";
            this.wpKategorieMapping.Size = new System.Drawing.Size(752, 352);
            this.wpKategorieMapping.Text = "!! MISSING TRANSLATION !!";
            this.wpKategorieMapping.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpKategorieMapping_PageValidating);
            // 
            // pbLoadCategories
            // 
            this.pbLoadCategories.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbLoadCategories.Appearance.Options.UseBackColor = true;
            this.pbLoadCategories.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pbLoadCategories.AppearanceCaption.Options.UseFont = true;
            this.pbLoadCategories.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pbLoadCategories.AppearanceDescription.Options.UseFont = true;
            this.pbLoadCategories.Caption = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories.Description = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories.Location = new System.Drawing.Point(282, 148);
            this.pbLoadCategories.Name = "pbLoadCategories";
            this.pbLoadCategories.Size = new System.Drawing.Size(246, 66);
            this.pbLoadCategories.TabIndex = 4;
            this.pbLoadCategories.Text = "progressPanel1";
            // 
            // dgvCategoryMapping
            // 
            this.dgvCategoryMapping.AllowUserToAddRows = false;
            this.dgvCategoryMapping.AllowUserToDeleteRows = false;
            this.dgvCategoryMapping.AllowUserToResizeColumns = false;
            this.dgvCategoryMapping.AllowUserToResizeRows = false;
            this.dgvCategoryMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCategoryMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCategoryMapping.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCategoryMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategoryMapping.ColumnHeadersVisible = false;
            this.dgvCategoryMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txeKategorie,
            this.picKatMap,
            this.txeMPKategorie,
            this.btnZuordnen,
            this.txeCategorieId});
            this.dgvCategoryMapping.Location = new System.Drawing.Point(3, 36);
            this.dgvCategoryMapping.Name = "dgvCategoryMapping";
            this.dgvCategoryMapping.RowHeadersVisible = false;
            this.dgvCategoryMapping.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvCategoryMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCategoryMapping.Size = new System.Drawing.Size(746, 313);
            this.dgvCategoryMapping.TabIndex = 3;
            this.dgvCategoryMapping.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCategoryMapping_CellContentClick);
            // 
            // txeKategorie
            // 
            this.txeKategorie.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.txeKategorie.HeaderText = "txeKategorie";
            this.txeKategorie.Name = "txeKategorie";
            this.txeKategorie.ReadOnly = true;
            // 
            // picKatMap
            // 
            this.picKatMap.Description = "picKatMap";
            this.picKatMap.HeaderText = "Column1";
            this.picKatMap.MinimumWidth = 22;
            this.picKatMap.Name = "picKatMap";
            this.picKatMap.ReadOnly = true;
            this.picKatMap.Width = 22;
            // 
            // txeMPKategorie
            // 
            this.txeMPKategorie.HeaderText = "txeMPKategorie";
            this.txeMPKategorie.Name = "txeMPKategorie";
            this.txeMPKategorie.ReadOnly = true;
            this.txeMPKategorie.Width = 150;
            // 
            // btnZuordnen
            // 
            this.btnZuordnen.HeaderText = "btnZuordnen";
            this.btnZuordnen.MinimumWidth = 70;
            this.btnZuordnen.Name = "btnZuordnen";
            this.btnZuordnen.Width = 70;
            // 
            // txeCategorieId
            // 
            this.txeCategorieId.HeaderText = "txeCategorieId";
            this.txeCategorieId.MinimumWidth = 2;
            this.txeCategorieId.Name = "txeCategorieId";
            this.txeCategorieId.ReadOnly = true;
            this.txeCategorieId.Visible = false;
            this.txeCategorieId.Width = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpPortalRequired
            // 
            this.wpPortalRequired.Controls.Add(this.pbLoadCategories2);
            this.wpPortalRequired.Controls.Add(this.dgvCategoryPortalRequired);
            this.wpPortalRequired.Controls.Add(this.lblPortalkat1);
            this.wpPortalRequired.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpPortalRequired.Name = "wpPortalRequired";
            this.wpPortalRequired.Size = new System.Drawing.Size(752, 352);
            this.wpPortalRequired.Text = "!! MISSING TRANSLATION !!";
            this.wpPortalRequired.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpPortalRequired_PageValidating);
            // 
            // pbLoadCategories2
            // 
            this.pbLoadCategories2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbLoadCategories2.Appearance.Options.UseBackColor = true;
            this.pbLoadCategories2.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pbLoadCategories2.AppearanceCaption.Options.UseFont = true;
            this.pbLoadCategories2.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pbLoadCategories2.AppearanceDescription.Options.UseFont = true;
            this.pbLoadCategories2.Caption = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories2.Description = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories2.Location = new System.Drawing.Point(282, 176);
            this.pbLoadCategories2.Name = "pbLoadCategories2";
            this.pbLoadCategories2.Size = new System.Drawing.Size(246, 66);
            this.pbLoadCategories2.TabIndex = 5;
            this.pbLoadCategories2.Text = "progressPanel1";
            // 
            // dgvCategoryPortalRequired
            // 
            this.dgvCategoryPortalRequired.AllowUserToAddRows = false;
            this.dgvCategoryPortalRequired.AllowUserToDeleteRows = false;
            this.dgvCategoryPortalRequired.AllowUserToResizeColumns = false;
            this.dgvCategoryPortalRequired.AllowUserToResizeRows = false;
            this.dgvCategoryPortalRequired.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCategoryPortalRequired.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCategoryPortalRequired.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCategoryPortalRequired.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategoryPortalRequired.ColumnHeadersVisible = false;
            this.dgvCategoryPortalRequired.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewButtonColumn1,
            this.dataGridViewTextBoxColumn3});
            this.dgvCategoryPortalRequired.Location = new System.Drawing.Point(3, 90);
            this.dgvCategoryPortalRequired.Name = "dgvCategoryPortalRequired";
            this.dgvCategoryPortalRequired.RowHeadersVisible = false;
            this.dgvCategoryPortalRequired.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvCategoryPortalRequired.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCategoryPortalRequired.Size = new System.Drawing.Size(746, 259);
            this.dgvCategoryPortalRequired.TabIndex = 4;
            this.dgvCategoryPortalRequired.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCategoryPortalRequired_CellContentClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "txeKategorie";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.Description = "picKatMap";
            this.dataGridViewImageColumn1.HeaderText = "Column1";
            this.dataGridViewImageColumn1.MinimumWidth = 22;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.ReadOnly = true;
            this.dataGridViewImageColumn1.Width = 22;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "txeMPKategorie";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 150;
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "btnZuordnen";
            this.dataGridViewButtonColumn1.MinimumWidth = 70;
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Width = 70;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "txeCategorieId";
            this.dataGridViewTextBoxColumn3.MinimumWidth = 2;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Visible = false;
            this.dataGridViewTextBoxColumn3.Width = 2;
            // 
            // lblPortalkat1
            // 
            this.lblPortalkat1.AutoSize = true;
            this.lblPortalkat1.Location = new System.Drawing.Point(23, 10);
            this.lblPortalkat1.Name = "lblPortalkat1";
            this.lblPortalkat1.Size = new System.Drawing.Size(144, 13);
            this.lblPortalkat1.TabIndex = 3;
            this.lblPortalkat1.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpPortalOptional
            // 
            this.wpPortalOptional.Controls.Add(this.pbLoadCategories3);
            this.wpPortalOptional.Controls.Add(this.dgvCategoryPortalOptional);
            this.wpPortalOptional.Controls.Add(this.lblPortalkat2);
            this.wpPortalOptional.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpPortalOptional.Name = "wpPortalOptional";
            this.wpPortalOptional.Size = new System.Drawing.Size(752, 352);
            this.wpPortalOptional.Text = "!! MISSING TRANSLATION !!";
            // 
            // pbLoadCategories3
            // 
            this.pbLoadCategories3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbLoadCategories3.Appearance.Options.UseBackColor = true;
            this.pbLoadCategories3.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pbLoadCategories3.AppearanceCaption.Options.UseFont = true;
            this.pbLoadCategories3.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pbLoadCategories3.AppearanceDescription.Options.UseFont = true;
            this.pbLoadCategories3.Caption = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories3.Description = "!! MISSING TRANSLATION !!";
            this.pbLoadCategories3.Location = new System.Drawing.Point(282, 176);
            this.pbLoadCategories3.Name = "pbLoadCategories3";
            this.pbLoadCategories3.Size = new System.Drawing.Size(246, 66);
            this.pbLoadCategories3.TabIndex = 6;
            this.pbLoadCategories3.Text = "progressPanel1";
            // 
            // dgvCategoryPortalOptional
            // 
            this.dgvCategoryPortalOptional.AllowUserToAddRows = false;
            this.dgvCategoryPortalOptional.AllowUserToDeleteRows = false;
            this.dgvCategoryPortalOptional.AllowUserToResizeColumns = false;
            this.dgvCategoryPortalOptional.AllowUserToResizeRows = false;
            this.dgvCategoryPortalOptional.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvCategoryPortalOptional.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCategoryPortalOptional.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvCategoryPortalOptional.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCategoryPortalOptional.ColumnHeadersVisible = false;
            this.dgvCategoryPortalOptional.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewImageColumn2,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewButtonColumn2,
            this.dataGridViewTextBoxColumn6});
            this.dgvCategoryPortalOptional.Location = new System.Drawing.Point(3, 90);
            this.dgvCategoryPortalOptional.Name = "dgvCategoryPortalOptional";
            this.dgvCategoryPortalOptional.RowHeadersVisible = false;
            this.dgvCategoryPortalOptional.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvCategoryPortalOptional.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCategoryPortalOptional.Size = new System.Drawing.Size(746, 259);
            this.dgvCategoryPortalOptional.TabIndex = 5;
            this.dgvCategoryPortalOptional.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCategoryPortalOptional_CellContentClick);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn4.HeaderText = "txeKategorie";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewImageColumn2
            // 
            this.dataGridViewImageColumn2.Description = "picKatMap";
            this.dataGridViewImageColumn2.HeaderText = "Column1";
            this.dataGridViewImageColumn2.MinimumWidth = 22;
            this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
            this.dataGridViewImageColumn2.ReadOnly = true;
            this.dataGridViewImageColumn2.Width = 22;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "txeMPKategorie";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 150;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.HeaderText = "btnZuordnen";
            this.dataGridViewButtonColumn2.MinimumWidth = 70;
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            this.dataGridViewButtonColumn2.Width = 70;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "txeCategorieId";
            this.dataGridViewTextBoxColumn6.MinimumWidth = 2;
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Visible = false;
            this.dataGridViewTextBoxColumn6.Width = 2;
            // 
            // lblPortalkat2
            // 
            this.lblPortalkat2.AutoSize = true;
            this.lblPortalkat2.Location = new System.Drawing.Point(23, 10);
            this.lblPortalkat2.Name = "lblPortalkat2";
            this.lblPortalkat2.Size = new System.Drawing.Size(144, 13);
            this.lblPortalkat2.TabIndex = 4;
            this.lblPortalkat2.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpTextspinning
            // 
            this.wpTextspinning.Controls.Add(this.grpTextspinning);
            this.wpTextspinning.Controls.Add(this.lblTextspining2);
            this.wpTextspinning.Controls.Add(this.lblTextspinning);
            this.wpTextspinning.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpTextspinning.Name = "wpTextspinning";
            this.wpTextspinning.Size = new System.Drawing.Size(752, 352);
            this.wpTextspinning.Text = "!! MISSING TRANSLATION !!";
            this.wpTextspinning.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpTextspinning_PageValidating);
            // 
            // grpTextspinning
            // 
            this.grpTextspinning.Controls.Add(this.lblTextspinning3);
            this.grpTextspinning.Controls.Add(this.cheTextspinning);
            this.grpTextspinning.Enabled = false;
            this.grpTextspinning.Location = new System.Drawing.Point(28, 87);
            this.grpTextspinning.Name = "grpTextspinning";
            this.grpTextspinning.ShowCaption = false;
            this.grpTextspinning.Size = new System.Drawing.Size(694, 262);
            this.grpTextspinning.TabIndex = 2;
            this.grpTextspinning.Text = "groupControl1";
            // 
            // lblTextspinning3
            // 
            this.lblTextspinning3.AutoSize = true;
            this.lblTextspinning3.Location = new System.Drawing.Point(18, 37);
            this.lblTextspinning3.Name = "lblTextspinning3";
            this.lblTextspinning3.Size = new System.Drawing.Size(144, 13);
            this.lblTextspinning3.TabIndex = 1;
            this.lblTextspinning3.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheTextspinning
            // 
            this.cheTextspinning.Location = new System.Drawing.Point(19, 204);
            this.cheTextspinning.Name = "cheTextspinning";
            this.cheTextspinning.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheTextspinning.Size = new System.Drawing.Size(644, 19);
            this.cheTextspinning.TabIndex = 0;
            // 
            // lblTextspining2
            // 
            this.lblTextspining2.AutoSize = true;
            this.lblTextspining2.Location = new System.Drawing.Point(25, 47);
            this.lblTextspining2.Name = "lblTextspining2";
            this.lblTextspining2.Size = new System.Drawing.Size(144, 13);
            this.lblTextspining2.TabIndex = 1;
            this.lblTextspining2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblTextspinning
            // 
            this.lblTextspinning.AutoSize = true;
            this.lblTextspinning.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTextspinning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblTextspinning.Location = new System.Drawing.Point(23, 10);
            this.lblTextspinning.Name = "lblTextspinning";
            this.lblTextspinning.Size = new System.Drawing.Size(281, 25);
            this.lblTextspinning.TabIndex = 0;
            this.lblTextspinning.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpKatalogdaten
            // 
            this.wpKatalogdaten.Controls.Add(this.grpKatalogdaten);
            this.wpKatalogdaten.Controls.Add(this.lblKatalogdaten2);
            this.wpKatalogdaten.Controls.Add(this.lblKatalogdaten);
            this.wpKatalogdaten.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpKatalogdaten.Name = "wpKatalogdaten";
            this.wpKatalogdaten.Size = new System.Drawing.Size(752, 352);
            this.wpKatalogdaten.Text = "!! MISSING TRANSLATION !!";
            this.wpKatalogdaten.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpKatalogdaten_PageValidating);
            // 
            // grpKatalogdaten
            // 
            this.grpKatalogdaten.Controls.Add(this.lblKatalogdaten4);
            this.grpKatalogdaten.Controls.Add(this.grpIcecat);
            this.grpKatalogdaten.Controls.Add(this.lblKatalogdatenIntervall);
            this.grpKatalogdaten.Controls.Add(this.cheKatalogdaten);
            this.grpKatalogdaten.Controls.Add(this.lblKatalogdaten3);
            this.grpKatalogdaten.Controls.Add(this.cbeKatalogdatenUpdateIntervall);
            this.grpKatalogdaten.Enabled = false;
            this.grpKatalogdaten.Location = new System.Drawing.Point(28, 87);
            this.grpKatalogdaten.Name = "grpKatalogdaten";
            this.grpKatalogdaten.ShowCaption = false;
            this.grpKatalogdaten.Size = new System.Drawing.Size(694, 262);
            this.grpKatalogdaten.TabIndex = 3;
            this.grpKatalogdaten.Text = "groupControl1";
            // 
            // lblKatalogdaten4
            // 
            this.lblKatalogdaten4.AutoSize = true;
            this.lblKatalogdaten4.Location = new System.Drawing.Point(27, 188);
            this.lblKatalogdaten4.Name = "lblKatalogdaten4";
            this.lblKatalogdaten4.Size = new System.Drawing.Size(148, 13);
            this.lblKatalogdaten4.TabIndex = 35;
            this.lblKatalogdaten4.Text = "!! MISSING TRANSLATION !!:";
            // 
            // grpIcecat
            // 
            this.grpIcecat.Controls.Add(this.lblIcecatlanguage);
            this.grpIcecat.Controls.Add(this.lblIcecatPass);
            this.grpIcecat.Controls.Add(this.lblIcecatUser);
            this.grpIcecat.Controls.Add(this.txtIcecatFullUsername);
            this.grpIcecat.Controls.Add(this.txtIcecatFullPassword);
            this.grpIcecat.Controls.Add(this.cbeIcecatPreferedLanguage);
            this.grpIcecat.Enabled = false;
            this.grpIcecat.Location = new System.Drawing.Point(21, 204);
            this.grpIcecat.Name = "grpIcecat";
            this.grpIcecat.Size = new System.Drawing.Size(653, 53);
            this.grpIcecat.TabIndex = 34;
            this.grpIcecat.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblIcecatlanguage
            // 
            this.lblIcecatlanguage.AutoSize = true;
            this.lblIcecatlanguage.Location = new System.Drawing.Point(396, 27);
            this.lblIcecatlanguage.Name = "lblIcecatlanguage";
            this.lblIcecatlanguage.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatlanguage.TabIndex = 2;
            this.lblIcecatlanguage.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblIcecatPass
            // 
            this.lblIcecatPass.AutoSize = true;
            this.lblIcecatPass.Location = new System.Drawing.Point(204, 27);
            this.lblIcecatPass.Name = "lblIcecatPass";
            this.lblIcecatPass.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatPass.TabIndex = 1;
            this.lblIcecatPass.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblIcecatUser
            // 
            this.lblIcecatUser.AutoSize = true;
            this.lblIcecatUser.Location = new System.Drawing.Point(6, 27);
            this.lblIcecatUser.Name = "lblIcecatUser";
            this.lblIcecatUser.Size = new System.Drawing.Size(148, 13);
            this.lblIcecatUser.TabIndex = 0;
            this.lblIcecatUser.Text = "!! MISSING TRANSLATION !!:";
            // 
            // txtIcecatFullUsername
            // 
            this.txtIcecatFullUsername.Location = new System.Drawing.Point(66, 24);
            this.txtIcecatFullUsername.Name = "txtIcecatFullUsername";
            this.txtIcecatFullUsername.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtIcecatFullUsername.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtIcecatFullUsername.Size = new System.Drawing.Size(132, 20);
            this.txtIcecatFullUsername.TabIndex = 31;
            // 
            // txtIcecatFullPassword
            // 
            this.txtIcecatFullPassword.Location = new System.Drawing.Point(265, 24);
            this.txtIcecatFullPassword.Name = "txtIcecatFullPassword";
            this.txtIcecatFullPassword.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtIcecatFullPassword.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtIcecatFullPassword.Properties.UseSystemPasswordChar = true;
            this.txtIcecatFullPassword.Size = new System.Drawing.Size(125, 20);
            this.txtIcecatFullPassword.TabIndex = 32;
            // 
            // lblKatalogdatenIntervall
            // 
            this.lblKatalogdatenIntervall.AutoSize = true;
            this.lblKatalogdatenIntervall.Location = new System.Drawing.Point(373, 155);
            this.lblKatalogdatenIntervall.Name = "lblKatalogdatenIntervall";
            this.lblKatalogdatenIntervall.Size = new System.Drawing.Size(148, 13);
            this.lblKatalogdatenIntervall.TabIndex = 33;
            this.lblKatalogdatenIntervall.Text = "!! MISSING TRANSLATION !!:";
            // 
            // cheKatalogdaten
            // 
            this.cheKatalogdaten.Location = new System.Drawing.Point(19, 152);
            this.cheKatalogdaten.Name = "cheKatalogdaten";
            this.cheKatalogdaten.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheKatalogdaten.Size = new System.Drawing.Size(336, 19);
            this.cheKatalogdaten.TabIndex = 3;
            // 
            // lblKatalogdaten3
            // 
            this.lblKatalogdaten3.AutoSize = true;
            this.lblKatalogdaten3.Location = new System.Drawing.Point(18, 13);
            this.lblKatalogdaten3.Name = "lblKatalogdaten3";
            this.lblKatalogdaten3.Size = new System.Drawing.Size(144, 13);
            this.lblKatalogdaten3.TabIndex = 2;
            this.lblKatalogdaten3.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblKatalogdaten2
            // 
            this.lblKatalogdaten2.AutoSize = true;
            this.lblKatalogdaten2.Location = new System.Drawing.Point(25, 47);
            this.lblKatalogdaten2.Name = "lblKatalogdaten2";
            this.lblKatalogdaten2.Size = new System.Drawing.Size(144, 13);
            this.lblKatalogdaten2.TabIndex = 2;
            this.lblKatalogdaten2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblKatalogdaten
            // 
            this.lblKatalogdaten.AutoSize = true;
            this.lblKatalogdaten.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKatalogdaten.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblKatalogdaten.Location = new System.Drawing.Point(23, 10);
            this.lblKatalogdaten.Name = "lblKatalogdaten";
            this.lblKatalogdaten.Size = new System.Drawing.Size(281, 25);
            this.lblKatalogdaten.TabIndex = 1;
            this.lblKatalogdaten.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpEANVerwaltung
            // 
            this.wpEANVerwaltung.Controls.Add(this.grpEANVerwaltung);
            this.wpEANVerwaltung.Controls.Add(this.lblEANVerwaltung2);
            this.wpEANVerwaltung.Controls.Add(this.lblEANVerwaltung);
            this.wpEANVerwaltung.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpEANVerwaltung.Name = "wpEANVerwaltung";
            this.wpEANVerwaltung.Size = new System.Drawing.Size(752, 352);
            this.wpEANVerwaltung.Text = "!! MISSING TRANSLATION !!";
            this.wpEANVerwaltung.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpEANVerwaltung_PageValidating);
            // 
            // grpEANVerwaltung
            // 
            this.grpEANVerwaltung.Controls.Add(this.cheEANVerwaltung);
            this.grpEANVerwaltung.Controls.Add(this.lblEANVerwaltung3);
            this.grpEANVerwaltung.Enabled = false;
            this.grpEANVerwaltung.Location = new System.Drawing.Point(28, 87);
            this.grpEANVerwaltung.Name = "grpEANVerwaltung";
            this.grpEANVerwaltung.ShowCaption = false;
            this.grpEANVerwaltung.Size = new System.Drawing.Size(694, 262);
            this.grpEANVerwaltung.TabIndex = 3;
            this.grpEANVerwaltung.Text = "groupControl1";
            // 
            // cheEANVerwaltung
            // 
            this.cheEANVerwaltung.Location = new System.Drawing.Point(19, 212);
            this.cheEANVerwaltung.Name = "cheEANVerwaltung";
            this.cheEANVerwaltung.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheEANVerwaltung.Size = new System.Drawing.Size(653, 19);
            this.cheEANVerwaltung.TabIndex = 4;
            // 
            // lblEANVerwaltung3
            // 
            this.lblEANVerwaltung3.AutoSize = true;
            this.lblEANVerwaltung3.Location = new System.Drawing.Point(18, 37);
            this.lblEANVerwaltung3.Name = "lblEANVerwaltung3";
            this.lblEANVerwaltung3.Size = new System.Drawing.Size(144, 13);
            this.lblEANVerwaltung3.TabIndex = 3;
            this.lblEANVerwaltung3.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblEANVerwaltung2
            // 
            this.lblEANVerwaltung2.AutoSize = true;
            this.lblEANVerwaltung2.Location = new System.Drawing.Point(25, 47);
            this.lblEANVerwaltung2.Name = "lblEANVerwaltung2";
            this.lblEANVerwaltung2.Size = new System.Drawing.Size(144, 13);
            this.lblEANVerwaltung2.TabIndex = 2;
            this.lblEANVerwaltung2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblEANVerwaltung
            // 
            this.lblEANVerwaltung.AutoSize = true;
            this.lblEANVerwaltung.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEANVerwaltung.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblEANVerwaltung.Location = new System.Drawing.Point(23, 10);
            this.lblEANVerwaltung.Name = "lblEANVerwaltung";
            this.lblEANVerwaltung.Size = new System.Drawing.Size(281, 25);
            this.lblEANVerwaltung.TabIndex = 1;
            this.lblEANVerwaltung.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpBenachrichtigung
            // 
            this.wpBenachrichtigung.Controls.Add(this.grpBenachrichtigung);
            this.wpBenachrichtigung.Controls.Add(this.lblBenachrichtigung2);
            this.wpBenachrichtigung.Controls.Add(this.lblBenachrichtigung);
            this.wpBenachrichtigung.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpBenachrichtigung.Name = "wpBenachrichtigung";
            this.wpBenachrichtigung.Size = new System.Drawing.Size(752, 352);
            this.wpBenachrichtigung.Text = "!! MISSING TRANSLATION !!";
            this.wpBenachrichtigung.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpBenachrichtigung_PageValidating);
            // 
            // grpBenachrichtigung
            // 
            this.grpBenachrichtigung.Controls.Add(this.grpEMail);
            this.grpBenachrichtigung.Controls.Add(this.grpSMS);
            this.grpBenachrichtigung.Controls.Add(this.lblBenachrichtigung4);
            this.grpBenachrichtigung.Controls.Add(this.lblBenachrichtigung3);
            this.grpBenachrichtigung.Enabled = false;
            this.grpBenachrichtigung.Location = new System.Drawing.Point(28, 87);
            this.grpBenachrichtigung.Name = "grpBenachrichtigung";
            this.grpBenachrichtigung.ShowCaption = false;
            this.grpBenachrichtigung.Size = new System.Drawing.Size(694, 262);
            this.grpBenachrichtigung.TabIndex = 3;
            this.grpBenachrichtigung.Text = "groupControl1";
            // 
            // grpEMail
            // 
            this.grpEMail.Controls.Add(this.lblBenachrichtigung5);
            this.grpEMail.Controls.Add(this.cheBenachrichtigungUseEMail);
            this.grpEMail.Controls.Add(this.btnBenachrichtigungEMailSettings);
            this.grpEMail.Location = new System.Drawing.Point(357, 157);
            this.grpEMail.Name = "grpEMail";
            this.grpEMail.Size = new System.Drawing.Size(315, 100);
            this.grpEMail.TabIndex = 7;
            this.grpEMail.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBenachrichtigung5
            // 
            this.lblBenachrichtigung5.AutoSize = true;
            this.lblBenachrichtigung5.Location = new System.Drawing.Point(23, 46);
            this.lblBenachrichtigung5.Name = "lblBenachrichtigung5";
            this.lblBenachrichtigung5.Size = new System.Drawing.Size(144, 13);
            this.lblBenachrichtigung5.TabIndex = 31;
            this.lblBenachrichtigung5.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheBenachrichtigungUseEMail
            // 
            this.cheBenachrichtigungUseEMail.Location = new System.Drawing.Point(5, 24);
            this.cheBenachrichtigungUseEMail.Name = "cheBenachrichtigungUseEMail";
            this.cheBenachrichtigungUseEMail.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungUseEMail.Size = new System.Drawing.Size(305, 19);
            this.cheBenachrichtigungUseEMail.TabIndex = 29;
            // 
            // btnBenachrichtigungEMailSettings
            // 
            this.btnBenachrichtigungEMailSettings.Enabled = false;
            this.btnBenachrichtigungEMailSettings.Location = new System.Drawing.Point(26, 67);
            this.btnBenachrichtigungEMailSettings.Name = "btnBenachrichtigungEMailSettings";
            this.btnBenachrichtigungEMailSettings.Size = new System.Drawing.Size(129, 23);
            this.btnBenachrichtigungEMailSettings.TabIndex = 30;
            this.btnBenachrichtigungEMailSettings.Text = "!! MISSING TRANSLATION !!";
            this.btnBenachrichtigungEMailSettings.Click += new System.EventHandler(this.btnBenachrichtigungEMailSettings_Click);
            // 
            // grpSMS
            // 
            this.grpSMS.Controls.Add(this.label7);
            this.grpSMS.Controls.Add(this.lblSMSSenderMaxChars);
            this.grpSMS.Controls.Add(this.lblSMSSender);
            this.grpSMS.Controls.Add(this.cheBenachrichtigungUseSms);
            this.grpSMS.Controls.Add(this.txtSmsAbsender);
            this.grpSMS.Location = new System.Drawing.Point(21, 157);
            this.grpSMS.Name = "grpSMS";
            this.grpSMS.Size = new System.Drawing.Size(315, 100);
            this.grpSMS.TabIndex = 6;
            this.grpSMS.Text = "!! MISSING TRANSLATION !!";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(24, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 13);
            this.label7.TabIndex = 39;
            this.label7.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSMSSenderMaxChars
            // 
            this.lblSMSSenderMaxChars.AutoSize = true;
            this.lblSMSSenderMaxChars.Location = new System.Drawing.Point(242, 72);
            this.lblSMSSenderMaxChars.Name = "lblSMSSenderMaxChars";
            this.lblSMSSenderMaxChars.Size = new System.Drawing.Size(144, 13);
            this.lblSMSSenderMaxChars.TabIndex = 38;
            this.lblSMSSenderMaxChars.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSMSSender
            // 
            this.lblSMSSender.AutoSize = true;
            this.lblSMSSender.Location = new System.Drawing.Point(5, 72);
            this.lblSMSSender.Name = "lblSMSSender";
            this.lblSMSSender.Size = new System.Drawing.Size(148, 13);
            this.lblSMSSender.TabIndex = 36;
            this.lblSMSSender.Text = "!! MISSING TRANSLATION !!:";
            // 
            // cheBenachrichtigungUseSms
            // 
            this.cheBenachrichtigungUseSms.Location = new System.Drawing.Point(6, 24);
            this.cheBenachrichtigungUseSms.Name = "cheBenachrichtigungUseSms";
            this.cheBenachrichtigungUseSms.Properties.Appearance.Options.UseTextOptions = true;
            this.cheBenachrichtigungUseSms.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.cheBenachrichtigungUseSms.Properties.Caption = "!! MISSING TRANSLATION !!";
            this.cheBenachrichtigungUseSms.Size = new System.Drawing.Size(305, 19);
            this.cheBenachrichtigungUseSms.TabIndex = 35;
            // 
            // txtSmsAbsender
            // 
            this.txtSmsAbsender.Enabled = false;
            this.txtSmsAbsender.Location = new System.Drawing.Point(91, 69);
            this.txtSmsAbsender.Name = "txtSmsAbsender";
            this.txtSmsAbsender.Properties.MaxLength = 11;
            this.txtSmsAbsender.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.txtSmsAbsender.Size = new System.Drawing.Size(145, 20);
            this.txtSmsAbsender.TabIndex = 37;
            // 
            // lblBenachrichtigung4
            // 
            this.lblBenachrichtigung4.AutoSize = true;
            this.lblBenachrichtigung4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBenachrichtigung4.Location = new System.Drawing.Point(18, 129);
            this.lblBenachrichtigung4.Name = "lblBenachrichtigung4";
            this.lblBenachrichtigung4.Size = new System.Drawing.Size(155, 13);
            this.lblBenachrichtigung4.TabIndex = 5;
            this.lblBenachrichtigung4.Text = "!! MISSING TRANSLATION !!";
            this.lblBenachrichtigung4.Visible = false;
            // 
            // lblBenachrichtigung3
            // 
            this.lblBenachrichtigung3.AutoSize = true;
            this.lblBenachrichtigung3.Location = new System.Drawing.Point(18, 13);
            this.lblBenachrichtigung3.Name = "lblBenachrichtigung3";
            this.lblBenachrichtigung3.Size = new System.Drawing.Size(144, 13);
            this.lblBenachrichtigung3.TabIndex = 4;
            this.lblBenachrichtigung3.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBenachrichtigung2
            // 
            this.lblBenachrichtigung2.AutoSize = true;
            this.lblBenachrichtigung2.Location = new System.Drawing.Point(25, 47);
            this.lblBenachrichtigung2.Name = "lblBenachrichtigung2";
            this.lblBenachrichtigung2.Size = new System.Drawing.Size(144, 13);
            this.lblBenachrichtigung2.TabIndex = 2;
            this.lblBenachrichtigung2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBenachrichtigung
            // 
            this.lblBenachrichtigung.AutoSize = true;
            this.lblBenachrichtigung.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBenachrichtigung.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.lblBenachrichtigung.Location = new System.Drawing.Point(23, 10);
            this.lblBenachrichtigung.Name = "lblBenachrichtigung";
            this.lblBenachrichtigung.Size = new System.Drawing.Size(281, 25);
            this.lblBenachrichtigung.TabIndex = 1;
            this.lblBenachrichtigung.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpLieferzeiten
            // 
            this.wpLieferzeiten.Controls.Add(this.pbLoadLieferzeiten);
            this.wpLieferzeiten.Controls.Add(this.lblLieferzeiten1);
            this.wpLieferzeiten.Controls.Add(this.dgvLieferzeitMapping);
            this.wpLieferzeiten.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpLieferzeiten.Name = "wpLieferzeiten";
            this.wpLieferzeiten.Size = new System.Drawing.Size(752, 352);
            this.wpLieferzeiten.Text = "!! MISSING TRANSLATION !!";
            this.wpLieferzeiten.PageValidating += new DevExpress.XtraWizard.WizardPageValidatingEventHandler(this.wpLieferzeiten_PageValidating);
            // 
            // pbLoadLieferzeiten
            // 
            this.pbLoadLieferzeiten.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbLoadLieferzeiten.Appearance.Options.UseBackColor = true;
            this.pbLoadLieferzeiten.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.pbLoadLieferzeiten.AppearanceCaption.Options.UseFont = true;
            this.pbLoadLieferzeiten.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pbLoadLieferzeiten.AppearanceDescription.Options.UseFont = true;
            this.pbLoadLieferzeiten.Caption = "!! MISSING TRANSLATION !!";
            this.pbLoadLieferzeiten.Description = "!! MISSING TRANSLATION !!";
            this.pbLoadLieferzeiten.Location = new System.Drawing.Point(282, 183);
            this.pbLoadLieferzeiten.Name = "pbLoadLieferzeiten";
            this.pbLoadLieferzeiten.Size = new System.Drawing.Size(246, 66);
            this.pbLoadLieferzeiten.TabIndex = 5;
            this.pbLoadLieferzeiten.Text = "progressPanel1";
            // 
            // lblLieferzeiten1
            // 
            this.lblLieferzeiten1.AutoSize = true;
            this.lblLieferzeiten1.Location = new System.Drawing.Point(23, 10);
            this.lblLieferzeiten1.Name = "lblLieferzeiten1";
            this.lblLieferzeiten1.Size = new System.Drawing.Size(144, 13);
            this.lblLieferzeiten1.TabIndex = 2;
            this.lblLieferzeiten1.Text = "!! MISSING TRANSLATION !!";
            // 
            // dgvLieferzeitMapping
            // 
            this.dgvLieferzeitMapping.AllowUserToAddRows = false;
            this.dgvLieferzeitMapping.AllowUserToDeleteRows = false;
            this.dgvLieferzeitMapping.AllowUserToResizeColumns = false;
            this.dgvLieferzeitMapping.AllowUserToResizeRows = false;
            this.dgvLieferzeitMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLieferzeitMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvLieferzeitMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLieferzeitMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colLieferzeitWawi,
            this.dataGridViewComboBoxColumn1});
            this.dgvLieferzeitMapping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvLieferzeitMapping.Location = new System.Drawing.Point(3, 71);
            this.dgvLieferzeitMapping.MultiSelect = false;
            this.dgvLieferzeitMapping.Name = "dgvLieferzeitMapping";
            this.dgvLieferzeitMapping.RowHeadersVisible = false;
            this.dgvLieferzeitMapping.Size = new System.Drawing.Size(746, 278);
            this.dgvLieferzeitMapping.TabIndex = 1;
            // 
            // colLieferzeitWawi
            // 
            this.colLieferzeitWawi.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colLieferzeitWawi.FillWeight = 118.7817F;
            this.colLieferzeitWawi.HeaderText = "!! MISSING TRANSLATION !!";
            this.colLieferzeitWawi.Name = "colLieferzeitWawi";
            this.colLieferzeitWawi.ReadOnly = true;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewComboBoxColumn1.FillWeight = 81.21828F;
            this.dataGridViewComboBoxColumn1.HeaderText = "!! MISSING TRANSLATION !!";
            this.dataGridViewComboBoxColumn1.MinimumWidth = 80;
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewComboBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cbeKatalogdatenUpdateIntervall
            // 
            this.cbeKatalogdatenUpdateIntervall.Location = new System.Drawing.Point(451, 152);
            this.cbeKatalogdatenUpdateIntervall.Name = "cbeKatalogdatenUpdateIntervall";
            this.cbeKatalogdatenUpdateIntervall.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeKatalogdatenUpdateIntervall.Properties.NullText = "";
            this.cbeKatalogdatenUpdateIntervall.Properties.PopupSizeable = false;
            this.cbeKatalogdatenUpdateIntervall.Size = new System.Drawing.Size(218, 20);
            this.cbeKatalogdatenUpdateIntervall.TabIndex = 32;
            // 
            // cbeIcecatPreferedLanguage
            // 
            this.cbeIcecatPreferedLanguage.Location = new System.Drawing.Point(510, 24);
            this.cbeIcecatPreferedLanguage.Name = "cbeIcecatPreferedLanguage";
            this.cbeIcecatPreferedLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbeIcecatPreferedLanguage.Properties.NullText = "";
            this.cbeIcecatPreferedLanguage.Properties.PopupSizeable = false;
            this.cbeIcecatPreferedLanguage.Size = new System.Drawing.Size(138, 20);
            this.cbeIcecatPreferedLanguage.TabIndex = 29;
            // 
            // WizardNewShop
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 497);
            this.Controls.Add(this.wizardControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MinimumSize = new System.Drawing.Size(800, 535);
            this.Name = "WizardNewShop";
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPanelStep.Properties)).EndInit();
            this.welcomeWizardPage1.ResumeLayout(false);
            this.welcomeWizardPage1.PerformLayout();
            this.wpAllgemein.ResumeLayout(false);
            this.wpAllgemein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionCategories.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionArticle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheFunctionOrder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheShopAktiv.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShopName.Properties)).EndInit();
            this.wpWawiZugang.ResumeLayout(false);
            this.wpWawiZugang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picJTLWawi.Properties)).EndInit();
            this.wpMarktplatzZugang.ResumeLayout(false);
            this.wpMarktplatzZugang.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMarketplace.Properties)).EndInit();
            this.wpMarktplatzEinstellungen.ResumeLayout(false);
            this.wpMarktplatzEinstellungen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMarketplace2.Properties)).EndInit();
            this.wpVersandkosten.ResumeLayout(false);
            this.wpVersandkosten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picVersandkosten.Properties)).EndInit();
            this.wpVersandklassenMapping.ResumeLayout(false);
            this.wpVersandklassenMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvVersandKlassenMapping)).EndInit();
            this.wpZahlungsarten.ResumeLayout(false);
            this.wpZahlungsarten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvZahlungsarten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picZahlungsarten.Properties)).EndInit();
            this.wpBestellungen1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpOrderState)).EndInit();
            this.grpOrderState.ResumeLayout(false);
            this.grpOrderState.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheEditable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chePending.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMarketname)).EndInit();
            this.grpMarketname.ResumeLayout(false);
            this.grpMarketname.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheAddMarketplaceName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBestellnummer)).EndInit();
            this.grpBestellnummer.ResumeLayout(false);
            this.grpBestellnummer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBestellNr.Properties)).EndInit();
            this.wpBestellungen2.ResumeLayout(false);
            this.wpBestellungen2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpCheckProcent)).EndInit();
            this.grpCheckProcent.ResumeLayout(false);
            this.grpCheckProcent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDifferenceLimit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPCMaps.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheCheckLieferadressen.Properties)).EndInit();
            this.wpTemplates.ResumeLayout(false);
            this.wpTemplates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTemplate.Properties)).EndInit();
            this.wpArtikelAllgemein.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpTranslate)).EndInit();
            this.grpTranslate.ResumeLayout(false);
            this.grpTranslate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtGoogelTranslatorKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheTranslate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCurrency)).EndInit();
            this.grpCurrency.ResumeLayout(false);
            this.grpCurrency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheCurrency.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpHTML)).EndInit();
            this.grpHTML.ResumeLayout(false);
            this.grpHTML.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheHTMLErase.Properties)).EndInit();
            this.wpArtikelAllgemein2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpArtikelPortalkat)).EndInit();
            this.grpArtikelPortalkat.ResumeLayout(false);
            this.grpArtikelPortalkat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheArtikelPortalkat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSuppressActualyze)).EndInit();
            this.grpSuppressActualyze.ResumeLayout(false);
            this.grpSuppressActualyze.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtArtikelSyncCooldown.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSuppressActualyze.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuppressActualyze.Properties)).EndInit();
            this.wpKategorieMapping.ResumeLayout(false);
            this.wpKategorieMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryMapping)).EndInit();
            this.wpPortalRequired.ResumeLayout(false);
            this.wpPortalRequired.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryPortalRequired)).EndInit();
            this.wpPortalOptional.ResumeLayout(false);
            this.wpPortalOptional.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCategoryPortalOptional)).EndInit();
            this.wpTextspinning.ResumeLayout(false);
            this.wpTextspinning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpTextspinning)).EndInit();
            this.grpTextspinning.ResumeLayout(false);
            this.grpTextspinning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheTextspinning.Properties)).EndInit();
            this.wpKatalogdaten.ResumeLayout(false);
            this.wpKatalogdaten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpKatalogdaten)).EndInit();
            this.grpKatalogdaten.ResumeLayout(false);
            this.grpKatalogdaten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpIcecat)).EndInit();
            this.grpIcecat.ResumeLayout(false);
            this.grpIcecat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcecatFullPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheKatalogdaten.Properties)).EndInit();
            this.wpEANVerwaltung.ResumeLayout(false);
            this.wpEANVerwaltung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEANVerwaltung)).EndInit();
            this.grpEANVerwaltung.ResumeLayout(false);
            this.grpEANVerwaltung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheEANVerwaltung.Properties)).EndInit();
            this.wpBenachrichtigung.ResumeLayout(false);
            this.wpBenachrichtigung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBenachrichtigung)).EndInit();
            this.grpBenachrichtigung.ResumeLayout(false);
            this.grpBenachrichtigung.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpEMail)).EndInit();
            this.grpEMail.ResumeLayout(false);
            this.grpEMail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseEMail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSMS)).EndInit();
            this.grpSMS.ResumeLayout(false);
            this.grpSMS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheBenachrichtigungUseSms.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSmsAbsender.Properties)).EndInit();
            this.wpLieferzeiten.ResumeLayout(false);
            this.wpLieferzeiten.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLieferzeitMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeKatalogdatenUpdateIntervall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIcecatPreferedLanguage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private System.Windows.Forms.Label lblWelcome5;
        private System.Windows.Forms.Label lblWelcome6;
        private System.Windows.Forms.Label lblWelcome4;
        private System.Windows.Forms.Label lblwelcome3;
        private System.Windows.Forms.Label lblwelcome2;
        private System.Windows.Forms.LinkLabel lnkForum;
        private System.Windows.Forms.LinkLabel lnkDocu;
        private DevExpress.XtraWizard.WizardPage wpAllgemein;
        private DevExpress.XtraWizard.WizardPage wpWawiZugang;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraWizard.WizardPage wpMarktplatzZugang;
        private DevExpress.XtraWizard.WizardPage wpMarktplatzEinstellungen;
        private DevExpress.XtraWizard.WizardPage wpVersandkosten;
        private DevExpress.XtraWizard.WizardPage wpVersandklassenMapping;
        private DevExpress.XtraWizard.WizardPage wpZahlungsarten;
        private DevExpress.XtraWizard.WizardPage wpBestellungen1;
        private DevExpress.XtraWizard.WizardPage wpBestellungen2;
        private DevExpress.XtraWizard.WizardPage wpTemplates;
        private DevExpress.XtraWizard.WizardPage wpArtikelAllgemein;
        private DevExpress.XtraWizard.WizardPage wpArtikelAllgemein2;
        private DevExpress.XtraWizard.WizardPage wpLieferzeiten;
        private DevExpress.XtraWizard.WizardPage wpKategorieMapping;
        private DevExpress.XtraEditors.PictureEdit picJTLWawi;
        private System.Windows.Forms.Label lblWawiZugangDescription;
        private System.Windows.Forms.Panel wawiPanel;
        private System.Windows.Forms.Panel marketPanel;
        private DevExpress.XtraEditors.PictureEdit picMarketplace;
        private System.Windows.Forms.Label lblMarketplaceHeader;
        private System.Windows.Forms.Panel marketSettingsPanel;
        private DevExpress.XtraEditors.PictureEdit picMarketplace2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView dgvVersandKlassenMapping;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVersandklasseWawi;
        private System.Windows.Forms.DataGridViewComboBoxColumn colMapping;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.PictureEdit picVersandkosten;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.PictureEdit picZahlungsarten;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.GroupControl grpOrderState;
        private DevExpress.XtraEditors.GroupControl grpMarketname;
        private DevExpress.XtraEditors.GroupControl grpBestellnummer;
        private DevExpress.XtraEditors.PictureEdit picArtikelFilter;
        private System.Windows.Forms.Label lblArtikel1;
        private DevExpress.XtraEditors.PictureEdit picPreisanpassung;
        private System.Windows.Forms.Label lblArtikel2;
        private System.Windows.Forms.Label lblArtikel3;
        private DevExpress.XtraEditors.PictureEdit picTemplate;
        private DevExpress.XtraEditors.GroupControl grpCurrency;
        private System.Windows.Forms.Label lblArtikel5;
        private DevExpress.XtraEditors.GroupControl grpHTML;
        private System.Windows.Forms.Label lblArtikel4;
        private DevExpress.XtraEditors.GroupControl grpSuppressActualyze;
        private DevExpress.XtraEditors.CheckEdit cheSuppressActualyze;
        private System.Windows.Forms.Label lblArtikel7;
        private DevExpress.XtraEditors.PictureEdit picSuppressActualyze;
        private DevExpress.XtraWaitForm.ProgressPanel pbLoadCategories;
        private DevExpress.XtraEditors.CheckEdit cheCurrency;
        private DevExpress.XtraEditors.CheckEdit cheHTMLErase;
        private DevExpress.XtraEditors.GroupControl grpArtikelPortalkat;
        private DevExpress.XtraEditors.CheckEdit cheArtikelPortalkat;
        private System.Windows.Forms.Label lblArtikel8;
        private DevExpress.XtraWizard.WizardPage wpPortalRequired;
        private DevExpress.XtraWizard.WizardPage wpPortalOptional;
        private DevExpress.XtraEditors.GroupControl grpTranslate;
        private System.Windows.Forms.Label lblArtikel6;
        private DevExpress.XtraEditors.CheckEdit cheTranslate;
        private DevExpress.XtraEditors.GroupControl grpCheckProcent;
        private System.Windows.Forms.Label lblBeschreibung5;
        private DevExpress.XtraEditors.PictureEdit picPCMaps;
        private DevExpress.XtraEditors.CheckEdit cheCheckLieferadressen;
        private System.Windows.Forms.Label lblBeschreibung4;
        private DevExpress.XtraEditors.ProgressBarControl pbPanelStep;
        private DevExpress.XtraWaitForm.ProgressPanel pbLoadCategories2;
        private DevExpress.XtraWaitForm.ProgressPanel pbLoadLieferzeiten;
        private DevExpress.XtraWizard.WizardPage wpTextspinning;
        private System.Windows.Forms.Label lblTextspinning;
        private DevExpress.XtraEditors.GroupControl grpTextspinning;
        private System.Windows.Forms.Label lblTextspinning3;
        private DevExpress.XtraEditors.CheckEdit cheTextspinning;
        private System.Windows.Forms.Label lblTextspining2;
        private System.Windows.Forms.DataGridView dgvLieferzeitMapping;
        private System.Windows.Forms.Label lblLieferzeiten1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLieferzeitWawi;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DevExpress.XtraWizard.WizardPage wpKatalogdaten;
        private DevExpress.XtraEditors.GroupControl grpKatalogdaten;
        private System.Windows.Forms.Label lblKatalogdaten;
        private System.Windows.Forms.Label lblKatalogdaten2;
        private DevExpress.XtraEditors.CheckEdit cheKatalogdaten;
        private System.Windows.Forms.Label lblKatalogdaten3;
        private DevExpress.XtraEditors.LookUpEdit cbeIcecatPreferedLanguage;
        private System.Windows.Forms.Label lblIcecatlanguage;
        private System.Windows.Forms.Label lblIcecatPass;
        private System.Windows.Forms.Label lblIcecatUser;
        private DevExpress.XtraEditors.TextEdit txtIcecatFullUsername;
        private DevExpress.XtraEditors.TextEdit txtIcecatFullPassword;
        private System.Windows.Forms.Label lblKatalogdatenIntervall;
        private DevExpress.XtraEditors.LookUpEdit cbeKatalogdatenUpdateIntervall;
        private DevExpress.XtraEditors.GroupControl grpIcecat;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.Label lblKatalogdaten4;
        private DevExpress.XtraWizard.WizardPage wpEANVerwaltung;
        private DevExpress.XtraEditors.GroupControl grpEANVerwaltung;
        private DevExpress.XtraEditors.CheckEdit cheEANVerwaltung;
        private System.Windows.Forms.Label lblEANVerwaltung3;
        private System.Windows.Forms.Label lblEANVerwaltung2;
        private System.Windows.Forms.Label lblEANVerwaltung;
        private DevExpress.XtraWizard.WizardPage wpBenachrichtigung;
        private DevExpress.XtraEditors.GroupControl grpBenachrichtigung;
        private System.Windows.Forms.Label lblBenachrichtigung4;
        private System.Windows.Forms.Label lblBenachrichtigung3;
        private System.Windows.Forms.Label lblBenachrichtigung2;
        private System.Windows.Forms.Label lblBenachrichtigung;
        private DevExpress.XtraEditors.GroupControl grpEMail;
        private System.Windows.Forms.Label lblBenachrichtigung5;
        private DevExpress.XtraEditors.CheckEdit cheBenachrichtigungUseEMail;
        private DevExpress.XtraEditors.SimpleButton btnBenachrichtigungEMailSettings;
        private DevExpress.XtraEditors.GroupControl grpSMS;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblSMSSenderMaxChars;
        private System.Windows.Forms.Label lblSMSSender;
        private DevExpress.XtraEditors.CheckEdit cheBenachrichtigungUseSms;
        private DevExpress.XtraEditors.TextEdit txtSmsAbsender;
        private DevExpress.XtraEditors.CheckEdit chePending;
        private DevExpress.XtraEditors.CheckEdit cheAddMarketplaceName;
        private DevExpress.XtraEditors.CheckEdit cheBestellNr;
        private System.Windows.Forms.Label lblBestellung2;
        private System.Windows.Forms.Label lblBestellung1;
        private DevExpress.XtraEditors.CheckEdit cheEditable;
        private System.Windows.Forms.Label lblBestellung3;
        private System.Windows.Forms.DataGridView dgvZahlungsarten;
        private System.Windows.Forms.DataGridView dgvCategoryPortalRequired;
        private System.Windows.Forms.Label lblPortalkat1;
        private DevExpress.XtraWaitForm.ProgressPanel pbLoadCategories3;
        private System.Windows.Forms.DataGridView dgvCategoryPortalOptional;
        private System.Windows.Forms.Label lblPortalkat2;
        private System.Windows.Forms.DataGridView dgvCategoryMapping;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.DataGridViewTextBoxColumn txeKategorie;
        private System.Windows.Forms.DataGridViewImageColumn picKatMap;
        private System.Windows.Forms.DataGridViewTextBoxColumn txeMPKategorie;
        private System.Windows.Forms.DataGridViewButtonColumn btnZuordnen;
        private System.Windows.Forms.DataGridViewTextBoxColumn txeCategorieId;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Label lblDifferenceLimit;
        private System.Windows.Forms.NumericUpDown nudDifferenceLimit;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private DevExpress.XtraEditors.TextEdit txtGoogelTranslatorKey;
        private DevExpress.XtraEditors.TextEdit txtArtikelSyncCooldown;
        private System.Windows.Forms.Label lblSuppressAcutalyzeDo;
        private System.Windows.Forms.Label lblSuppressAcutalyze;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup1;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.CheckEdit cheFunctionCategories;
        private DevExpress.XtraEditors.CheckEdit cheFunctionArticle;
        private DevExpress.XtraEditors.CheckEdit cheFunctionOrder;
        private System.Windows.Forms.Label lblEnabledFunctionsDescription;
        private DevExpress.XtraEditors.CheckEdit cheShopAktiv;
        private System.Windows.Forms.Label lblShopAktivDescription;
        private DevExpress.XtraEditors.TextEdit txtShopName;
        private System.Windows.Forms.Label lblShopname;
        private System.Windows.Forms.Label lblShopnameDescription;
        private DevExpress.XtraEditors.SimpleButton btnArtikelFilter;
        private DevExpress.XtraEditors.SimpleButton btnPreisanpassung;
        private DevExpress.XtraEditors.SimpleButton btnTemplate;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup5;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup4;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup3;
        private DevExpress.XtraEditors.SimpleButton btnShippingGroup2;
    }
}
