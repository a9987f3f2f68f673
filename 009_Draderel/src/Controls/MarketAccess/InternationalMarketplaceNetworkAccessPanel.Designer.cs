namespace Draderel.Controls.MarketAccess
{
	partial class InternationalMarketplaceNetworkAccessPanel
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternationalMarketplaceNetworkAccessPanel));
			this.lblUser = new System.Windows.Forms.Label();
			this.txbMerchantCode = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txbPrimaryToken = new System.Windows.Forms.TextBox();
			this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			this.picError = new DevExpress.XtraEditors.PictureEdit();
			this.picWait = new DevExpress.XtraEditors.PictureEdit();
			this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
			this.grpCredentials.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(5, 34);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(71, 13);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "Händlercode:";
			// 
			// txbMerchantCode
			// 
			this.txbMerchantCode.Location = new System.Drawing.Point(93, 31);
			this.txbMerchantCode.Name = "txbMerchantCode";
			this.txbMerchantCode.Size = new System.Drawing.Size(553, 21);
			this.txbMerchantCode.TabIndex = 0;
			this.txbMerchantCode.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(5, 69);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(79, 13);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Primary Token:";
			// 
			// txbPrimaryToken
			// 
			this.txbPrimaryToken.Location = new System.Drawing.Point(93, 66);
			this.txbPrimaryToken.Name = "txbPrimaryToken";
			this.txbPrimaryToken.Size = new System.Drawing.Size(553, 21);
			this.txbPrimaryToken.TabIndex = 1;
			this.txbPrimaryToken.TextChanged += new System.EventHandler(this.txb_TextChanged);
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCredentials.Controls.Add(this.picSuccess);
			this.grpCredentials.Controls.Add(this.picError);
			this.grpCredentials.Controls.Add(this.picWait);
			this.grpCredentials.Controls.Add(this.btnSafe);
			this.grpCredentials.Controls.Add(this.lblUser);
			this.grpCredentials.Controls.Add(this.lblPassword);
			this.grpCredentials.Controls.Add(this.txbPrimaryToken);
			this.grpCredentials.Controls.Add(this.txbMerchantCode);
			this.grpCredentials.Location = new System.Drawing.Point(18, 15);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(747, 134);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!:";
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
			this.picSuccess.Location = new System.Drawing.Point(666, 31);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 7;
			// 
			// picError
			// 
			this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
			this.picError.Location = new System.Drawing.Point(666, 31);
			this.picError.Name = "picError";
			this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picError.Properties.Appearance.Options.UseBackColor = true;
			this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picError.Size = new System.Drawing.Size(41, 50);
			this.picError.TabIndex = 6;
			// 
			// picWait
			// 
			this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
			this.picWait.Location = new System.Drawing.Point(666, 31);
			this.picWait.Name = "picWait";
			this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picWait.Properties.Appearance.Options.UseBackColor = true;
			this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picWait.Size = new System.Drawing.Size(41, 50);
			this.picWait.TabIndex = 5;
			// 
			// btnSafe
			// 
			this.btnSafe.Location = new System.Drawing.Point(571, 93);
			this.btnSafe.Name = "btnSafe";
			this.btnSafe.Size = new System.Drawing.Size(75, 23);
			this.btnSafe.TabIndex = 3;
			this.btnSafe.Text = "simpleButton1";
			this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
			// 
			// InternationalMarketplaceNetworkAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "InternationalMarketplaceNetworkAccessPanel";
			this.Size = new System.Drawing.Size(785, 169);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
			this.grpCredentials.ResumeLayout(false);
			this.grpCredentials.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txbMerchantCode;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txbPrimaryToken;
        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.PictureEdit picWait;
        private DevExpress.XtraEditors.PictureEdit picError;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
    }
}
