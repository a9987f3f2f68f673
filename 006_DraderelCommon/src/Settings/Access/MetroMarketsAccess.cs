/*
 * Both METRO Markets API keys go through the MarketAccess helpers with the true flag for reading
 * and writing, like the other secrets in these access classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// API keys for METRO Markets.
    /// </summary>
    public class MetroMarketsAccess : MarketAccess
    {
        public string ClientKey
        {
            get { return GetSetting("ClientKey", true); }
            set { SetSetting("ClientKey", value, true); }
        }

        public string SecretKey
        {
            get { return GetSetting("SecretKey", true); }
            set { SetSetting("SecretKey", value, true); }
        }
    }
}
