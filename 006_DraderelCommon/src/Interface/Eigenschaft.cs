using System;
using System.Collections.Generic;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A variation property (e.g. "Farbe").
	/// </summary>
	[Serializable]
	public class EigenschaftBase : MappingObject
	{
		public EigenschaftBase()
		{
		}

		/// <summary>
		/// The same property for another language; the caller sets the translated name.
		/// </summary>
		public EigenschaftBase(EigenschaftBase eigenschaft, Sprache sprache)
		{
			WawiId = eigenschaft.WawiId;
			Name = eigenschaft.Name;
			Sprache = sprache;
		}

		public string Name { get; set; }
		public Sprache Sprache { get; set; }
	}

	/// <summary>
	/// A property together with the value a variation has for it.
	/// </summary>
	[Serializable]
	public class WertEigenschaft : EigenschaftBase
	{
		public WertEigenschaft()
		{
		}

		public WertEigenschaft(string name, string wert) : this(new EigenschaftBase { Name = name }, new Eigenschaftswert { Wert = wert })
		{
		}

		public WertEigenschaft(EigenschaftBase eigenschaft, Eigenschaftswert wert)
		{
			Eigenschaft = eigenschaft;
			Wert = wert;
			WawiId = eigenschaft?.WawiId ?? 0;
			Name = eigenschaft?.Name;
		}

		public EigenschaftBase Eigenschaft { get; set; }
		public Eigenschaftswert Wert { get; set; }
	}

	/// <summary>
	/// A property whose value the buyer types in.
	/// </summary>
	[Serializable]
	public class FreitextEigenschaft : EigenschaftBase
	{
	}

	/// <summary>
	/// One value of a property (e.g. "rot") with its surcharge and stock.
	/// </summary>
	[Serializable]
	public class Eigenschaftswert : MappingObject
	{
		public string Wert { get; set; }
		public bool Aktiv { get; set; } = true;
		public decimal Aufpreis { get; set; }
		public string ArtNr { get; set; }
		public string Ean { get; set; }
		public decimal Lagerbestand { get; set; }
		public Sprache Sprache { get; set; }
		public List<ArtikelBild> ArtikelBilder { get; set; } = new List<ArtikelBild>();

		public override string ToString() => Wert;
	}
}
