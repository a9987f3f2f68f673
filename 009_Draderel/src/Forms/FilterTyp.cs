namespace Draderel.Forms
{
	// The article rule types as the rule dialogs name them; the values are those of Draderel.Common.Exchange.FilterType, stored in Filter.Type.
	public enum FilterTyp
	{
		AllArticle = 0,
		Hersteller = 1,
		Kundengruppe = 2,
		Preis = 3,
		Webshop = 5,
		Stock = 6,
		PreisDifferenz = 7,
		Dropshipping = 8,
		Pictures = 9,
		VariantenVakos = 10,
		DynamischerText = 11,
		Lieferstatus = 12,
		Lager = 13,
		WebshopInvert = 14,
		Versandklasse = 15,
		Artikelgewicht = 16,
		Versandgewicht = 17,
		Zustand = 18,
		EanNichtVorhanden = 19
	}
}
