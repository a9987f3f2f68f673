/*
 * Exposes user and password for a market account, both kept through the true-flag setting
 * overloads under lower-case keys.
 */
namespace Draderel.Common.Settings.Access
{
    public class FyndiqAccess : MarketAccess
    {
        public string User
        {
            get { return GetSetting("user", true); }
            set { SetSetting("user", value, true); }
        }

        public string Password
        {
            get { return GetSetting("password", true); }
            set { SetSetting("password" , value, true); }
        }
    }
}
