using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for Check24 Fashion shops.
    /// </summary>
    public class Check24FashionShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            // Each read builds a new list; edits to it are lost unless assigned back.
            get { return GetListSetting("CustomAttributes").Select(x => x?.ToString()).ToList(); }
            set { SetListSetting("CustomAttributes", value?.Cast<object>().ToList()); }
        }
    }
}
