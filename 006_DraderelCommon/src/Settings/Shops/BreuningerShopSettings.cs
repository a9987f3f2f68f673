using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
    /// <summary>
    /// Options for Breuninger shops.
    /// </summary>
    public class BreuningerShopSettings : ShopSettings
    {

    }
}
