using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
	/// <summary>
	/// A variation (child) of a parent article, defined by one value per property of the parent.
	/// </summary>
	[Serializable]
	public class VakoArtikel : Artikel
	{
		public VakoArtikel()
		{
			Eigenschaften = new List<WertEigenschaft>();
			EigenschaftenMultiLanguage = new Dictionary<Sprache, List<WertEigenschaft>>();
		}

		public VakoArtikel(Artikel parent) : this(parent, new List<WertEigenschaft>(), false)
		{
		}

		public VakoArtikel(Artikel parent, bool inheritAttributeToParent) : this(parent, new List<WertEigenschaft>(), inheritAttributeToParent)
		{
		}

		/// <summary>
		/// With inheritAttributeToParent the variation starts with the parent's attributes,
		/// features and function attributes.
		/// </summary>
		public VakoArtikel(Artikel parent, List<WertEigenschaft> eigenschaften, bool inheritAttributeToParent) : this()
		{
			Parent = parent;
			Eigenschaften = eigenschaften ?? new List<WertEigenschaft>();
			if (inheritAttributeToParent && parent != null)
			{
				ArtikelAttribute = new List<ArtikelAttribut>(parent.ArtikelAttribute);
				ArtikelMerkmale = new List<ArtikelAttribut>(parent.ArtikelMerkmale);
				FunktionsAttribute = new Dictionary<string, string>(parent.FunktionsAttribute);
			}
		}

		public List<WertEigenschaft> Eigenschaften { get; set; }

		public Dictionary<Sprache, List<WertEigenschaft>> EigenschaftenMultiLanguage { get; set; }

		public string ShopSubId
		{
			get => shopId;
			set => shopId = value;
		}

		public string ShopSubSku
		{
			get => ShopSku;
			set => ShopSku = value;
		}

		/// <summary>
		/// Hash over the property names and chosen values in list order; equal for variations with
		/// the same values.
		/// </summary>
		public string VakoHash => HashUtils.CalculateUnicornHash(Eigenschaften.Select(e => e.Name + "!" + e.Wert?.Wert).ToArray());

		/// <summary>
		/// Turns an (emulated) article into a variation of its parent with the same data.
		/// </summary>
		public static VakoArtikel GetVakoFromArtikel(Artikel artikel)
		{
			var vako = new VakoArtikel(artikel.Parent);
			vako.Init(artikel);
			vako.WawiId = artikel.WawiId;
			vako.ShopId = artikel.ShopId;
			vako.ShopSku = artikel.ShopSku;
			if (artikel is VakoArtikel other)
				vako.Eigenschaften = new List<WertEigenschaft>(other.Eigenschaften);
			return vako;
		}
	}
}
