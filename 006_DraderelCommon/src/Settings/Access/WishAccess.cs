/*
 * Keeps an access token, two merchant ids and the token's expiry date, all as plain settings. An
 * unset expiry date reads as one year before the current local time, so it is already in the past
 * when compared with DateTime.Now.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class WishAccess : MarketAccess
    {
        public DateTime TokenExpirationDate
        {
            get
            {
                return GetDateTimeSettings("TokenExpirationDate", DateTime.Now.AddYears(-1));
            }
            set
            {
                SetSetting("TokenExpirationDate", value);
            }
        }

        public string AccessToken
        {
            get { return GetSetting("AccessToken"); }
            set { SetSetting("AccessToken", value); }
        }

        public string MerchantId
        {
            get { return GetSetting("MerchantId"); }
            set { SetSetting("MerchantId", value); }
        }

        public string MerchantUserId
        {
            get { return GetSetting("MerchantUserId"); }
            set { SetSetting("MerchantUserId", value); }
        }
    }
}
