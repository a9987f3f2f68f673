/*
 * Exposes a login and a password for a market account, both kept under capitalised keys through
 * the true-flag setting overloads.
 */
using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Access
{
    public class BolAccess : MarketAccess
    {
      public string Login
      {
        get { return GetSetting("Login", true); }
        set { SetSetting("Login", value, true); }
      }

      public string Password
      {
        get { return GetSetting("Password", true); }
        set { SetSetting("Password", value, true); }
      }
    }
}
