/*
 * Describes one attribute that a marketplace category asks for, keyed per language, and renders it
 * as a single line of text in which only the default-language entries are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// An attribute a marketplace category asks for: names and allowed values per language.
	/// </summary>
	[Serializable]
	public class MarketplaceAttribute
	{
		public static readonly Sprache DEFAULT_LANGUAGE = Sprache.Deutsch;

		public string Id { get; set; }
		public string DefaultName { get; set; }
		public string Description { get; set; }
		public bool IsRequired { get; set; }
		public Dictionary<Sprache, string> Names { get; set; } = new Dictionary<Sprache, string>();
		public Dictionary<Sprache, List<MarketplaceAttributeValue>> Values { get; set; } = new Dictionary<Sprache, List<MarketplaceAttributeValue>>();

		public override string ToString() => ToString(string.Empty);

		/// <summary>
		/// The name, "(Pflicht)" when required, and the default-language values, indented by prefix.
		/// </summary>
		public string ToString(string prefix)
		{
			// A missing or empty default-language name falls back to DefaultName; e.g. Names
			// without Deutsch and DefaultName "Farbe" gives "Farbe".
			var name = Names.ContainsKey(DEFAULT_LANGUAGE) && !string.IsNullOrEmpty(Names[DEFAULT_LANGUAGE]) ? Names[DEFAULT_LANGUAGE] : DefaultName;
			var values = Values.ContainsKey(DEFAULT_LANGUAGE) && Values[DEFAULT_LANGUAGE] != null
				? string.Join(", ", Values[DEFAULT_LANGUAGE].Select(v => v.Value))
				: string.Empty;
			// Example: prefix "  ", name "Farbe", required, values "rot" and "blau" gives "  Farbe
			// (Pflicht): rot, blau"; with no values the colon is left out.
			return $"{prefix}{name}{(IsRequired ? " (Pflicht)" : string.Empty)}{(values.Length > 0 ? ": " + values : string.Empty)}";
		}
	}

	[Serializable]
	public class MarketplaceAttributeValue
	{
		public string Id { get; set; }
		public string Value { get; set; }

		public override string ToString() => Value;
	}
}
