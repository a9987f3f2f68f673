/*
 * Holds a string list and four Nn account strings. The list is written without an IsAllowed()
 * check, while the Nn setters write only when IsAllowed() is true. NnIban and NnBic go through the
 * true-flag setting overloads, while NnInhaber and NnBank are plain settings.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
  public class ShipcloudShopSettings : ShopSettings
  {
    public List<string> LogistikerWithUserManagedAccounts
    {
      get
      {
        // Each stored object is cast to string on read. A null list passed to the setter throws
        // from Cast.
        return GetListSetting( "LogistikerWithUserManagedAccounts" ).Cast<string>().ToList();
      }
      set { SetListSetting( "LogistikerWithUserManagedAccounts", value.Cast<object>().ToList() ); }
    }

    public string NnInhaber
    {
      get { return GetSetting( "NnInhaber" ); }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting( "NnInhaber", value );
      }
    }

    public string NnBank
    {
      get { return GetSetting( "NnBank" ); }
      set {
        if (!IsAllowed())
          return;

        SetSetting( "NnBank", value );
      }
    }

    public string NnIban
    {
      get { return GetSetting( "NnIban", true ); }
      set {
        if (!IsAllowed())
          return;

        SetSetting( "NnIban", value, true );
      }
    }

    public string NnBic
    {
      get { return GetSetting( "NnBic", true ); }
      set {
        if (!IsAllowed())
          return;

        SetSetting( "NnBic", value, true );
      }
    }

  }
}
