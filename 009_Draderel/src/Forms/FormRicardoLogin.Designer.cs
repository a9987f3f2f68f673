using DevExpress.Utils.Internal;
using DevExpress.XtraEditors;

namespace Draderel.Forms
{
    partial class FormRicardoLogin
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

        #region Vom Windows Form-Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRicardoLogin));
            this.webRicardoLoginSite = new System.Windows.Forms.WebBrowser();
            this.lblWaitText = new System.Windows.Forms.Label();
            this.picWait = new System.Windows.Forms.PictureBox();
            this.lblWaitText2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picWait)).BeginInit();
            this.SuspendLayout();
            // 
            // webRicardoLoginSite
            // 
            this.webRicardoLoginSite.AllowWebBrowserDrop = false;
            this.webRicardoLoginSite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.webRicardoLoginSite.IsWebBrowserContextMenuEnabled = false;
            this.webRicardoLoginSite.Location = new System.Drawing.Point(0, 0);
            this.webRicardoLoginSite.MinimumSize = new System.Drawing.Size(20, 20);
            this.webRicardoLoginSite.Name = "webRicardoLoginSite";
            this.webRicardoLoginSite.ScriptErrorsSuppressed = true;
            this.webRicardoLoginSite.ScrollBarsEnabled = false;
            this.webRicardoLoginSite.Size = new System.Drawing.Size(459, 461);
            this.webRicardoLoginSite.TabIndex = 0;
            this.webRicardoLoginSite.Visible = false;
            // 
            // lblWaitText
            // 
            this.lblWaitText.AutoSize = true;
            this.lblWaitText.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWaitText.Location = new System.Drawing.Point(21, 110);
            this.lblWaitText.Name = "lblWaitText";
            this.lblWaitText.Size = new System.Drawing.Size(287, 25);
            this.lblWaitText.TabIndex = 1;
            this.lblWaitText.Text = "!! MISSING TRANSLATION !!";
            // 
            // picWait
            // 
            this.picWait.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picWait.BackColor = System.Drawing.Color.Transparent;
            this.picWait.Image = global::Draderel.Properties.Resources.wait;
            this.picWait.Location = new System.Drawing.Point(200, 161);
            this.picWait.Name = "picWait";
            this.picWait.Size = new System.Drawing.Size(51, 57);
            this.picWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWait.TabIndex = 2;
            this.picWait.TabStop = false;
            // 
            // lblWaitText2
            // 
            this.lblWaitText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWaitText2.AutoSize = true;
            this.lblWaitText2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWaitText2.Location = new System.Drawing.Point(78, 230);
            this.lblWaitText2.Name = "lblWaitText2";
            this.lblWaitText2.Size = new System.Drawing.Size(299, 36);
            this.lblWaitText2.TabIndex = 3;
            this.lblWaitText2.Text = "Bitte warten,\r\ndieser Vorgang kann bis zu 5 Minute dauern.";
            this.lblWaitText2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FormRicardoLogin
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 461);
            this.Controls.Add(this.lblWaitText2);
            this.Controls.Add(this.picWait);
            this.Controls.Add(this.lblWaitText);
            this.Controls.Add(this.webRicardoLoginSite);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
            this.Name = "FormRicardoLogin";
            this.ShowIcon = false;
            this.Text = "!! MISSING TRANSLATION !!";
            ((System.ComponentModel.ISupportInitialize)(this.picWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.WebBrowser webRicardoLoginSite;
        private System.Windows.Forms.Label lblWaitText;
        private System.Windows.Forms.PictureBox picWait;
        private System.Windows.Forms.Label lblWaitText2;

    }
}
