/*
 * Shop settings type with no options beyond those of ShopSettings.
 */
namespace Draderel.Common.Settings.Shops
{
  public class FyndiqShopSettings : ShopSettings
  {
  }
}
