/*
 * Exposes username and password for a market account, both kept through the true-flag setting
 * overloads under capitalised keys.
 */
namespace Draderel.Common.Settings.Access
{
    public class RicardoshopsAccess : MarketAccess
    {
        public string Username
        {
            get { return GetSetting("Username", true); }
            set { SetSetting("Username", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { SetSetting("Password" , value , true); }
        }
    }
}
