using System;
using System.Linq;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Placeholder texts for articles whose texts are still missing, in German or (for English)
	/// English, and other fixed texts.
	/// </summary>
	public static class Constants
	{
		public const string ArtikelHatVarianten = "Dieser Artikel ist in mehreren Varianten erhältlich.";
		public const string Aufpreis = "Aufpreis";
		public const string NoMapping = "#KeinMapping#";
		public const string FreigegebenAbFormat = "Freigegeben ab {0} Jahren";

		private static bool IsEnglish(Sprache sprache) => sprache != null && sprache.Equals(Sprache.Englisch);

		public static string NameFolgt(Sprache sprache = null) => IsEnglish(sprache) ? "Item name follows" : "Artikelname folgt";

		public static string BeschreibungFolgt(Sprache sprache = null) => IsEnglish(sprache) ? "Description follows" : "Beschreibung folgt";

		public static string KurzBeschreibungFolgt(Sprache sprache = null) => IsEnglish(sprache) ? "Short description follows" : "Kurzbeschreibung folgt";

		public static string BeschreibungFolgtMiddle(Sprache sprache = null) => IsEnglish(sprache)
			? "The description of this item follows shortly."
			: "Die Beschreibung dieses Artikels folgt in Kürze.";

		public static string BeschreibungFolgtLong(Sprache sprache = null) => IsEnglish(sprache)
			? "The description of this item follows shortly. Please contact us if you have any questions about this item."
			: "Die Beschreibung dieses Artikels folgt in Kürze. Bei Fragen zu diesem Artikel kontaktieren Sie uns bitte.";

		/// <summary>
		/// Suffix marking a stored value as no longer used.
		/// </summary>
		public static string Deprecated(Sprache sprache = null) => IsEnglish(sprache) ? " (deprecated)" : " (veraltet)";

		/// <summary>
		/// True when the text is one of the placeholder texts above, in either language.
		/// </summary>
		public static bool IsDefaultText(this string text)
		{
			if (text == null)
				return false;
			var trimmed = text.Trim();
			return new[] { null, Sprache.Englisch }.Any(s =>
				trimmed == NameFolgt(s) || trimmed == BeschreibungFolgt(s) || trimmed == KurzBeschreibungFolgt(s) ||
				trimmed == BeschreibungFolgtMiddle(s) || trimmed == BeschreibungFolgtLong(s));
		}
	}
}
