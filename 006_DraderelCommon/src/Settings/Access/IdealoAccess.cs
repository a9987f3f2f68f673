/*
 * Exposes shop id, name, token, client id and client secret for a market account. All five are
 * strings kept through the true-flag GetSetting/SetSetting overloads under keys equal to the
 * property names. Changing a key string leaves earlier stored values unread.
 */
namespace Draderel.Common.Settings.Access
{
    public class IdealoAccess : MarketAccess
    {
        public string ShopId
        {
            get { return GetSetting("ShopId", true); }
            set { SetSetting("ShopId", value, true); }
        }

        public string Name
        {
            get { return GetSetting("Name", true); }
            set { SetSetting("Name", value, true); }
        }

        public string Token
        {
            get { return GetSetting("Token", true); }
            set { SetSetting("Token", value, true); }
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
