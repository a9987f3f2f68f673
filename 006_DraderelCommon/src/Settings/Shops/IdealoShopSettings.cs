/*
 * Keeps a list of attribute names as a list setting, casting each stored object to String on read.
 * The setter writes without an IsAllowed() check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Draderel.Common.Settings.Shops
{
    public class IdealoShopSettings : ShopSettings
    {
        public List<String> CustomAttributes
        {
            get
            {
                return GetListSetting("CustomAttributes").Cast<String>().ToList();
            }
            set
            {
                SetListSetting("CustomAttributes", value.Cast<object>().ToList());
            }
        }
    }
}
