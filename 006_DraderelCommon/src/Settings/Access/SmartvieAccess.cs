/*
 * Exposes user and password for a market account. Both are read and written through the true-flag
 * GetSetting/SetSetting overloads under lower-case keys.
 */
using System;

namespace Draderel.Common.Settings.Access
{
  public class SmartvieAccess : MarketAccess
  {
    public String User
    {
      get
      { 
        return GetSetting("user", true); 
      }
      set
      { 
        SetSetting("user", value, true); 
      }
    }

    public String Password
    {
      get
      { 
        return GetSetting("password", true); 
      }
      set
      { 
        SetSetting("password", value, true); 
      }
    }
  }
}
