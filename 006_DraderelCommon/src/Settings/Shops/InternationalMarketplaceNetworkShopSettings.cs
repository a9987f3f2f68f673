using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for International Marketplace Network shops.
    /// </summary>
    public class InternationalMarketplaceNetworkShopSettings : ShopSettings
    {
        /// <summary>
        /// Getter and setter share one key; renaming it in only one breaks round-trips.
        /// </summary>
        public bool ImportOrdersPayed
        {
            get { return GetBoolSetting("ImportOrdersPayed"); }
            set { SetSetting("ImportOrdersPayed", value); }
        }
    }
}
