using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Cdiscount
{
	public class CdiscountTax
	{
		public decimal Satz { get; set; }
	}

	/// <summary>
	/// The values of an article an offer or product row of the marketplace needs.
	/// </summary>
	public class CdiscountArtikel
	{
		public long WawiId { get; set; }
		public string ShopId { get; set; }
		public string ShopSku { get; set; }
		public string ArtikelNummer { get; set; }
		public string Ean { get; set; }
		public decimal Lagerbestand { get; set; }
		public Steuer MwSt { get; set; }
		public Grundpreis Grundpreis { get; set; }
		public Condition Condition { get; set; }
		public CdiscountTax EcoTax { get; set; } = new CdiscountTax();
		public CdiscountTax DeaTax { get; set; } = new CdiscountTax();
		public long PreparationTime { get; set; }
		/// <summary>Shipping charges per delivery mode key ("StandardMain", "StandardAdditional", ...).</summary>
		public Dictionary<string, double> Versandkosten { get; set; } = new Dictionary<string, double>();
		public decimal Preis { get; set; }
		public decimal PreisReduziert { get; set; }
	}
}
