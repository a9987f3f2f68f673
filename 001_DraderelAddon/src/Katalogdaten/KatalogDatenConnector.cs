using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;

namespace Draderel.Addon.Katalogdaten
{
	/// <summary>
	/// Base of the catalogue-data add-ons that enrich articles from an outside product catalogue.
	/// </summary>
	public abstract class KatalogDatenConnector : AddonConnector
	{
		protected KatalogDatenConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
		{
		}
	}
}
