/*
 * Describes a server login. Host and port are read with fallback values passed to the getters, and
 * user and password go through the true-flag overloads. UseFtps is a plain boolean setting read
 * without a fallback, and the port is an Int64 read through GetIntSetting.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class Check24Access : MarketAccess
    {
      public string Host
      {
        get { return GetSetting("host", "partnerftp.testsieger.de"); }
        set { SetSetting("host", value); }
      }

      public Int64 Port
      {
        get { return GetIntSetting("port", 44021); }
        set { SetSetting("port", value); }
      }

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

      public bool UseFtps
      {
        get { return GetBoolSetting("useFtps"); }
        set { SetSetting("useFtps", value); }
      }
    }
}
