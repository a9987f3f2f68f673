/*
 * Holds one switch that is false while unset, and its setter writes only when IsAllowed() is true.
 */
using System;

namespace Draderel.Common.Settings.Shops
{
  public class MeinPaketShopSettings : ShopSettings
  {
    public Boolean HideInsteadDelete {
      get { return GetBoolSetting( "HideInsteadDelete", false ); }
      set {
        if (!IsAllowed())
          return;

        SetSetting( "HideInsteadDelete", value ); }
    }
  }
}
