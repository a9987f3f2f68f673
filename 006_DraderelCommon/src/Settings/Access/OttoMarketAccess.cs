/*
 * The OTTO Market username and password both go through the MarketAccess helpers with the true
 * flag on get and set, like the other logins in these classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Credentials for OTTO Market.
    /// </summary>
    public class OttoMarketAccess : MarketAccess
    {
        public string Username
        {
            get { return GetSetting("Username", true); }
            set { SetSetting("Username", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { SetSetting("Password", value, true); }
        }
    }
}
