namespace Draderel.Controls.MarketAccess
{
    partial class RicardoAccessPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RicardoAccessPanel));
            this.grpToken = new DevExpress.XtraEditors.GroupControl();
            this.btnCreateToken = new DevExpress.XtraEditors.SimpleButton();
            this.picSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picError = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.grpToken)).BeginInit();
            this.grpToken.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpToken
            // 
            this.grpToken.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpToken.Controls.Add(this.picError);
            this.grpToken.Controls.Add(this.picSuccess);
            this.grpToken.Controls.Add(this.btnCreateToken);
            this.grpToken.Location = new System.Drawing.Point(18, 16);
            this.grpToken.Name = "grpToken";
            this.grpToken.Size = new System.Drawing.Size(246, 96);
            this.grpToken.TabIndex = 1;
            this.grpToken.Text = "Token";
            // 
            // btnCreateToken
            // 
            this.btnCreateToken.Location = new System.Drawing.Point(20, 33);
            this.btnCreateToken.Name = "btnCreateToken";
            this.btnCreateToken.Size = new System.Drawing.Size(143, 41);
            this.btnCreateToken.TabIndex = 0;
            this.btnCreateToken.Text = "!! MISSING TRANSLATION !!";
            this.btnCreateToken.Click += new System.EventHandler(this.btnCreateToken_Click_1);
            // 
            // picSuccess
            // 
            this.picSuccess.EditValue = ((object)(resources.GetObject("picSuccess.EditValue")));
            this.picSuccess.Location = new System.Drawing.Point(179, 33);
            this.picSuccess.Name = "picSuccess";
            this.picSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picSuccess.Properties.Appearance.Options.UseBackColor = true;
            this.picSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSuccess.Size = new System.Drawing.Size(43, 41);
            this.picSuccess.TabIndex = 1;
            this.picSuccess.Visible = false;
            // 
            // picError
            // 
            this.picError.EditValue = ((object)(resources.GetObject("picError.EditValue")));
            this.picError.Location = new System.Drawing.Point(179, 33);
            this.picError.Name = "picError";
            this.picError.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picError.Properties.Appearance.Options.UseBackColor = true;
            this.picError.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picError.Size = new System.Drawing.Size(43, 41);
            this.picError.TabIndex = 2;
            this.picError.Visible = false;
            // 
            // RicardoAccessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.grpToken);
            this.Name = "RicardoAccessPanel";
            this.Size = new System.Drawing.Size(286, 138);
            ((System.ComponentModel.ISupportInitialize)(this.grpToken)).EndInit();
            this.grpToken.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picError.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.GroupControl grpToken;
        private DevExpress.XtraEditors.SimpleButton btnCreateToken;
        private DevExpress.XtraEditors.PictureEdit picError;
        private DevExpress.XtraEditors.PictureEdit picSuccess;
    }
}
