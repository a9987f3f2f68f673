namespace Draderel.Controls.MarketAccess
{
    partial class AuvitoAccessPanel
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
            this.txbUsername = new System.Windows.Forms.TextBox();
            this.txbProviderPassword = new System.Windows.Forms.TextBox();
            this.txbProvider = new System.Windows.Forms.TextBox();
            this.txbPassword = new System.Windows.Forms.TextBox();
            this.txbProviderUserId = new System.Windows.Forms.TextBox();
            this.lblUsername = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblProvider = new System.Windows.Forms.Label();
            this.lblProviderPassword = new System.Windows.Forms.Label();
            this.lblProviderUserId = new System.Windows.Forms.Label();
            this.grpMerchant = new DevExpress.XtraEditors.GroupControl();
            this.grpProvider = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.grpMerchant)).BeginInit();
            this.grpMerchant.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpProvider)).BeginInit();
            this.grpProvider.SuspendLayout();
            this.SuspendLayout();
            // 
            // txbUsername
            // 
            this.txbUsername.Location = new System.Drawing.Point(102, 27);
            this.txbUsername.Name = "txbUsername";
            this.txbUsername.Size = new System.Drawing.Size(336, 20);
            this.txbUsername.TabIndex = 0;
            this.txbUsername.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // txbProviderPassword
            // 
            this.txbProviderPassword.Location = new System.Drawing.Point(102, 80);
            this.txbProviderPassword.Name = "txbProviderPassword";
            this.txbProviderPassword.ReadOnly = true;
            this.txbProviderPassword.Size = new System.Drawing.Size(336, 20);
            this.txbProviderPassword.TabIndex = 4;
            this.txbProviderPassword.Text = "<PROVIDER_PASSWORD>";
            this.txbProviderPassword.UseSystemPasswordChar = true;
            // 
            // txbProvider
            // 
            this.txbProvider.Location = new System.Drawing.Point(102, 28);
            this.txbProvider.Name = "txbProvider";
            this.txbProvider.ReadOnly = true;
            this.txbProvider.Size = new System.Drawing.Size(336, 20);
            this.txbProvider.TabIndex = 2;
            this.txbProvider.Text = "unicorn";
            // 
            // txbPassword
            // 
            this.txbPassword.Location = new System.Drawing.Point(102, 53);
            this.txbPassword.Name = "txbPassword";
            this.txbPassword.Size = new System.Drawing.Size(336, 20);
            this.txbPassword.TabIndex = 1;
            this.txbPassword.UseSystemPasswordChar = true;
            this.txbPassword.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // txbProviderUserId
            // 
            this.txbProviderUserId.Location = new System.Drawing.Point(102, 54);
            this.txbProviderUserId.Name = "txbProviderUserId";
            this.txbProviderUserId.ReadOnly = true;
            this.txbProviderUserId.Size = new System.Drawing.Size(336, 20);
            this.txbProviderUserId.TabIndex = 3;
            // 
            // lblUsername
            // 
            this.lblUsername.AutoSize = true;
            this.lblUsername.Location = new System.Drawing.Point(5, 30);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(78, 13);
            this.lblUsername.TabIndex = 5;
            this.lblUsername.Text = global::Draderel.Data.LanguageModel.GetText("txtUser") + ":";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(5, 56);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = global::Draderel.Data.LanguageModel.GetText("txtPass") + ":";
            // 
            // lblProvider
            // 
            this.lblProvider.AutoSize = true;
            this.lblProvider.Location = new System.Drawing.Point(12, 31);
            this.lblProvider.Name = "lblProvider";
            this.lblProvider.Size = new System.Drawing.Size(38, 13);
            this.lblProvider.TabIndex = 7;
            this.lblProvider.Text = global::Draderel.Data.LanguageModel.GetText("txtName") + ":";
            // 
            // lblProviderPassword
            // 
            this.lblProviderPassword.AutoSize = true;
            this.lblProviderPassword.Location = new System.Drawing.Point(12, 83);
            this.lblProviderPassword.Name = "lblProviderPassword";
            this.lblProviderPassword.Size = new System.Drawing.Size(53, 13);
            this.lblProviderPassword.TabIndex = 8;
            this.lblProviderPassword.Text = global::Draderel.Data.LanguageModel.GetText("txtPass") + ":";
            // 
            // lblProviderUserId
            // 
            this.lblProviderUserId.AutoSize = true;
            this.lblProviderUserId.Location = new System.Drawing.Point(12, 57);
            this.lblProviderUserId.Name = "lblProviderUserId";
            this.lblProviderUserId.Size = new System.Drawing.Size(21, 13);
            this.lblProviderUserId.TabIndex = 9;
            this.lblProviderUserId.Text = "ID:";
            // 
            // grpMerchant
            // 
            this.grpMerchant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMerchant.Controls.Add(this.lblUsername);
            this.grpMerchant.Controls.Add(this.txbUsername);
            this.grpMerchant.Controls.Add(this.lblPassword);
            this.grpMerchant.Controls.Add(this.txbPassword);
            this.grpMerchant.Location = new System.Drawing.Point(11, 9);
            this.grpMerchant.Name = "grpMerchant";
            this.grpMerchant.Size = new System.Drawing.Size(454, 91);
            this.grpMerchant.TabIndex = 10;
            this.grpMerchant.Text = global::Draderel.Data.LanguageModel.GetText("txtMerchant");
            // 
            // grpProvider
            // 
            this.grpProvider.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpProvider.Controls.Add(this.lblProvider);
            this.grpProvider.Controls.Add(this.txbProviderPassword);
            this.grpProvider.Controls.Add(this.lblProviderUserId);
            this.grpProvider.Controls.Add(this.txbProvider);
            this.grpProvider.Controls.Add(this.lblProviderPassword);
            this.grpProvider.Controls.Add(this.txbProviderUserId);
            this.grpProvider.Location = new System.Drawing.Point(11, 106);
            this.grpProvider.Name = "grpProvider";
            this.grpProvider.Size = new System.Drawing.Size(454, 116);
            this.grpProvider.TabIndex = 11;
            this.grpProvider.Text = "Provider";
            // 
            // AuvitoAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpProvider);
            this.Controls.Add(this.grpMerchant);
            this.Name = "AuvitoAccessPanel";
            this.Size = new System.Drawing.Size(488, 246);
            ((System.ComponentModel.ISupportInitialize)(this.grpMerchant)).EndInit();
            this.grpMerchant.ResumeLayout(false);
            this.grpMerchant.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpProvider)).EndInit();
            this.grpProvider.ResumeLayout(false);
            this.grpProvider.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txbUsername;
        private System.Windows.Forms.TextBox txbProviderPassword;
        private System.Windows.Forms.TextBox txbProvider;
        private System.Windows.Forms.TextBox txbPassword;
        private System.Windows.Forms.TextBox txbProviderUserId;
        private System.Windows.Forms.Label lblUsername;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblProvider;
        private System.Windows.Forms.Label lblProviderPassword;
        private System.Windows.Forms.Label lblProviderUserId;
        private DevExpress.XtraEditors.GroupControl grpMerchant;
        private DevExpress.XtraEditors.GroupControl grpProvider;
    }
}
