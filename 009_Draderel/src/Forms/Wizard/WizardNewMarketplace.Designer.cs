namespace Draderel.Forms.Wizard
{
    partial class WizardNewMarketplace
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private const int CS_DROPSHADOW = 0x00020000;

        #region Windows Form Designer generated code

        /// <summary>
        /// Bereinigen, alle verwendeten Ressourcen freigeben.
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardNewMarketplace));
            this.lblMessageBoxUnicornTitel = new DevExpress.XtraEditors.LabelControl();
            this.picBoxRicardo = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxHitmeister = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxWish = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxShopgate = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxHood = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxRakuten = new DevExpress.XtraEditors.PictureEdit();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.picBoxCheck24 = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxCDiscount = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxEtsy = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxCrowdfox = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxIdealo = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxManoMano = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxDeepL = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxRewe = new DevExpress.XtraEditors.PictureEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.picBoxIndividualFeed = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxMetroMarkets = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxImn = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxWayfair = new DevExpress.XtraEditors.PictureEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.picBoxCheck24Fashion = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxOttoMarket = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxDawanda = new DevExpress.XtraEditors.PictureEdit();
            this.picBoxBreuninger = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRicardo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHitmeister.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWish.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxShopgate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHood.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRakuten.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCheck24.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCDiscount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxEtsy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCrowdfox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxIdealo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxManoMano.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxDeepL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRewe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxIndividualFeed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxMetroMarkets.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWayfair.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCheck24Fashion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOttoMarket.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxDawanda.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBreuninger.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMessageBoxUnicornTitel
            // 
            this.lblMessageBoxUnicornTitel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.lblMessageBoxUnicornTitel.Appearance.Font = new System.Drawing.Font("Candara", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageBoxUnicornTitel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lblMessageBoxUnicornTitel.Location = new System.Drawing.Point(23, 27);
            this.lblMessageBoxUnicornTitel.Name = "lblMessageBoxUnicornTitel";
            this.lblMessageBoxUnicornTitel.Size = new System.Drawing.Size(313, 33);
            this.lblMessageBoxUnicornTitel.TabIndex = 5;
            this.lblMessageBoxUnicornTitel.Text = "!! MISSING TRANSLATION !!";
            // 
            // picBoxRicardo
            // 
            this.picBoxRicardo.EditValue = global::Draderel.Properties.Resources.ricardo_angepasst;
            this.picBoxRicardo.Location = new System.Drawing.Point(479, 203);
            this.picBoxRicardo.Name = "picBoxRicardo";
            this.picBoxRicardo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxRicardo.Size = new System.Drawing.Size(200, 100);
            this.picBoxRicardo.TabIndex = 13;
            // 
            // picBoxHitmeister
            // 
            this.picBoxHitmeister.EditValue = resources.GetObject("picBoxHitmeister.EditValue");
            this.picBoxHitmeister.Location = new System.Drawing.Point(23, 97);
            this.picBoxHitmeister.Name = "picBoxHitmeister";
            this.picBoxHitmeister.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxHitmeister.Size = new System.Drawing.Size(200, 100);
            this.picBoxHitmeister.TabIndex = 12;
            // 
            // picBoxWish
            // 
            this.picBoxWish.EditValue = global::Draderel.Properties.Resources.wish_angepasst;
            this.picBoxWish.Location = new System.Drawing.Point(932, 97);
            this.picBoxWish.Name = "picBoxWish";
            this.picBoxWish.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxWish.Size = new System.Drawing.Size(200, 100);
            this.picBoxWish.TabIndex = 11;
            // 
            // picBoxShopgate
            // 
            this.picBoxShopgate.EditValue = global::Draderel.Properties.Resources.shopgate_angepasst_grau;
            this.picBoxShopgate.Location = new System.Drawing.Point(932, 203);
            this.picBoxShopgate.Name = "picBoxShopgate";
            this.picBoxShopgate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxShopgate.Size = new System.Drawing.Size(200, 100);
            this.picBoxShopgate.TabIndex = 10;
            // 
            // picBoxHood
            // 
            this.picBoxHood.EditValue = global::Draderel.Properties.Resources.hood_angepasst;
            this.picBoxHood.Location = new System.Drawing.Point(479, 97);
            this.picBoxHood.Name = "picBoxHood";
            this.picBoxHood.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxHood.Size = new System.Drawing.Size(200, 100);
            this.picBoxHood.TabIndex = 7;
            // 
            // picBoxRakuten
            // 
            this.picBoxRakuten.EditValue = global::Draderel.Properties.Resources.rakuten_angepasst_grau;
            this.picBoxRakuten.Location = new System.Drawing.Point(251, 97);
            this.picBoxRakuten.Name = "picBoxRakuten";
            this.picBoxRakuten.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxRakuten.Size = new System.Drawing.Size(200, 100);
            this.picBoxRakuten.TabIndex = 6;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(80)))), ((int)(((byte)(0)))));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1392, 80);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(1038, 805);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "!! MISSING TRANSLATION !!";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // picBoxCheck24
            // 
            this.picBoxCheck24.EditValue = global::Draderel.Properties.Resources.check24_angepasst;
            this.picBoxCheck24.Location = new System.Drawing.Point(251, 203);
            this.picBoxCheck24.Name = "picBoxCheck24";
            this.picBoxCheck24.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxCheck24.Size = new System.Drawing.Size(200, 100);
            this.picBoxCheck24.TabIndex = 21;
            // 
            // picBoxCDiscount
            // 
            this.picBoxCDiscount.EditValue = global::Draderel.Properties.Resources.cdiscount_angepasst_grau;
            this.picBoxCDiscount.Location = new System.Drawing.Point(23, 322);
            this.picBoxCDiscount.Name = "picBoxCDiscount";
            this.picBoxCDiscount.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxCDiscount.Size = new System.Drawing.Size(200, 100);
            this.picBoxCDiscount.TabIndex = 23;
            // 
            // picBoxEtsy
            // 
            this.picBoxEtsy.EditValue = global::Draderel.Properties.Resources.etsy_angepasst;
            this.picBoxEtsy.Location = new System.Drawing.Point(705, 203);
            this.picBoxEtsy.Name = "picBoxEtsy";
            this.picBoxEtsy.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxEtsy.Size = new System.Drawing.Size(200, 100);
            this.picBoxEtsy.TabIndex = 24;
            // 
            // picBoxCrowdfox
            // 
            this.picBoxCrowdfox.EditValue = global::Draderel.Properties.Resources.crowdfox_angepasst;
            this.picBoxCrowdfox.Location = new System.Drawing.Point(705, 97);
            this.picBoxCrowdfox.Name = "picBoxCrowdfox";
            this.picBoxCrowdfox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxCrowdfox.Size = new System.Drawing.Size(200, 100);
            this.picBoxCrowdfox.TabIndex = 26;
            // 
            // picBoxIdealo
            // 
            this.picBoxIdealo.EditValue = global::Draderel.Properties.Resources.idealo_angepasst;
            this.picBoxIdealo.Location = new System.Drawing.Point(23, 203);
            this.picBoxIdealo.Name = "picBoxIdealo";
            this.picBoxIdealo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxIdealo.Size = new System.Drawing.Size(200, 100);
            this.picBoxIdealo.TabIndex = 27;
            // 
            // picBoxManoMano
            // 
            this.picBoxManoMano.EditValue = global::Draderel.Properties.Resources.manomano_neu_angepasst;
            this.picBoxManoMano.Location = new System.Drawing.Point(251, 322);
            this.picBoxManoMano.Name = "picBoxManoMano";
            this.picBoxManoMano.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxManoMano.Size = new System.Drawing.Size(200, 100);
            this.picBoxManoMano.TabIndex = 30;
            // 
            // picBoxDeepL
            // 
            this.picBoxDeepL.EditValue = global::Draderel.Properties.Resources.deepL_angepasst;
            this.picBoxDeepL.Location = new System.Drawing.Point(479, 728);
            this.picBoxDeepL.Name = "picBoxDeepL";
            this.picBoxDeepL.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxDeepL.Size = new System.Drawing.Size(200, 100);
            this.picBoxDeepL.TabIndex = 31;
            // 
            // picBoxRewe
            // 
            this.picBoxRewe.EditValue = global::Draderel.Properties.Resources.rewe_angepasst;
            this.picBoxRewe.Location = new System.Drawing.Point(479, 322);
            this.picBoxRewe.Name = "picBoxRewe";
            this.picBoxRewe.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxRewe.Size = new System.Drawing.Size(200, 100);
            this.picBoxRewe.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(20, 692);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 18);
            this.label1.TabIndex = 32;
            this.label1.Text = "Feed:";
            // 
            // picBoxIndividualFeed
            // 
            this.picBoxIndividualFeed.EditValue = global::Draderel.Properties.Resources.individualfeed_angepasst;
            this.picBoxIndividualFeed.Location = new System.Drawing.Point(23, 726);
            this.picBoxIndividualFeed.Name = "picBoxIndividualFeed";
            this.picBoxIndividualFeed.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxIndividualFeed.Size = new System.Drawing.Size(200, 102);
            this.picBoxIndividualFeed.TabIndex = 33;
            // 
            // picBoxMetroMarkets
            // 
            this.picBoxMetroMarkets.EditValue = global::Draderel.Properties.Resources.metro_markets_angepasst;
            this.picBoxMetroMarkets.Location = new System.Drawing.Point(705, 322);
            this.picBoxMetroMarkets.Name = "picBoxMetroMarkets";
            this.picBoxMetroMarkets.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxMetroMarkets.Size = new System.Drawing.Size(200, 100);
            this.picBoxMetroMarkets.TabIndex = 34;
            // 
            // picBoxImn
            // 
            this.picBoxImn.EditValue = global::Draderel.Properties.Resources.imn_angepasst;
            this.picBoxImn.Location = new System.Drawing.Point(932, 322);
            this.picBoxImn.Name = "picBoxImn";
            this.picBoxImn.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxImn.Size = new System.Drawing.Size(200, 100);
            this.picBoxImn.TabIndex = 35;
            // 
            // picBoxWayfair
            // 
            this.picBoxWayfair.EditValue = global::Draderel.Properties.Resources.wayfair_angepasst;
            this.picBoxWayfair.Location = new System.Drawing.Point(23, 428);
            this.picBoxWayfair.Name = "picBoxWayfair";
            this.picBoxWayfair.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxWayfair.Size = new System.Drawing.Size(200, 100);
            this.picBoxWayfair.TabIndex = 36;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(476, 692);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 18);
            this.label2.TabIndex = 37;
            this.label2.Text = "Übersetzung:";
            // 
            // picBoxCheck24Fashion
            // 
            this.picBoxCheck24Fashion.EditValue = global::Draderel.Properties.Resources.check24fashion_angepasst;
            this.picBoxCheck24Fashion.Location = new System.Drawing.Point(251, 428);
            this.picBoxCheck24Fashion.Name = "picBoxCheck24Fashion";
            this.picBoxCheck24Fashion.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxCheck24Fashion.Size = new System.Drawing.Size(200, 100);
            this.picBoxCheck24Fashion.TabIndex = 38;
            // 
            // picBoxOttoMarket
            // 
            this.picBoxOttoMarket.EditValue = global::Draderel.Properties.Resources.otto_angepasst;
            this.picBoxOttoMarket.Location = new System.Drawing.Point(479, 428);
            this.picBoxOttoMarket.Name = "picBoxOttoMarket";
            this.picBoxOttoMarket.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxOttoMarket.Size = new System.Drawing.Size(200, 100);
            this.picBoxOttoMarket.TabIndex = 39;
            // 
            // picBoxDawanda
            // 
            this.picBoxDawanda.EditValue = global::Draderel.Properties.Resources.dawanda_angepasst_grau;
            this.picBoxDawanda.Location = new System.Drawing.Point(705, 428);
            this.picBoxDawanda.Name = "picBoxDawanda";
            this.picBoxDawanda.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxDawanda.Size = new System.Drawing.Size(200, 100);
            this.picBoxDawanda.TabIndex = 40;
            // 
            // picBoxBreuninger
            // 
            this.picBoxBreuninger.EditValue = global::Draderel.Properties.Resources.breuninger_angepasst;
            this.picBoxBreuninger.Location = new System.Drawing.Point(932, 428);
            this.picBoxBreuninger.Name = "picBoxBreuninger";
            this.picBoxBreuninger.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picBoxBreuninger.Size = new System.Drawing.Size(200, 100);
            this.picBoxBreuninger.TabIndex = 41;
            // 
            // WizardNewMarketplace
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1156, 866);
            this.Controls.Add(this.picBoxBreuninger);
            this.Controls.Add(this.picBoxDawanda);
            this.Controls.Add(this.picBoxOttoMarket);
            this.Controls.Add(this.picBoxCheck24Fashion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.picBoxWayfair);
            this.Controls.Add(this.picBoxImn);
            this.Controls.Add(this.picBoxMetroMarkets);
            this.Controls.Add(this.picBoxIndividualFeed);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picBoxRewe);
            this.Controls.Add(this.picBoxDeepL);
            this.Controls.Add(this.picBoxManoMano);
            this.Controls.Add(this.picBoxIdealo);
            this.Controls.Add(this.picBoxCrowdfox);
            this.Controls.Add(this.picBoxEtsy);
            this.Controls.Add(this.picBoxCDiscount);
            this.Controls.Add(this.picBoxCheck24);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.picBoxRicardo);
            this.Controls.Add(this.picBoxHitmeister);
            this.Controls.Add(this.picBoxWish);
            this.Controls.Add(this.picBoxShopgate);
            this.Controls.Add(this.picBoxHood);
            this.Controls.Add(this.picBoxRakuten);
            this.Controls.Add(this.lblMessageBoxUnicornTitel);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.Name = "WizardNewMarketplace";
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRicardo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHitmeister.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWish.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxShopgate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHood.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRakuten.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCheck24.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCDiscount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxEtsy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCrowdfox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxIdealo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxManoMano.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxDeepL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxRewe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxIndividualFeed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxMetroMarkets.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxImn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxWayfair.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxCheck24Fashion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxOttoMarket.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxDawanda.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBreuninger.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl lblMessageBoxUnicornTitel;
        private DevExpress.XtraEditors.PictureEdit picBoxRakuten;
        private DevExpress.XtraEditors.PictureEdit picBoxHood;
        private DevExpress.XtraEditors.PictureEdit picBoxShopgate;
        private DevExpress.XtraEditors.PictureEdit picBoxWish;
        private DevExpress.XtraEditors.PictureEdit picBoxHitmeister;
        private DevExpress.XtraEditors.PictureEdit picBoxRicardo;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.PictureEdit picBoxRicardoshops;
        private DevExpress.XtraEditors.PictureEdit picBoxYatego;
        private DevExpress.XtraEditors.PictureEdit picBoxCheck24;
        private DevExpress.XtraEditors.PictureEdit picBoxCDiscount;
        private DevExpress.XtraEditors.PictureEdit picBoxEtsy;
        private DevExpress.XtraEditors.PictureEdit picBoxCrowdfox;
        private DevExpress.XtraEditors.PictureEdit picBoxIdealo;
        private DevExpress.XtraEditors.PictureEdit picBoxManoMano;
        private DevExpress.XtraEditors.PictureEdit picBoxDeepL;
        private DevExpress.XtraEditors.PictureEdit picBoxRewe;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.PictureEdit picBoxIndividualFeed;
        private DevExpress.XtraEditors.PictureEdit picBoxMetroMarkets;
        private DevExpress.XtraEditors.PictureEdit picBoxImn;
        private DevExpress.XtraEditors.PictureEdit picBoxWayfair;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.PictureEdit picBoxCheck24Fashion;
        private DevExpress.XtraEditors.PictureEdit picBoxOttoMarket;
        private DevExpress.XtraEditors.PictureEdit picBoxDawanda;
        private DevExpress.XtraEditors.PictureEdit picBoxBreuninger;
    }
}
