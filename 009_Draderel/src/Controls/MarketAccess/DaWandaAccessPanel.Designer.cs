namespace Draderel.Controls.MarketAccess
{
    partial class DaWandaAccessPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DaWandaAccessPanel));
            this.lblApiKey = new System.Windows.Forms.Label();
            this.txbApiKey = new System.Windows.Forms.TextBox();
            this.grpCredentials = new DevExpress.XtraEditors.GroupControl();
            this.btnSafe = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.UserControl);
            this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picError = new DevExpress.XtraEditors.PictureEdit();
            this.picWait = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).BeginInit();
            this.grpCredentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblApiKey
            // 
            this.lblApiKey.AutoSize = true;
            this.lblApiKey.Location = new System.Drawing.Point(5, 36);
            this.lblApiKey.Name = "lblApiKey";
            this.lblApiKey.Size = new System.Drawing.Size(49, 13);
            this.lblApiKey.TabIndex = 0;
            this.lblApiKey.Text = "API Key:";
            // 
            // txbApiKey
            // 
            this.txbApiKey.Location = new System.Drawing.Point(76, 33);
            this.txbApiKey.Name = "txbApiKey";
            this.txbApiKey.Size = new System.Drawing.Size(285, 21);
            this.txbApiKey.TabIndex = 0;
            this.txbApiKey.TextChanged += new System.EventHandler(this.txbApiKey_TextChanged);
            // 
            // grpCredentials
            // 
            this.grpCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCredentials.Controls.Add(this.picWait);
            this.grpCredentials.Controls.Add(this.picError);
            this.grpCredentials.Controls.Add(this.picSuccess);
            this.grpCredentials.Controls.Add(this.btnSafe);
            this.grpCredentials.Controls.Add(this.lblApiKey);
            this.grpCredentials.Controls.Add(this.txbApiKey);
            this.grpCredentials.Location = new System.Drawing.Point(18, 16);
            this.grpCredentials.Name = "grpCredentials";
            this.grpCredentials.Size = new System.Drawing.Size(447, 103);
            this.grpCredentials.TabIndex = 1;
            this.grpCredentials.Text = "!! MISSING TRANSLATION !!";
            // 
            // btnSafe
            // 
            this.btnSafe.Location = new System.Drawing.Point(286, 60);
            this.btnSafe.Name = "btnSafe";
            this.btnSafe.Size = new System.Drawing.Size(75, 23);
            this.btnSafe.TabIndex = 1;
            this.btnSafe.Text = "simpleButton1";
            this.btnSafe.Click += new System.EventHandler(this.btnSafe_Click);
            // 
            // picSuccess
            // 
            this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
            this.picSuccess.Location = new System.Drawing.Point(367, 33);
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
            this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuccess.Size = new System.Drawing.Size(41, 50);
            this.picSuccess.TabIndex = 2;
            // 
            // picError
            // 
            this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
            this.picError.Location = new System.Drawing.Point(367, 33);
            this.picError.Name = "picError";
            this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picError.Properties.Appearance.Options.UseBackColor = true;
            this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picError.Size = new System.Drawing.Size(41, 50);
            this.picError.TabIndex = 3;
            // 
            // picWait
            // 
            this.picWait.EditValue = global::Draderel.Properties.Resources.wait;
            this.picWait.Location = new System.Drawing.Point(367, 33);
            this.picWait.Name = "picWait";
            this.picWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picWait.Properties.Appearance.Options.UseBackColor = true;
            this.picWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picWait.Size = new System.Drawing.Size(41, 50);
            this.picWait.TabIndex = 4;
            // 
            // DaWandaAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpCredentials);
            this.Name = "DaWandaAccessPanel";
            this.Size = new System.Drawing.Size(485, 138);
            ((System.ComponentModel.ISupportInitialize)(this.grpCredentials)).EndInit();
            this.grpCredentials.ResumeLayout(false);
            this.grpCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWait.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblApiKey;
        private System.Windows.Forms.TextBox txbApiKey;
        private DevExpress.XtraEditors.GroupControl grpCredentials;
        private DevExpress.XtraEditors.SimpleButton btnSafe;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraEditors.PictureEdit picError;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
        private DevExpress.XtraEditors.PictureEdit picWait;
    }
}
