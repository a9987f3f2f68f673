using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for METRO Markets shops.
    /// </summary>
    public class MetroMarketsShopSettings : ShopSettings
    {
        /// <summary>
        /// Getter and setter must pass the same key string, or a stored value is never read back;
        /// the key is what is saved.
        /// </summary>
        public bool ImportTaxNumbers
        {
            get { return GetBoolSetting("ImportTaxNumbers"); }
            set { SetSetting("ImportTaxNumbers", value); }
        }

        public bool NoCsvListing
        {
            get { return GetBoolSetting("NoCsvListing"); }
            set { SetSetting("NoCsvListing", value); }
        }

        public bool NoCsvUpdate
        {
            get { return GetBoolSetting("NoCsvUpdate"); }
            set { SetSetting("NoCsvUpdate", value); }
        }
    }
}
