/*
 * Runs a first-run configuration wizard with five pages: welcome, licence, backup, general
 * settings and completion, in the order the designer code adds them to the wizard's page list.
 * Construction builds the controls, replaces the placeholder captions with translated text, then
 * Initialize reads the licence through one DatabaseConnector and shows its features and
 * marketplaces in the controls. Moving forward from the settings page checks the login pair and
 * writes it, with the chosen language, into the shared ApplicationSettings object; it then seeds
 * default shop settings. The completion page marks setup as done and reloads shops. The licence
 * can be rechecked from its page, which runs Initialize again over the same controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWizard;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Licence;
using Draderel.Utils;

using Log = Draderel.Common.Logging.Log;

namespace Draderel.Forms.Wizard
{
    /// <summary>
    /// A popup form hosting one WizardControl. Its state lives in the licence fields, the shared
    /// ApplicationSettings and the language map; Initialize fills them and the page handlers read
    /// them.
    /// </summary>
    public class WizardInitialConfig : FormPopupTemplate
    {
        #region variables

        /// <summary>
        /// Set in Initialize from kdnr and licKey. It is opened by the customer-centre button and
        /// by every order-now button through startKundencenter.
        /// </summary>
        private string kdCenterLink;
        /// <summary>
        /// Read from the licence database on each Initialize call; shown on the licence page and
        /// embedded in kdCenterLink.
        /// </summary>
        private string kdnr;
        /// <summary>
        /// Read on each Initialize call. Also used for the suppressed-beta lookup, the
        /// customer-centre link and the full-licence recheck.
        /// </summary>
        private string licKey;
        /// <summary>
        /// Decides on completion whether mail warnings are switched on and which address they go
        /// to.
        /// </summary>
        private string licMail;
        /// <summary>
        /// One connector for every licence query in this form, including the multishop check in
        /// nud_ValueChanged. Initialize must therefore have run before any spinner changes.
        /// </summary>
        private DatabaseConnector licConnector;
        /// <summary>
        /// The same instance as DataModel.UnicornModel.ApplicationSettings. The settings and
        /// completion pages change it and write it back with SaveWithoutDelete.
        /// </summary>
        private ApplicationSettings applicationSettings;

        #endregion

        #region ctor

        /// <summary>
        /// Order matters here: the language map must exist before Initialize fills it, and
        /// InitializeLanguage needs the controls that InitializeComponent creates.
        /// </summary>
        public WizardInitialConfig()
        {
            // languageMapping has no field initializer, so this is where it is created.
            // addLanguage and both combo handlers depend on it.
            this.languageMapping = new Dictionary<string, string>();

            try
            {
                // Creates every control with placeholder captions, which the next call overwrites.
                this.InitializeComponent();
                this.InitializeLanguage();
            }
            catch (Exception e)
            {
                // If building the form fails, the error is logged as a warning, the user is told
                // in a message box and the form is asked to close.
                Log.Warning(e);

                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                });

                ExceptionUtils.DoCatched(this.Close);
            }

            // Kept as a reference to the shared settings object rather than a fresh load, so later
            // saves write back the object the rest of the program holds.
            this.applicationSettings = DataModel.UnicornModel.ApplicationSettings;
            this.Initialize();
        }

        #endregion

        #region formEvents

        /// <summary>
        /// Swaps the designer's placeholder captions for LanguageModel text and must run after
        /// InitializeComponent. Several controls share a key: for example, all eleven shop-count
        /// labels use txtShops followed by a colon.
        /// </summary>
        private void InitializeLanguage()
        {
            this.welcomeWizardPage1.Text = LanguageModel.GetText("txtInitialConfigWizard");
            this.lblwelcome3.Text = LanguageModel.GetText("txtAdditionalHelp");
            this.lblwelcome2.Text = LanguageModel.GetText("txtAlsoInForum");
            this.lblWelcome1.Text = LanguageModel.GetText("txtWizardWelcome");
            this.wpLizenz.DescriptionText = LanguageModel.GetText("txtLicenceDetails");
            this.wpLizenz.Text = LanguageModel.GetText("txtLicence");
            this.lblPreisanpassung.Text = LanguageModel.GetText("txtAutomaticPriceAdaption");
            this.lblFreischalten7.Text = LanguageModel.GetText("txtOrderNow");
            this.lblTextspinning.Text = LanguageModel.GetText("txtTextspinning");
            this.lblFreischalten5.Text = LanguageModel.GetText("txtOrderNow");
            this.lblBenachrichtigung.Text = LanguageModel.GetText("txtBenachrichtigung");
            this.lblFreischalten4.Text = LanguageModel.GetText("txtOrderNow");
            this.lblEANVerwaltung.Text = LanguageModel.GetText("txtEanVerwaltung");
            this.lblFreischalten3.Text = LanguageModel.GetText("txtOrderNow");
            this.lblKatalogdaten.Text = LanguageModel.GetText("txtKatalogdaten");
            this.lblFreischalten2.Text = LanguageModel.GetText("txtOrderNow");
            this.lblMultishop.Text = LanguageModel.GetText("txtMultishop");
            this.lblFreischalten1.Text = LanguageModel.GetText("txtOrderNow");
            this.lblBrandfree.Text = LanguageModel.GetText("txtBrandfree");
            this.lblLicMarketplace.Text = LanguageModel.GetText("txtAll");
            this.lblLicMarketplaceInfo.Text = LanguageModel.GetText("txtMarketplace") + ":";
            // A first value only; Initialize overwrites the status with the real licence state.
            this.lblLicStatus.Text = LanguageModel.GetText("txtStartup");
            this.lblLicStatusInfo.Text = LanguageModel.GetText("txtState") + ":";
            this.grpLicRegisteredTo.Text = LanguageModel.GetText("txtLicenceOwener");
            // These sample owner texts are replaced in Initialize with the e-mail, holder and
            // company read from the licence.
            this.lblLicEMail.Text = LanguageModel.GetText("txtMusterMail");
            this.lblLicInhaber.Text = LanguageModel.GetText("txtMusterInhaber");
            this.lblLicFirma.Text = LanguageModel.GetText("txtMusterFirma");
            this.lblLicKdNrInfo.Text = LanguageModel.GetText("txtKdNrShort") + ":";
            this.btnActualyze.Text = LanguageModel.GetText("txtActualyze");
            this.btnKundencenter.Text = LanguageModel.GetText("txtKundencenter");
            this.lblLizenz1.Text = LanguageModel.GetText("txtWizardLizenz1");
            this.completionWizardPage1.Text = LanguageModel.GetText("txtFertig") + "!";
            this.lblChoseFinishAction.Text = LanguageModel.GetText("txtInitialConfigDonePleaseChoseNextStep") + ":";
            this.wpBackup.Text = LanguageModel.GetText("txtBackupOrigin");
            // The list is cleared first so the designer's two placeholder items are replaced, not
            // doubled. GUI and Desktop keep indexes 0 and 1, and
            // radioFinishAction_SelectedIndexChanged relies on that order.
            this.radioFinishAction.Properties.Items.Clear();
            this.radioFinishAction.Properties.Items.AddRange(new[]
                                                             {
                                                                 new RadioGroupItem("GUI", LanguageModel.GetText("txtStartGUI")),
                                                                 new RadioGroupItem("Desktop", LanguageModel.GetText("txtBackToDesktop"))
                                                             });

            this.wpEinstellungen.DescriptionText = LanguageModel.GetText("txtPleaseSetGeneralSettings");
            this.wpEinstellungen.Text = LanguageModel.GetText("txtGeneralSettings");
            this.grpLanguage.Text = LanguageModel.GetText("txtLanguage");
            this.lblSprache.Text = LanguageModel.GetText("txtLanguage") + ":";
            this.cbeUnicornLanguage.Properties.NullValuePrompt = LanguageModel.GetText("txtLanguage");
            this.lblEinstellungen2.Text = LanguageModel.GetText("txtWizardEinstellungen2");
            this.grpLogin.Text = LanguageModel.GetText("txtLogin");
            this.label4.Text = LanguageModel.GetText("txtRepeatPassword") + ":";
            this.label3.Text = LanguageModel.GetText("txtPassword") + ":";
            this.lblBenutzername.Text = LanguageModel.GetText("txtUsername") + ":";
            this.lblEinstellungen1.Text = LanguageModel.GetText("txtWizardEinstellungen");
            this.label2.Text = LanguageModel.GetText("txtShops") + ":";
            this.label1.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops9.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops8.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops7.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops6.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops5.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops4.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops3.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops2.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShops1.Text = LanguageModel.GetText("txtShops") + ":";
            this.lblShop1.Text = LanguageModel.GetText("txtWizardShop1");
            this.Text = LanguageModel.GetText("txtConfigDraderel");
        }

        /// <summary>
        /// Public and true by default, which matches the designer's first selection "GUI". Only
        /// radioFinishAction_SelectedIndexChanged changes it.
        /// </summary>
        public bool startGUI = true;
        /// <summary>
        /// Field initializers run before the constructor body, so these wait-form texts are fixed
        /// in the language active when the form is created. A language picked later in the combo
        /// does not change them.
        /// </summary>
        private string strFormLoginWartenUeberschrift = LanguageModel.GetText("txtBitteWarten");
        private string strFormLoginWartenBeschreibung = LanguageModel.GetText("txtCheckLizenz");
        /// <summary>
        /// Maps the display name shown in the language combo to the resource key that is passed to
        /// TextTranslator and stored as the application language.
        /// </summary>
        private Dictionary<string, string> languageMapping;

        /// <summary>
        /// Called by the constructor and again by btnActualyze_Click after a licence recheck. It
        /// fills the licence page, the language combo and the marketplace rows from the data read
        /// through licConnector.
        /// </summary>
        private void Initialize()
        {
            // Without administrator rights, a German notice asks the user to restart with elevated
            // rights, and the form is closed.
            if (!AdminUtils.IsAdministrator())
            {
                MessageBoxUnicorn.Show(true, "Sie können diese Grundeinstellungen nur" + Environment.NewLine + "mit Administratorrechten ändern." + Environment.NewLine + Environment.NewLine + "Bitte starten Sie die unicorn 2" + Environment.NewLine + "Konfigurationsoberfläche mit" + Environment.NewLine + "Administratorrechten neu.");
                this.Close();
            }

            // A new connector is made on each call and replaces the previous one in the field, so
            // every later licence query uses the latest one.
            this.licConnector = new DatabaseConnector(new LicenceLogin());
            this.kdnr = Licence.Lic.GetKdNr(this.licConnector);
            this.licKey = Licence.Lic.GetLicence(this.licConnector);
            this.licMail = Licence.Lic.GetEMail(this.licConnector);
            // Must follow the two reads above, because it embeds kdnr and licKey as query values.
            this.kdCenterLink = string.Format("http://customer-center.vendor.example/?kdnr={0}&licencekey={1}", this.kdnr, this.licKey);

            this.lblLicKdNr.Text = this.kdnr;
            this.lblLicFirma.Text = Licence.Lic.GetFirma(this.licConnector);
            this.lblLicInhaber.Text = Licence.Lic.GetInhaber(this.licConnector);
            this.lblLicEMail.Text = this.licMail;
            // Startup is tested before trial, so a licence that reports both shows the startup
            // text. Only when neither is true is the full-version text shown.
            this.lblLicStatus.Text = Licence.Lic.IsStartup(this.licConnector) ? LanguageModel.GetText("txtStartup") : Licence.Lic.IsTrial(this.licConnector) ? LanguageModel.GetText("txtTestversion") : LanguageModel.GetText("txtVollversion");

            // An inactive licence gets a suffix and red text. For example, an expired trial shows
            // the trial text followed by the expired text in parentheses with an exclamation mark.
            if (!Licence.Lic.IsActive(this.licConnector))
            {
                this.lblLicStatus.Text += " (" + LanguageModel.GetText("txtAbgelaufen") + "!)";
                this.lblLicStatus.ForeColor = Color.Red;
            }

            // Shows the enum value's name through ToString, for example All when the licence
            // covers every marketplace.
            this.lblLicMarketplace.Text = Licence.Lic.GetMarketplace(this.licConnector).ToString();

            // Each feature row has a Yes picture and a No picture at the same position in the
            // designer, so switching Visible swaps the icon. The order-now button appears only
            // when the feature is missing.
            if (Licence.Lic.IsBrandfree(this.licConnector))
            {
                this.picBrandfreeYes.Visible = true;
                this.picBrandfreeNo.Visible = false;
                this.lblFreischalten1.Visible = false;
            }
            else
            {
                this.picBrandfreeYes.Visible = false;
                this.picBrandfreeNo.Visible = true;
                this.lblFreischalten1.Visible = true;
            }

            if (Licence.Lic.IsMultishop(this.licConnector))
            {
                this.picMultishopYes.Visible = true;
                this.picMultishopNo.Visible = false;
                this.lblFreischalten2.Visible = false;
            }
            else
            {
                this.picMultishopYes.Visible = false;
                this.picMultishopNo.Visible = true;
                this.lblFreischalten2.Visible = true;
            }

            if (Licence.Lic.IsKatalogdaten(this.licConnector))
            {
                this.picKatalogYes.Visible = true;
                this.picKatalogNo.Visible = false;
                this.lblFreischalten3.Visible = false;
            }
            else
            {
                this.picKatalogYes.Visible = false;
                this.picKatalogNo.Visible = true;
                this.lblFreischalten3.Visible = true;
            }

            {
                this.picEANYes.Visible = false;
                this.picEANNo.Visible = true;
                this.lblFreischalten4.Visible = true;
            }

            if (Licence.Lic.IsBenachrichtigung(this.licConnector))
            {
                this.picBenachrichtigungYes.Visible = true;
                this.picBenachrichtigungNo.Visible = false;
                this.lblFreischalten5.Visible = false;
            }
            else
            {
                this.picBenachrichtigungYes.Visible = false;
                this.picBenachrichtigungNo.Visible = true;
                this.lblFreischalten5.Visible = true;
            }

            // Price adaption has no order-now button to toggle here; only the two pictures change.
            if (Licence.Lic.IsPreisanpassung(this.licConnector))
            {
                this.picPreisanpassungYes.Visible = true;
                this.picPreisanpassungNo.Visible = false;
            }
            else
            {
                this.picPreisanpassungYes.Visible = false;
                this.picPreisanpassungNo.Visible = true;
            }

            if (Licence.Lic.IsTextSpinning(this.licConnector))
            {
                this.picTextspinningYes.Visible = true;
                this.picTextspinningNo.Visible = false;
                this.lblFreischalten7.Visible = false;
            }
            else
            {
                this.picTextspinningYes.Visible = false;
                this.picTextspinningNo.Visible = true;
                this.lblFreischalten7.Visible = true;
            }

            // Each pair from Languages.Get is a display name and a resource key; addLanguage adds
            // the name to the combo and stores the key in languageMapping.
            foreach (KeyValuePair<string, string> item in Languages.Get())
            {
                this.addLanguage(item.Key, item.Value);
            }

            // Finds the display name whose resource key equals the saved language, or "de" when
            // none is saved. If nothing matches, FirstOrDefault returns a default pair and the
            // combo text is set from its null key.
            this.cbeUnicornLanguage.Text = languageMapping.FirstOrDefault(x => x.Value == (applicationSettings.Language ?? "de")).Key;

            // Minimum is set before Value. When unchecking, this lowers the floor to 0 first,
            // because NumericUpDown throws if Value is set below Minimum. Checked gives enabled,
            // minimum 1, value 1; unchecked gives disabled, 0, 0. The value 1 does not trigger the
            // multishop warning in nud_ValueChanged.
            this.cheRakuten.CheckedChanged += (sender, args) =>
            {
                this.nudRakuten.Enabled = this.cheRakuten.Checked;
                this.nudRakuten.Minimum = this.cheRakuten.Checked ? 1 : 0;
                this.nudRakuten.Value = this.cheRakuten.Checked ? 1 : 0;
            };

            // The same enable-and-reset pattern is used for every marketplace below.
            this.cheHood.CheckedChanged += (sender, args) =>
            {
                this.nudHood.Enabled = this.cheHood.Checked;
                this.nudHood.Minimum = this.cheHood.Checked ? 1 : 0;
                this.nudHood.Value = this.cheHood.Checked ? 1 : 0;
            };

            // Auvito is the exception: its checkbox stays disabled even when licensed (see the
            // loop below), so its count stays at 0.
            this.cheAuvito.CheckedChanged += (sender, args) =>
            {
                this.nudAuvito.Enabled = false;
                this.nudAuvito.Minimum = 0;
                this.nudAuvito.Value = 0;
            };

            this.cheMeinPaket.CheckedChanged += (sender, args) =>
            {
                this.nudMeinPaket.Enabled = this.cheMeinPaket.Checked;
                this.nudMeinPaket.Minimum = this.cheMeinPaket.Checked ? 1 : 0;
                this.nudMeinPaket.Value = this.cheMeinPaket.Checked ? 1 : 0;
            };

            this.cheShopgate.CheckedChanged += (sender, args) =>
            {
                this.nudShopgate.Enabled = this.cheShopgate.Checked;
                this.nudShopgate.Minimum = this.cheShopgate.Checked ? 1 : 0;
                this.nudShopgate.Value = this.cheShopgate.Checked ? 1 : 0;
            };

            this.cheSumoScout.CheckedChanged += (sender, args) =>
            {
                this.nudSumoScout.Enabled = this.cheSumoScout.Checked;
                this.nudSumoScout.Minimum = this.cheSumoScout.Checked ? 1 : 0;
                this.nudSumoScout.Value = this.cheSumoScout.Checked ? 1 : 0;
            };

            this.cheHitmeister.CheckedChanged += (sender, args) =>
            {
                this.nudHitmeister.Enabled = this.cheHitmeister.Checked;
                this.nudHitmeister.Minimum = this.cheHitmeister.Checked ? 1 : 0;
                this.nudHitmeister.Value = this.cheHitmeister.Checked ? 1 : 0;
            };
            this.cheRicardo.CheckedChanged += (sender, args) =>
            {
                this.nudRicardo.Enabled = this.cheRicardo.Checked;
                this.nudRicardo.Minimum = this.cheRicardo.Checked ? 1 : 0;
                this.nudRicardo.Value = this.cheRicardo.Checked ? 1 : 0;
            };

            this.cheDaWanda.CheckedChanged += (sender, args) =>
            {
                this.nudDaWanda.Enabled = this.cheDaWanda.Checked;
                this.nudDaWanda.Minimum = this.cheDaWanda.Checked ? 1 : 0;
                this.nudDaWanda.Value = this.cheDaWanda.Checked ? 1 : 0;
            };

            this.cheApiLokal.CheckedChanged += (sender, args) =>
            {
                this.nudApiLokal.Enabled = this.cheApiLokal.Checked;
                this.nudApiLokal.Minimum = this.cheApiLokal.Checked ? 1 : 0;
                this.nudApiLokal.Value = this.cheApiLokal.Checked ? 1 : 0;
            };

            this.cheApiWeb.CheckedChanged += (sender, args) =>
            {
                this.nudApiWeb.Enabled = this.cheApiWeb.Checked;
                this.nudApiWeb.Minimum = this.cheApiWeb.Checked ? 1 : 0;
                this.nudApiWeb.Value = this.cheApiWeb.Checked ? 1 : 0;
            };

            // Together, the licensed marketplace value and the beta set for this licence key
            // decide which checkboxes are enabled.
            Marketplaces marketplaces = Lic.GetMarketplace(this.licConnector);
            HashSet<Marketplaces> suppressedBetaMarketplaces = Licence.Lic.SuppressedBetaMarketplaces(this.licKey);

            // For each enum value, a checkbox is enabled only when the licence covers All or
            // exactly that marketplace and the marketplace is not suppressed. For example, a
            // Hood-only licence enables just cheHood. Checkboxes that no branch matches keep their
            // current Enabled value, which starts as false in the designer.
            foreach (Marketplaces marketplace in new List<Marketplaces>((Marketplaces[])Enum.GetValues(typeof(Marketplaces))))
            {
                if (marketplace == Marketplaces.Rakuten && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Rakuten) && !suppressedBetaMarketplaces.Contains(Marketplaces.Rakuten))
                {
                    this.cheRakuten.Enabled = true;
                }
                if (marketplace == Marketplaces.Hood && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Hood) && !suppressedBetaMarketplaces.Contains(Marketplaces.Hood))
                {
                    this.cheHood.Enabled = true;
                }
                if (marketplace == Marketplaces.Auvito && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Auvito) && !suppressedBetaMarketplaces.Contains(Marketplaces.Auvito))
                {
                    this.cheAuvito.Enabled = false;
                }
                if (marketplace == Marketplaces.MeinPaket && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.MeinPaket) && !suppressedBetaMarketplaces.Contains(Marketplaces.MeinPaket))
                {
                    this.cheMeinPaket.Enabled = true;
                }
                if (marketplace == Marketplaces.Shopgate && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Shopgate) && !suppressedBetaMarketplaces.Contains(Marketplaces.Shopgate))
                {
                    this.cheShopgate.Enabled = true;
                }
                if (marketplace == Marketplaces.SumoScout && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.SumoScout) && !suppressedBetaMarketplaces.Contains(Marketplaces.SumoScout))
                {
                    this.cheSumoScout.Enabled = true;
                }
                if (marketplace == Marketplaces.Hitmeister && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Hitmeister) && !suppressedBetaMarketplaces.Contains(Marketplaces.Hitmeister))
                {
                    this.cheHitmeister.Enabled = true;
                }
                if (marketplace == Marketplaces.Ricardo && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.Ricardo) && !suppressedBetaMarketplaces.Contains(Marketplaces.Ricardo))
                {
                    this.cheRicardo.Enabled = true;
                }
                if (marketplace == Marketplaces.DaWanda && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.DaWanda) && !suppressedBetaMarketplaces.Contains(Marketplaces.DaWanda))
                {
                    this.cheDaWanda.Enabled = true;
                }
                if (marketplace == Marketplaces.ApiLokal && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.ApiLokal) && !suppressedBetaMarketplaces.Contains(Marketplaces.ApiLokal))
                {
                    this.cheApiLokal.Enabled = true;
                }
                if (marketplace == Marketplaces.ApiWeb && (marketplaces == Marketplaces.All || marketplaces == Marketplaces.ApiWeb) && !suppressedBetaMarketplaces.Contains(Marketplaces.ApiWeb))
                {
                    this.cheApiWeb.Enabled = true;
                }
            }

            // Each checkbox still disabled after the loop, together with its progress bar, gets
            // the not-ordered tooltip. This always includes Auvito.
            if (!this.cheRakuten.Enabled)
            {
                this.cheRakuten.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbRakuten.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheHood.Enabled)
            {
                this.cheHood.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbHood.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheAuvito.Enabled)
            {
                this.cheAuvito.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbAuvito.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheMeinPaket.Enabled)
            {
                this.cheMeinPaket.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbMeinPaket.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheShopgate.Enabled)
            {
                this.cheShopgate.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                pbShopgate.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheSumoScout.Enabled)
            {
                this.cheSumoScout.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbSumoScout.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheHitmeister.Enabled)
            {
                this.cheHitmeister.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbHitmeister.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheRicardo.Enabled)
            {
                this.cheRicardo.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbRicardo.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheDaWanda.Enabled)
            {
                this.cheDaWanda.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbDaWanda.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheApiLokal.Enabled)
            {
                this.cheApiLokal.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbApiLokal.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
            if (!this.cheApiWeb.Enabled)
            {
                this.cheApiWeb.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
                this.pbApiWeb.ToolTip = LanguageModel.GetText("txtMarketplaceNotOrdered");
            }
        }

        /// <summary>
        /// Opens the documentation website when the user clicks on the website link
        /// </summary>
        private void lnkDocu_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://docs.vendor.example");
        }

        /// <summary>
        /// Opens the forum website when the user clicks on the website link
        /// </summary>
        private void lnkForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://forum.vendor.example");
        }

        /// <summary>
        /// Opens the Kundencenter website when the user clicks the corresponding button
        /// </summary>
        private void startKundencenter(object sender, EventArgs e)
        {
            // Opens the link as built by the last Initialize call.
            Process.Start(this.kdCenterLink);
        }

        /// <summary>
        /// Checks the licence again, afterwards we refresh the form
        /// </summary>
        private void btnActualyze_Click(object sender, EventArgs e)
        {
            // A failure to show the wait form is only logged at verbose level, so the licence
            // recheck still runs.
            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(this.strFormLoginWartenUeberschrift);
                SplashScreenManager.Default.SetWaitFormDescription(this.strFormLoginWartenBeschreibung);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            // Both calls use the current connector and key. Initialize below then reads every
            // displayed value again from the connector.
            Licence.Lic.CheckFullLicence(this.licConnector, this.licKey, false);
            Licence.Lic.Validate(this.licConnector);

            // Refresh repaints the form. Thread.Sleep then holds the UI thread for one second
            // while the wait form stays open.
            this.Refresh();
            Thread.Sleep(1000);

            this.Initialize();

            // Closing the wait form is wrapped the same way as opening it, so a problem there does
            // not end the click handler with an exception.
            ExceptionUtils.DoCatched(() =>
            {
                SplashScreenManager.CloseForm(false);
            });
        }

        #endregion

        #region wizardEvents

        /// <summary>
        /// The backup page only shows information, and moving on from it is always allowed.
        /// </summary>
        private void wpBackup_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            e.Valid = true;
        }

        private void wpEinstellungen_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            // Only forward moves are checked and saved. Going back skips every check and writes
            // nothing.
            if (e.Direction != Direction.Forward)
            {
                return;
            }

            // The checks run in this order and stop at the first failure, which shows its message
            // and keeps the page open. All of them compare trimmed text.
            if (!this.txeUser.Text.Trim().HasContent())
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterUserName"));
                e.Valid = false;
                return;
            }

            if (!this.txePass.Text.Trim().HasContent())
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterPassword"));
                e.Valid = false;
                return;
            }

            if (!this.txePass2.Text.Trim().HasContent())
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtEnterPassword2"));
                e.Valid = false;
                return;
            }

            // Because both sides are trimmed, "abc " and "abc" count as equal, and the trimmed
            // "abc" is what gets stored.
            if (!this.txePass.Text.Trim().Equals(this.txePass2.Text.Trim()))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtPassword2Incorrect"));
                e.Valid = false;
                return;
            }

            // The trimmed user name and password go into the shared settings object, which is
            // saved a few lines below.
            this.applicationSettings.LoginUser = this.txeUser.Text.Trim();
            this.applicationSettings.LoginPass = this.txePass.Text.Trim();
            // The display name in the combo is turned back into the resource key for storage. With
            // nothing selected, the stored language is kept.
            if (this.cbeUnicornLanguage.EditValue != null)
            {
                this.applicationSettings.Language = this.languageMapping[this.cbeUnicornLanguage.EditValue.ToString()];
            }

            // The task scheduler dialog is shown modally with the same settings object before the
            // save, so anything it writes into that object is saved too.
            ExceptionUtils.DoCatched(() =>
            {
                FormTaskScheduler ts = new FormTaskScheduler(this.applicationSettings);
                ts.ShowDialog();
            });

            // e.Valid is set to true before the shop seeding below, so a failure there cannot keep
            // the user on this page.
            DataModel.UnicornModel.SaveWithoutDelete(this.applicationSettings);
            e.Valid = true;

            // Seeds stored shop settings for a placeholder UShop with Id -1, using the same
            // SettingsConnector.SaveSettings path as a real shop.
            ExceptionUtils.DoCatched(() =>
            {
                UShop dummyShop = new UShop { Id = -1 };

                // The database name comes from a fresh ApplicationSettings.Load. It falls back to
                // "eazybusiness" when loading fails or gives a null or whitespace name.
                string sDatabase = null;
                ExceptionUtils.DoCatched(() =>
                {
                    sDatabase = ApplicationSettings.Load().DefaultWawiDatabase;
                }, true);

                if (string.IsNullOrWhiteSpace(sDatabase))
                {
                    sDatabase = "eazybusiness";
                }

                // If loading the stored settings fails, the new ShopSettings object made here is
                // the one that is filled and saved.
                ShopSettings dummySettings = new ShopSettings();
                DatabaseConnector unicorn = null;
                ExceptionUtils.DoCatched(() =>
                {
                    unicorn = new DatabaseConnector(new UnicornLogin());
                    dummySettings = ShopSettings.Load(unicorn, dummyShop);
                }, true);

                // The access fields are overwritten with fixed values and the database name found
                // above, whatever was loaded. The result is then saved under the label "initial
                // config wizard".
                dummySettings.JtlAccess.Instance = @"localhost\JTLWAWI";
                dummySettings.JtlAccess.User = "sa";
                dummySettings.JtlAccess.Password = "<sa-password>";
                dummySettings.JtlAccess.Database = sDatabase;
                dummySettings.JtlAccess.Company = 0;
                SettingsConnector.SaveSettings(unicorn, "initial config wizard", dummyShop, dummySettings, true);
            }, true);
        }

        #endregion

        #region internalMethods

        /// <summary>
        /// The item's Description and Value are both the display name, so EditValue later holds
        /// that name and serves as the key into languageMapping. ImageIndex follows the current
        /// item count; for example, the third item added gets index 2.
        /// </summary>
        private void addLanguage(string name, string resource)
        {
            ImageComboBoxItem item = new ImageComboBoxItem
                                     {
                                         Description = name,
                                         ImageIndex = this.cbeUnicornLanguage.Properties.Items.Count,
                                         Value = name
                                     };

            this.cbeUnicornLanguage.Properties.Items.Add(item);

            // Dictionary.Add throws on a repeated key, and Initialize can run more than once. For
            // a repeated name, the first resource key is kept.
            if (!this.languageMapping.ContainsKey(name))
            {
                this.languageMapping.Add(name, resource);
            }
        }

        #endregion

        /// <summary>
        /// Switches the translator at once to the chosen language's resource key. The key is stored
        /// in the settings only when the settings page is left forward.
        /// </summary>
        private void cbeUnicornLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            TextTranslator.SelectLanguage(this.languageMapping[this.cbeUnicornLanguage.EditValue.ToString()]);
        }

        /// <summary>
        /// Handles ValueChanged for all eleven spinners. Without a multishop licence, any value
        /// above 1 is reset to 1 with a message; for example, 3 becomes 1. That reset raises
        /// ValueChanged again, but 1 is not above 1, so it stops there.
        /// </summary>
        private void nud_ValueChanged(object sender, EventArgs e)
        {
            if (((NumericUpDown) sender).Value > 1)
            {
                if (!Lic.IsMultishop(this.licConnector))
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtMax1Marketplace"));
                    ((NumericUpDown) sender).Value = 1;
                }
            }
        }

        /// <summary>
        /// Index 0 is the GUI item. Desktop, or no selection at index -1, sets false.
        /// </summary>
        private void radioFinishAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.radioFinishAction.SelectedIndex == 0)
            {
                this.startGUI = true;
            }
            else
            {
                this.startGUI = false;
            }
        }

        /// <summary>
        /// Shows a modal help form with the documentation question and link each time the welcome
        /// page raises PageInit.
        /// </summary>
        private void welcomeWizardPage1_PageInit(object sender, EventArgs e)
        {
            FormHelp fh = new FormHelp(LanguageModel.GetText("txtAskDokuKonfig"), "http://short.vendor.example/dokukonfig");
            fh.ShowDialog();
        }

        /// <summary>
        /// Marks setup as done and sets UseShopInsteadOfTrigger. Mail warnings are switched on with
        /// a threshold of 10 only when the licence mail has content and contains "@". Exceptions
        /// are logged as warnings and e.Valid is left alone, so this handler never blocks
        /// finishing.
        /// </summary>
        private void completionWizardPage1_PageValidating(object sender, WizardPageValidatingEventArgs e)
        {
            try
            {
                this.applicationSettings.InitialConfigDone = true;
                this.applicationSettings.UseShopInsteadOfTrigger = true;

                if (this.licMail.HasContent() && this.licMail.Contains("@"))
                {
                    this.applicationSettings.MailWarningActive = true;
                    this.applicationSettings.MailWarningTreshold = 10;
                    this.applicationSettings.MailWarningMail = this.licMail;
                }

                DataModel.UnicornModel.SaveWithoutDelete(this.applicationSettings);
                // These run after the settings are saved, and invalid shops are deactivated before
                // the shop list is loaded again.
                DataModel.DeactivateFormallyInvalidShops();
                DataModel.LoadShops();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region designer

        /// <summary>
        /// Released in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private WizardControl wizardControl1;
        private WelcomeWizardPage welcomeWizardPage1;
        private WizardPage wpLizenz;
        private CompletionWizardPage completionWizardPage1;
        private Label lblWelcome1;
        private Label lblwelcome3;
        private Label lblwelcome2;
        private LinkLabel lnkForum;
        private LinkLabel lnkDocu;
        private Label lblLizenz1;
        private SimpleButton btnActualyze;
        private SimpleButton btnKundencenter;
        private GroupControl grpLicRegisteredTo;
        private LabelControl lblLicEMail;
        private LabelControl lblLicInhaber;
        private LabelControl lblLicFirma;
        private LabelControl lblLicKdNr;
        private LabelControl lblLicKdNrInfo;
        private GroupControl grpLicAllgemein;
        private LabelControl lblLicMarketplace;
        private LabelControl lblLicMarketplaceInfo;
        private LabelControl lblLicStatus;
        private LabelControl lblLicStatusInfo;
        private SimpleButton lblFreischalten1;
        private PictureEdit picBrandfreeNo;
        private PictureEdit picBrandfreeYes;
        private LabelControl lblBrandfree;
        private SimpleButton lblFreischalten2;
        private PictureEdit picMultishopNo;
        private PictureEdit picMultishopYes;
        private LabelControl lblMultishop;
        private SimpleButton lblFreischalten3;
        private PictureEdit picKatalogNo;
        private PictureEdit picKatalogYes;
        private LabelControl lblKatalogdaten;
        private SimpleButton lblFreischalten4;
        private PictureEdit picEANNo;
        private PictureEdit picEANYes;
        private LabelControl lblEANVerwaltung;
        private SimpleButton lblFreischalten5;
        private PictureEdit picBenachrichtigungNo;
        private PictureEdit picBenachrichtigungYes;
        private LabelControl lblBenachrichtigung;
        private LabelControl lblTextspinning;
        private PictureEdit picTextspinningNo;
        private PictureEdit picTextspinningYes;
        private SimpleButton lblFreischalten7;
        private PictureEdit pictureEdit1;
        private PictureEdit picPreisanpassungNo;
        private PictureEdit picPreisanpassungYes;
        private LabelControl lblPreisanpassung;
        private WizardPage wpBackup;
        private WizardPage wpEinstellungen;
        private Label lblEinstellungen1;
        private GroupControl grpLogin;
        private TextEdit txePass2;
        private TextEdit txePass;
        private TextEdit txeUser;
        private Label label4;
        private Label label3;
        private Label lblBenutzername;
        private Label lblEinstellungen2;
        private GroupControl grpLanguage;
        private Label lblSprache;
        private ComboBoxEdit cbeUnicornLanguage;
        private PictureEdit picUnicornBox;
        private Label lblShop1;
        private CheckEdit cheRakuten;
        private Label lblShops1;
        private NumericUpDown nudRakuten;
        private ProgressBarControl pbRakuten;
        private ProgressBarControl pbDaWanda;
        private Label lblShops9;
        private NumericUpDown nudDaWanda;
        private CheckEdit cheDaWanda;
        private ProgressBarControl pbRicardo;
        private Label lblShops8;
        private NumericUpDown nudRicardo;
        private CheckEdit cheRicardo;
        private ProgressBarControl pbHitmeister;
        private Label lblShops7;
        private NumericUpDown nudHitmeister;
        private CheckEdit cheHitmeister;
        private ProgressBarControl pbSumoScout;
        private Label lblShops6;
        private NumericUpDown nudSumoScout;
        private CheckEdit cheSumoScout;
        private ProgressBarControl pbShopgate;
        private Label lblShops5;
        private NumericUpDown nudShopgate;
        private CheckEdit cheShopgate;
        private ProgressBarControl pbMeinPaket;
        private Label lblShops4;
        private NumericUpDown nudMeinPaket;
        private CheckEdit cheMeinPaket;
        private ProgressBarControl pbAuvito;
        private Label lblShops3;
        private NumericUpDown nudAuvito;
        private CheckEdit cheAuvito;
        private ProgressBarControl pbHood;
        private Label lblShops2;
        private NumericUpDown nudHood;
        private CheckEdit cheHood;
        private ProgressBarControl pbApiWeb;
        private Label label2;
        private NumericUpDown nudApiWeb;
        private CheckEdit cheApiWeb;
        private ProgressBarControl pbApiLokal;
        private Label label1;
        private NumericUpDown nudApiLokal;
        private CheckEdit cheApiLokal;
        private RadioGroup radioFinishAction;
        private Label lblChoseFinishAction;
        /// <summary>
        /// Created in InitializeComponent with this form as its parent and FormWait as the
        /// wait-form type. btnActualyze_Click itself goes through the static SplashScreenManager
        /// calls.
        /// </summary>
        private SplashScreenManager splashScreenManager1;
        private Label lblBackupInfo;

        /// <summary>
        /// Builds the layout. Pages.AddRange sets the navigation order (welcome, licence, backup,
        /// settings, completion), which is separate from the Controls.Add order. Most captions are
        /// placeholders that InitializeLanguage replaces. Marketplace checkboxes and spinners start
        /// disabled, and Initialize and the CheckedChanged handlers enable them. All eleven
        /// spinners share nud_ValueChanged, and every order-now button shares startKundencenter
        /// with the customer-centre button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardInitialConfig));
            this.wizardControl1 = new WizardControl();
            this.welcomeWizardPage1 = new WelcomeWizardPage();
            this.lblwelcome3 = new Label();
            this.lblwelcome2 = new Label();
            this.lnkForum = new LinkLabel();
            this.lnkDocu = new LinkLabel();
            this.lblWelcome1 = new Label();
            this.wpLizenz = new WizardPage();
            this.picPreisanpassungNo = new PictureEdit();
            this.picPreisanpassungYes = new PictureEdit();
            this.lblPreisanpassung = new LabelControl();
            this.pictureEdit1 = new PictureEdit();
            this.lblFreischalten7 = new SimpleButton();
            this.lblTextspinning = new LabelControl();
            this.picTextspinningNo = new PictureEdit();
            this.picTextspinningYes = new PictureEdit();
            this.lblFreischalten5 = new SimpleButton();
            this.picBenachrichtigungNo = new PictureEdit();
            this.picBenachrichtigungYes = new PictureEdit();
            this.lblBenachrichtigung = new LabelControl();
            this.lblFreischalten4 = new SimpleButton();
            this.picEANNo = new PictureEdit();
            this.picEANYes = new PictureEdit();
            this.lblEANVerwaltung = new LabelControl();
            this.lblFreischalten3 = new SimpleButton();
            this.picKatalogNo = new PictureEdit();
            this.picKatalogYes = new PictureEdit();
            this.lblKatalogdaten = new LabelControl();
            this.lblFreischalten2 = new SimpleButton();
            this.picMultishopNo = new PictureEdit();
            this.picMultishopYes = new PictureEdit();
            this.lblMultishop = new LabelControl();
            this.lblFreischalten1 = new SimpleButton();
            this.picBrandfreeNo = new PictureEdit();
            this.picBrandfreeYes = new PictureEdit();
            this.lblBrandfree = new LabelControl();
            this.grpLicAllgemein = new GroupControl();
            this.lblLicMarketplace = new LabelControl();
            this.lblLicMarketplaceInfo = new LabelControl();
            this.lblLicStatus = new LabelControl();
            this.lblLicStatusInfo = new LabelControl();
            this.grpLicRegisteredTo = new GroupControl();
            this.lblLicEMail = new LabelControl();
            this.lblLicInhaber = new LabelControl();
            this.lblLicFirma = new LabelControl();
            this.lblLicKdNr = new LabelControl();
            this.lblLicKdNrInfo = new LabelControl();
            this.btnActualyze = new SimpleButton();
            this.btnKundencenter = new SimpleButton();
            this.lblLizenz1 = new Label();
            this.completionWizardPage1 = new CompletionWizardPage();
            this.radioFinishAction = new RadioGroup();
            this.lblChoseFinishAction = new Label();
            this.wpBackup = new WizardPage();
            this.lblBackupInfo = new Label();
            this.wpEinstellungen = new WizardPage();
            this.grpLanguage = new GroupControl();
            this.lblSprache = new Label();
            this.cbeUnicornLanguage = new ComboBoxEdit();
            this.lblEinstellungen2 = new Label();
            this.grpLogin = new GroupControl();
            this.txePass2 = new TextEdit();
            this.txePass = new TextEdit();
            this.txeUser = new TextEdit();
            this.label4 = new Label();
            this.label3 = new Label();
            this.lblBenutzername = new Label();
            this.lblEinstellungen1 = new Label();
            this.pbApiWeb = new ProgressBarControl();
            this.label2 = new Label();
            this.nudApiWeb = new NumericUpDown();
            this.cheApiWeb = new CheckEdit();
            this.pbApiLokal = new ProgressBarControl();
            this.label1 = new Label();
            this.nudApiLokal = new NumericUpDown();
            this.cheApiLokal = new CheckEdit();
            this.pbDaWanda = new ProgressBarControl();
            this.lblShops9 = new Label();
            this.nudDaWanda = new NumericUpDown();
            this.cheDaWanda = new CheckEdit();
            this.pbRicardo = new ProgressBarControl();
            this.lblShops8 = new Label();
            this.nudRicardo = new NumericUpDown();
            this.cheRicardo = new CheckEdit();
            this.pbHitmeister = new ProgressBarControl();
            this.lblShops7 = new Label();
            this.nudHitmeister = new NumericUpDown();
            this.cheHitmeister = new CheckEdit();
            this.pbSumoScout = new ProgressBarControl();
            this.lblShops6 = new Label();
            this.nudSumoScout = new NumericUpDown();
            this.cheSumoScout = new CheckEdit();
            this.pbShopgate = new ProgressBarControl();
            this.lblShops5 = new Label();
            this.nudShopgate = new NumericUpDown();
            this.cheShopgate = new CheckEdit();
            this.pbMeinPaket = new ProgressBarControl();
            this.lblShops4 = new Label();
            this.nudMeinPaket = new NumericUpDown();
            this.cheMeinPaket = new CheckEdit();
            this.pbAuvito = new ProgressBarControl();
            this.lblShops3 = new Label();
            this.nudAuvito = new NumericUpDown();
            this.cheAuvito = new CheckEdit();
            this.pbHood = new ProgressBarControl();
            this.lblShops2 = new Label();
            this.nudHood = new NumericUpDown();
            this.cheHood = new CheckEdit();
            this.pbRakuten = new ProgressBarControl();
            this.lblShops1 = new Label();
            this.nudRakuten = new NumericUpDown();
            this.cheRakuten = new CheckEdit();
            this.picUnicornBox = new PictureEdit();
            this.lblShop1 = new Label();
            this.splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true);
            ((ISupportInitialize)this.wizardControl1).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.welcomeWizardPage1.SuspendLayout();
            this.wpLizenz.SuspendLayout();
            ((ISupportInitialize)this.picPreisanpassungNo.Properties).BeginInit();
            ((ISupportInitialize)this.picPreisanpassungYes.Properties).BeginInit();
            ((ISupportInitialize)this.pictureEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.picTextspinningNo.Properties).BeginInit();
            ((ISupportInitialize)this.picTextspinningYes.Properties).BeginInit();
            ((ISupportInitialize)this.picBenachrichtigungNo.Properties).BeginInit();
            ((ISupportInitialize)this.picBenachrichtigungYes.Properties).BeginInit();
            ((ISupportInitialize)this.picEANNo.Properties).BeginInit();
            ((ISupportInitialize)this.picEANYes.Properties).BeginInit();
            ((ISupportInitialize)this.picKatalogNo.Properties).BeginInit();
            ((ISupportInitialize)this.picKatalogYes.Properties).BeginInit();
            ((ISupportInitialize)this.picMultishopNo.Properties).BeginInit();
            ((ISupportInitialize)this.picMultishopYes.Properties).BeginInit();
            ((ISupportInitialize)this.picBrandfreeNo.Properties).BeginInit();
            ((ISupportInitialize)this.picBrandfreeYes.Properties).BeginInit();
            ((ISupportInitialize)this.grpLicAllgemein).BeginInit();
            this.grpLicAllgemein.SuspendLayout();
            ((ISupportInitialize)this.grpLicRegisteredTo).BeginInit();
            this.grpLicRegisteredTo.SuspendLayout();
            this.completionWizardPage1.SuspendLayout();
            ((ISupportInitialize)this.radioFinishAction.Properties).BeginInit();
            this.wpBackup.SuspendLayout();
            this.wpEinstellungen.SuspendLayout();
            ((ISupportInitialize)this.grpLanguage).BeginInit();
            this.grpLanguage.SuspendLayout();
            ((ISupportInitialize)this.cbeUnicornLanguage.Properties).BeginInit();
            ((ISupportInitialize)this.grpLogin).BeginInit();
            this.grpLogin.SuspendLayout();
            ((ISupportInitialize)this.txePass2.Properties).BeginInit();
            ((ISupportInitialize)this.txePass.Properties).BeginInit();
            ((ISupportInitialize)this.txeUser.Properties).BeginInit();
            ((ISupportInitialize)this.pbApiWeb.Properties).BeginInit();
            ((ISupportInitialize)this.nudApiWeb).BeginInit();
            ((ISupportInitialize)this.cheApiWeb.Properties).BeginInit();
            ((ISupportInitialize)this.pbApiLokal.Properties).BeginInit();
            ((ISupportInitialize)this.nudApiLokal).BeginInit();
            ((ISupportInitialize)this.cheApiLokal.Properties).BeginInit();
            ((ISupportInitialize)this.pbDaWanda.Properties).BeginInit();
            ((ISupportInitialize)this.nudDaWanda).BeginInit();
            ((ISupportInitialize)this.cheDaWanda.Properties).BeginInit();
            ((ISupportInitialize)this.pbRicardo.Properties).BeginInit();
            ((ISupportInitialize)this.nudRicardo).BeginInit();
            ((ISupportInitialize)this.cheRicardo.Properties).BeginInit();
            ((ISupportInitialize)this.pbHitmeister.Properties).BeginInit();
            ((ISupportInitialize)this.nudHitmeister).BeginInit();
            ((ISupportInitialize)this.cheHitmeister.Properties).BeginInit();
            ((ISupportInitialize)this.pbSumoScout.Properties).BeginInit();
            ((ISupportInitialize)this.nudSumoScout).BeginInit();
            ((ISupportInitialize)this.cheSumoScout.Properties).BeginInit();
            ((ISupportInitialize)this.pbShopgate.Properties).BeginInit();
            ((ISupportInitialize)this.nudShopgate).BeginInit();
            ((ISupportInitialize)this.cheShopgate.Properties).BeginInit();
            ((ISupportInitialize)this.pbMeinPaket.Properties).BeginInit();
            ((ISupportInitialize)this.nudMeinPaket).BeginInit();
            ((ISupportInitialize)this.cheMeinPaket.Properties).BeginInit();
            ((ISupportInitialize)this.pbAuvito.Properties).BeginInit();
            ((ISupportInitialize)this.nudAuvito).BeginInit();
            ((ISupportInitialize)this.cheAuvito.Properties).BeginInit();
            ((ISupportInitialize)this.pbHood.Properties).BeginInit();
            ((ISupportInitialize)this.nudHood).BeginInit();
            ((ISupportInitialize)this.cheHood.Properties).BeginInit();
            ((ISupportInitialize)this.pbRakuten.Properties).BeginInit();
            ((ISupportInitialize)this.nudRakuten).BeginInit();
            ((ISupportInitialize)this.cheRakuten.Properties).BeginInit();
            ((ISupportInitialize)this.picUnicornBox.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.wpLizenz);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.wpBackup);
            this.wizardControl1.Controls.Add(this.wpEinstellungen);
            this.wizardControl1.Dock = DockStyle.Fill;
            this.wizardControl1.Image = global::Draderel.Properties.Resources.Install;
            this.wizardControl1.Location = new Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new BaseWizardPage[]
                                               {
                                                   this.welcomeWizardPage1,
                                                   this.wpLizenz,
                                                   this.wpBackup,
                                                   this.wpEinstellungen,
                                                   this.completionWizardPage1
                                               });
            this.wizardControl1.Size = new Size(784, 582);
            // 
            // welcomeWizardPage1
            // 
            this.welcomeWizardPage1.Controls.Add(this.lblwelcome3);
            this.welcomeWizardPage1.Controls.Add(this.lblwelcome2);
            this.welcomeWizardPage1.Controls.Add(this.lnkForum);
            this.welcomeWizardPage1.Controls.Add(this.lnkDocu);
            this.welcomeWizardPage1.Controls.Add(this.lblWelcome1);
            this.welcomeWizardPage1.IntroductionText = "";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.Size = new Size(567, 449);
            this.welcomeWizardPage1.Text = "!! MISSING TRANSLATION !!";
            this.welcomeWizardPage1.PageInit += new EventHandler(this.welcomeWizardPage1_PageInit);
            // 
            // lblwelcome3
            // 
            this.lblwelcome3.AutoSize = true;
            this.lblwelcome3.Location = new Point(3, 312);
            this.lblwelcome3.Name = "lblwelcome3";
            this.lblwelcome3.Size = new Size(144, 13);
            this.lblwelcome3.TabIndex = 7;
            this.lblwelcome3.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblwelcome2
            // 
            this.lblwelcome2.AutoSize = true;
            this.lblwelcome2.Location = new Point(3, 250);
            this.lblwelcome2.Name = "lblwelcome2";
            this.lblwelcome2.Size = new Size(144, 13);
            this.lblwelcome2.TabIndex = 6;
            this.lblwelcome2.Text = "!! MISSING TRANSLATION !!";
            // 
            // lnkForum
            // 
            this.lnkForum.AutoSize = true;
            this.lnkForum.Location = new Point(41, 281);
            this.lnkForum.Name = "lnkForum";
            this.lnkForum.Size = new Size(136, 13);
            this.lnkForum.TabIndex = 5;
            this.lnkForum.TabStop = true;
            this.lnkForum.Text = "forum.vendor.example";
            this.lnkForum.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForum_LinkClicked);
            // 
            // lnkDocu
            // 
            this.lnkDocu.AutoSize = true;
            this.lnkDocu.Location = new Point(41, 219);
            this.lnkDocu.Name = "lnkDocu";
            this.lnkDocu.Size = new Size(179, 13);
            this.lnkDocu.TabIndex = 4;
            this.lnkDocu.TabStop = true;
            this.lnkDocu.Text = "docs.vendor.example";
            this.lnkDocu.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkDocu_LinkClicked);
            // 
            // lblWelcome1
            // 
            this.lblWelcome1.AutoSize = true;
            this.lblWelcome1.Location = new Point(3, 22);
            this.lblWelcome1.Name = "lblWelcome1";
            this.lblWelcome1.Size = new Size(144, 13);
            this.lblWelcome1.TabIndex = 0;
            this.lblWelcome1.Text = "!! MISSING TRANSLATION !!";
            // 
            // wpLizenz
            // 
            this.wpLizenz.Controls.Add(this.picPreisanpassungNo);
            this.wpLizenz.Controls.Add(this.picPreisanpassungYes);
            this.wpLizenz.Controls.Add(this.lblPreisanpassung);
            this.wpLizenz.Controls.Add(this.pictureEdit1);
            this.wpLizenz.Controls.Add(this.lblFreischalten7);
            this.wpLizenz.Controls.Add(this.lblTextspinning);
            this.wpLizenz.Controls.Add(this.picTextspinningNo);
            this.wpLizenz.Controls.Add(this.picTextspinningYes);
            this.wpLizenz.Controls.Add(this.lblFreischalten5);
            this.wpLizenz.Controls.Add(this.picBenachrichtigungNo);
            this.wpLizenz.Controls.Add(this.picBenachrichtigungYes);
            this.wpLizenz.Controls.Add(this.lblBenachrichtigung);
            this.wpLizenz.Controls.Add(this.lblFreischalten4);
            this.wpLizenz.Controls.Add(this.picEANNo);
            this.wpLizenz.Controls.Add(this.picEANYes);
            this.wpLizenz.Controls.Add(this.lblEANVerwaltung);
            this.wpLizenz.Controls.Add(this.lblFreischalten3);
            this.wpLizenz.Controls.Add(this.picKatalogNo);
            this.wpLizenz.Controls.Add(this.picKatalogYes);
            this.wpLizenz.Controls.Add(this.lblKatalogdaten);
            this.wpLizenz.Controls.Add(this.lblFreischalten2);
            this.wpLizenz.Controls.Add(this.picMultishopNo);
            this.wpLizenz.Controls.Add(this.picMultishopYes);
            this.wpLizenz.Controls.Add(this.lblMultishop);
            this.wpLizenz.Controls.Add(this.lblFreischalten1);
            this.wpLizenz.Controls.Add(this.picBrandfreeNo);
            this.wpLizenz.Controls.Add(this.picBrandfreeYes);
            this.wpLizenz.Controls.Add(this.lblBrandfree);
            this.wpLizenz.Controls.Add(this.grpLicAllgemein);
            this.wpLizenz.Controls.Add(this.grpLicRegisteredTo);
            this.wpLizenz.Controls.Add(this.btnActualyze);
            this.wpLizenz.Controls.Add(this.btnKundencenter);
            this.wpLizenz.Controls.Add(this.lblLizenz1);
            this.wpLizenz.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpLizenz.Name = "wpLizenz";
            this.wpLizenz.Size = new Size(752, 437);
            this.wpLizenz.Text = "!! MISSING TRANSLATION !!";
            // 
            // picPreisanpassungNo
            // 
            this.picPreisanpassungNo.EditValue = resources.GetObject("picPreisanpassungNo.EditValue");
            this.picPreisanpassungNo.Location = new Point(514, 315);
            this.picPreisanpassungNo.Name = "picPreisanpassungNo";
            this.picPreisanpassungNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picPreisanpassungNo.Properties.Appearance.Options.UseBackColor = true;
            this.picPreisanpassungNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picPreisanpassungNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picPreisanpassungNo.Size = new Size(27, 29);
            this.picPreisanpassungNo.TabIndex = 55;
            // 
            // picPreisanpassungYes
            // 
            this.picPreisanpassungYes.EditValue = resources.GetObject("picPreisanpassungYes.EditValue");
            this.picPreisanpassungYes.Location = new Point(514, 315);
            this.picPreisanpassungYes.Name = "picPreisanpassungYes";
            this.picPreisanpassungYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picPreisanpassungYes.Properties.Appearance.Options.UseBackColor = true;
            this.picPreisanpassungYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picPreisanpassungYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picPreisanpassungYes.Size = new Size(27, 29);
            this.picPreisanpassungYes.TabIndex = 54;
            this.picPreisanpassungYes.Visible = false;
            // 
            // lblPreisanpassung
            // 
            this.lblPreisanpassung.Location = new Point(553, 325);
            this.lblPreisanpassung.Name = "lblPreisanpassung";
            this.lblPreisanpassung.Size = new Size(137, 13);
            this.lblPreisanpassung.TabIndex = 53;
            this.lblPreisanpassung.Text = "!! MISSING TRANSLATION !!";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Draderel.Properties.Resources.unicorn_randlos;
            this.pictureEdit1.Location = new Point(539, 22);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            this.pictureEdit1.Properties.SizeMode = PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new Size(185, 92);
            this.pictureEdit1.TabIndex = 52;
            // 
            // lblFreischalten7
            // 
            this.lblFreischalten7.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten7.Location = new Point(414, 320);
            this.lblFreischalten7.Name = "lblFreischalten7";
            this.lblFreischalten7.Size = new Size(75, 23);
            this.lblFreischalten7.TabIndex = 51;
            this.lblFreischalten7.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten7.Click += new EventHandler(this.startKundencenter);
            // 
            // lblTextspinning
            // 
            this.lblTextspinning.Location = new Point(305, 325);
            this.lblTextspinning.Name = "lblTextspinning";
            this.lblTextspinning.Size = new Size(137, 13);
            this.lblTextspinning.TabIndex = 49;
            this.lblTextspinning.Text = "!! MISSING TRANSLATION !!";
            // 
            // picTextspinningNo
            // 
            this.picTextspinningNo.EditValue = resources.GetObject("picTextspinningNo.EditValue");
            this.picTextspinningNo.Location = new Point(262, 315);
            this.picTextspinningNo.Name = "picTextspinningNo";
            this.picTextspinningNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picTextspinningNo.Properties.Appearance.Options.UseBackColor = true;
            this.picTextspinningNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picTextspinningNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picTextspinningNo.Size = new Size(27, 29);
            this.picTextspinningNo.TabIndex = 47;
            // 
            // picTextspinningYes
            // 
            this.picTextspinningYes.EditValue = resources.GetObject("picTextspinningYes.EditValue");
            this.picTextspinningYes.Location = new Point(262, 315);
            this.picTextspinningYes.Name = "picTextspinningYes";
            this.picTextspinningYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picTextspinningYes.Properties.Appearance.Options.UseBackColor = true;
            this.picTextspinningYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picTextspinningYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picTextspinningYes.Size = new Size(27, 29);
            this.picTextspinningYes.TabIndex = 48;
            this.picTextspinningYes.Visible = false;
            // 
            // lblFreischalten5
            // 
            this.lblFreischalten5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten5.Location = new Point(414, 402);
            this.lblFreischalten5.Name = "lblFreischalten5";
            this.lblFreischalten5.Size = new Size(75, 23);
            this.lblFreischalten5.TabIndex = 43;
            this.lblFreischalten5.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten5.Click += new EventHandler(this.startKundencenter);
            // 
            // picBenachrichtigungNo
            // 
            this.picBenachrichtigungNo.EditValue = resources.GetObject("picBenachrichtigungNo.EditValue");
            this.picBenachrichtigungNo.Location = new Point(262, 397);
            this.picBenachrichtigungNo.Name = "picBenachrichtigungNo";
            this.picBenachrichtigungNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picBenachrichtigungNo.Properties.Appearance.Options.UseBackColor = true;
            this.picBenachrichtigungNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picBenachrichtigungNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picBenachrichtigungNo.Size = new Size(27, 29);
            this.picBenachrichtigungNo.TabIndex = 42;
            // 
            // picBenachrichtigungYes
            // 
            this.picBenachrichtigungYes.EditValue = resources.GetObject("picBenachrichtigungYes.EditValue");
            this.picBenachrichtigungYes.Location = new Point(262, 397);
            this.picBenachrichtigungYes.Name = "picBenachrichtigungYes";
            this.picBenachrichtigungYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picBenachrichtigungYes.Properties.Appearance.Options.UseBackColor = true;
            this.picBenachrichtigungYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picBenachrichtigungYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picBenachrichtigungYes.Size = new Size(27, 29);
            this.picBenachrichtigungYes.TabIndex = 41;
            this.picBenachrichtigungYes.Visible = false;
            // 
            // lblBenachrichtigung
            // 
            this.lblBenachrichtigung.Location = new Point(305, 407);
            this.lblBenachrichtigung.Name = "lblBenachrichtigung";
            this.lblBenachrichtigung.Size = new Size(137, 13);
            this.lblBenachrichtigung.TabIndex = 40;
            this.lblBenachrichtigung.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblFreischalten4
            // 
            this.lblFreischalten4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten4.Location = new Point(414, 359);
            this.lblFreischalten4.Name = "lblFreischalten4";
            this.lblFreischalten4.Size = new Size(75, 23);
            this.lblFreischalten4.TabIndex = 39;
            this.lblFreischalten4.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten4.Click += new EventHandler(this.startKundencenter);
            // 
            // picEANNo
            // 
            this.picEANNo.EditValue = resources.GetObject("picEANNo.EditValue");
            this.picEANNo.Location = new Point(262, 354);
            this.picEANNo.Name = "picEANNo";
            this.picEANNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picEANNo.Properties.Appearance.Options.UseBackColor = true;
            this.picEANNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picEANNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picEANNo.Size = new Size(27, 29);
            this.picEANNo.TabIndex = 38;
            // 
            // picEANYes
            // 
            this.picEANYes.EditValue = resources.GetObject("picEANYes.EditValue");
            this.picEANYes.Location = new Point(262, 354);
            this.picEANYes.Name = "picEANYes";
            this.picEANYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picEANYes.Properties.Appearance.Options.UseBackColor = true;
            this.picEANYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picEANYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picEANYes.Size = new Size(27, 29);
            this.picEANYes.TabIndex = 37;
            this.picEANYes.Visible = false;
            // 
            // lblEANVerwaltung
            // 
            this.lblEANVerwaltung.Location = new Point(305, 364);
            this.lblEANVerwaltung.Name = "lblEANVerwaltung";
            this.lblEANVerwaltung.Size = new Size(137, 13);
            this.lblEANVerwaltung.TabIndex = 36;
            this.lblEANVerwaltung.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblFreischalten3
            // 
            this.lblFreischalten3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten3.Location = new Point(165, 402);
            this.lblFreischalten3.Name = "lblFreischalten3";
            this.lblFreischalten3.Size = new Size(75, 23);
            this.lblFreischalten3.TabIndex = 35;
            this.lblFreischalten3.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten3.Click += new EventHandler(this.startKundencenter);
            // 
            // picKatalogNo
            // 
            this.picKatalogNo.EditValue = resources.GetObject("picKatalogNo.EditValue");
            this.picKatalogNo.Location = new Point(30, 397);
            this.picKatalogNo.Name = "picKatalogNo";
            this.picKatalogNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picKatalogNo.Properties.Appearance.Options.UseBackColor = true;
            this.picKatalogNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picKatalogNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picKatalogNo.Size = new Size(27, 29);
            this.picKatalogNo.TabIndex = 34;
            // 
            // picKatalogYes
            // 
            this.picKatalogYes.EditValue = resources.GetObject("picKatalogYes.EditValue");
            this.picKatalogYes.Location = new Point(30, 397);
            this.picKatalogYes.Name = "picKatalogYes";
            this.picKatalogYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picKatalogYes.Properties.Appearance.Options.UseBackColor = true;
            this.picKatalogYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picKatalogYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picKatalogYes.Size = new Size(27, 29);
            this.picKatalogYes.TabIndex = 33;
            this.picKatalogYes.Visible = false;
            // 
            // lblKatalogdaten
            // 
            this.lblKatalogdaten.Location = new Point(76, 407);
            this.lblKatalogdaten.Name = "lblKatalogdaten";
            this.lblKatalogdaten.Size = new Size(137, 13);
            this.lblKatalogdaten.TabIndex = 32;
            this.lblKatalogdaten.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblFreischalten2
            // 
            this.lblFreischalten2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten2.Location = new Point(165, 359);
            this.lblFreischalten2.Name = "lblFreischalten2";
            this.lblFreischalten2.Size = new Size(75, 23);
            this.lblFreischalten2.TabIndex = 31;
            this.lblFreischalten2.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten2.Click += new EventHandler(this.startKundencenter);
            // 
            // picMultishopNo
            // 
            this.picMultishopNo.EditValue = resources.GetObject("picMultishopNo.EditValue");
            this.picMultishopNo.Location = new Point(30, 354);
            this.picMultishopNo.Name = "picMultishopNo";
            this.picMultishopNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picMultishopNo.Properties.Appearance.Options.UseBackColor = true;
            this.picMultishopNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picMultishopNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picMultishopNo.Size = new Size(27, 29);
            this.picMultishopNo.TabIndex = 30;
            // 
            // picMultishopYes
            // 
            this.picMultishopYes.EditValue = resources.GetObject("picMultishopYes.EditValue");
            this.picMultishopYes.Location = new Point(30, 354);
            this.picMultishopYes.Name = "picMultishopYes";
            this.picMultishopYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picMultishopYes.Properties.Appearance.Options.UseBackColor = true;
            this.picMultishopYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picMultishopYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picMultishopYes.Size = new Size(27, 29);
            this.picMultishopYes.TabIndex = 29;
            this.picMultishopYes.Visible = false;
            // 
            // lblMultishop
            // 
            this.lblMultishop.Location = new Point(76, 364);
            this.lblMultishop.Name = "lblMultishop";
            this.lblMultishop.Size = new Size(137, 13);
            this.lblMultishop.TabIndex = 28;
            this.lblMultishop.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblFreischalten1
            // 
            this.lblFreischalten1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFreischalten1.Location = new Point(165, 320);
            this.lblFreischalten1.Name = "lblFreischalten1";
            this.lblFreischalten1.Size = new Size(75, 23);
            this.lblFreischalten1.TabIndex = 27;
            this.lblFreischalten1.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten1.Click += new EventHandler(this.startKundencenter);
            // 
            // picBrandfreeNo
            // 
            this.picBrandfreeNo.EditValue = resources.GetObject("picBrandfreeNo.EditValue");
            this.picBrandfreeNo.Location = new Point(30, 315);
            this.picBrandfreeNo.Name = "picBrandfreeNo";
            this.picBrandfreeNo.Properties.Appearance.BackColor = Color.Transparent;
            this.picBrandfreeNo.Properties.Appearance.Options.UseBackColor = true;
            this.picBrandfreeNo.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picBrandfreeNo.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picBrandfreeNo.Size = new Size(27, 29);
            this.picBrandfreeNo.TabIndex = 26;
            // 
            // picBrandfreeYes
            // 
            this.picBrandfreeYes.EditValue = resources.GetObject("picBrandfreeYes.EditValue");
            this.picBrandfreeYes.Location = new Point(30, 315);
            this.picBrandfreeYes.Name = "picBrandfreeYes";
            this.picBrandfreeYes.Properties.Appearance.BackColor = Color.Transparent;
            this.picBrandfreeYes.Properties.Appearance.Options.UseBackColor = true;
            this.picBrandfreeYes.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picBrandfreeYes.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picBrandfreeYes.Size = new Size(27, 29);
            this.picBrandfreeYes.TabIndex = 25;
            this.picBrandfreeYes.Visible = false;
            // 
            // lblBrandfree
            // 
            this.lblBrandfree.Location = new Point(76, 325);
            this.lblBrandfree.Name = "lblBrandfree";
            this.lblBrandfree.Size = new Size(137, 13);
            this.lblBrandfree.TabIndex = 24;
            this.lblBrandfree.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpLicAllgemein
            // 
            this.grpLicAllgemein.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpLicAllgemein.Controls.Add(this.lblLicMarketplace);
            this.grpLicAllgemein.Controls.Add(this.lblLicMarketplaceInfo);
            this.grpLicAllgemein.Controls.Add(this.lblLicStatus);
            this.grpLicAllgemein.Controls.Add(this.lblLicStatusInfo);
            this.grpLicAllgemein.Location = new Point(30, 168);
            this.grpLicAllgemein.Name = "grpLicAllgemein";
            this.grpLicAllgemein.Size = new Size(210, 117);
            this.grpLicAllgemein.TabIndex = 18;
            this.grpLicAllgemein.Text = "Allgemein";
            // 
            // lblLicMarketplace
            // 
            this.lblLicMarketplace.Location = new Point(77, 54);
            this.lblLicMarketplace.Name = "lblLicMarketplace";
            this.lblLicMarketplace.Size = new Size(137, 13);
            this.lblLicMarketplace.TabIndex = 16;
            this.lblLicMarketplace.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicMarketplaceInfo
            // 
            this.lblLicMarketplaceInfo.Location = new Point(17, 54);
            this.lblLicMarketplaceInfo.Name = "lblLicMarketplaceInfo";
            this.lblLicMarketplaceInfo.Size = new Size(141, 13);
            this.lblLicMarketplaceInfo.TabIndex = 15;
            this.lblLicMarketplaceInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblLicStatus
            // 
            this.lblLicStatus.Location = new Point(77, 35);
            this.lblLicStatus.Name = "lblLicStatus";
            this.lblLicStatus.Size = new Size(137, 13);
            this.lblLicStatus.TabIndex = 12;
            this.lblLicStatus.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicStatusInfo
            // 
            this.lblLicStatusInfo.Location = new Point(17, 35);
            this.lblLicStatusInfo.Name = "lblLicStatusInfo";
            this.lblLicStatusInfo.Size = new Size(141, 13);
            this.lblLicStatusInfo.TabIndex = 11;
            this.lblLicStatusInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // grpLicRegisteredTo
            // 
            this.grpLicRegisteredTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpLicRegisteredTo.Controls.Add(this.lblLicEMail);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicInhaber);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicFirma);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicKdNr);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicKdNrInfo);
            this.grpLicRegisteredTo.Location = new Point(262, 168);
            this.grpLicRegisteredTo.Name = "grpLicRegisteredTo";
            this.grpLicRegisteredTo.Size = new Size(227, 117);
            this.grpLicRegisteredTo.TabIndex = 17;
            this.grpLicRegisteredTo.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicEMail
            // 
            this.lblLicEMail.Location = new Point(15, 90);
            this.lblLicEMail.Name = "lblLicEMail";
            this.lblLicEMail.Size = new Size(137, 13);
            this.lblLicEMail.TabIndex = 13;
            this.lblLicEMail.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicInhaber
            // 
            this.lblLicInhaber.Location = new Point(15, 71);
            this.lblLicInhaber.Name = "lblLicInhaber";
            this.lblLicInhaber.Size = new Size(137, 13);
            this.lblLicInhaber.TabIndex = 12;
            this.lblLicInhaber.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicFirma
            // 
            this.lblLicFirma.Location = new Point(15, 52);
            this.lblLicFirma.Name = "lblLicFirma";
            this.lblLicFirma.Size = new Size(137, 13);
            this.lblLicFirma.TabIndex = 11;
            this.lblLicFirma.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicKdNr
            // 
            this.lblLicKdNr.Location = new Point(103, 33);
            this.lblLicKdNr.Name = "lblLicKdNr";
            this.lblLicKdNr.Size = new Size(24, 13);
            this.lblLicKdNr.TabIndex = 10;
            this.lblLicKdNr.Text = "0001";
            // 
            // lblLicKdNrInfo
            // 
            this.lblLicKdNrInfo.Location = new Point(15, 33);
            this.lblLicKdNrInfo.Name = "lblLicKdNrInfo";
            this.lblLicKdNrInfo.Size = new Size(141, 13);
            this.lblLicKdNrInfo.TabIndex = 9;
            this.lblLicKdNrInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // btnActualyze
            // 
            this.btnActualyze.Location = new Point(515, 240);
            this.btnActualyze.Name = "btnActualyze";
            this.btnActualyze.Size = new Size(209, 44);
            this.btnActualyze.TabIndex = 16;
            this.btnActualyze.Text = "!! MISSING TRANSLATION !!";
            this.btnActualyze.Click += new EventHandler(this.btnActualyze_Click);
            // 
            // btnKundencenter
            // 
            this.btnKundencenter.Location = new Point(515, 180);
            this.btnKundencenter.Name = "btnKundencenter";
            this.btnKundencenter.Size = new Size(209, 44);
            this.btnKundencenter.TabIndex = 15;
            this.btnKundencenter.Text = "!! MISSING TRANSLATION !!";
            this.btnKundencenter.Click += new EventHandler(this.startKundencenter);
            // 
            // lblLizenz1
            // 
            this.lblLizenz1.AutoSize = true;
            this.lblLizenz1.Location = new Point(27, 22);
            this.lblLizenz1.Name = "lblLizenz1";
            this.lblLizenz1.Size = new Size(144, 13);
            this.lblLizenz1.TabIndex = 14;
            this.lblLizenz1.Text = "!! MISSING TRANSLATION !!";
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Controls.Add(this.radioFinishAction);
            this.completionWizardPage1.Controls.Add(this.lblChoseFinishAction);
            this.completionWizardPage1.FinishText = "";
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.ProceedText = "";
            this.completionWizardPage1.Size = new Size(567, 449);
            this.completionWizardPage1.Text = "!! MISSING TRANSLATION !!!";
            this.completionWizardPage1.PageValidating += new WizardPageValidatingEventHandler(this.completionWizardPage1_PageValidating);
            // 
            // radioFinishAction
            // 
            this.radioFinishAction.EditValue = "GUI";
            this.radioFinishAction.Location = new Point(17, 89);
            this.radioFinishAction.Name = "radioFinishAction";
            this.radioFinishAction.Properties.BorderStyle = BorderStyles.NoBorder;
            this.radioFinishAction.Properties.Items.AddRange(new[]
                                                             {
                                                                 new RadioGroupItem("GUI", "!! MISSING TRANSLATION !!"),
                                                                 new RadioGroupItem("Desktop", "!! MISSING TRANSLATION !!")
                                                             });
            this.radioFinishAction.Size = new Size(449, 66);
            this.radioFinishAction.TabIndex = 22;
            this.radioFinishAction.SelectedIndexChanged += new EventHandler(this.radioFinishAction_SelectedIndexChanged);
            // 
            // lblChoseFinishAction
            // 
            this.lblChoseFinishAction.AutoSize = true;
            this.lblChoseFinishAction.Location = new Point(23, 35);
            this.lblChoseFinishAction.Name = "lblChoseFinishAction";
            this.lblChoseFinishAction.Size = new Size(148, 13);
            this.lblChoseFinishAction.TabIndex = 21;
            this.lblChoseFinishAction.Text = "!! MISSING TRANSLATION !!:";
            // 
            // wpBackup
            // 
            this.wpBackup.Controls.Add(this.lblBackupInfo);
            this.wpBackup.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpBackup.Name = "wpBackup";
            this.wpBackup.Size = new Size(752, 437);
            this.wpBackup.Text = "!! MISSING TRANSLATION !!";
            this.wpBackup.PageValidating += new WizardPageValidatingEventHandler(this.wpBackup_PageValidating);
            // 
            // lblBackupInfo
            // 
            this.lblBackupInfo.AutoSize = true;
            this.lblBackupInfo.Location = new Point(27, 97);
            this.lblBackupInfo.Name = "lblBackupInfo";
            this.lblBackupInfo.Size = new Size(437, 195);
            this.lblBackupInfo.TabIndex = 1;
            this.lblBackupInfo.Text = resources.GetString("lblBackupInfo.Text");
            // 
            // wpEinstellungen
            // 
            this.wpEinstellungen.Controls.Add(this.grpLanguage);
            this.wpEinstellungen.Controls.Add(this.lblEinstellungen2);
            this.wpEinstellungen.Controls.Add(this.grpLogin);
            this.wpEinstellungen.Controls.Add(this.lblEinstellungen1);
            this.wpEinstellungen.DescriptionText = "!! MISSING TRANSLATION !!";
            this.wpEinstellungen.Name = "wpEinstellungen";
            this.wpEinstellungen.Size = new Size(752, 437);
            this.wpEinstellungen.Text = "!! MISSING TRANSLATION !!";
            this.wpEinstellungen.PageValidating += new WizardPageValidatingEventHandler(this.wpEinstellungen_PageValidating);
            // 
            // grpLanguage
            // 
            this.grpLanguage.Controls.Add(this.lblSprache);
            this.grpLanguage.Controls.Add(this.cbeUnicornLanguage);
            this.grpLanguage.Location = new Point(30, 329);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Size = new Size(688, 70);
            this.grpLanguage.TabIndex = 21;
            this.grpLanguage.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblSprache
            // 
            this.lblSprache.AutoSize = true;
            this.lblSprache.Location = new Point(5, 37);
            this.lblSprache.Name = "lblSprache";
            this.lblSprache.Size = new Size(148, 13);
            this.lblSprache.TabIndex = 0;
            this.lblSprache.Text = "!! MISSING TRANSLATION !!:";
            // 
            // cbeUnicornLanguage
            // 
            this.cbeUnicornLanguage.Location = new Point(61, 34);
            this.cbeUnicornLanguage.Name = "cbeUnicornLanguage";
            this.cbeUnicornLanguage.Properties.Buttons.AddRange(new[]
                                                                {
                                                                    new EditorButton(ButtonPredefines.Combo)
                                                                });
            this.cbeUnicornLanguage.Properties.NullValuePrompt = "!! MISSING TRANSLATION !!";
            this.cbeUnicornLanguage.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cbeUnicornLanguage.Size = new Size(146, 20);
            this.cbeUnicornLanguage.TabIndex = 14;
            this.cbeUnicornLanguage.SelectedIndexChanged += new EventHandler(this.cbeUnicornLanguage_SelectedIndexChanged);
            // 
            // lblEinstellungen2
            // 
            this.lblEinstellungen2.AutoSize = true;
            this.lblEinstellungen2.Location = new Point(27, 238);
            this.lblEinstellungen2.Name = "lblEinstellungen2";
            this.lblEinstellungen2.Size = new Size(144, 13);
            this.lblEinstellungen2.TabIndex = 20;
            this.lblEinstellungen2.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.txePass2);
            this.grpLogin.Controls.Add(this.txePass);
            this.grpLogin.Controls.Add(this.txeUser);
            this.grpLogin.Controls.Add(this.label4);
            this.grpLogin.Controls.Add(this.label3);
            this.grpLogin.Controls.Add(this.lblBenutzername);
            this.grpLogin.Location = new Point(30, 115);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Size = new Size(688, 85);
            this.grpLogin.TabIndex = 19;
            this.grpLogin.Text = "!! MISSING TRANSLATION !!";
            // 
            // txePass2
            // 
            this.txePass2.Location = new Point(475, 49);
            this.txePass2.Name = "txePass2";
            this.txePass2.Properties.PasswordChar = '*';
            this.txePass2.Properties.UseSystemPasswordChar = true;
            this.txePass2.Size = new Size(208, 20);
            this.txePass2.TabIndex = 5;
            // 
            // txePass
            // 
            this.txePass.Location = new Point(238, 49);
            this.txePass.Name = "txePass";
            this.txePass.Properties.PasswordChar = '*';
            this.txePass.Properties.UseSystemPasswordChar = true;
            this.txePass.Size = new Size(208, 20);
            this.txePass.TabIndex = 4;
            // 
            // txeUser
            // 
            this.txeUser.Location = new Point(5, 49);
            this.txeUser.Name = "txeUser";
            this.txeUser.Size = new Size(208, 20);
            this.txeUser.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(475, 33);
            this.label4.Name = "label4";
            this.label4.Size = new Size(148, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "!! MISSING TRANSLATION !!:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(238, 33);
            this.label3.Name = "label3";
            this.label3.Size = new Size(148, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblBenutzername
            // 
            this.lblBenutzername.AutoSize = true;
            this.lblBenutzername.Location = new Point(5, 30);
            this.lblBenutzername.Name = "lblBenutzername";
            this.lblBenutzername.Size = new Size(148, 13);
            this.lblBenutzername.TabIndex = 0;
            this.lblBenutzername.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblEinstellungen1
            // 
            this.lblEinstellungen1.AutoSize = true;
            this.lblEinstellungen1.Location = new Point(27, 22);
            this.lblEinstellungen1.Name = "lblEinstellungen1";
            this.lblEinstellungen1.Size = new Size(144, 13);
            this.lblEinstellungen1.TabIndex = 0;
            this.lblEinstellungen1.Text = "!! MISSING TRANSLATION !!";
            // 
            // pbApiWeb
            // 
            this.pbApiWeb.Location = new Point(326, 393);
            this.pbApiWeb.Name = "pbApiWeb";
            this.pbApiWeb.Size = new Size(194, 18);
            this.pbApiWeb.TabIndex = 86;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(164, 395);
            this.label2.Name = "label2";
            this.label2.Size = new Size(148, 13);
            this.label2.TabIndex = 85;
            this.label2.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudApiWeb
            // 
            this.nudApiWeb.Enabled = false;
            this.nudApiWeb.Location = new Point(210, 393);
            this.nudApiWeb.Name = "nudApiWeb";
            this.nudApiWeb.Size = new Size(48, 20);
            this.nudApiWeb.TabIndex = 84;
            this.nudApiWeb.TextAlign = HorizontalAlignment.Right;
            this.nudApiWeb.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheApiWeb
            // 
            this.cheApiWeb.Enabled = false;
            this.cheApiWeb.Location = new Point(28, 392);
            this.cheApiWeb.Name = "cheApiWeb";
            this.cheApiWeb.Properties.Caption = "Api Web";
            this.cheApiWeb.Size = new Size(130, 19);
            this.cheApiWeb.TabIndex = 83;
            // 
            // pbApiLokal
            // 
            this.pbApiLokal.Location = new Point(326, 368);
            this.pbApiLokal.Name = "pbApiLokal";
            this.pbApiLokal.Size = new Size(194, 18);
            this.pbApiLokal.TabIndex = 82;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(164, 370);
            this.label1.Name = "label1";
            this.label1.Size = new Size(148, 13);
            this.label1.TabIndex = 81;
            this.label1.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudApiLokal
            // 
            this.nudApiLokal.Enabled = false;
            this.nudApiLokal.Location = new Point(210, 368);
            this.nudApiLokal.Name = "nudApiLokal";
            this.nudApiLokal.Size = new Size(48, 20);
            this.nudApiLokal.TabIndex = 80;
            this.nudApiLokal.TextAlign = HorizontalAlignment.Right;
            this.nudApiLokal.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheApiLokal
            // 
            this.cheApiLokal.Enabled = false;
            this.cheApiLokal.Location = new Point(28, 367);
            this.cheApiLokal.Name = "cheApiLokal";
            this.cheApiLokal.Properties.Caption = "Plugin (lokal)";
            this.cheApiLokal.Size = new Size(130, 19);
            this.cheApiLokal.TabIndex = 79;
            // 
            // pbDaWanda
            // 
            this.pbDaWanda.Location = new Point(326, 343);
            this.pbDaWanda.Name = "pbDaWanda";
            this.pbDaWanda.Size = new Size(194, 18);
            this.pbDaWanda.TabIndex = 78;
            // 
            // lblShops9
            // 
            this.lblShops9.AutoSize = true;
            this.lblShops9.Location = new Point(164, 345);
            this.lblShops9.Name = "lblShops9";
            this.lblShops9.Size = new Size(148, 13);
            this.lblShops9.TabIndex = 77;
            this.lblShops9.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudDaWanda
            // 
            this.nudDaWanda.Enabled = false;
            this.nudDaWanda.Location = new Point(210, 343);
            this.nudDaWanda.Name = "nudDaWanda";
            this.nudDaWanda.Size = new Size(48, 20);
            this.nudDaWanda.TabIndex = 76;
            this.nudDaWanda.TextAlign = HorizontalAlignment.Right;
            this.nudDaWanda.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheDaWanda
            // 
            this.cheDaWanda.Enabled = false;
            this.cheDaWanda.Location = new Point(28, 342);
            this.cheDaWanda.Name = "cheDaWanda";
            this.cheDaWanda.Properties.Caption = "DaWanda";
            this.cheDaWanda.Size = new Size(130, 19);
            this.cheDaWanda.TabIndex = 75;
            // 
            // pbRicardo
            // 
            this.pbRicardo.Location = new Point(326, 318);
            this.pbRicardo.Name = "pbRicardo";
            this.pbRicardo.Size = new Size(194, 18);
            this.pbRicardo.TabIndex = 74;
            // 
            // lblShops8
            // 
            this.lblShops8.AutoSize = true;
            this.lblShops8.Location = new Point(164, 320);
            this.lblShops8.Name = "lblShops8";
            this.lblShops8.Size = new Size(148, 13);
            this.lblShops8.TabIndex = 73;
            this.lblShops8.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudRicardo
            // 
            this.nudRicardo.Enabled = false;
            this.nudRicardo.Location = new Point(210, 318);
            this.nudRicardo.Name = "nudRicardo";
            this.nudRicardo.Size = new Size(48, 20);
            this.nudRicardo.TabIndex = 72;
            this.nudRicardo.TextAlign = HorizontalAlignment.Right;
            this.nudRicardo.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheRicardo
            // 
            this.cheRicardo.Enabled = false;
            this.cheRicardo.Location = new Point(28, 317);
            this.cheRicardo.Name = "cheRicardo";
            this.cheRicardo.Properties.Caption = "Ricardo";
            this.cheRicardo.Size = new Size(130, 19);
            this.cheRicardo.TabIndex = 71;
            // 
            // pbHitmeister
            // 
            this.pbHitmeister.Location = new Point(326, 293);
            this.pbHitmeister.Name = "pbHitmeister";
            this.pbHitmeister.Size = new Size(194, 18);
            this.pbHitmeister.TabIndex = 70;
            // 
            // lblShops7
            // 
            this.lblShops7.AutoSize = true;
            this.lblShops7.Location = new Point(164, 295);
            this.lblShops7.Name = "lblShops7";
            this.lblShops7.Size = new Size(148, 13);
            this.lblShops7.TabIndex = 69;
            this.lblShops7.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudHitmeister
            // 
            this.nudHitmeister.Enabled = false;
            this.nudHitmeister.Location = new Point(210, 293);
            this.nudHitmeister.Name = "nudHitmeister";
            this.nudHitmeister.Size = new Size(48, 20);
            this.nudHitmeister.TabIndex = 68;
            this.nudHitmeister.TextAlign = HorizontalAlignment.Right;
            this.nudHitmeister.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheHitmeister
            // 
            this.cheHitmeister.Enabled = false;
            this.cheHitmeister.Location = new Point(28, 292);
            this.cheHitmeister.Name = "cheHitmeister";
            this.cheHitmeister.Properties.Caption = "Hitmeister";
            this.cheHitmeister.Size = new Size(130, 19);
            this.cheHitmeister.TabIndex = 67;
            // 
            // pbSumoScout
            // 
            this.pbSumoScout.Location = new Point(326, 268);
            this.pbSumoScout.Name = "pbSumoScout";
            this.pbSumoScout.Size = new Size(194, 18);
            this.pbSumoScout.TabIndex = 66;
            // 
            // lblShops6
            // 
            this.lblShops6.AutoSize = true;
            this.lblShops6.Location = new Point(164, 270);
            this.lblShops6.Name = "lblShops6";
            this.lblShops6.Size = new Size(148, 13);
            this.lblShops6.TabIndex = 65;
            this.lblShops6.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudSumoScout
            // 
            this.nudSumoScout.Enabled = false;
            this.nudSumoScout.Location = new Point(210, 268);
            this.nudSumoScout.Name = "nudSumoScout";
            this.nudSumoScout.Size = new Size(48, 20);
            this.nudSumoScout.TabIndex = 64;
            this.nudSumoScout.TextAlign = HorizontalAlignment.Right;
            this.nudSumoScout.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheSumoScout
            // 
            this.cheSumoScout.Enabled = false;
            this.cheSumoScout.Location = new Point(28, 267);
            this.cheSumoScout.Name = "cheSumoScout";
            this.cheSumoScout.Properties.Caption = "SumoScout";
            this.cheSumoScout.Size = new Size(130, 19);
            this.cheSumoScout.TabIndex = 63;
            // 
            // pbShopgate
            // 
            this.pbShopgate.Location = new Point(326, 243);
            this.pbShopgate.Name = "pbShopgate";
            this.pbShopgate.Size = new Size(194, 18);
            this.pbShopgate.TabIndex = 62;
            // 
            // lblShops5
            // 
            this.lblShops5.AutoSize = true;
            this.lblShops5.Location = new Point(164, 245);
            this.lblShops5.Name = "lblShops5";
            this.lblShops5.Size = new Size(148, 13);
            this.lblShops5.TabIndex = 61;
            this.lblShops5.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudShopgate
            // 
            this.nudShopgate.Enabled = false;
            this.nudShopgate.Location = new Point(210, 243);
            this.nudShopgate.Name = "nudShopgate";
            this.nudShopgate.Size = new Size(48, 20);
            this.nudShopgate.TabIndex = 60;
            this.nudShopgate.TextAlign = HorizontalAlignment.Right;
            this.nudShopgate.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheShopgate
            // 
            this.cheShopgate.Enabled = false;
            this.cheShopgate.Location = new Point(28, 242);
            this.cheShopgate.Name = "cheShopgate";
            this.cheShopgate.Properties.Caption = "Shopgate";
            this.cheShopgate.Size = new Size(130, 19);
            this.cheShopgate.TabIndex = 59;
            // 
            // pbMeinPaket
            // 
            this.pbMeinPaket.Location = new Point(326, 218);
            this.pbMeinPaket.Name = "pbMeinPaket";
            this.pbMeinPaket.Size = new Size(194, 18);
            this.pbMeinPaket.TabIndex = 58;
            // 
            // lblShops4
            // 
            this.lblShops4.AutoSize = true;
            this.lblShops4.Location = new Point(164, 220);
            this.lblShops4.Name = "lblShops4";
            this.lblShops4.Size = new Size(148, 13);
            this.lblShops4.TabIndex = 57;
            this.lblShops4.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudMeinPaket
            // 
            this.nudMeinPaket.Enabled = false;
            this.nudMeinPaket.Location = new Point(210, 218);
            this.nudMeinPaket.Name = "nudMeinPaket";
            this.nudMeinPaket.Size = new Size(48, 20);
            this.nudMeinPaket.TabIndex = 56;
            this.nudMeinPaket.TextAlign = HorizontalAlignment.Right;
            this.nudMeinPaket.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheMeinPaket
            // 
            this.cheMeinPaket.Enabled = false;
            this.cheMeinPaket.Location = new Point(28, 217);
            this.cheMeinPaket.Name = "cheMeinPaket";
            this.cheMeinPaket.Properties.Caption = "MeinPaket";
            this.cheMeinPaket.Size = new Size(130, 19);
            this.cheMeinPaket.TabIndex = 55;
            // 
            // pbAuvito
            // 
            this.pbAuvito.Location = new Point(326, 193);
            this.pbAuvito.Name = "pbAuvito";
            this.pbAuvito.Size = new Size(194, 18);
            this.pbAuvito.TabIndex = 54;
            // 
            // lblShops3
            // 
            this.lblShops3.AutoSize = true;
            this.lblShops3.Location = new Point(164, 195);
            this.lblShops3.Name = "lblShops3";
            this.lblShops3.Size = new Size(148, 13);
            this.lblShops3.TabIndex = 53;
            this.lblShops3.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudAuvito
            // 
            this.nudAuvito.Enabled = false;
            this.nudAuvito.Location = new Point(210, 193);
            this.nudAuvito.Name = "nudAuvito";
            this.nudAuvito.Size = new Size(48, 20);
            this.nudAuvito.TabIndex = 52;
            this.nudAuvito.TextAlign = HorizontalAlignment.Right;
            this.nudAuvito.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheAuvito
            // 
            this.cheAuvito.Enabled = false;
            this.cheAuvito.Location = new Point(28, 192);
            this.cheAuvito.Name = "cheAuvito";
            this.cheAuvito.Properties.Caption = "Auvito";
            this.cheAuvito.Size = new Size(130, 19);
            this.cheAuvito.TabIndex = 51;
            // 
            // pbHood
            // 
            this.pbHood.Location = new Point(326, 168);
            this.pbHood.Name = "pbHood";
            this.pbHood.Size = new Size(194, 18);
            this.pbHood.TabIndex = 50;
            // 
            // lblShops2
            // 
            this.lblShops2.AutoSize = true;
            this.lblShops2.Location = new Point(164, 170);
            this.lblShops2.Name = "lblShops2";
            this.lblShops2.Size = new Size(148, 13);
            this.lblShops2.TabIndex = 49;
            this.lblShops2.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudHood
            // 
            this.nudHood.Enabled = false;
            this.nudHood.Location = new Point(210, 168);
            this.nudHood.Name = "nudHood";
            this.nudHood.Size = new Size(48, 20);
            this.nudHood.TabIndex = 48;
            this.nudHood.TextAlign = HorizontalAlignment.Right;
            this.nudHood.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheHood
            // 
            this.cheHood.Enabled = false;
            this.cheHood.Location = new Point(28, 167);
            this.cheHood.Name = "cheHood";
            this.cheHood.Properties.Caption = "Hood";
            this.cheHood.Size = new Size(130, 19);
            this.cheHood.TabIndex = 47;
            // 
            // pbRakuten
            // 
            this.pbRakuten.Location = new Point(326, 143);
            this.pbRakuten.Name = "pbRakuten";
            this.pbRakuten.Size = new Size(194, 18);
            this.pbRakuten.TabIndex = 46;
            // 
            // lblShops1
            // 
            this.lblShops1.AutoSize = true;
            this.lblShops1.Location = new Point(164, 145);
            this.lblShops1.Name = "lblShops1";
            this.lblShops1.Size = new Size(148, 13);
            this.lblShops1.TabIndex = 45;
            this.lblShops1.Text = "!! MISSING TRANSLATION !!:";
            // 
            // nudRakuten
            // 
            this.nudRakuten.Enabled = false;
            this.nudRakuten.Location = new Point(210, 143);
            this.nudRakuten.Name = "nudRakuten";
            this.nudRakuten.Size = new Size(48, 20);
            this.nudRakuten.TabIndex = 44;
            this.nudRakuten.TextAlign = HorizontalAlignment.Right;
            this.nudRakuten.ValueChanged += new EventHandler(this.nud_ValueChanged);
            // 
            // cheRakuten
            // 
            this.cheRakuten.Enabled = false;
            this.cheRakuten.Location = new Point(28, 142);
            this.cheRakuten.Name = "cheRakuten";
            this.cheRakuten.Properties.Caption = "Rakuten";
            this.cheRakuten.Size = new Size(130, 19);
            this.cheRakuten.TabIndex = 2;
            // 
            // picUnicornBox
            // 
            this.picUnicornBox.EditValue = global::Draderel.Properties.Resources.unicorn_box;
            this.picUnicornBox.Location = new Point(555, 22);
            this.picUnicornBox.Name = "picUnicornBox";
            this.picUnicornBox.Properties.Appearance.BackColor = Color.Transparent;
            this.picUnicornBox.Properties.Appearance.Options.UseBackColor = true;
            this.picUnicornBox.Properties.BorderStyle = BorderStyles.NoBorder;
            this.picUnicornBox.Properties.SizeMode = PictureSizeMode.Zoom;
            this.picUnicornBox.Size = new Size(149, 151);
            this.picUnicornBox.TabIndex = 1;
            // 
            // lblShop1
            // 
            this.lblShop1.AutoSize = true;
            this.lblShop1.Location = new Point(27, 22);
            this.lblShop1.Name = "lblShop1";
            this.lblShop1.Size = new Size(144, 13);
            this.lblShop1.TabIndex = 0;
            this.lblShop1.Text = "!! MISSING TRANSLATION !!";
            // 
            // WizardInitialConfig
            // 
            this.Appearance.BackColor = SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 582);
            this.Controls.Add(this.wizardControl1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.MinimumSize = new Size(800, 620);
            this.Name = "WizardInitialConfig";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "!! MISSING TRANSLATION !!";
            ((ISupportInitialize)this.wizardControl1).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.welcomeWizardPage1.ResumeLayout(false);
            this.welcomeWizardPage1.PerformLayout();
            this.wpLizenz.ResumeLayout(false);
            this.wpLizenz.PerformLayout();
            ((ISupportInitialize)this.picPreisanpassungNo.Properties).EndInit();
            ((ISupportInitialize)this.picPreisanpassungYes.Properties).EndInit();
            ((ISupportInitialize)this.pictureEdit1.Properties).EndInit();
            ((ISupportInitialize)this.picTextspinningNo.Properties).EndInit();
            ((ISupportInitialize)this.picTextspinningYes.Properties).EndInit();
            ((ISupportInitialize)this.picBenachrichtigungNo.Properties).EndInit();
            ((ISupportInitialize)this.picBenachrichtigungYes.Properties).EndInit();
            ((ISupportInitialize)this.picEANNo.Properties).EndInit();
            ((ISupportInitialize)this.picEANYes.Properties).EndInit();
            ((ISupportInitialize)this.picKatalogNo.Properties).EndInit();
            ((ISupportInitialize)this.picKatalogYes.Properties).EndInit();
            ((ISupportInitialize)this.picMultishopNo.Properties).EndInit();
            ((ISupportInitialize)this.picMultishopYes.Properties).EndInit();
            ((ISupportInitialize)this.picBrandfreeNo.Properties).EndInit();
            ((ISupportInitialize)this.picBrandfreeYes.Properties).EndInit();
            ((ISupportInitialize)this.grpLicAllgemein).EndInit();
            this.grpLicAllgemein.ResumeLayout(false);
            this.grpLicAllgemein.PerformLayout();
            ((ISupportInitialize)this.grpLicRegisteredTo).EndInit();
            this.grpLicRegisteredTo.ResumeLayout(false);
            this.grpLicRegisteredTo.PerformLayout();
            this.completionWizardPage1.ResumeLayout(false);
            this.completionWizardPage1.PerformLayout();
            ((ISupportInitialize)this.radioFinishAction.Properties).EndInit();
            this.wpBackup.ResumeLayout(false);
            this.wpBackup.PerformLayout();
            this.wpEinstellungen.ResumeLayout(false);
            this.wpEinstellungen.PerformLayout();
            ((ISupportInitialize)this.grpLanguage).EndInit();
            this.grpLanguage.ResumeLayout(false);
            this.grpLanguage.PerformLayout();
            ((ISupportInitialize)this.cbeUnicornLanguage.Properties).EndInit();
            ((ISupportInitialize)this.grpLogin).EndInit();
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            ((ISupportInitialize)this.txePass2.Properties).EndInit();
            ((ISupportInitialize)this.txePass.Properties).EndInit();
            ((ISupportInitialize)this.txeUser.Properties).EndInit();
            ((ISupportInitialize)this.pbApiWeb.Properties).EndInit();
            ((ISupportInitialize)this.nudApiWeb).EndInit();
            ((ISupportInitialize)this.cheApiWeb.Properties).EndInit();
            ((ISupportInitialize)this.pbApiLokal.Properties).EndInit();
            ((ISupportInitialize)this.nudApiLokal).EndInit();
            ((ISupportInitialize)this.cheApiLokal.Properties).EndInit();
            ((ISupportInitialize)this.pbDaWanda.Properties).EndInit();
            ((ISupportInitialize)this.nudDaWanda).EndInit();
            ((ISupportInitialize)this.cheDaWanda.Properties).EndInit();
            ((ISupportInitialize)this.pbRicardo.Properties).EndInit();
            ((ISupportInitialize)this.nudRicardo).EndInit();
            ((ISupportInitialize)this.cheRicardo.Properties).EndInit();
            ((ISupportInitialize)this.pbHitmeister.Properties).EndInit();
            ((ISupportInitialize)this.nudHitmeister).EndInit();
            ((ISupportInitialize)this.cheHitmeister.Properties).EndInit();
            ((ISupportInitialize)this.pbSumoScout.Properties).EndInit();
            ((ISupportInitialize)this.nudSumoScout).EndInit();
            ((ISupportInitialize)this.cheSumoScout.Properties).EndInit();
            ((ISupportInitialize)this.pbShopgate.Properties).EndInit();
            ((ISupportInitialize)this.nudShopgate).EndInit();
            ((ISupportInitialize)this.cheShopgate.Properties).EndInit();
            ((ISupportInitialize)this.pbMeinPaket.Properties).EndInit();
            ((ISupportInitialize)this.nudMeinPaket).EndInit();
            ((ISupportInitialize)this.cheMeinPaket.Properties).EndInit();
            ((ISupportInitialize)this.pbAuvito.Properties).EndInit();
            ((ISupportInitialize)this.nudAuvito).EndInit();
            ((ISupportInitialize)this.cheAuvito.Properties).EndInit();
            ((ISupportInitialize)this.pbHood.Properties).EndInit();
            ((ISupportInitialize)this.nudHood).EndInit();
            ((ISupportInitialize)this.cheHood.Properties).EndInit();
            ((ISupportInitialize)this.pbRakuten.Properties).EndInit();
            ((ISupportInitialize)this.nudRakuten).EndInit();
            ((ISupportInitialize)this.cheRakuten.Properties).EndInit();
            ((ISupportInitialize)this.picUnicornBox.Properties).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
