/*
 * Builds the settings panel for the international marketplace network, whose only setting is a
 * checkbox for importing orders as paid. The constructor also creates a connector for the given
 * shop. LoadSettings must run before SaveSettings, because it assigns the settings object that
 * SaveSettings writes into.
 */
using System;
using Draderel.Common;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using System.Windows.Forms;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Marketplace.InternationalMarketplaceNetwork;

namespace Draderel.Controls.MarketSettings
{
    internal partial class InternationalMarketplaceNetworkSettingsPanel : MarketSpecificSettingsPanel
    {
        private InternationalMarketplaceNetworkShopSettings _settings;
        /// <summary>
        /// Stays null when connector creation throws or when the factory returns a different
        /// connector type.
        /// </summary>
        private readonly InternationalMarketplaceNetworkConnector _connector;

        public override Common.Interface.Marketplaces Market { get; } = Common.Interface.Marketplaces.InternationalMarketplaceNetwork;

        internal InternationalMarketplaceNetworkSettingsPanel(UShop uShop)
        {
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);

                ExceptionUtils.DoCatched(
                    () => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")),
                    logLevel: Log.LogLevel.Error
                );

                // kann nicht bis zum Main durchgrreicht weden, da sonst die Settings nicht korrekt geladen werden
                Application.Exit();
            }

            try
            {
                // müssen hiervon ein zweites Objekt erzeugen, da hier der UShop verwendet wird und keinen Sinn macht, das im Marketplace Connectors selbst mit rein zu bauen
                _connector = MarketplaceConnectors.Create(uShop) as InternationalMarketplaceNetworkConnector;
                // OnCreate runs only when the cast succeeded. Any exception from creation or from
                // OnCreate is logged, and the panel still opens.
                _connector?.OnCreate();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private void InitializeLanguage()
        {
        }

        public override void LoadSettings(ShopSettings settings)
        {
            _settings = settings.To<InternationalMarketplaceNetworkShopSettings>();
            // The checkbox mirrors the stored flag, and SaveSettings copies it back unchanged.
            cheImportOrdersPayed.Checked = _settings.ImportOrdersPayed;
        }

        public override void SaveSettings()
        {
            _settings.ImportOrdersPayed = cheImportOrdersPayed.Checked;
        }      
    }
}
