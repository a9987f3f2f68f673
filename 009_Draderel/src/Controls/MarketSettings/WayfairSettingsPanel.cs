/*
 * Holds the settings of one marketplace shop with a single flag. LoadSettings copies the
 * invoice-lock setting into its check box, and SaveSettings writes the box back into that same
 * settings object, so LoadSettings must run first. After loading, changing the box can, once the
 * user confirms, lock or unlock invoice creation for that shop's orders already in the Wawi
 * database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Controls.MarketSettings
{
    internal class WayfairSettingsPanel : MarketSpecificSettingsPanel
    {
        /// <summary>
        /// Typed settings kept from LoadSettings; SaveSettings and the invoice handler both use
        /// this object.
        /// </summary>
        private WayfairShopSettings _settings;
        private readonly Shop _shop;
        private List<string> _attribute;
        
        #region langauge

        /// <summary>
        /// Static, so each new panel rewrites it with the text looked up for txtDelete.
        /// </summary>
        private static string _remove;

        #endregion

        public override Marketplaces Market { get; } = Marketplaces.wayfair;

        /// <summary>
        /// The shop is stored before the controls are built, so it is set even if initialization
        /// fails and an exit is requested.
        /// </summary>
        internal WayfairSettingsPanel(Shop shop)
        {
            _shop = shop;

            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                // Showing the message is wrapped, so an error there still lets the exit request
                // run.
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                Application.Exit();
            }
        }

        private void InitializeLanguage()
        {
            _remove = LanguageModel.GetText("txtDelete");
        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<WayfairShopSettings>();

            cheDisallowWawiInvoiceCreation.Checked = _settings.DisallowWawiInvoiceCreation;
            // Attaching the handler after the stored value is set keeps loading from raising the
            // retroactive prompt.
            cheDisallowWawiInvoiceCreation.CheckedChanged += CheDisallowWawiInvoiceCreationOnCheckedChanged;
        }

        /// <summary>
        /// Does nothing unless settings are loaded and ShopInsteadOfTrigger is above zero. On OK,
        /// the box's new state is applied to that Wawi shop id. Exceptions are only logged.
        /// </summary>
        private void CheDisallowWawiInvoiceCreationOnCheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (_settings != null && _settings.ShopInsteadOfTrigger > 0)
                    if (MessageBoxUnicornWithButtons.Show(true, "Ja", "Nein", "Auf Wawi anwenden", $"Soll bei in Wawi bereits abgeholten Bestellungen für diesen Shop die Rechnungserzeugng rückwirkend {(cheDisallowWawiInvoiceCreation.Checked ? "gesperrt" : "entsperrt")} werden?") == DialogResult.OK)
                    {
                        DatabaseConnector.DoWithWawi(_shop.UnicornShop, wawi =>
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
            // Copies the box state into the settings object loaded earlier; nothing is persisted
            // here.
            _settings.DisallowWawiInvoiceCreation = cheDisallowWawiInvoiceCreation.Checked;
        }

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox cheDisallowWawiInvoiceCreation;

        /// <summary>
        /// Disposes the designer container when present, then the base control.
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
            this.cheDisallowWawiInvoiceCreation = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cheDisallowWawiInvoiceCreation
            // 
            this.cheDisallowWawiInvoiceCreation.AutoSize = true;
            this.cheDisallowWawiInvoiceCreation.Location = new System.Drawing.Point(13, 13);
            this.cheDisallowWawiInvoiceCreation.Name = "cheDisallowWawiInvoiceCreation";
            this.cheDisallowWawiInvoiceCreation.Size = new System.Drawing.Size(226, 17);
            this.cheDisallowWawiInvoiceCreation.TabIndex = 3;
            this.cheDisallowWawiInvoiceCreation.Text = "Verhindere Rechnungserzeugung in Wawi";
            this.cheDisallowWawiInvoiceCreation.UseVisualStyleBackColor = true;
            // 
            // WayfairSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.cheDisallowWawiInvoiceCreation);
            this.Name = "WayfairSettingsPanel";
            this.Size = new System.Drawing.Size(437, 93);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
