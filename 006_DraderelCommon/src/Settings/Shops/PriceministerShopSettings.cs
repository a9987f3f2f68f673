/*
 * Shop settings type with no options beyond those of ShopSettings.
 */
using Draderel.Common.Interface;

namespace Draderel.Common.Settings.Shops
{
  public class PriceministerShopSettings : ShopSettings
  {

  }
}
