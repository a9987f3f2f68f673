/*
 * Shows a settings panel for one marketplace with a single checkbox bound to the
 * NoProductDataListing flag of the shop's Cdiscount settings. LoadSettings converts the generic
 * ShopSettings and copies the flag into the checkbox. SaveSettings writes it back into that same
 * object, so LoadSettings has to run first or _settings is still null. If building the controls or
 * the localized caption fails, the constructor logs the error, shows a message and exits the
 * application.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Application = System.Windows.Forms.Application;

#endregion

namespace Draderel.Controls.MarketSettings {
    /// <summary>
    /// cdiscount interface settings
    /// </summary>
    /// <seealso cref="T:Draderel.Controls.MarketSettings.MarketSpecificSettingsPanel" />
    internal class CdiscountSettingsPanel : MarketSpecificSettingsPanel {
        public override Marketplaces Market { get; } = Marketplaces.Cdiscount;

        /// <summary>
        /// Set by LoadSettings and reused by SaveSettings, so the checkbox state goes back into the
        /// object that was loaded.
        /// </summary>
        private CdiscountShopSettings _settings;

        private IContainer components;
        private Label      lblRakutenVariations;
        private CheckEdit  cheNoProductAdd;

        internal CdiscountSettingsPanel() {
            try {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex) {
                Log.Warning(ex);

                ExceptionUtils.DoCatched(() => {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Fatal);

                Application.Exit();
            }
        }

        private void InitializeLanguage() {
            // Has to run after InitializeComponent, which is where the checkbox is created.
            cheNoProductAdd.Text = LanguageModel.GetText("txtDontListeNewArticlesWithCsv");
        }

        public override void LoadSettings(ShopSettings settings) {
            _settings = settings.To<CdiscountShopSettings>();
            cheNoProductAdd.Checked = _settings.NoProductDataListing;
        }

        public override void SaveSettings() {
            _settings.NoProductDataListing = cheNoProductAdd.Checked;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            lblRakutenVariations = new Label();
            cheNoProductAdd = new CheckEdit();
            ((ISupportInitialize) cheNoProductAdd.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblRakutenVariations
            // 
            lblRakutenVariations.AutoSize = true;
            lblRakutenVariations.Location = new System.Drawing.Point(3, 208);
            lblRakutenVariations.Name = "lblRakutenVariations";
            lblRakutenVariations.Size = new System.Drawing.Size(0, 13);
            lblRakutenVariations.TabIndex = 3;
            // 
            // cheNoProductAdd
            // 
            cheNoProductAdd.Location = new System.Drawing.Point(6, 3);
            cheNoProductAdd.Name = "cheNoProductAdd";
            cheNoProductAdd.Properties.Caption =
                "Neue Produktdaten NICHT bei Cdiscount erzeugen (nur Angebote erstellen)";
            cheNoProductAdd.Size = new System.Drawing.Size(428, 19);
            cheNoProductAdd.TabIndex = 15;
            // 
            // CdiscountSettingsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            Controls.Add(cheNoProductAdd);
            Controls.Add(lblRakutenVariations);
            Margin = new Padding(3, 8, 3, 8);
            Name = "CdiscountSettingsPanel";
            Size = new System.Drawing.Size(532, 172);
            ((ISupportInitialize) cheNoProductAdd.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
