namespace Draderel.Common.Enums
{
	/// <summary>
	/// Kind of an article sync run.
	/// </summary>
	public enum SyncType
	{
		Full, Quick, QuickDelete, Big, Manual, Add, LazyAdd, Create, Update, UpdatePartial, Mod, Modifier, Delete, Additional,
		Artikel, Variant, Preis, Warenbestand
	}
}
