namespace Draderel.Forms
{
    partial class FormAdminCredentials
    {
        private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.PictureEdit picInfo;
		private System.Windows.Forms.Label lblAdmin;
		private System.Windows.Forms.TextBox txeAdmin;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPass;
		private System.Windows.Forms.Label lblDomain;
		private DevExpress.XtraEditors.TextEdit txeUser;
		private DevExpress.XtraEditors.TextEdit txePass;
		private DevExpress.XtraEditors.TextEdit txeDomain;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
		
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdminCredentials));
			this.picInfo = new DevExpress.XtraEditors.PictureEdit();
			this.lblAdmin = new System.Windows.Forms.Label();
			this.txeAdmin = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblPass = new System.Windows.Forms.Label();
			this.lblDomain = new System.Windows.Forms.Label();
			this.txeUser = new DevExpress.XtraEditors.TextEdit();
			this.txePass = new DevExpress.XtraEditors.TextEdit();
			this.txeDomain = new DevExpress.XtraEditors.TextEdit();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(FormWait), true, true);
			((System.ComponentModel.ISupportInitialize)(this.picInfo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txeUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txeDomain.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// picInfo
			// 
			this.picInfo.EditValue = global::Draderel.Properties.Resources.MessageBoxUnicornInfo;
			this.picInfo.Location = new System.Drawing.Point(12, 12);
			this.picInfo.Name = "picInfo";
			this.picInfo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picInfo.Properties.Appearance.Options.UseBackColor = true;
			this.picInfo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picInfo.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picInfo.Size = new System.Drawing.Size(100, 96);
			this.picInfo.TabIndex = 0;
			// 
			// lblAdmin
			// 
			this.lblAdmin.AutoSize = true;
			this.lblAdmin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAdmin.Location = new System.Drawing.Point(118, 25);
			this.lblAdmin.Name = "lblAdmin";
			this.lblAdmin.Size = new System.Drawing.Size(187, 19);
			this.lblAdmin.TabIndex = 1;
			this.lblAdmin.Text = "Administrator Zugang";
			// 
			// txeAdmin
			// 
			this.txeAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txeAdmin.BackColor = System.Drawing.SystemColors.Window;
			this.txeAdmin.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txeAdmin.Enabled = false;
			this.txeAdmin.Location = new System.Drawing.Point(121, 51);
			this.txeAdmin.Multiline = true;
			this.txeAdmin.Name = "txeAdmin";
			this.txeAdmin.ReadOnly = true;
			this.txeAdmin.Size = new System.Drawing.Size(382, 57);
			this.txeAdmin.TabIndex = 2;
			this.txeAdmin.Text = resources.GetString("txeAdmin.Text");
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(25, 136);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(80, 13);
			this.lblUser.TabIndex = 3;
			this.lblUser.Text = "Benutzername:";
			// 
			// lblPass
			// 
			this.lblPass.AutoSize = true;
			this.lblPass.Location = new System.Drawing.Point(25, 162);
			this.lblPass.Name = "lblPass";
			this.lblPass.Size = new System.Drawing.Size(55, 13);
			this.lblPass.TabIndex = 4;
			this.lblPass.Text = "Passwort:";
			// 
			// lblDomain
			// 
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new System.Drawing.Point(25, 188);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new System.Drawing.Size(73, 13);
			this.lblDomain.TabIndex = 5;
			this.lblDomain.Text = "ggf. Domäne:";
			// 
			// txeUser
			// 
			this.txeUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txeUser.Location = new System.Drawing.Point(122, 133);
			this.txeUser.Name = "txeUser";
			this.txeUser.Size = new System.Drawing.Size(381, 20);
			this.txeUser.TabIndex = 6;
			// 
			// txePass
			// 
			this.txePass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txePass.Location = new System.Drawing.Point(122, 159);
			this.txePass.Name = "txePass";
			this.txePass.Properties.PasswordChar = '*';
			this.txePass.Properties.UseSystemPasswordChar = true;
			this.txePass.Size = new System.Drawing.Size(381, 20);
			this.txePass.TabIndex = 7;
			// 
			// txeDomain
			// 
			this.txeDomain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txeDomain.Location = new System.Drawing.Point(122, 185);
			this.txeDomain.Name = "txeDomain";
			this.txeDomain.Size = new System.Drawing.Size(381, 20);
			this.txeDomain.TabIndex = 8;
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(428, 229);
			this.btnSave.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.btnSave.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 9;
			this.btnSave.Text = "Speichern";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// FormAdminCredentials
			// 
			this.Appearance.BackColor = System.Drawing.SystemColors.Window;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(518, 263);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txeDomain);
			this.Controls.Add(this.txePass);
			this.Controls.Add(this.txeUser);
			this.Controls.Add(this.lblDomain);
			this.Controls.Add(this.lblPass);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.txeAdmin);
			this.Controls.Add(this.lblAdmin);
			this.Controls.Add(this.picInfo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.LookAndFeel.SkinName = "Office 2013 Light Gray";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MinimumSize = new System.Drawing.Size(534, 301);
			this.Name = "FormAdminCredentials";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Administrator Zugang";
			((System.ComponentModel.ISupportInitialize)(this.picInfo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txeUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txePass.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txeDomain.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
