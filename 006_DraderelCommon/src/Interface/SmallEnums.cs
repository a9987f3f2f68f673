namespace Draderel.Common.Interface
{
	/// <summary>
	/// Article fields a marketplace requires (Artikel.Assert).
	/// </summary>
	public enum ArtikelFields { Beschreibung, KategorienMax30, PortalId, Gewicht }

	public enum ArtikelBaseFields { Name, Preis }

	public enum KategorieFields { Name }

	/// <summary>
	/// Which article a picture comes from.
	/// </summary>
	public enum ArtikelBildSource { Own, Parent, VariationenKombinationen }

	public enum StornoReason { BUYER_CANCELED, REASON_INCOMPLETE_ITEMS, Refunded, BestellungGeandert }

	public enum GUIType { textbox, checkbox, dropdown }
}
