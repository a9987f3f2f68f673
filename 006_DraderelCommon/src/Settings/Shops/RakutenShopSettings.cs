/*
 * Holds listing options as boolean switches and one handling mode. Most setters write only when
 * IsAllowed() is true, but HostInPath is written unconditionally. ReverseCrossseling and
 * NoCategoryDescription read true while unset, and Connect is read without a fallback.
 */
using System;

using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
  public class RakutenShopSettings : ShopSettings
  {
    public Boolean ReverseCrossseling
    {
      get
      {
        return GetBoolSetting("ReverseCrossseling", true);
      }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("ReverseCrossseling", value);
      }
    }
    public Boolean Connect
    {
      get { return GetBoolSetting("Connect"); }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("Connect", value);
      }
    }

    public enum HandleToManyEigenschaftenEnum
    {
      TruncateEigenschaften,
      IgnoreArtikel,
      /// <summary>
      /// These two aliases share values with the members above: AddFirst5Variations equals
      /// TruncateEigenschaften (0) and DontAddArticle equals IgnoreArtikel (1). A stored value
      /// therefore matches either name.
      /// </summary>
      AddFirst5Variations = TruncateEigenschaften,
      DontAddArticle = IgnoreArtikel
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

    /// <summary>
    /// Falls back to false and skips the IsAllowed() check on write.
    /// </summary>
    public Boolean HostInPath
    {
      get
      {
        return GetBoolSetting("HostInPath", false);
      }
      set
      {
        SetSetting("HostInPath", value);
      }
    }

    public Boolean NoManufacturer
    {
      get
      {
        return GetBoolSetting("NoManufacturer", false);
      }
      set
      {
        if (!IsAllowed())
          return;

        SetSetting("NoManufacturer", value);
      }
    }
    
    public Boolean Max7500DescLength
    {
      get
      {
        return GetBoolSetting("Max7500DescLength", false);
      }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("Max7500DescLength", value);
      }
    }

    public Boolean UseRakutenProxy
    {
      // The getter returns true without reading the stored setting. Assigning false through the
      // setter changes the store but not what this property reports.
      get
      {
        return true;
      }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("UseRakutenProxy", value);
      }
    }

    public Boolean NoCategoryDescription
    {
      get
      {
        return GetBoolSetting("NoCategoryDescription", true);
      }
      set
      {
        if (!IsAllowed())
          return;
        SetSetting("NoCategoryDescription", value);
      }
    }
  }
}
