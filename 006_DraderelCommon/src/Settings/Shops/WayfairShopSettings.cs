using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for Wayfair shops.
    /// </summary>
    public class WayfairShopSettings : ShopSettings
    {

    }
}
