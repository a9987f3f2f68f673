using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for OTTO Market shops.
    /// </summary>
    public class OttoMarketShopSettings : ShopSettings
    {
        public DateTime LogRequestsTill
        {
            // An unset value reads as DateTime.MinValue, which any comparison with the current
            // time treats as long past.
            get { return GetDateTimeSettings("LogRequestsTill", DateTime.MinValue); }
            set { SetSetting("LogRequestsTill", value); }
        }

        public Dictionary<long, string> RetourenZustandMappings
        {
            // Keyed by long ids with string values; read and written under the same key.
            get { return GetIsMapping("RetourenZustandMappings"); }
            set { SetMapping("RetourenZustandMappings", value); }
        }

        public bool SetPrioHighAttributsAsMandatory
        {
            get { return GetBoolSetting("SetPrioHighAttributsAsMandatory"); }
            set { SetSetting("SetPrioHighAttributsAsMandatory", value); }
        }

        public bool UseWawiOrderPositionTitles
        {
            get { return GetBoolSetting("UseWawiOrderPositionTitles"); }
            set { SetSetting("UseWawiOrderPositionTitles", value); }
        }
    }
}
