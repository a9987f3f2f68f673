/*
 * Exposes the login for one market account. Username and password go through the true-flag
 * GetSetting/SetSetting overloads, while provider, provider user id and provider password are read
 * and written as plain settings. Each property reads or writes its own key on every access.
 */
namespace Draderel.Common.Settings.Access
{
    public class AuvitoAccess : MarketAccess
    {
        public string Username
        {
            get { return GetSetting("username", true); }
            set { SetSetting("username", value, true); }
        }

        public string Password
        {
            get { return GetSetting("password", true); }
            set { SetSetting("password" , value , true); }
        }

        public string Provider
        {
            get { return GetSetting("provider"); }
            set { SetSetting("provider", value); }
        }

        public string ProviderUserId
        {
            get { return GetSetting("providerUserId"); }
            set { SetSetting("providerUserId", value); }
        }

        public string ProviderPassword
        {
            get { return GetSetting("providerPassword"); }
            set { SetSetting("providerPassword", value); }
        }
    }
}
