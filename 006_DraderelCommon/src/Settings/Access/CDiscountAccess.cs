/*
 * Keeps user, password and access token through the true-flag setting overloads, plus the token's
 * expiry date. The date is read with GetDateTimeSettings and no fallback, and it is written
 * through the plain SetSetting as a DateTime value.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class CDiscountAccess : MarketAccess
    {
      public String User
      {
        get { return GetSetting( "user", true ); }
        set { SetSetting( "user", value, true ); }
      }

      public String Password
      {
        get { return GetSetting( "password", true ); }
        set { SetSetting( "password", value, true ); }
      }

      public String AccessToken
      {
        get { return GetSetting( "accessToken", true ); }
        set { SetSetting( "accessToken", value, true ); }
      }

      public DateTime ExpiryDate
      {
        get { return GetDateTimeSettings( "expiryDate" ); }
        set { SetSetting( "expiryDate", value ); }
      }
    }
}
