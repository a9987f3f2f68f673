/*
 * Marketplace connector that starts with empty payment, currency and language support lists. It
 * loads its shop settings and access data in OnCreate and reads orders through GetBestellungen on
 * every access. Its Assert methods report no base fields, article fields or categories.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;

namespace Draderel.Marketplace.Lorvonia
{
    public partial class LorvoniaConnector : MarketplaceConnector
    {
        private LorvoniaShopSettings _lorvoniaShopSettings;
        private LorvoniaAccess _access;

        /// <summary>
        /// Clears the support lists inherited from the base, so none are declared for this
        /// connector.
        /// </summary>
        public LorvoniaConnector(UShop shop) : base(shop, "Lorvonia")
        {
            SupportedZahlungsarten.Clear();
            SupportedWaehrungen.Clear();
            SupportedLanguages.Clear();
        }

        /// <summary>
        /// A failed settings load is only logged, and _lorvoniaShopSettings then stays null.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            try
            {
                zb = SettingsConnector.LoadSettings(unicorn, Shop);
                _lorvoniaShopSettings = zb.To<LorvoniaShopSettings>();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // Access is set only once. It comes from the loaded settings' Access when present,
            // otherwise an empty LorvoniaAccess, so _access is never null after OnCreate.
            if (_access == null)
            {
                if (zb != null && zb.Access != null)
                {
                    _access = zb.Access.To<LorvoniaAccess>();
                }
                else
                {
                    _access = new LorvoniaAccess();
                }
            }
        }

        /// <summary>
        /// Not cached; each read calls GetBestellungen again.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get { return GetBestellungen(); }
        }

        /// <summary>
        /// Each Assert method returns a new empty list on every call.
        /// </summary>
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
