using System.Drawing;
namespace Draderel.Controls.MarketSettings
{
    partial class RicardoSettingsPanel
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
            this.grpDelivery = new DevExpress.XtraEditors.GroupControl();
            this.memDelivery = new DevExpress.XtraEditors.MemoEdit();
            this.grpWarranty = new DevExpress.XtraEditors.GroupControl();
            this.memWarranty = new DevExpress.XtraEditors.MemoEdit();
            this.cheStock = new DevExpress.XtraEditors.CheckEdit();
            this.cheSplit = new DevExpress.XtraEditors.CheckEdit();
            this.lblBestellwert = new System.Windows.Forms.Label();
            this.txeBestellwert = new DevExpress.XtraEditors.TextEdit();
            this.lblCHF = new System.Windows.Forms.Label();
            this.lblPaketanzahl = new System.Windows.Forms.Label();
            this.txeArtikelanzahl = new DevExpress.XtraEditors.TextEdit();
            this.cheZahlungInEuro = new DevExpress.XtraEditors.CheckEdit();
            this.memVersand = new DevExpress.XtraEditors.MemoEdit();
            this.grpVersand = new DevExpress.XtraEditors.GroupControl();
            this.cheAllowRelistOnFailure = new DevExpress.XtraEditors.CheckEdit();
            this.cheConsiderPriceHysteria = new DevExpress.XtraEditors.CheckEdit();
            this.cheUseJson = new DevExpress.XtraEditors.CheckEdit();
            this.lblListingDuration = new System.Windows.Forms.Label();
            this.txeListingDuration = new DevExpress.XtraEditors.TextEdit();
            this.lblDays = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.grpDelivery)).BeginInit();
            this.grpDelivery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memDelivery.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWarranty)).BeginInit();
            this.grpWarranty.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memWarranty.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheStock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSplit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeBestellwert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeArtikelanzahl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheZahlungInEuro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memVersand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVersand)).BeginInit();
            this.grpVersand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cheAllowRelistOnFailure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheConsiderPriceHysteria.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseJson.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeListingDuration.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDelivery
            // 
            this.grpDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grpDelivery.Controls.Add(this.memDelivery);
            this.grpDelivery.Location = new System.Drawing.Point(3, 226);
            this.grpDelivery.Name = "grpDelivery";
            this.grpDelivery.Size = new System.Drawing.Size(394, 101);
            this.grpDelivery.TabIndex = 0;
            this.grpDelivery.Text = "globale Lieferbedingungen";
            // 
            // memDelivery
            // 
            this.memDelivery.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memDelivery.Location = new System.Drawing.Point(5, 24);
            this.memDelivery.Name = "memDelivery";
            this.memDelivery.Size = new System.Drawing.Size(384, 72);
            this.memDelivery.TabIndex = 0;
            // 
            // grpWarranty
            // 
            this.grpWarranty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.grpWarranty.Controls.Add(this.memWarranty);
            this.grpWarranty.Location = new System.Drawing.Point(3, 333);
            this.grpWarranty.Name = "grpWarranty";
            this.grpWarranty.Size = new System.Drawing.Size(394, 104);
            this.grpWarranty.TabIndex = 1;
            this.grpWarranty.Text = "globale Garantiehinweise";
            // 
            // memWarranty
            // 
            this.memWarranty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memWarranty.Location = new System.Drawing.Point(5, 24);
            this.memWarranty.Name = "memWarranty";
            this.memWarranty.Size = new System.Drawing.Size(384, 75);
            this.memWarranty.TabIndex = 1;
            // 
            // cheStock
            // 
            this.cheStock.Location = new System.Drawing.Point(3, 3);
            this.cheStock.Name = "cheStock";
            this.cheStock.Properties.Caption = "Nur Artikel ohne Lagerbestandsführung (oder Überverkäufe erlaubt) einstellen";
            this.cheStock.Size = new System.Drawing.Size(400, 19);
            this.cheStock.TabIndex = 2;
            // 
            // cheSplit
            // 
            this.cheSplit.EditValue = true;
            this.cheSplit.Location = new System.Drawing.Point(3, 28);
            this.cheSplit.Name = "cheSplit";
            this.cheSplit.Properties.Caption = "automatischer Auftragssplitt, solange";
            this.cheSplit.Size = new System.Drawing.Size(391, 19);
            this.cheSplit.TabIndex = 5;
            // 
            // lblBestellwert
            // 
            this.lblBestellwert.AutoSize = true;
            this.lblBestellwert.Location = new System.Drawing.Point(27, 56);
            this.lblBestellwert.Name = "lblBestellwert";
            this.lblBestellwert.Size = new System.Drawing.Size(75, 13);
            this.lblBestellwert.TabIndex = 6;
            this.lblBestellwert.Text = "Auftragswert >";
            // 
            // txeBestellwert
            // 
            this.txeBestellwert.EditValue = "62,50";
            this.txeBestellwert.Location = new System.Drawing.Point(108, 53);
            this.txeBestellwert.Name = "txeBestellwert";
            this.txeBestellwert.Properties.Mask.EditMask = "f";
            this.txeBestellwert.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeBestellwert.Properties.NullValuePrompt = "62,50";
            this.txeBestellwert.Size = new System.Drawing.Size(59, 20);
            this.txeBestellwert.TabIndex = 7;
            this.txeBestellwert.Validating += new System.ComponentModel.CancelEventHandler(this.txeBestellwert_Validating);
            // 
            // lblCHF
            // 
            this.lblCHF.AutoSize = true;
            this.lblCHF.Location = new System.Drawing.Point(173, 56);
            this.lblCHF.Name = "lblCHF";
            this.lblCHF.Size = new System.Drawing.Size(28, 13);
            this.lblCHF.TabIndex = 8;
            this.lblCHF.Text = "CHF";
            // 
            // lblPaketanzahl
            // 
            this.lblPaketanzahl.AutoSize = true;
            this.lblPaketanzahl.Location = new System.Drawing.Point(227, 56);
            this.lblPaketanzahl.Name = "lblPaketanzahl";
            this.lblPaketanzahl.Size = new System.Drawing.Size(107, 13);
            this.lblPaketanzahl.TabIndex = 9;
            this.lblPaketanzahl.Text = "und Auftragsanzahl <";
            // 
            // txeArtikelanzahl
            // 
            this.txeArtikelanzahl.EditValue = "4";
            this.txeArtikelanzahl.Location = new System.Drawing.Point(340, 53);
            this.txeArtikelanzahl.Name = "txeArtikelanzahl";
            this.txeArtikelanzahl.Properties.Mask.EditMask = "d";
            this.txeArtikelanzahl.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeArtikelanzahl.Properties.NullValuePrompt = "4";
            this.txeArtikelanzahl.Size = new System.Drawing.Size(37, 20);
            this.txeArtikelanzahl.TabIndex = 10;
            this.txeArtikelanzahl.Validating += new System.ComponentModel.CancelEventHandler(this.txeArtikelanzahl_Validating);
            // 
            // cheZahlungInEuro
            // 
            this.cheZahlungInEuro.Location = new System.Drawing.Point(3, 79);
            this.cheZahlungInEuro.Name = "cheZahlungInEuro";
            this.cheZahlungInEuro.Properties.Caption = "Kunden zur Zahlung in EURO auffordern";
            this.cheZahlungInEuro.Size = new System.Drawing.Size(391, 19);
            this.cheZahlungInEuro.TabIndex = 11;
            this.cheZahlungInEuro.CheckedChanged += new System.EventHandler(this.cheZahlungInEuro_CheckedChanged);
            // 
            // memVersand
            // 
            this.memVersand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.memVersand.Location = new System.Drawing.Point(5, 24);
            this.memVersand.Name = "memVersand";
            this.memVersand.Size = new System.Drawing.Size(384, 89);
            this.memVersand.TabIndex = 1;
            // 
            // grpVersand
            // 
            this.grpVersand.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpVersand.Controls.Add(this.memVersand);
            this.grpVersand.Location = new System.Drawing.Point(3, 442);
            this.grpVersand.Name = "grpVersand";
            this.grpVersand.Size = new System.Drawing.Size(394, 118);
            this.grpVersand.TabIndex = 2;
            this.grpVersand.Text = "\"Versand gemäß Beschreibung\" - Text";
            // 
            // cheAllowRelistOnFailure
            // 
            this.cheAllowRelistOnFailure.EditValue = true;
            this.cheAllowRelistOnFailure.Location = new System.Drawing.Point(3, 104);
            this.cheAllowRelistOnFailure.Name = "cheAllowRelistOnFailure";
            this.cheAllowRelistOnFailure.Properties.Caption = "Artikel neulisten bei fehlgeschlagener Bestands- oder Preisänderung";
            this.cheAllowRelistOnFailure.Size = new System.Drawing.Size(391, 19);
            this.cheAllowRelistOnFailure.TabIndex = 12;
            // 
            // cheConsiderPriceHysteria
            // 
            this.cheConsiderPriceHysteria.EditValue = true;
            this.cheConsiderPriceHysteria.Location = new System.Drawing.Point(3, 129);
            this.cheConsiderPriceHysteria.Name = "cheConsiderPriceHysteria";
            this.cheConsiderPriceHysteria.Properties.Caption = "Wechselkursschwankungen verwerfen";
            this.cheConsiderPriceHysteria.Size = new System.Drawing.Size(391, 19);
            this.cheConsiderPriceHysteria.TabIndex = 13;
            // 
            // cheUseJson
            // 
            this.cheUseJson.Location = new System.Drawing.Point(3, 154);
            this.cheUseJson.Name = "cheUseJson";
            this.cheUseJson.Properties.Caption = "JSON anstatt SOAP verwenden";
            this.cheUseJson.Size = new System.Drawing.Size(391, 19);
            this.cheUseJson.TabIndex = 14;
            // 
            // lblListingDuration
            // 
            this.lblListingDuration.AutoSize = true;
            this.lblListingDuration.Location = new System.Drawing.Point(3, 188);
            this.lblListingDuration.Name = "lblListingDuration";
            this.lblListingDuration.Size = new System.Drawing.Size(72, 13);
            this.lblListingDuration.TabIndex = 15;
            this.lblListingDuration.Text = "Listing Dauer:";
            // 
            // txeListingDuration
            // 
            this.txeListingDuration.EditValue = "10";
            this.txeListingDuration.Location = new System.Drawing.Point(108, 185);
            this.txeListingDuration.Name = "txeListingDuration";
            this.txeListingDuration.Properties.Mask.EditMask = "d";
            this.txeListingDuration.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txeListingDuration.Properties.NullValuePrompt = "10";
            this.txeListingDuration.Size = new System.Drawing.Size(59, 20);
            this.txeListingDuration.TabIndex = 16;
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(173, 188);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(32, 13);
            this.lblDays.TabIndex = 17;
            this.lblDays.Text = "Tage";
            // 
            // RicardoSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.lblDays);
            this.Controls.Add(this.txeListingDuration);
            this.Controls.Add(this.lblListingDuration);
            this.Controls.Add(this.cheConsiderPriceHysteria);
            this.Controls.Add(this.cheAllowRelistOnFailure);
            this.Controls.Add(this.grpVersand);
            this.Controls.Add(this.cheZahlungInEuro);
            this.Controls.Add(this.txeArtikelanzahl);
            this.Controls.Add(this.lblPaketanzahl);
            this.Controls.Add(this.lblCHF);
            this.Controls.Add(this.txeBestellwert);
            this.Controls.Add(this.lblBestellwert);
            this.Controls.Add(this.cheSplit);
            this.Controls.Add(this.cheStock);
            this.Controls.Add(this.grpWarranty);
            this.Controls.Add(this.grpDelivery);
            this.Controls.Add(this.cheUseJson);
            this.Name = "RicardoSettingsPanel";
            this.Size = new System.Drawing.Size(403, 566);
            this.MouseEnter += new System.EventHandler(this.RicardoSettingsPanel_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.grpDelivery)).EndInit();
            this.grpDelivery.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memDelivery.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpWarranty)).EndInit();
            this.grpWarranty.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memWarranty.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheStock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheSplit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeBestellwert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeArtikelanzahl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheZahlungInEuro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memVersand.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVersand)).EndInit();
            this.grpVersand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cheAllowRelistOnFailure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheConsiderPriceHysteria.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseJson.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txeListingDuration.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl grpDelivery;
        private DevExpress.XtraEditors.MemoEdit memDelivery;
        private DevExpress.XtraEditors.GroupControl grpWarranty;
        private DevExpress.XtraEditors.MemoEdit memWarranty;
        private DevExpress.XtraEditors.CheckEdit cheStock;
        private DevExpress.XtraEditors.CheckEdit cheSplit;
        private System.Windows.Forms.Label lblBestellwert;
        private DevExpress.XtraEditors.TextEdit txeBestellwert;
        private System.Windows.Forms.Label lblCHF;
        private System.Windows.Forms.Label lblPaketanzahl;
        private DevExpress.XtraEditors.TextEdit txeArtikelanzahl;
        private DevExpress.XtraEditors.CheckEdit cheZahlungInEuro;
        private DevExpress.XtraEditors.MemoEdit memVersand;
        private DevExpress.XtraEditors.GroupControl grpVersand;
        private DevExpress.XtraEditors.CheckEdit cheAllowRelistOnFailure;
        private DevExpress.XtraEditors.CheckEdit cheConsiderPriceHysteria;
        private DevExpress.XtraEditors.CheckEdit cheUseJson;
        private System.Windows.Forms.Label lblListingDuration;
        private DevExpress.XtraEditors.TextEdit txeListingDuration;
        private System.Windows.Forms.Label lblDays;
    }
}
