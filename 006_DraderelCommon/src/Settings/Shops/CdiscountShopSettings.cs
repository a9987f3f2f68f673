/*
 * Tracks two upload timestamps and one listing switch. Both dates fall back to one month before
 * the current local time while unset. The switch defaults to false, and its setter silently drops
 * the value unless IsAllowed() returns true.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
  public class CdiscountShopSettings : ShopSettings
  {
    
      public DateTime LastProductDataUpload
      {
          get { return GetDateTimeSettings("LastProductDataUpload", DateTime.Now.AddMonths(-1)); }
          set { SetSetting("LastProductDataUpload", value); }
      }
      public DateTime NextOfferDataUpload
      {
          get { return GetDateTimeSettings("NextOfferDataUpload", DateTime.Now.AddMonths(-1)); }
          set { SetSetting("NextOfferDataUpload", value); }
      }

      public Boolean NoProductDataListing
      {
        get { return GetBoolSetting("NoProductDataListing", false); }
        set
        {
          if (!IsAllowed())
          {
            return;
          }
          SetSetting("NoProductDataListing", value);
        }
      }
    }
}
