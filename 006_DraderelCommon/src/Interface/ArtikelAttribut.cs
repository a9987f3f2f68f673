using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// Title/value pair of an article (attribute, feature or custom field), optionally per language.
	/// </summary>
	[Serializable]
	public class ArtikelAttribut : MappingObject
	{
		public ArtikelAttribut()
		{
			Werte = new Dictionary<Sprache, string>();
			Titels = new Dictionary<Sprache, string>();
		}

		public string Titel { get; set; }
		public string Wert { get; set; }
		public Dictionary<Sprache, string> Werte { get; set; }
		public Dictionary<Sprache, string> Titels { get; set; }
		public List<string> MöglicheWerte { get; set; }
		public int Tab { get; set; }

		public override string ToString() => $"{Titel}: {Wert}";
	}
}
