/*
 * Maps the currency enum to ISO codes and cultures through two arrays indexed by the enum's
 * numeric value, so array positions and enum values must stay aligned.
 */
using System.Globalization;

namespace Draderel.Common.Interface
{
	public enum Waehrung
	{
		None = 0, Nichts = None,
		/// <summary>
		/// The aliases share EUR's value 1, so USD continues at 2 and DKK ends at 10, the last
		/// array index.
		/// </summary>
		EUR = 1, Euro = EUR, EuroDbId = EUR,
		USD, GBP, CHF, YEN, RUBEL, PLN, CZK, SEK, DKK,
	}

	public static class WaehrungsUtil
	{
		private static readonly string[] Iso = { null, "EUR", "USD", "GBP", "CHF", "JPY", "RUB", "PLN", "CZK", "SEK", "DKK" };
		private static readonly string[] Cultures = { "de-DE", "de-DE", "en-US", "en-GB", "de-CH", "ja-JP", "ru-RU", "pl-PL", "cs-CZ", "sv-SE", "da-DK" };

		public static string ToIso(Waehrung waehrung) => (int) waehrung >= 0 && (int) waehrung < Iso.Length ? Iso[(int) waehrung] : null;

		/// <summary>
		/// Unknown codes give None; "€" and "Euro" count as EUR.
		/// </summary>
		public static Waehrung MapFromIso(string iso)
		{
			var code = (iso ?? string.Empty).Trim().ToUpperInvariant();
			if (code == "€" || code == "EURO") return Waehrung.EUR;
			var index = System.Array.IndexOf(Iso, code);
			// Index 0 holds null and never matches; e.g. " jpy " becomes "JPY", index 5, YEN.
			return index > 0 ? (Waehrung) index : Waehrung.None;
		}

		/// <summary>
		/// Out-of-range values fall back to de-DE, and None maps to de-DE too.
		/// </summary>
		public static CultureInfo ToCultureInfo(Waehrung waehrung) =>
			new CultureInfo((int) waehrung >= 0 && (int) waehrung < Cultures.Length ? Cultures[(int) waehrung] : "de-DE");
	}
}
