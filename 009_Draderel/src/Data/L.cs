/*
 * Each constant's value is its own name, so L.txtDelete and the literal "txtDelete" look up the
 * same text.
 */
namespace Draderel.Data
{
	// Keys of the UI texts that LanguageModel.GetText looks up.
	public static class L
	{
		/// <summary>
		/// FormMain passes this key as a literal string for the wait form shown while articles are
		/// flagged.
		/// </summary>
		public const string txtArticlesWillBeFlaged = "txtArticlesWillBeFlaged";
		public const string txtChooseKategorie = "txtChooseKategorie";
		public const string txtDelete = "txtDelete";
		public const string txtRootKatIs = "txtRootKatIs";
		public const string txtRootKatSet = "txtRootKatSet";
		public const string txtSearch = "txtSearch";
		public const string txtSet2 = "txtSet2";
	}
}
