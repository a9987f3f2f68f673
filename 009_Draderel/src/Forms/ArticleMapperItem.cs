using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Interface;

namespace Draderel.Forms
{
	// One marketplace article in the article mapper, with the Wawi articles it may be mapped to and the choice made.
	public class ArticleMapperItem
	{
		public Artikel MarketplaceArtikel { get; }

		public List<Artikel> ArtikelCandidates { get; set; } = new List<Artikel>();

		public Artikel MappedWawiArtikel { get; set; }

		public List<VakoArtikel> VakoCandidates { get; } = new List<VakoArtikel>();

		// Marketplace child -> chosen Wawi child.
		public Dictionary<VakoArtikel, VakoArtikel> MappedWawiVakoArtikel { get; } = new Dictionary<VakoArtikel, VakoArtikel>();

		public ArticleMapperItem(Artikel marketplaceArtikel)
		{
			MarketplaceArtikel = marketplaceArtikel;
		}
	}
}
