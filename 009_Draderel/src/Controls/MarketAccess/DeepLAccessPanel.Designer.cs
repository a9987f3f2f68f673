namespace Draderel.Controls.MarketAccess
{
	partial class DeepLAccessPanel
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeepLAccessPanel));
			this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
			this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
			this.grpCredentials.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCredentials.Controls.Add(this.picSuccess);
			this.grpCredentials.Location = new System.Drawing.Point(15, 14);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(251, 108);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
			// 
			// picSuccess
			// 
			this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
			this.picSuccess.Location = new System.Drawing.Point(18, 35);
			this.picSuccess.Name = "picSuccess";
			this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
			this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picSuccess.Size = new System.Drawing.Size(41, 50);
			this.picSuccess.TabIndex = 4;
			// 
			// DeepLAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "DeepLAccessPanel";
			this.Size = new System.Drawing.Size(287, 141);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
			this.grpCredentials.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
    }
}
