/*
 * Stores an API key, customer number, shop number, user and password as MarketAccess settings, one
 * key each.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class ShopgateAccess : MarketAccess
    {
        /// <summary>
        /// apiKey, user and password pass true on read and write, while customerNumber and
        /// shopNumber use the plain two-argument calls.
        /// </summary>
        public String ApiKey
        {
            get { return GetSetting("apiKey", true); }
            set { SetSetting("apiKey", value, true); }
        }

        public String CustomerNumber
        {
            get { return GetSetting("customerNumber"); }
            set { SetSetting("customerNumber", value); }
        }

        public String ShopNumber
        {
            get { return GetSetting("shopNumber"); }
            set { SetSetting("shopNumber", value); }
        }

        public String User
        {
            get { return GetSetting("user", true); }
            set { SetSetting("user", value, true); }
        }

        public String Password
        {
            get { return GetSetting("password", true); }
            set { SetSetting("password", value, true); }
        }
    }
}
