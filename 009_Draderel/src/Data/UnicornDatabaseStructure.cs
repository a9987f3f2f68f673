namespace Draderel.Data
{
	// Names of the unicorn database's tables that the shop reset names in its trigger drops.
	public enum UnicornDatabaseStructure
	{
		tArtikel,
		tEinstellungen,
		tEinstellungenArtikel,
		tEinstellungenKategorie,
		tEinstellungenShop
	}
}
