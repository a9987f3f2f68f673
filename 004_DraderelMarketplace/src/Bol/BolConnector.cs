/*
 * Builds the connector for one shop on the "Bol" marketplace. It starts with no features and with
 * empty payment, currency and language lists. OnCreate loads the shop's settings and access data,
 * and the order list is fetched again on every read. The three Assert methods return empty lists.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Bol
{
    public partial class BolConnector : MarketplaceConnector
    {
        private BolShopSettings _bolShopSettings;
        private BolAccess _access;

        public BolConnector(UShop shop) : base(shop, "Bol", new Features[] { })
        {
            // Empties whatever these lists hold after the base constructor runs, so no payment
            // type, currency or language is offered as supported.
            SupportedZahlungsarten.Clear();
            SupportedWaehrungen.Clear();
            SupportedLanguages.Clear();
        }

        public override void OnCreate()
        {
            base.OnCreate();

            try
            {
                // A failure in either step is logged as a warning and does not stop creation. If
                // LoadSettings throws, zb keeps its earlier value; if the conversion throws,
                // _bolShopSettings stays unset.
                zb = SettingsConnector.LoadSettings(unicorn, Shop);
                _bolShopSettings = zb.To<BolShopSettings>();
            }
            catch (Exception e)
            {
                Common.Logging.Log.Warning(e);
            }

            // Access is built only while still null. It is converted from the loaded settings when
            // they carry Access, and otherwise a new BolAccess is created.
            if (_access == null)
            {
                if (zb != null && zb.Access != null)
                {
                    _access = zb.Access.To<BolAccess>();
                    return;
                }

                _access = new BolAccess();
            }
        }

        /// <summary>
        /// Calls GetBestellungen on every read; nothing is cached.
        /// </summary>
        public override List<Bestellung> Bestellungen => GetBestellungen();

        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }
    }
}
