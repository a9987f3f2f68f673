/*
 * Exposes server, database, username and password for a connection, all four kept through the
 * true-flag GetSetting/SetSetting overloads under capitalised keys. Nothing is combined or
 * validated here, and each property maps one key to one string.
 */
namespace Draderel.Common.Settings.Access
{
    public class DraderelAccess : MarketAccess
    {
        public string Server
        {
            get { return GetSetting("Server", true); }
            set { SetSetting("Server", value, true); }
        }

        public string Database
        {
            get { return GetSetting("Database", true); }
            set { SetSetting("Database", value, true); }
        }

        public string Username
        {
            get { return GetSetting("Username", true); }
            set { SetSetting("Username", value, true); }
        }

        public string Password
        {
            get { return GetSetting("Password", true); }
            set { SetSetting("Password" , value, true); }
        }
    }
}
