/*
 * Maps the REWE API client onto MarketAccess storage: the client id and secret pass the true flag
 * on both accessors.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// API client for REWE.
    /// </summary>
    public class ReweAccess : MarketAccess
    {
        /// <summary>
        /// Only the project key is a plain setting.
        /// </summary>
        public string ProjectKey
        {
            get { return GetSetting("ProjectKey"); }
            set { SetSetting("ProjectKey", value); }
        }

        public string ClientId
        {
            get { return GetSetting("ClientId", true); }
            set { SetSetting("ClientId", value, true); }
        }

        public string ClientSecret
        {
            get { return GetSetting("ClientSecret", true); }
            set { SetSetting("ClientSecret", value, true); }
        }
    }
}
