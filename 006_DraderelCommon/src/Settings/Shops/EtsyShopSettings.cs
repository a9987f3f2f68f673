/*
 * Holds Etsy shop options: user and shop ids, a draft switch, two mappings, a handling mode, a
 * list of ids and a custom-request switch. Every setter first checks IsAllowed() and returns
 * without writing when it is false, which leaves the stored value unchanged. Getters read the
 * store on each access, with no caching.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings.Shops
{
  public class EtsyShopSettings : ShopSettings
  {
      public long EtsyUserid
      {
          get { return GetIntSetting("EtsyUserid"); }
          set
          {
            if (!IsAllowed())
            {
              return;
            }
            SetSetting("EtsyUserid", value);
          }
      }

      public long EtsyShopId
      {
          get { return GetIntSetting("EtsyShopId"); }
          set
          {
            if (!IsAllowed())
            {
              return;
            }
            SetSetting("EtsyShopId", value);
          }
      }

      public bool AlwasyDraft
      {
          get { return GetBoolSetting("AlwasyDraft"); }
          set
          {
            if (!IsAllowed())
            {
              return;
            }
            SetSetting("AlwasyDraft", value);
          }
      }

      public Dictionary<Int64, String> EtsyVersandKlassen
      {
          // This map is read with Int64 keys and String values through GetIsMapping.
          // ApiCallCounter below uses GetSiMapping for the reverse types, and both write through
          // SetMapping.
          get { return GetIsMapping("EtsyVersandKlassen"); }
          set
          {
            if (!IsAllowed())
            {
              return;
            }
            SetMapping("EtsyVersandKlassen", value);
          }
      }

      public Dictionary<String, Int64> ApiCallCounter
      {
        get { return GetSiMapping("ApiCallCounter"); }
        set
        {
          if (!IsAllowed())
          {
            return;
          }
          // Because this setter is guarded like the rest, counter updates are dropped whenever
          // IsAllowed() is false.
          SetMapping("ApiCallCounter", value);
        }
      }

      /// <summary>
      /// Underlying values follow declaration order: TruncateEigenschaften is 0 and IgnoreArtikel
      /// is 1.
      /// </summary>
      public enum HandleToManyEigenschaftenEnum
      {
          TruncateEigenschaften,
          IgnoreArtikel
      }

      public HandleToManyEigenschaftenEnum HandleToManyEigenschaften
      {
          get
          {
              return GetEnumSetting<HandleToManyEigenschaftenEnum>("HandleToManyEigenschaften");
          }
          set
          {
              if (!IsAllowed())
                  return;
              SetSetting("HandleToManyEigenschaften", value);
          }
      }


      public List<Int64> EtsySelfHersteller
      {
          get
          {
              // Cast<Int64> unboxes each stored object. An element stored as another numeric type,
              // such as Int32, throws InvalidCastException when ToList enumerates the list.
              return GetListSetting("EtsySelfHersteller").Cast<Int64>().ToList();
          }
          set
          {
            if (!IsAllowed())
            {
              return;
            }
            // Elements are boxed to object for storage. A null list passed in throws
            // ArgumentNullException from Cast.
            SetListSetting("EtsySelfHersteller", value.Cast<Object>().ToList());
          }
      }

      public Boolean AcceptsCustomRequests
      {
          get { return GetBoolSetting("AcceptsCustomRequests"); }
          set { if (!IsAllowed()) {
              return;
            }
            SetSetting("AcceptsCustomRequests", value); }
      }

  }

}
