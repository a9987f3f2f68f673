namespace Draderel.Controls.MarketAccess
{
	partial class IndividualFeedAccessPanel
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
			this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
			this.lblFeedUrl = new System.Windows.Forms.TextBox();
			this.lblFeed = new System.Windows.Forms.Label();
			this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
			this.grpCredentials.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpCredentials
			// 
			this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grpCredentials.Controls.Add(this.lblFeedUrl);
			this.grpCredentials.Controls.Add(this.lblFeed);
			this.grpCredentials.Location = new System.Drawing.Point(15, 14);
			this.grpCredentials.Name = "grpCredentials";
			this.grpCredentials.Size = new System.Drawing.Size(730, 76);
			this.grpCredentials.TabIndex = 3;
			this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
			// 
			// lblFeedUrl
			// 
			this.lblFeedUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblFeedUrl.Location = new System.Drawing.Point(88, 37);
			this.lblFeedUrl.Name = "lblFeedUrl";
			this.lblFeedUrl.Size = new System.Drawing.Size(614, 21);
			this.lblFeedUrl.TabIndex = 134;
			// 
			// lblFeed
			// 
			this.lblFeed.AutoSize = true;
			this.lblFeed.Location = new System.Drawing.Point(5, 40);
			this.lblFeed.Name = "lblFeed";
			this.lblFeed.Size = new System.Drawing.Size(57, 13);
			this.lblFeed.TabIndex = 133;
			this.lblFeed.Text = "Feed URL:";
			// 
			// IndividualFeedAccessPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.grpCredentials);
			this.Name = "IndividualFeedAccessPanel";
			this.Size = new System.Drawing.Size(766, 108);
			((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
			this.grpCredentials.ResumeLayout(false);
			this.grpCredentials.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private System.Windows.Forms.TextBox lblFeedUrl;
        private System.Windows.Forms.Label lblFeed;
    }
}
