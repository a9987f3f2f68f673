/*
 * Maps the merchant code as a plain setting and the primary token with the true flag onto
 * MarketAccess storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Access
{
    /// <summary>
    /// Credentials for International Marketplace Network.
    /// </summary>
    public class InternationalMarketplaceNetworkAccess : MarketAccess
    {
        public string MerchantCode
        {
            get { return GetSetting("MerchantCode"); }
            set { SetSetting("MerchantCode", value); }
        }

        /// <summary>
        /// Getter and setter must both pass true.
        /// </summary>
        public string PrimaryToken
        {
            get { return GetSetting("PrimaryToken", true); }
            set { SetSetting("PrimaryToken", value, true); }
        }
    }
}
