using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
  /// <summary>
  /// Check24 options: the extra attribute columns.
  /// </summary>
  public class Check24ShopSettings : ShopSettings
  {
    /// <summary>
    /// The article attributes the shop sends as additional columns.
    /// </summary>
    public List<string> CustomAttributes
    {
      get { return GetCustomSetting<List<string>>("CustomAttributes") ?? new List<string>(); }
      set { SetCustomSetting("CustomAttributes", value); }
    }
  }
}
