/*
 * Holds the settings for one marketplace shop in two check boxes. LoadSettings copies the stored
 * flags into the boxes. SaveSettings writes the box states back into the same settings object that
 * LoadSettings stored, so LoadSettings must run first. Once the settings are loaded, toggling the
 * invoice box can, after the user confirms, apply the new lock state to orders of that shop
 * already in the Wawi database.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    public class CrowdfoxSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Typed settings kept from LoadSettings. SaveSettings writes into this same object, and
        /// the invoice handler reads ShopInsteadOfTrigger from it.
        /// </summary>
        private CrowdfoxShopSettings _settings;

        private UShop _uShop;
        public override Marketplaces Market { get; } = Marketplaces.crowdfox;

        /// <summary>
        /// If building the controls throws, the error is logged and an application exit is
        /// requested. The shop is still stored afterwards, outside the try block.
        /// </summary>
        public CrowdfoxSettingsPanel(UShop uShop)
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                Application.Exit();
            }

            _uShop = uShop;
        }

        private void InitializeLanguage()
        {
        }

        #region Overrides

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<CrowdfoxShopSettings>();

            cheUseMultiQuantity.Checked = _settings.UseMultiQuantity;

            cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;
            // The handler is attached only after Checked has been set from the settings, so
            // showing the stored value does not raise the retroactive prompt. Only later changes
            // do.
            cheDisallowWawiInvoiceCreation.CheckedChanged += CheDisallowWawiInvoiceCreationOnCheckedChanged;
        }

        /// <summary>
        /// Does nothing unless settings are loaded and ShopInsteadOfTrigger is above zero; with 0
        /// the box just toggles. On OK, the box's new state is applied to that Wawi shop id.
        /// Exceptions are logged and not rethrown, and the box keeps its new state either way.
        /// </summary>
        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (_settings != null && _settings.ShopInsteadOfTrigger > 0)
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Auf Wawi anwenden", $"Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend {(cheDisallowWawiInvoiceCreation.Checked ? "gesperrt" : "entsperrt")} werden?") == DialogResult.OK)
                    {
                        DatabaseConnector.DoWithWawi(_uShop, wawi =>
                        {
                            TAuftrag.SetRechnungsSperreForSpecificWawiShop(wawi, _settings.ShopInsteadOfTrigger,
                                    cheDisallowWawiInvoiceCreation.Checked);
                        });
                    }

            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public override void SaveSettings()
        {
            // Only copies box states into the settings object and persists nothing itself.
            // _settings is assigned in LoadSettings, so that call must come first.
            _settings.UseMultiQuantity = cheUseMultiQuantity.Checked;
            _settings.DisallowWawiInvoiceCreation = cheDisallowWawiInvoiceCreation.Checked;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblRakutenVariations;
        private DevExpress.XtraEditors.CheckEdit cheUseMultiQuantity;
        private System.Windows.Forms.CheckBox cheDisallowWawiInvoiceCreation;

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class release the
        /// control.
        /// </summary>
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
            this.lblRakutenVariations = new System.Windows.Forms.Label();
            this.cheUseMultiQuantity = new DevExpress.XtraEditors.CheckEdit();
            this.cheDisallowWawiInvoiceCreation = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.cheUseMultiQuantity.Properties)).BeginInit();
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
            // cheUseMultiQuantity
            // 
            this.cheUseMultiQuantity.Location = new System.Drawing.Point(3, 3);
            this.cheUseMultiQuantity.Name = "cheUseMultiQuantity";
            this.cheUseMultiQuantity.Properties.Caption = "Multipler Bestand pro Bestellung aktivieren";
            this.cheUseMultiQuantity.Size = new System.Drawing.Size(428, 19);
            this.cheUseMultiQuantity.TabIndex = 20;
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new System.Drawing.Point(3, 28);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new System.Drawing.Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 21;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // CrowdfoxSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.Controls.Add(this.cheUseMultiQuantity);
            this.Controls.Add(this.lblRakutenVariations);
            this.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.Name = "CrowdfoxSettingsPanel";
            this.Size = new System.Drawing.Size(437, 99);
            ((System.ComponentModel.ISupportInitialize)(this.cheUseMultiQuantity.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
