/*
 * Stores the Allegro access and refresh tokens and their expiry through the MarketAccess setting
 * helpers; both tokens pass the true flag on get and set alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Credentials for Allegro.
    /// </summary>
    public class AllegroAccess : MarketAccess
    {
        public string AccessToken
        {
            get { return GetSetting("AccessToken", true); }
            set { SetSetting("AccessToken", value, true); }
        }

        public string RefreshToken
        {
            get { return GetSetting("RefreshToken", true); }
            set { SetSetting("RefreshToken", value, true); }
        }

        /// <summary>
        /// Unset reads as DateTime.MinValue, earlier than any real time, so an expiry comparison
        /// treats it as already passed.
        /// </summary>
        public DateTime TokenExpirationDate
        {
            get { return GetDateTimeSettings("TokenExpirationDate", DateTime.MinValue); }
            set { SetSetting("TokenExpirationDate", value); }
        }
    }
}
