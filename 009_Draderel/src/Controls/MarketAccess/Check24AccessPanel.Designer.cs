namespace Draderel.Controls.MarketAccess
{
    partial class Check24AccessPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Check24AccessPanel));
            this.lblHost = new System.Windows.Forms.Label();
            this.txbHost = new System.Windows.Forms.TextBox();
            this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
            this.cheUseFtps = new System.Windows.Forms.CheckBox();
            this.lblFeedUrl = new System.Windows.Forms.TextBox();
            this.lblFeed = new System.Windows.Forms.Label();
            this.picPassVisible = new System.Windows.Forms.PictureBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.txbUsername = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.nudPort = new System.Windows.Forms.NumericUpDown();
            this.picWait = new DevExpress.XtraEditors.PictureEdit();
            this.picError = new DevExpress.XtraEditors.PictureEdit();
            this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.WindowsForm);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPassVisible)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(5, 27);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(55, 13);
            this.lblHost.TabIndex = 0;
            this.lblHost.Text = "FTP-Host:";
            // 
            // txbHost
            // 
            this.txbHost.Location = new System.Drawing.Point(92, 24);
            this.txbHost.Name = "txbHost";
            this.txbHost.Size = new System.Drawing.Size(567, 21);
            this.txbHost.TabIndex = 0;
            // 
            // grpCredentials
            // 
            this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCredentials.Controls.Add(this.cheUseFtps);
            this.grpCredentials.Controls.Add(this.lblFeedUrl);
            this.grpCredentials.Controls.Add(this.lblFeed);
            this.grpCredentials.Controls.Add(this.picPassVisible);
            this.grpCredentials.Controls.Add(this.lblPassword);
            this.grpCredentials.Controls.Add(this.txbPassword);
            this.grpCredentials.Controls.Add(this.lblUsername);
            this.grpCredentials.Controls.Add(this.txbUsername);
            this.grpCredentials.Controls.Add(this.lblPort);
            this.grpCredentials.Controls.Add(this.nudPort);
            this.grpCredentials.Controls.Add(this.picWait);
            this.grpCredentials.Controls.Add(this.picError);
            this.grpCredentials.Controls.Add(this.picSuccess);
            this.grpCredentials.Controls.Add(this.btnSafe);
            this.grpCredentials.Controls.Add(this.lblHost);
            this.grpCredentials.Controls.Add(this.txbHost);
            this.grpCredentials.Location = new System.Drawing.Point(15, 14);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(730, 230);
            this.grpCredentials.TabIndex = 3;
            this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // cheUseFtps
            // 
            this.cheUseFtps.AutoSize = true;
            this.cheUseFtps.Location = new System.Drawing.Point(92, 146);
            this.cheUseFtps.Name = "cheUseFtps";
            this.cheUseFtps.Size = new System.Drawing.Size(127, 17);
            this.cheUseFtps.TabIndex = 136;
            this.cheUseFtps.Text = "nutze FTPS statt FTP";
            this.cheUseFtps.UseVisualStyleBackColor = true;
            // 
            // lblFeedUrl
            // 
            this.lblFeedUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFeedUrl.Location = new System.Drawing.Point(92, 190);
            this.lblFeedUrl.Name = "lblFeedUrl";
            this.lblFeedUrl.Size = new System.Drawing.Size(614, 21);
            this.lblFeedUrl.TabIndex = 134;
            // 
            // lblFeed
            // 
            this.lblFeed.AutoSize = true;
            this.lblFeed.Location = new System.Drawing.Point(5, 190);
            this.lblFeed.Name = "lblFeed";
            this.lblFeed.Size = new System.Drawing.Size(57, 13);
            this.lblFeed.TabIndex = 133;
            this.lblFeed.Text = "Feed URL:";
            // 
            // picPassVisible
            // 
            this.picPassVisible.BackColor = System.Drawing.Color.Transparent;
            this.picPassVisible.Image = global::Draderel.Properties.Resources.auge;
            this.picPassVisible.Location = new System.Drawing.Point(634, 110);
            this.picPassVisible.Name = "picPassVisible";
            this.picPassVisible.Size = new System.Drawing.Size(21, 13);
            this.picPassVisible.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picPassVisible.TabIndex = 13;
            this.picPassVisible.TabStop = false;
            this.picPassVisible.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picPassVisible_MouseDown);
            this.picPassVisible.MouseLeave += new System.EventHandler(this.picPassVisible_MouseLeave);
            this.picPassVisible.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picPassVisible_MouseUp);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(4, 108);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(77, 13);
            this.lblPassword.TabIndex = 12;
            this.lblPassword.Text = "FTP-Passwort:";
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(92, 105);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.Size = new System.Drawing.Size(567, 21);
            this.txbPassword.TabIndex = 11;
            this.txbPassword.UseSystemPasswordChar = true;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(5, 81);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(76, 13);
            this.lblUsername.TabIndex = 10;
            this.lblUsername.Text = "FTP-Benutzer:";
            // 
            // txbUsername
            // 
            this.txbUsername.Location = new System.Drawing.Point(92, 78);
            this.txbUsername.Name = "txbUsername";
            this.txbUsername.Size = new System.Drawing.Size(567, 21);
            this.txbUsername.TabIndex = 9;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(5, 53);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(53, 13);
            this.lblPort.TabIndex = 8;
            this.lblPort.Text = "FTP-Port:";
            // 
            // nudPort
            // 
            this.nudPort.Location = new System.Drawing.Point(92, 51);
            this.nudPort.Maximum = new decimal(new int[] {
            655353,
            0,
            0,
            0});
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(120, 21);
            this.nudPort.TabIndex = 7;
            // 
            // picWait
            // 
            this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
            this.picWait.Location = new System.Drawing.Point(665, 24);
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
            this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
            this.picError.Location = new System.Drawing.Point(665, 24);
            this.picError.Name = "picError";
            this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picError.Properties.Appearance.Options.UseBackColor = true;
            this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picError.Size = new System.Drawing.Size(41, 50);
            this.picError.TabIndex = 5;
            // 
            // picSuccess
            // 
            this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
            this.picSuccess.Location = new System.Drawing.Point(665, 24);
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
            this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuccess.Size = new System.Drawing.Size(41, 50);
            this.picSuccess.TabIndex = 4;
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(584, 142);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 3;
            this.btnSafe.Text = "simpleButton1";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // Check24AccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCredentials);
            this.Name = "Check24AccessPanel";
            this.Size = new System.Drawing.Size(766, 263);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPassVisible)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txbHost;
        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
        private DevExpress.XtraEditors.PictureEdit picError;
        private DevExpress.XtraEditors.PictureEdit picWait;
        private System.Windows.Forms.NumericUpDown nudPort;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.TextBox txbUsername;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.PictureBox picPassVisible;
        private System.Windows.Forms.TextBox lblFeedUrl;
        private System.Windows.Forms.Label lblFeed;
        private System.Windows.Forms.CheckBox cheUseFtps;
    }
}
