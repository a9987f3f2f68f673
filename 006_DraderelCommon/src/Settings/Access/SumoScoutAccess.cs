/*
 * Holds a user name and password in the MarketAccess settings under "user" and "password", passing
 * true on both reads and writes.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class SumoScoutAccess : MarketAccess
    {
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
