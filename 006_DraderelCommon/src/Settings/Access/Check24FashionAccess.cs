/*
 * Holds host, port and login for the Check24 Fashion FTP transfer, with the login passing the true
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// FTP access for Check24 Fashion; the login is encrypted.
    /// </summary>
    public class Check24FashionAccess : MarketAccess
    {
        public string Host
        {
            get { return GetSetting("Host"); }
            set { SetSetting("Host", value); }
        }

        /// <summary>
        /// Unset reads as 21; the stored long is narrowed to int on read.
        /// </summary>
        public int Port
        {
            get { return (int)GetIntSetting("Port", 21); }
            set { SetSetting("Port", value); }
        }

        public string User
        {
            get { return GetSetting("User", true); }
            set { SetSetting("User", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { SetSetting("Password", value, true); }
        }
    }
}
