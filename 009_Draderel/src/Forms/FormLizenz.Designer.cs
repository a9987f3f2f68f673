namespace Draderel.Forms
{
    partial class FormLizenz
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLizenz));
            this.lblLizenzdetails = new DevExpress.XtraEditors.LabelControl();
            this.grpLicRegisteredTo = new DevExpress.XtraEditors.GroupControl();
            this.lblLicEMail = new DevExpress.XtraEditors.LabelControl();
            this.lblLicInhaber = new DevExpress.XtraEditors.LabelControl();
            this.lblLicFirma = new DevExpress.XtraEditors.LabelControl();
            this.lblLicKdNr = new DevExpress.XtraEditors.LabelControl();
            this.lblLicKdNrInfo = new DevExpress.XtraEditors.LabelControl();
            this.grpLicAllgemein = new DevExpress.XtraEditors.GroupControl();
            this.lblLicMarketplace = new DevExpress.XtraEditors.LabelControl();
            this.lblLicMarketplaceInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblLicLizenz = new DevExpress.XtraEditors.LabelControl();
            this.lblLicKeyInfo = new DevExpress.XtraEditors.LabelControl();
            this.lblLicStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblLicStatusInfo = new DevExpress.XtraEditors.LabelControl();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblFreischalten7 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten6 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten5 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten4 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten3 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten2 = new DevExpress.XtraEditors.SimpleButton();
            this.lblFreischalten1 = new DevExpress.XtraEditors.SimpleButton();
            this.lblKomBASSerial = new DevExpress.XtraEditors.LabelControl();
            this.lblTextspinning = new DevExpress.XtraEditors.LabelControl();
            this.picTextspinningNo = new DevExpress.XtraEditors.PictureEdit();
            this.picTextspinningYes = new DevExpress.XtraEditors.PictureEdit();
            this.picPreisanpassungNo = new DevExpress.XtraEditors.PictureEdit();
            this.picBenachrichtigungNo = new DevExpress.XtraEditors.PictureEdit();
            this.picEANNo = new DevExpress.XtraEditors.PictureEdit();
            this.picKatalogNo = new DevExpress.XtraEditors.PictureEdit();
            this.picMultishopNo = new DevExpress.XtraEditors.PictureEdit();
            this.picBrandfreeNo = new DevExpress.XtraEditors.PictureEdit();
            this.picPreisanpassungYes = new DevExpress.XtraEditors.PictureEdit();
            this.picBenachrichtigungYes = new DevExpress.XtraEditors.PictureEdit();
            this.picEANYes = new DevExpress.XtraEditors.PictureEdit();
            this.picKatalogYes = new DevExpress.XtraEditors.PictureEdit();
            this.picMultishopYes = new DevExpress.XtraEditors.PictureEdit();
            this.picBrandfreeYes = new DevExpress.XtraEditors.PictureEdit();
            this.lblPreisanpassung = new DevExpress.XtraEditors.LabelControl();
            this.lblBenachrichtigung = new DevExpress.XtraEditors.LabelControl();
            this.lblEANVerwaltung = new DevExpress.XtraEditors.LabelControl();
            this.lblKatalogdaten = new DevExpress.XtraEditors.LabelControl();
            this.lblMultishop = new DevExpress.XtraEditors.LabelControl();
            this.lblBrandfree = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true);
            this.btnChangeLicenceKey = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicRegisteredTo)).BeginInit();
            this.grpLicRegisteredTo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicAllgemein)).BeginInit();
            this.grpLicAllgemein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTextspinningNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTextspinningYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreisanpassungNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBenachrichtigungNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEANNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKatalogNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultishopNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrandfreeNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreisanpassungYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBenachrichtigungYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEANYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKatalogYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultishopYes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrandfreeYes.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLizenzdetails
            // 
            this.lblLizenzdetails.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLizenzdetails.Location = new System.Drawing.Point(12, 12);
            this.lblLizenzdetails.Name = "lblLizenzdetails";
            this.lblLizenzdetails.Size = new System.Drawing.Size(227, 19);
            this.lblLizenzdetails.TabIndex = 0;
            this.lblLizenzdetails.Text = "!! MISSING TRANSLATION !!";
            // 
            // grpLicRegisteredTo
            // 
            this.grpLicRegisteredTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLicRegisteredTo.Controls.Add(this.lblLicEMail);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicInhaber);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicFirma);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicKdNr);
            this.grpLicRegisteredTo.Controls.Add(this.lblLicKdNrInfo);
            this.grpLicRegisteredTo.Location = new System.Drawing.Point(203, 12);
            this.grpLicRegisteredTo.Name = "grpLicRegisteredTo";
            this.grpLicRegisteredTo.Size = new System.Drawing.Size(200, 117);
            this.grpLicRegisteredTo.TabIndex = 9;
            this.grpLicRegisteredTo.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicEMail
            // 
            this.lblLicEMail.Location = new System.Drawing.Point(15, 90);
            this.lblLicEMail.Name = "lblLicEMail";
            this.lblLicEMail.Size = new System.Drawing.Size(137, 13);
            this.lblLicEMail.TabIndex = 13;
            this.lblLicEMail.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicInhaber
            // 
            this.lblLicInhaber.Location = new System.Drawing.Point(15, 71);
            this.lblLicInhaber.Name = "lblLicInhaber";
            this.lblLicInhaber.Size = new System.Drawing.Size(137, 13);
            this.lblLicInhaber.TabIndex = 12;
            this.lblLicInhaber.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicFirma
            // 
            this.lblLicFirma.Location = new System.Drawing.Point(15, 52);
            this.lblLicFirma.Name = "lblLicFirma";
            this.lblLicFirma.Size = new System.Drawing.Size(137, 13);
            this.lblLicFirma.TabIndex = 11;
            this.lblLicFirma.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicKdNr
            // 
            this.lblLicKdNr.Location = new System.Drawing.Point(103, 33);
            this.lblLicKdNr.Name = "lblLicKdNr";
            this.lblLicKdNr.Size = new System.Drawing.Size(24, 13);
            this.lblLicKdNr.TabIndex = 10;
            this.lblLicKdNr.Text = "0001";
            // 
            // lblLicKdNrInfo
            // 
            this.lblLicKdNrInfo.Location = new System.Drawing.Point(15, 33);
            this.lblLicKdNrInfo.Name = "lblLicKdNrInfo";
            this.lblLicKdNrInfo.Size = new System.Drawing.Size(141, 13);
            this.lblLicKdNrInfo.TabIndex = 9;
            this.lblLicKdNrInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // grpLicAllgemein
            // 
            this.grpLicAllgemein.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpLicAllgemein.Controls.Add(this.btnChangeLicenceKey);
            this.grpLicAllgemein.Controls.Add(this.lblLicMarketplace);
            this.grpLicAllgemein.Controls.Add(this.lblLicMarketplaceInfo);
            this.grpLicAllgemein.Controls.Add(this.lblLicLizenz);
            this.grpLicAllgemein.Controls.Add(this.lblLicKeyInfo);
            this.grpLicAllgemein.Controls.Add(this.lblLicStatus);
            this.grpLicAllgemein.Controls.Add(this.lblLicStatusInfo);
            this.grpLicAllgemein.Location = new System.Drawing.Point(12, 135);
            this.grpLicAllgemein.Name = "grpLicAllgemein";
            this.grpLicAllgemein.Size = new System.Drawing.Size(391, 84);
            this.grpLicAllgemein.TabIndex = 11;
            this.grpLicAllgemein.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicMarketplace
            // 
            this.lblLicMarketplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicMarketplace.Location = new System.Drawing.Point(271, 35);
            this.lblLicMarketplace.Name = "lblLicMarketplace";
            this.lblLicMarketplace.Size = new System.Drawing.Size(137, 13);
            this.lblLicMarketplace.TabIndex = 16;
            this.lblLicMarketplace.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicMarketplaceInfo
            // 
            this.lblLicMarketplaceInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicMarketplaceInfo.Location = new System.Drawing.Point(206, 35);
            this.lblLicMarketplaceInfo.Name = "lblLicMarketplaceInfo";
            this.lblLicMarketplaceInfo.Size = new System.Drawing.Size(141, 13);
            this.lblLicMarketplaceInfo.TabIndex = 15;
            this.lblLicMarketplaceInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblLicLizenz
            // 
            this.lblLicLizenz.Location = new System.Drawing.Point(76, 54);
            this.lblLicLizenz.Name = "lblLicLizenz";
            this.lblLicLizenz.Size = new System.Drawing.Size(236, 13);
            this.lblLicLizenz.TabIndex = 14;
            this.lblLicLizenz.Text = "0000-0000-0000-0000-0000-0000-0000-0000-00";
            // 
            // lblLicKeyInfo
            // 
            this.lblLicKeyInfo.Location = new System.Drawing.Point(17, 54);
            this.lblLicKeyInfo.Name = "lblLicKeyInfo";
            this.lblLicKeyInfo.Size = new System.Drawing.Size(141, 13);
            this.lblLicKeyInfo.TabIndex = 13;
            this.lblLicKeyInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // lblLicStatus
            // 
            this.lblLicStatus.Location = new System.Drawing.Point(76, 35);
            this.lblLicStatus.Name = "lblLicStatus";
            this.lblLicStatus.Size = new System.Drawing.Size(137, 13);
            this.lblLicStatus.TabIndex = 12;
            this.lblLicStatus.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblLicStatusInfo
            // 
            this.lblLicStatusInfo.Location = new System.Drawing.Point(17, 35);
            this.lblLicStatusInfo.Name = "lblLicStatusInfo";
            this.lblLicStatusInfo.Size = new System.Drawing.Size(141, 13);
            this.lblLicStatusInfo.TabIndex = 11;
            this.lblLicStatusInfo.Text = "!! MISSING TRANSLATION !!:";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.EditValue = global::Draderel.Properties.Resources.unicorn_randlos;
            this.pictureEdit1.Location = new System.Drawing.Point(12, 37);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.Size = new System.Drawing.Size(185, 92);
            this.pictureEdit1.TabIndex = 12;
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.Controls.Add(this.lblFreischalten7);
            this.groupControl1.Controls.Add(this.lblFreischalten6);
            this.groupControl1.Controls.Add(this.lblFreischalten5);
            this.groupControl1.Controls.Add(this.lblFreischalten4);
            this.groupControl1.Controls.Add(this.lblFreischalten3);
            this.groupControl1.Controls.Add(this.lblFreischalten2);
            this.groupControl1.Controls.Add(this.lblFreischalten1);
            this.groupControl1.Controls.Add(this.lblKomBASSerial);
            this.groupControl1.Controls.Add(this.lblTextspinning);
            this.groupControl1.Controls.Add(this.picTextspinningNo);
            this.groupControl1.Controls.Add(this.picTextspinningYes);
            this.groupControl1.Controls.Add(this.picPreisanpassungNo);
            this.groupControl1.Controls.Add(this.picBenachrichtigungNo);
            this.groupControl1.Controls.Add(this.picEANNo);
            this.groupControl1.Controls.Add(this.picKatalogNo);
            this.groupControl1.Controls.Add(this.picMultishopNo);
            this.groupControl1.Controls.Add(this.picBrandfreeNo);
            this.groupControl1.Controls.Add(this.picPreisanpassungYes);
            this.groupControl1.Controls.Add(this.picBenachrichtigungYes);
            this.groupControl1.Controls.Add(this.picEANYes);
            this.groupControl1.Controls.Add(this.picKatalogYes);
            this.groupControl1.Controls.Add(this.picMultishopYes);
            this.groupControl1.Controls.Add(this.picBrandfreeYes);
            this.groupControl1.Controls.Add(this.lblPreisanpassung);
            this.groupControl1.Controls.Add(this.lblBenachrichtigung);
            this.groupControl1.Controls.Add(this.lblEANVerwaltung);
            this.groupControl1.Controls.Add(this.lblKatalogdaten);
            this.groupControl1.Controls.Add(this.lblMultishop);
            this.groupControl1.Controls.Add(this.lblBrandfree);
            this.groupControl1.Location = new System.Drawing.Point(12, 225);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(391, 318);
            this.groupControl1.TabIndex = 13;
            this.groupControl1.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblFreischalten7
            // 
            this.lblFreischalten7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten7.Location = new System.Drawing.Point(294, 272);
            this.lblFreischalten7.Name = "lblFreischalten7";
            this.lblFreischalten7.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten7.TabIndex = 29;
            this.lblFreischalten7.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten7.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten6
            // 
            this.lblFreischalten6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten6.Location = new System.Drawing.Point(294, 232);
            this.lblFreischalten6.Name = "lblFreischalten6";
            this.lblFreischalten6.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten6.TabIndex = 28;
            this.lblFreischalten6.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten6.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten5
            // 
            this.lblFreischalten5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten5.Location = new System.Drawing.Point(294, 192);
            this.lblFreischalten5.Name = "lblFreischalten5";
            this.lblFreischalten5.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten5.TabIndex = 27;
            this.lblFreischalten5.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten5.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten4
            // 
            this.lblFreischalten4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten4.Location = new System.Drawing.Point(294, 152);
            this.lblFreischalten4.Name = "lblFreischalten4";
            this.lblFreischalten4.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten4.TabIndex = 26;
            this.lblFreischalten4.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten4.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten3
            // 
            this.lblFreischalten3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten3.Location = new System.Drawing.Point(294, 112);
            this.lblFreischalten3.Name = "lblFreischalten3";
            this.lblFreischalten3.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten3.TabIndex = 25;
            this.lblFreischalten3.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten3.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten2
            // 
            this.lblFreischalten2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten2.Location = new System.Drawing.Point(294, 72);
            this.lblFreischalten2.Name = "lblFreischalten2";
            this.lblFreischalten2.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten2.TabIndex = 24;
            this.lblFreischalten2.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten2.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblFreischalten1
            // 
            this.lblFreischalten1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFreischalten1.Location = new System.Drawing.Point(294, 32);
            this.lblFreischalten1.Name = "lblFreischalten1";
            this.lblFreischalten1.Size = new System.Drawing.Size(75, 23);
            this.lblFreischalten1.TabIndex = 23;
            this.lblFreischalten1.Text = "!! MISSING TRANSLATION !!";
            this.lblFreischalten1.Click += new System.EventHandler(this.lblFreischalten1_Click);
            // 
            // lblKomBASSerial
            // 
            this.lblKomBASSerial.Location = new System.Drawing.Point(76, 296);
            this.lblKomBASSerial.Name = "lblKomBASSerial";
            this.lblKomBASSerial.Size = new System.Drawing.Size(260, 13);
            this.lblKomBASSerial.TabIndex = 22;
            this.lblKomBASSerial.Text = "0000-0000-00000000-00000000-00000000-00000000";
            this.lblKomBASSerial.Visible = false;
            // 
            // lblTextspinning
            // 
            this.lblTextspinning.Location = new System.Drawing.Point(76, 277);
            this.lblTextspinning.Name = "lblTextspinning";
            this.lblTextspinning.Size = new System.Drawing.Size(137, 13);
            this.lblTextspinning.TabIndex = 20;
            this.lblTextspinning.Text = "!! MISSING TRANSLATION !!";
            // 
            // picTextspinningNo
            // 
            this.picTextspinningNo.EditValue = resources.GetObject("picTextspinningNo.EditValue");
            this.picTextspinningNo.Location = new System.Drawing.Point(17, 270);
            this.picTextspinningNo.Name = "picTextspinningNo";
            this.picTextspinningNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTextspinningNo.Properties.Appearance.Options.UseBackColor = true;
            this.picTextspinningNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTextspinningNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picTextspinningNo.Size = new System.Drawing.Size(27, 29);
            this.picTextspinningNo.TabIndex = 18;
            // 
            // picTextspinningYes
            // 
            this.picTextspinningYes.EditValue = resources.GetObject("picTextspinningYes.EditValue");
            this.picTextspinningYes.Location = new System.Drawing.Point(17, 270);
            this.picTextspinningYes.Name = "picTextspinningYes";
            this.picTextspinningYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picTextspinningYes.Properties.Appearance.Options.UseBackColor = true;
            this.picTextspinningYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picTextspinningYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picTextspinningYes.Size = new System.Drawing.Size(27, 29);
            this.picTextspinningYes.TabIndex = 19;
            this.picTextspinningYes.Visible = false;
            // 
            // picPreisanpassungNo
            // 
            this.picPreisanpassungNo.EditValue = resources.GetObject("picPreisanpassungNo.EditValue");
            this.picPreisanpassungNo.Location = new System.Drawing.Point(17, 230);
            this.picPreisanpassungNo.Name = "picPreisanpassungNo";
            this.picPreisanpassungNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPreisanpassungNo.Properties.Appearance.Options.UseBackColor = true;
            this.picPreisanpassungNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPreisanpassungNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPreisanpassungNo.Size = new System.Drawing.Size(27, 29);
            this.picPreisanpassungNo.TabIndex = 17;
            // 
            // picBenachrichtigungNo
            // 
            this.picBenachrichtigungNo.EditValue = resources.GetObject("picBenachrichtigungNo.EditValue");
            this.picBenachrichtigungNo.Location = new System.Drawing.Point(17, 190);
            this.picBenachrichtigungNo.Name = "picBenachrichtigungNo";
            this.picBenachrichtigungNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picBenachrichtigungNo.Properties.Appearance.Options.UseBackColor = true;
            this.picBenachrichtigungNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBenachrichtigungNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picBenachrichtigungNo.Size = new System.Drawing.Size(27, 29);
            this.picBenachrichtigungNo.TabIndex = 16;
            // 
            // picEANNo
            // 
            this.picEANNo.EditValue = resources.GetObject("picEANNo.EditValue");
            this.picEANNo.Location = new System.Drawing.Point(17, 150);
            this.picEANNo.Name = "picEANNo";
            this.picEANNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picEANNo.Properties.Appearance.Options.UseBackColor = true;
            this.picEANNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picEANNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picEANNo.Size = new System.Drawing.Size(27, 29);
            this.picEANNo.TabIndex = 15;
            // 
            // picKatalogNo
            // 
            this.picKatalogNo.EditValue = resources.GetObject("picKatalogNo.EditValue");
            this.picKatalogNo.Location = new System.Drawing.Point(17, 110);
            this.picKatalogNo.Name = "picKatalogNo";
            this.picKatalogNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picKatalogNo.Properties.Appearance.Options.UseBackColor = true;
            this.picKatalogNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picKatalogNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picKatalogNo.Size = new System.Drawing.Size(27, 29);
            this.picKatalogNo.TabIndex = 14;
            // 
            // picMultishopNo
            // 
            this.picMultishopNo.EditValue = resources.GetObject("picMultishopNo.EditValue");
            this.picMultishopNo.Location = new System.Drawing.Point(17, 70);
            this.picMultishopNo.Name = "picMultishopNo";
            this.picMultishopNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picMultishopNo.Properties.Appearance.Options.UseBackColor = true;
            this.picMultishopNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMultishopNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picMultishopNo.Size = new System.Drawing.Size(27, 29);
            this.picMultishopNo.TabIndex = 13;
            // 
            // picBrandfreeNo
            // 
            this.picBrandfreeNo.EditValue = resources.GetObject("picBrandfreeNo.EditValue");
            this.picBrandfreeNo.Location = new System.Drawing.Point(17, 30);
            this.picBrandfreeNo.Name = "picBrandfreeNo";
            this.picBrandfreeNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picBrandfreeNo.Properties.Appearance.Options.UseBackColor = true;
            this.picBrandfreeNo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBrandfreeNo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picBrandfreeNo.Size = new System.Drawing.Size(27, 29);
            this.picBrandfreeNo.TabIndex = 12;
            // 
            // picPreisanpassungYes
            // 
            this.picPreisanpassungYes.EditValue = resources.GetObject("picPreisanpassungYes.EditValue");
            this.picPreisanpassungYes.Location = new System.Drawing.Point(17, 230);
            this.picPreisanpassungYes.Name = "picPreisanpassungYes";
            this.picPreisanpassungYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPreisanpassungYes.Properties.Appearance.Options.UseBackColor = true;
            this.picPreisanpassungYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picPreisanpassungYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picPreisanpassungYes.Size = new System.Drawing.Size(27, 29);
            this.picPreisanpassungYes.TabIndex = 11;
            this.picPreisanpassungYes.Visible = false;
            // 
            // picBenachrichtigungYes
            // 
            this.picBenachrichtigungYes.EditValue = resources.GetObject("picBenachrichtigungYes.EditValue");
            this.picBenachrichtigungYes.Location = new System.Drawing.Point(17, 190);
            this.picBenachrichtigungYes.Name = "picBenachrichtigungYes";
            this.picBenachrichtigungYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picBenachrichtigungYes.Properties.Appearance.Options.UseBackColor = true;
            this.picBenachrichtigungYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBenachrichtigungYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picBenachrichtigungYes.Size = new System.Drawing.Size(27, 29);
            this.picBenachrichtigungYes.TabIndex = 10;
            this.picBenachrichtigungYes.Visible = false;
            // 
            // picEANYes
            // 
            this.picEANYes.EditValue = resources.GetObject("picEANYes.EditValue");
            this.picEANYes.Location = new System.Drawing.Point(17, 150);
            this.picEANYes.Name = "picEANYes";
            this.picEANYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picEANYes.Properties.Appearance.Options.UseBackColor = true;
            this.picEANYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picEANYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picEANYes.Size = new System.Drawing.Size(27, 29);
            this.picEANYes.TabIndex = 9;
            this.picEANYes.Visible = false;
            // 
            // picKatalogYes
            // 
            this.picKatalogYes.EditValue = resources.GetObject("picKatalogYes.EditValue");
            this.picKatalogYes.Location = new System.Drawing.Point(17, 110);
            this.picKatalogYes.Name = "picKatalogYes";
            this.picKatalogYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picKatalogYes.Properties.Appearance.Options.UseBackColor = true;
            this.picKatalogYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picKatalogYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picKatalogYes.Size = new System.Drawing.Size(27, 29);
            this.picKatalogYes.TabIndex = 8;
            this.picKatalogYes.Visible = false;
            // 
            // picMultishopYes
            // 
            this.picMultishopYes.EditValue = resources.GetObject("picMultishopYes.EditValue");
            this.picMultishopYes.Location = new System.Drawing.Point(17, 70);
            this.picMultishopYes.Name = "picMultishopYes";
            this.picMultishopYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picMultishopYes.Properties.Appearance.Options.UseBackColor = true;
            this.picMultishopYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMultishopYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picMultishopYes.Size = new System.Drawing.Size(27, 29);
            this.picMultishopYes.TabIndex = 7;
            this.picMultishopYes.Visible = false;
            // 
            // picBrandfreeYes
            // 
            this.picBrandfreeYes.EditValue = resources.GetObject("picBrandfreeYes.EditValue");
            this.picBrandfreeYes.Location = new System.Drawing.Point(17, 30);
            this.picBrandfreeYes.Name = "picBrandfreeYes";
            this.picBrandfreeYes.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picBrandfreeYes.Properties.Appearance.Options.UseBackColor = true;
            this.picBrandfreeYes.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBrandfreeYes.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picBrandfreeYes.Size = new System.Drawing.Size(27, 29);
            this.picBrandfreeYes.TabIndex = 6;
            this.picBrandfreeYes.Visible = false;
            // 
            // lblPreisanpassung
            // 
            this.lblPreisanpassung.Location = new System.Drawing.Point(76, 237);
            this.lblPreisanpassung.Name = "lblPreisanpassung";
            this.lblPreisanpassung.Size = new System.Drawing.Size(137, 13);
            this.lblPreisanpassung.TabIndex = 5;
            this.lblPreisanpassung.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBenachrichtigung
            // 
            this.lblBenachrichtigung.Location = new System.Drawing.Point(76, 197);
            this.lblBenachrichtigung.Name = "lblBenachrichtigung";
            this.lblBenachrichtigung.Size = new System.Drawing.Size(137, 13);
            this.lblBenachrichtigung.TabIndex = 4;
            this.lblBenachrichtigung.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblEANVerwaltung
            // 
            this.lblEANVerwaltung.Location = new System.Drawing.Point(76, 157);
            this.lblEANVerwaltung.Name = "lblEANVerwaltung";
            this.lblEANVerwaltung.Size = new System.Drawing.Size(30, 13);
            this.lblEANVerwaltung.TabIndex = 3;
            this.lblEANVerwaltung.Text = "DeepL";
            // 
            // lblKatalogdaten
            // 
            this.lblKatalogdaten.Location = new System.Drawing.Point(76, 117);
            this.lblKatalogdaten.Name = "lblKatalogdaten";
            this.lblKatalogdaten.Size = new System.Drawing.Size(137, 13);
            this.lblKatalogdaten.TabIndex = 2;
            this.lblKatalogdaten.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblMultishop
            // 
            this.lblMultishop.Location = new System.Drawing.Point(76, 77);
            this.lblMultishop.Name = "lblMultishop";
            this.lblMultishop.Size = new System.Drawing.Size(137, 13);
            this.lblMultishop.TabIndex = 1;
            this.lblMultishop.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblBrandfree
            // 
            this.lblBrandfree.Location = new System.Drawing.Point(76, 37);
            this.lblBrandfree.Name = "lblBrandfree";
            this.lblBrandfree.Size = new System.Drawing.Size(137, 13);
            this.lblBrandfree.TabIndex = 0;
            this.lblBrandfree.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(328, 549);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 14;
            this.btnClose.Text = "!! MISSING TRANSLATION !!";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnChangeLicenceKey
            // 
            this.btnChangeLicenceKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChangeLicenceKey.Location = new System.Drawing.Point(318, 49);
            this.btnChangeLicenceKey.Name = "btnChangeLicenceKey";
            this.btnChangeLicenceKey.Size = new System.Drawing.Size(68, 23);
            this.btnChangeLicenceKey.TabIndex = 24;
            this.btnChangeLicenceKey.Text = "Ändern";
            this.btnChangeLicenceKey.Click += new System.EventHandler(this.btnChangeLicenceKey_Click);
            // 
            // FormLizenz
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 585);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.pictureEdit1);
            this.Controls.Add(this.grpLicAllgemein);
            this.Controls.Add(this.grpLicRegisteredTo);
            this.Controls.Add(this.lblLizenzdetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.Name = "FormLizenz";
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.grpLicRegisteredTo)).EndInit();
            this.grpLicRegisteredTo.ResumeLayout(false);
            this.grpLicRegisteredTo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicAllgemein)).EndInit();
            this.grpLicAllgemein.ResumeLayout(false);
            this.grpLicAllgemein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTextspinningNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTextspinningYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreisanpassungNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBenachrichtigungNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEANNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKatalogNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultishopNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrandfreeNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPreisanpassungYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBenachrichtigungYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEANYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picKatalogYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMultishopYes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBrandfreeYes.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.LabelControl lblLizenzdetails;
        private DevExpress.XtraEditors.GroupControl grpLicRegisteredTo;
        private DevExpress.XtraEditors.LabelControl lblLicEMail;
        private DevExpress.XtraEditors.LabelControl lblLicInhaber;
        private DevExpress.XtraEditors.LabelControl lblLicFirma;
        private DevExpress.XtraEditors.LabelControl lblLicKdNr;
        private DevExpress.XtraEditors.LabelControl lblLicKdNrInfo;
        private DevExpress.XtraEditors.GroupControl grpLicAllgemein;
        private DevExpress.XtraEditors.LabelControl lblLicKeyInfo;
        private DevExpress.XtraEditors.LabelControl lblLicStatus;
        private DevExpress.XtraEditors.LabelControl lblLicStatusInfo;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.LabelControl lblLicLizenz;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl lblLicMarketplace;
        private DevExpress.XtraEditors.LabelControl lblLicMarketplaceInfo;
        private DevExpress.XtraEditors.PictureEdit picBenachrichtigungYes;
        private DevExpress.XtraEditors.PictureEdit picEANYes;
        private DevExpress.XtraEditors.PictureEdit picKatalogYes;
        private DevExpress.XtraEditors.PictureEdit picMultishopYes;
        private DevExpress.XtraEditors.PictureEdit picBrandfreeYes;
        private DevExpress.XtraEditors.LabelControl lblPreisanpassung;
        private DevExpress.XtraEditors.LabelControl lblBenachrichtigung;
        private DevExpress.XtraEditors.LabelControl lblEANVerwaltung;
        private DevExpress.XtraEditors.LabelControl lblKatalogdaten;
        private DevExpress.XtraEditors.LabelControl lblMultishop;
        private DevExpress.XtraEditors.LabelControl lblBrandfree;
        private DevExpress.XtraEditors.PictureEdit picPreisanpassungNo;
        private DevExpress.XtraEditors.PictureEdit picBenachrichtigungNo;
        private DevExpress.XtraEditors.PictureEdit picEANNo;
        private DevExpress.XtraEditors.PictureEdit picKatalogNo;
        private DevExpress.XtraEditors.PictureEdit picMultishopNo;
        private DevExpress.XtraEditors.PictureEdit picBrandfreeNo;
        private DevExpress.XtraEditors.LabelControl lblTextspinning;
        private DevExpress.XtraEditors.PictureEdit picTextspinningNo;
        private DevExpress.XtraEditors.PictureEdit picTextspinningYes;
        private DevExpress.XtraEditors.PictureEdit picPreisanpassungYes;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.LabelControl lblKomBASSerial;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten7;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten6;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten5;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten4;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten3;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten2;
        private DevExpress.XtraEditors.SimpleButton lblFreischalten1;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.SimpleButton btnChangeLicenceKey;
    }
}
