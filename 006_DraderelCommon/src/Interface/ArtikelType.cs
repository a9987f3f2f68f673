namespace Draderel.Common.Interface
{
	/// <summary>
	/// Values of Artikel.ArtikelType.
	/// </summary>
	public static class ArtikelType
	{
		public const int Standard = 1;
	}
}
