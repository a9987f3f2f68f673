using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;

namespace Draderel.Marketplace.MeinPaket
{
	public class MeinPaketConnector : MarketplaceConnector
	{
		public MeinPaketConnector(UShop shop) : base(shop, "MeinPaket", Features.ShippingCost)
		{
		}

		/// <summary>
		/// The variation attributes the marketplace accepts (name, unit or null); Wawi properties are
		/// mapped onto these names.
		/// </summary>
		public Dictionary<string, string> AllowedAttributes { get; } = new Dictionary<string, string>
		{
			{ "Farbe", null },
			{ "Größe", null },
			{ "Material", null },
			{ "Muster", null },
			{ "Länge", "cm" },
			{ "Breite", "cm" },
			{ "Höhe", "cm" },
			{ "Gewicht", "g" },
			{ "Volumen", "ml" },
			{ "Kapazität", null },
			{ "Leistung", "W" },
			{ "Geschmack", null },
			{ "Duft", null },
			{ "Stückzahl", null }
		};
	}
}
