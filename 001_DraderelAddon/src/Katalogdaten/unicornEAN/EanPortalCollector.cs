using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;

namespace Draderel.Addon.Katalogdaten.unicornEAN
{
	/// <summary>
	/// EAN portal add-on; the sync leaves it out of the per-article add-on pass.
	/// </summary>
	public class EanPortalCollector : KatalogDatenConnector
	{
		public EanPortalCollector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
		{
		}
	}
}
