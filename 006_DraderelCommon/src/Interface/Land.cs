/*
 * Keeps a closed catalogue of countries. Each static field builds one instance through the private
 * constructor, which appends it to the static Laender list, so the list holds exactly the declared
 * countries in declaration order. GetLandFromIso and GetLand search that list by code or by name
 * and return the first hit or null. GetLaender filters the list by EU flag or continent into a
 * fresh list. Land does not override Equals, so a comparison by == only succeeds for two
 * references to the same catalogue entry, taken from these fields or the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Country groups for shipping costs.
	/// </summary>
	public enum LandKriterien { DACH, EU, Europa, Welt, Afrika, Asien, Nordamerika, Suedamerika }

	/// <summary>
	/// A country with its ISO codes, German and English name, EU membership and main language.
	/// Every country is one shared instance, so instances compare by reference.
	/// </summary>
	[Serializable]
	public class Land
	{
		/// <summary>
		/// Private grouping used only by GetLaender. Ozeanien has no LandKriterien counterpart, so
		/// AU and NZ come back only from the default branch, for example with LandKriterien.Welt.
		/// </summary>
		private enum Kontinent { Europa, Afrika, Asien, Nordamerika, Suedamerika, Ozeanien }

		/// <summary>
		/// Must stay above the country fields. Static field initializers run in textual order, and
		/// each constructor call adds to this list, so moving it below them would make Laender.Add
		/// run against a null list when the type initializes.
		/// </summary>
		private static readonly List<Land> Laender = new List<Land>();

		/// <summary>
		/// Arguments in order: two-letter code, three-letter code, German name, English name, EU
		/// membership, continent and language. Codes must be unique, since lookups return the first
		/// match in this declaration order.
		/// </summary>
		public static readonly Land AE = new Land("AE", "ARE", "Vereinigte Arabische Emirate", "United Arab Emirates", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land AL = new Land("AL", "ALB", "Albanien", "Albania", false, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land AR = new Land("AR", "ARG", "Argentinien", "Argentina", false, Kontinent.Suedamerika, Sprache.Spanisch);
		public static readonly Land AT = new Land("AT", "AUT", "Österreich", "Austria", true, Kontinent.Europa, Sprache.Deutsch);
		public static readonly Land AU = new Land("AU", "AUS", "Australien", "Australia", false, Kontinent.Ozeanien, Sprache.Englisch);
		public static readonly Land BA = new Land("BA", "BIH", "Bosnien und Herzegowina", "Bosnia and Herzegovina", false, Kontinent.Europa, Sprache.Kroatisch);
		public static readonly Land BB = new Land("BB", "BRB", "Barbados", "Barbados", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land BE = new Land("BE", "BEL", "Belgien", "Belgium", true, Kontinent.Europa, Sprache.Niederlaendisch);
		public static readonly Land BG = new Land("BG", "BGR", "Bulgarien", "Bulgaria", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land BM = new Land("BM", "BMU", "Bermuda", "Bermuda", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land BR = new Land("BR", "BRA", "Brasilien", "Brazil", false, Kontinent.Suedamerika, Sprache.Portugiesisch);
		public static readonly Land CA = new Land("CA", "CAN", "Kanada", "Canada", false, Kontinent.Nordamerika, Sprache.Englisch);
		/// <summary>
		/// Switzerland has Eu false but continent Europa and is listed explicitly in DACH, so it
		/// appears in the DACH and Europa lists but not in the EU list.
		/// </summary>
		public static readonly Land CH = new Land("CH", "CHE", "Schweiz", "Switzerland", false, Kontinent.Europa, Sprache.Deutsch);
		public static readonly Land CL = new Land("CL", "CHL", "Chile", "Chile", false, Kontinent.Suedamerika, Sprache.Spanisch);
		public static readonly Land CO = new Land("CO", "COL", "Kolumbien", "Colombia", false, Kontinent.Suedamerika, Sprache.Spanisch);
		/// <summary>
		/// Central American and Caribbean countries such as this one are filed under Nordamerika,
		/// so LandKriterien.Nordamerika returns them.
		/// </summary>
		public static readonly Land CR = new Land("CR", "CRI", "Costa Rica", "Costa Rica", false, Kontinent.Nordamerika, Sprache.Spanisch);
		public static readonly Land CY = new Land("CY", "CYP", "Zypern", "Cyprus", true, Kontinent.Europa, Sprache.Griechisch);
		public static readonly Land CZ = new Land("CZ", "CZE", "Tschechien", "Czech Republic", true, Kontinent.Europa, Sprache.Tschechisch);
		public static readonly Land DE = new Land("DE", "DEU", "Deutschland", "Germany", true, Kontinent.Europa, Sprache.Deutsch);
		public static readonly Land DK = new Land("DK", "DNK", "Dänemark", "Denmark", true, Kontinent.Europa, Sprache.Daenisch);
		public static readonly Land DO = new Land("DO", "DOM", "Dominikanische Republik", "Dominican Republic", false, Kontinent.Nordamerika, Sprache.Spanisch);
		public static readonly Land EC = new Land("EC", "ECU", "Ecuador", "Ecuador", false, Kontinent.Suedamerika, Sprache.Spanisch);
		public static readonly Land EE = new Land("EE", "EST", "Estland", "Estonia", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land EG = new Land("EG", "EGY", "Ägypten", "Egypt", false, Kontinent.Afrika, Sprache.Englisch);
		public static readonly Land ES = new Land("ES", "ESP", "Spanien", "Spain", true, Kontinent.Europa, Sprache.Spanisch);
		public static readonly Land FI = new Land("FI", "FIN", "Finnland", "Finland", true, Kontinent.Europa, Sprache.Finnisch);
		public static readonly Land FR = new Land("FR", "FRA", "Frankreich", "France", true, Kontinent.Europa, Sprache.Franzoesisch);
		/// <summary>
		/// The United Kingdom carries Eu false, so it belongs to the Europa list but not to the EU
		/// list.
		/// </summary>
		public static readonly Land GB = new Land("GB", "GBR", "Großbritannien", "United Kingdom", false, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land GR = new Land("GR", "GRC", "Griechenland", "Greece", true, Kontinent.Europa, Sprache.Griechisch);
		public static readonly Land HK = new Land("HK", "HKG", "Hongkong", "Hong Kong", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land HN = new Land("HN", "HND", "Honduras", "Honduras", false, Kontinent.Nordamerika, Sprache.Spanisch);
		public static readonly Land HR = new Land("HR", "HRV", "Kroatien", "Croatia", true, Kontinent.Europa, Sprache.Kroatisch);
		public static readonly Land HU = new Land("HU", "HUN", "Ungarn", "Hungary", true, Kontinent.Europa, Sprache.Ungarisch);
		public static readonly Land ID = new Land("ID", "IDN", "Indonesien", "Indonesia", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land IE = new Land("IE", "IRL", "Irland", "Ireland", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land IL = new Land("IL", "ISR", "Israel", "Israel", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land IN = new Land("IN", "IND", "Indien", "India", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land IT = new Land("IT", "ITA", "Italien", "Italy", true, Kontinent.Europa, Sprache.Italienisch);
		public static readonly Land JM = new Land("JM", "JAM", "Jamaika", "Jamaica", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land JO = new Land("JO", "JOR", "Jordanien", "Jordan", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land JP = new Land("JP", "JPN", "Japan", "Japan", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land KR = new Land("KR", "KOR", "Südkorea", "South Korea", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land KW = new Land("KW", "KWT", "Kuwait", "Kuwait", false, Kontinent.Asien, Sprache.Englisch);
		/// <summary>
		/// Liechtenstein has language Deutsch but is not in DACH, which only lists DE, AT and CH.
		/// </summary>
		public static readonly Land LI = new Land("LI", "LIE", "Liechtenstein", "Liechtenstein", false, Kontinent.Europa, Sprache.Deutsch);
		public static readonly Land LT = new Land("LT", "LTU", "Litauen", "Lithuania", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land LU = new Land("LU", "LUX", "Luxemburg", "Luxembourg", true, Kontinent.Europa, Sprache.Franzoesisch);
		public static readonly Land LV = new Land("LV", "LVA", "Lettland", "Latvia", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land MA = new Land("MA", "MAR", "Marokko", "Morocco", false, Kontinent.Afrika, Sprache.Franzoesisch);
		public static readonly Land MC = new Land("MC", "MCO", "Monaco", "Monaco", false, Kontinent.Europa, Sprache.Franzoesisch);
		public static readonly Land MD = new Land("MD", "MDA", "Moldawien", "Moldova", false, Kontinent.Europa, Sprache.Rumaenisch);
		public static readonly Land MK = new Land("MK", "MKD", "Nordmazedonien", "North Macedonia", false, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land MT = new Land("MT", "MLT", "Malta", "Malta", true, Kontinent.Europa, Sprache.Englisch);
		public static readonly Land MX = new Land("MX", "MEX", "Mexiko", "Mexico", false, Kontinent.Nordamerika, Sprache.Spanisch);
		public static readonly Land MY = new Land("MY", "MYS", "Malaysia", "Malaysia", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land NL = new Land("NL", "NLD", "Niederlande", "Netherlands", true, Kontinent.Europa, Sprache.Niederlaendisch);
		public static readonly Land NO = new Land("NO", "NOR", "Norwegen", "Norway", false, Kontinent.Europa, Sprache.Norwegisch);
		public static readonly Land NZ = new Land("NZ", "NZL", "Neuseeland", "New Zealand", false, Kontinent.Ozeanien, Sprache.Englisch);
		public static readonly Land PE = new Land("PE", "PER", "Peru", "Peru", false, Kontinent.Suedamerika, Sprache.Spanisch);
		public static readonly Land PH = new Land("PH", "PHL", "Philippinen", "Philippines", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land PK = new Land("PK", "PAK", "Pakistan", "Pakistan", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land PL = new Land("PL", "POL", "Polen", "Poland", true, Kontinent.Europa, Sprache.Polnisch);
		public static readonly Land PR = new Land("PR", "PRI", "Puerto Rico", "Puerto Rico", false, Kontinent.Nordamerika, Sprache.Spanisch);
		public static readonly Land PT = new Land("PT", "PRT", "Portugal", "Portugal", true, Kontinent.Europa, Sprache.Portugiesisch);
		public static readonly Land RO = new Land("RO", "ROU", "Rumänien", "Romania", true, Kontinent.Europa, Sprache.Rumaenisch);
		public static readonly Land RS = new Land("RS", "SRB", "Serbien", "Serbia", false, Kontinent.Europa, Sprache.Englisch);
		/// <summary>
		/// Russia is filed under Europa, while Turkey below is filed under Asien, so only Russia is
		/// in the Europa list.
		/// </summary>
		public static readonly Land RU = new Land("RU", "RUS", "Russland", "Russia", false, Kontinent.Europa, Sprache.Russisch);
		public static readonly Land SA = new Land("SA", "SAU", "Saudi-Arabien", "Saudi Arabia", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land SE = new Land("SE", "SWE", "Schweden", "Sweden", true, Kontinent.Europa, Sprache.Schwedisch);
		public static readonly Land SG = new Land("SG", "SGP", "Singapur", "Singapore", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land SI = new Land("SI", "SVN", "Slowenien", "Slovenia", true, Kontinent.Europa, Sprache.Slowenisch);
		public static readonly Land SK = new Land("SK", "SVK", "Slowakei", "Slovakia", true, Kontinent.Europa, Sprache.Slowakisch);
		public static readonly Land TH = new Land("TH", "THA", "Thailand", "Thailand", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land TR = new Land("TR", "TUR", "Türkei", "Turkey", false, Kontinent.Asien, Sprache.Tuerkisch);
		public static readonly Land TW = new Land("TW", "TWN", "Taiwan", "Taiwan", false, Kontinent.Asien, Sprache.Englisch);
		public static readonly Land UA = new Land("UA", "UKR", "Ukraine", "Ukraine", false, Kontinent.Europa, Sprache.Ukrainisch);
		public static readonly Land US = new Land("US", "USA", "Vereinigte Staaten", "United States", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land VE = new Land("VE", "VEN", "Venezuela", "Venezuela", false, Kontinent.Suedamerika, Sprache.Spanisch);
		public static readonly Land VG = new Land("VG", "VGB", "Britische Jungferninseln", "British Virgin Islands", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land VI = new Land("VI", "VIR", "Amerikanische Jungferninseln", "U.S. Virgin Islands", false, Kontinent.Nordamerika, Sprache.Englisch);
		public static readonly Land VN = new Land("VN", "VNM", "Vietnam", "Vietnam", false, Kontinent.Asien, Sprache.Englisch);
		/// <summary>
		/// One of three countries filed under Afrika, together with EG and MA.
		/// </summary>
		public static readonly Land ZA = new Land("ZA", "ZAF", "Südafrika", "South Africa", false, Kontinent.Afrika, Sprache.Englisch);

		/// <summary>
		/// Only readable inside the class; GetLaender is the sole place that reads it.
		/// </summary>
		private readonly Kontinent kontinent;

		/// <summary>
		/// Private, so no country can be created outside the fields above, and the catalogue cannot
		/// grow after type initialization.
		/// </summary>
		private Land(string iso2, string iso3, string deutsch, string englisch, bool eu, Kontinent kontinent, Sprache sprache)
		{
			Iso2 = iso2;
			Iso3 = iso3;
			Deutsch = deutsch;
			Englisch = englisch;
			Eu = eu;
			this.kontinent = kontinent;
			Sprache = sprache;
			// Registration happens here, so every constructed instance joins the list. Declaration
			// order therefore is also the order that AlleLaender and the default GetLaender branch
			// return.
			Laender.Add(this);
		}

		/// <summary>
		/// Getter-only properties are set once in the constructor, so callers cannot change the
		/// shared instances.
		/// </summary>
		public string Iso2 { get; }
		public string Iso3 { get; }
		public string Deutsch { get; }
		public string Englisch { get; }
		public bool Eu { get; }
		public Sprache Sprache { get; }

		/// <summary>
		/// Exposes the list itself, typed read-only, not a copy. It is in declaration order, which
		/// is sorted by two-letter code.
		/// </summary>
		public static IReadOnlyList<Land> AlleLaender => Laender;

		/// <summary>
		/// Country by two- or three-letter ISO code, case-insensitive; null when unknown.
		/// </summary>
		public static Land GetLandFromIso(string iso)
		{
			// Null becomes an empty string and surrounding blanks are dropped, so an empty or
			// unknown code matches no entry and yields null. Example: " de " trims to "de" and
			// matches DE's Iso2 ignoring case, and "deu" matches its Iso3.
			var code = (iso ?? string.Empty).Trim();
			// Two- and three-letter codes are tested in the same pass. Because their lengths
			// differ, an input can only match one of the two fields.
			return Laender.FirstOrDefault(l => l.Iso2.Equals(code, StringComparison.OrdinalIgnoreCase) || l.Iso3.Equals(code, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Country by ISO code or by its German or English name; null when unknown.
		/// </summary>
		public static Land GetLand(string name)
		{
			// Trims here as well because the name comparison below uses the trimmed text directly;
			// GetLandFromIso repeats the trim without effect.
			var text = (name ?? string.Empty).Trim();
			// Codes are tried before names. Names must match completely, ignoring only case:
			// "Germany" and "deutschland" give DE, while "Deutschl" or "Bundesrepublik
			// Deutschland" give null.
			return GetLandFromIso(text) ?? Laender.FirstOrDefault(l => l.Deutsch.Equals(text, StringComparison.OrdinalIgnoreCase) || l.Englisch.Equals(text, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Every branch returns a new list, so callers can add or remove entries without touching
		/// the catalogue.
		/// </summary>
		public static List<Land> GetLaender(LandKriterien kriterium)
		{
			switch (kriterium)
			{
				// DACH is a fixed list in this order rather than a filter.
				case LandKriterien.DACH: return new List<Land> { DE, AT, CH };
				// Filters on the Eu flag alone. For example, CH, NO and GB are excluded, while CY,
				// filed under Europa, is included.
				case LandKriterien.EU: return Laender.Where(l => l.Eu).ToList();
				case LandKriterien.Europa: return Laender.Where(l => l.kontinent == Kontinent.Europa).ToList();
				case LandKriterien.Afrika: return Laender.Where(l => l.kontinent == Kontinent.Afrika).ToList();
				case LandKriterien.Asien: return Laender.Where(l => l.kontinent == Kontinent.Asien).ToList();
				case LandKriterien.Nordamerika: return Laender.Where(l => l.kontinent == Kontinent.Nordamerika).ToList();
				case LandKriterien.Suedamerika: return Laender.Where(l => l.kontinent == Kontinent.Suedamerika).ToList();
				// Welt and any value without its own case, including a number cast to
				// LandKriterien, get a copy of the whole catalogue. This is the only branch that
				// returns AU and NZ.
				default: return new List<Land>(Laender);
			}
		}

		/// <summary>
		/// Shows the German name, so DE prints as "Deutschland" and a list of countries shows
		/// German names.
		/// </summary>
		public override string ToString() => Deutsch;
	}
}
