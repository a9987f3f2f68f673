using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options of the translation add-on: target shop and language.
    /// </summary>
    public class DeepLShopSettings : ShopSettings
    {
        public long ShopTarget
        {
            get { return GetIntSetting("ShopTarget"); }
            set { SetSetting("ShopTarget", value); }
        }

        public string SpracheTarget
        {
            get { return GetSetting("SpracheTarget"); }
            set { SetSetting("SpracheTarget", value); }
        }
    }
}
