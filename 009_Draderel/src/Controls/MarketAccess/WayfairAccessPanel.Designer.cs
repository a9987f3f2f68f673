using Draderel.Properties;

namespace Draderel.Controls.MarketAccess
{
    partial class WayfairAccessPanel
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WayfairAccessPanel));
            this.lblHost = new System.Windows.Forms.Label();
            this.txbHost = new System.Windows.Forms.TextBox();
            this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
            this.label2 = new System.Windows.Forms.Label();
            this.txbSupplierId = new System.Windows.Forms.TextBox();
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
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
            this.grpCredentials.SuspendLayout();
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
            this.txbHost.ReadOnly = true;
            this.txbHost.Size = new System.Drawing.Size(567, 21);
            this.txbHost.TabIndex = 0;
            // 
            // grpCredentials
            // 
            this.grpCredentials.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grpCredentials.Controls.Add(this.label2);
            this.grpCredentials.Controls.Add(this.txbSupplierId);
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
            this.grpCredentials.Size = new System.Drawing.Size(730, 222);
            this.grpCredentials.TabIndex = 3;
            this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 135);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Supplier ID:";
            // 
            // txbSupplierId
            // 
            this.txbSupplierId.Location = new System.Drawing.Point(92, 132);
            this.txbSupplierId.Name = "txbSupplierId";
            this.txbSupplierId.Size = new System.Drawing.Size(567, 21);
            this.txbSupplierId.TabIndex = 16;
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
            this.nudPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudPort.Name = "nudPort";
            this.nudPort.Size = new System.Drawing.Size(120, 21);
            this.nudPort.TabIndex = 7;
            // 
            // picWait
            // 
            this.picWait.EditValue = Resources.wait;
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
            this.picError.EditValue = resources.GetObject("picError.EditValue");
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
            this.picSuccess.EditValue = resources.GetObject("picSuccess.EditValue");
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
            this.btnSafe.Location = new System.Drawing.Point(584, 178);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 3;
            this.btnSafe.Text = "simpleButton1";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // WayfairAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCredentials);
            this.Name = "WayfairAccessPanel";
            this.Size = new System.Drawing.Size(766, 260);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            this.ResumeLayout(false);
        }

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
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txbSupplierId;
    }
}
