namespace Draderel.Controls.MarketAccess
{
    partial class BreuningerAccessPanel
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BreuningerAccessPanel));
            this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
            this.lblProductFeedUrl = new System.Windows.Forms.TextBox();
            this.lblFeed2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txbFtpPassword = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txbFtpUser = new System.Windows.Forms.TextBox();
            this.lblOfferFeedUrl = new System.Windows.Forms.TextBox();
            this.lblFeed = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txbChannel = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txbMerchantNo = new System.Windows.Forms.TextBox();
            this.btnSafe = new System.Windows.Forms.Button();
            this.lblClientSecret = new System.Windows.Forms.Label();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbUser = new System.Windows.Forms.TextBox();
            this.picWait = new DevExpress.XtraEditors.PictureEdit();
            this.picError = new DevExpress.XtraEditors.PictureEdit();
            this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCredentials
            // 
            this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCredentials.Controls.Add(this.lblProductFeedUrl);
            this.grpCredentials.Controls.Add(this.lblFeed2);
            this.grpCredentials.Controls.Add(this.label4);
            this.grpCredentials.Controls.Add(this.txbFtpPassword);
            this.grpCredentials.Controls.Add(this.label5);
            this.grpCredentials.Controls.Add(this.txbFtpUser);
            this.grpCredentials.Controls.Add(this.lblOfferFeedUrl);
            this.grpCredentials.Controls.Add(this.lblFeed);
            this.grpCredentials.Controls.Add(this.label2);
            this.grpCredentials.Controls.Add(this.txbChannel);
            this.grpCredentials.Controls.Add(this.label1);
            this.grpCredentials.Controls.Add(this.txbMerchantNo);
            this.grpCredentials.Controls.Add(this.btnSafe);
            this.grpCredentials.Controls.Add(this.lblClientSecret);
            this.grpCredentials.Controls.Add(this.txbPassword);
            this.grpCredentials.Controls.Add(this.label3);
            this.grpCredentials.Controls.Add(this.txbUser);
            this.grpCredentials.Controls.Add(this.picWait);
            this.grpCredentials.Controls.Add(this.picError);
            this.grpCredentials.Controls.Add(this.picSuccess);
            this.grpCredentials.Location = new System.Drawing.Point(16, 14);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(731, 328);
            this.grpCredentials.TabIndex = 3;
            this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // lblProductFeedUrl
            // 
            this.lblProductFeedUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProductFeedUrl.Location = new System.Drawing.Point(119, 250);
            this.lblProductFeedUrl.Name = "lblProductFeedUrl";
            this.lblProductFeedUrl.Size = new System.Drawing.Size(526, 21);
            this.lblProductFeedUrl.TabIndex = 152;
            // 
            // lblFeed2
            // 
            this.lblFeed2.AutoSize = true;
            this.lblFeed2.Location = new System.Drawing.Point(14, 253);
            this.lblFeed2.Name = "lblFeed2";
            this.lblFeed2.Size = new System.Drawing.Size(98, 13);
            this.lblFeed2.TabIndex = 151;
            this.lblFeed2.Text = "Product-Feed URL:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 166);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 13);
            this.label4.TabIndex = 149;
            this.label4.Text = "SFTP-Passwort:";
            // 
            // txbFtpPassword
            // 
            this.txbFtpPassword.Location = new System.Drawing.Point(119, 163);
            this.txbFtpPassword.Name = "txbFtpPassword";
            this.txbFtpPassword.UseSystemPasswordChar = true;
            this.txbFtpPassword.Size = new System.Drawing.Size(526, 21);
            this.txbFtpPassword.TabIndex = 150;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 147;
            this.label5.Text = "SFTP-Benutzer:";
            // 
            // txbFtpUser
            // 
            this.txbFtpUser.Location = new System.Drawing.Point(119, 136);
            this.txbFtpUser.Name = "txbFtpUser";
            this.txbFtpUser.Size = new System.Drawing.Size(526, 21);
            this.txbFtpUser.TabIndex = 148;
            // 
            // lblOfferFeedUrl
            // 
            this.lblOfferFeedUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOfferFeedUrl.Location = new System.Drawing.Point(119, 223);
            this.lblOfferFeedUrl.Name = "lblOfferFeedUrl";
            this.lblOfferFeedUrl.Size = new System.Drawing.Size(526, 21);
            this.lblOfferFeedUrl.TabIndex = 146;
            // 
            // lblFeed
            // 
            this.lblFeed.AutoSize = true;
            this.lblFeed.Location = new System.Drawing.Point(14, 226);
            this.lblFeed.Name = "lblFeed";
            this.lblFeed.Size = new System.Drawing.Size(87, 13);
            this.lblFeed.TabIndex = 145;
            this.lblFeed.Text = "Offer-Feed URL:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 143;
            this.label2.Text = "Kanalnummer:";
            // 
            // txbChannel
            // 
            this.txbChannel.Location = new System.Drawing.Point(119, 54);
            this.txbChannel.Name = "txbChannel";
            this.txbChannel.Size = new System.Drawing.Size(526, 21);
            this.txbChannel.TabIndex = 144;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 141;
            this.label1.Text = "Händlernummer:";
            // 
            // txbMerchantNo
            // 
            this.txbMerchantNo.Location = new System.Drawing.Point(119, 27);
            this.txbMerchantNo.Name = "txbMerchantNo";
            this.txbMerchantNo.Size = new System.Drawing.Size(526, 21);
            this.txbMerchantNo.TabIndex = 142;
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(641, 286);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 140;
            this.btnSafe.Text = "Speichern";
            this.btnSafe.UseVisualStyleBackColor = true;
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // lblClientSecret
            // 
            this.lblClientSecret.AutoSize = true;
            this.lblClientSecret.Location = new System.Drawing.Point(14, 112);
            this.lblClientSecret.Name = "lblClientSecret";
            this.lblClientSecret.Size = new System.Drawing.Size(76, 13);
            this.lblClientSecret.TabIndex = 138;
            this.lblClientSecret.Text = "API-Passwort:";
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(119, 109);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.UseSystemPasswordChar = true;
            this.txbPassword.Size = new System.Drawing.Size(526, 21);
            this.txbPassword.TabIndex = 139;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 136;
            this.label3.Text = "API-Benutzer:";
            // 
            // txbUser
            // 
            this.txbUser.Location = new System.Drawing.Point(119, 82);
            this.txbUser.Name = "txbUser";
            this.txbUser.Size = new System.Drawing.Size(526, 21);
            this.txbUser.TabIndex = 137;
            // 
            // picWait
            // 
            this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
            this.picWait.Location = new System.Drawing.Point(665, 27);
            this.picWait.Name = "picWait";
            this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picWait.Properties.Appearance.Options.UseBackColor = true;
            this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picWait.Size = new System.Drawing.Size(41, 50);
            this.picWait.TabIndex = 6;
            // 
            // picError
            // 
            this.picError.EditValue = resources.GetObject("picError.EditValue");
            this.picError.Location = new System.Drawing.Point(665, 27);
            this.picError.Name = "picError";
            this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picError.Properties.Appearance.Options.UseBackColor = true;
            this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picError.Size = new System.Drawing.Size(41, 50);
            this.picError.TabIndex = 5;
            // 
            // picSuccess
            // 
            this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
            this.picSuccess.Location = new System.Drawing.Point(665, 27);
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
            this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuccess.Size = new System.Drawing.Size(41, 50);
            this.picSuccess.TabIndex = 4;
            // 
            // BreuningerAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCredentials);
            this.Name = "BreuningerAccessPanel";
            this.Size = new System.Drawing.Size(767, 345);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
        private DevExpress.XtraEditors.PictureEdit picError;
        private DevExpress.XtraEditors.PictureEdit picWait;
        private System.Windows.Forms.Label lblClientSecret;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txbUser;
        private System.Windows.Forms.Button btnSafe;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txbChannel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txbMerchantNo;
        private System.Windows.Forms.TextBox lblOfferFeedUrl;
        private System.Windows.Forms.Label lblFeed;
        private System.Windows.Forms.TextBox lblProductFeedUrl;
        private System.Windows.Forms.Label lblFeed2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txbFtpPassword;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txbFtpUser;
    }
}
