/*
 * Holds small serializable records: a manufacturer, an article link, a cross-selling reference, a
 * customer group and a warehouse with its country. Four derive from WawiObject and one from
 * MappingObject.
 */
using System;

namespace Draderel.Common.Interface
{
	[Serializable]
	public class Hersteller : WawiObject
	{
		public Hersteller()
		{
		}

		public Hersteller(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
		public string Homepage { get; set; }
		public string Beschreibung { get; set; }

		/// <summary>
		/// Shows the manufacturer by its name, so one built with the parameterless constructor
		/// shows null until Name is set.
		/// </summary>
		public override string ToString() => Name;
	}

	[Serializable]
	public class ArtikelLink : WawiObject
	{
		public string Name { get; set; }
		public string Url { get; set; }
	}

	[Serializable]
	public class CrossSelling : MappingObject
	{
		public string ArtikelNummer { get; set; }
		public bool IsUploaded { get; set; }
	}

	[Serializable]
	public class Kundengruppe : WawiObject
	{
		public string Name { get; set; }
	}

	[Serializable]
	public class WarenLager : WawiObject
	{
		public string Name { get; set; }
		public Land Land { get; set; }
	}
}
