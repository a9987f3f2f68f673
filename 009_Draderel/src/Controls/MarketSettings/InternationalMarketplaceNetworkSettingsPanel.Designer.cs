namespace Draderel.Controls.MarketSettings
{
    partial class InternationalMarketplaceNetworkSettingsPanel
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
            this.lblRakutenVariations = new System.Windows.Forms.Label();
            this.cheImportOrdersPayed = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblRakutenVariations
            // 
            this.lblRakutenVariations.AutoSize = true;
            this.lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
            this.lblRakutenVariations.Name = "lblRakutenVariations";
            this.lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
            this.lblRakutenVariations.TabIndex = 3;
            // 
            // cheImportOrdersPayed
            // 
            this.cheImportOrdersPayed.AutoSize = true;
            this.cheImportOrdersPayed.Location = new System.Drawing.Point(12, 16);
            this.cheImportOrdersPayed.Name = "cheImportOrdersPayed";
            this.cheImportOrdersPayed.Size = new System.Drawing.Size(178, 17);
            this.cheImportOrdersPayed.TabIndex = 4;
            this.cheImportOrdersPayed.Text = "Bestellungen bezahlt importieren";
            this.cheImportOrdersPayed.UseVisualStyleBackColor = true;
            // 
            // InternationalMarketplaceNetworkSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheImportOrdersPayed);
            this.Controls.Add(this.lblRakutenVariations);
            this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.Name = "InternationalMarketplaceNetworkSettingsPanel";
            this.Size = new System.Drawing.Size(437, 99);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRakutenVariations;
        private System.Windows.Forms.CheckBox cheImportOrdersPayed;
    }
}
