/*
 * Holds one switch that is false while unset. The setter returns without writing when IsAllowed()
 * is false, so the assignment is then silently ignored.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
    public class DaWandaShopSettings : ShopSettings
    {
        public Boolean ExcluseNotConfirmedOrdersWithComment
        {
            get
            {
                return GetBoolSetting("ExcluseNotConfirmedOrdersWithComment", false);
            }
            set
            {
                if (!IsAllowed())
                    return;
                SetSetting("ExcluseNotConfirmedOrdersWithComment", value);
            }
        }
    }
}
