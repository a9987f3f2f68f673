namespace Draderel.Forms
{
	// The columns the article mapper can show next to each marketplace article (names as the filter box lists them).
	public enum FilterEnum
	{
		Alles,
		Ean,
		WawiId,
		Artikelnummer,
		Hersteller,
		Name,
		HAN
	}
}
