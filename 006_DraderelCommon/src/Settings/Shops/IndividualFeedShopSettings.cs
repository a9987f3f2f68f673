using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for individual feed shops.
    /// </summary>
    public class IndividualFeedShopSettings : ShopSettings
    {
        public List<string> CustomAttributes
        {
            // Null entries stay null; any other stored entry comes back as its ToString text.
            get { return GetListSetting("CustomAttributes").Select(x => x?.ToString()).ToList(); }
            set { SetListSetting("CustomAttributes", value?.Cast<object>().ToList()); }
        }
    }
}
