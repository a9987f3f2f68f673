/*
 * Keeps a permanent token and secret for a shop connection through the true-flag setting
 * overloads, beside a static list of requested scopes. For Permissions, readonly fixes only the
 * array reference, not the array's elements.
 */
using System;

namespace Draderel.Common.Settings.Access
{
    public class EtsyAccess : MarketAccess
    {
      /// <summary>
      /// OAuth scopes the shop connection asks for.
      /// </summary>
      public static readonly string[] Permissions = { "listings_r", "listings_w", "listings_d", "transactions_r", "transactions_w", "shops_r", "shops_w", "profile_r", "email_r" };

      public String PermanentToken
      {
        get { return GetSetting("PermanentToken", true); }
        set { SetSetting("PermanentToken", value, true); }
      }

      public String PermanentSecret
      {
        get { return GetSetting("PermanentSecret", true); }
        set { SetSetting("PermanentSecret", value, true); }
      }

    }
}
