/*
 * Exposes the Breuninger settings as properties over the MarketAccess helpers: channel and
 * merchant number as plain settings, the web and FTP logins with the true flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Credentials for Breuninger; logins are encrypted.
    /// </summary>
    public class BreuningerAccess : MarketAccess
    {
        /// <summary>
        /// Getter and setter repeat the key string, which must match; a typo would write one
        /// setting and read another.
        /// </summary>
        public string Channel
        {
            get { return GetSetting("Channel"); }
            set { SetSetting("Channel", value); }
        }

        public string MerchantNumber
        {
            get { return GetSetting("MerchantNumber"); }
            set { SetSetting("MerchantNumber", value); }
        }

        /// <summary>
        /// The login pairs keep the true flag on both accessors, like the other credentials in
        /// these access classes.
        /// </summary>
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

        public string FtpUsername
        {
            get { return GetSetting("FtpUsername", true); }
            set { SetSetting("FtpUsername", value, true); }
        }

        public string FtpPassword
        {
            get { return GetSetting("FtpPassword", true); }
            set { SetSetting("FtpPassword", value, true); }
        }
    }
}
