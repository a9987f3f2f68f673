/*
 * Maps three marketplaces to fixed attribute keys and turns these into MarketplaceAttribute
 * objects whose id, default name and description all equal the key. Any other marketplace gets an
 * empty list, and every call builds a new list.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;

namespace Draderel
{
	// The function attributes each marketplace connector reads from an article (artikel.FunktionsAttribute, lower-case keys).
	internal static class Funktionsattribute
	{
		private static readonly Dictionary<Marketplaces, string[]> Names = new Dictionary<Marketplaces, string[]>
		{
			{ Marketplaces.Etsy, new[] { "versandgruppe", "versandkostengruppe", "deliverydaytoaddition" } },
			{ Marketplaces.Idealo, new[] { "shippingcomment", "repricerminimumpriceabsolute", "repricerminimumpricepercent", "deliverydaytoaddition" } },
			{ Marketplaces.ManoMano, new[] { "deliverydaytoaddition" } },
		};

		public static List<MarketplaceAttribute> GetAll(Marketplaces marketplace)
		{
			return (Names.TryGetValue(marketplace, out var names) ? names : new string[0])
				.Select(n => new MarketplaceAttribute { Id = n, DefaultName = n, Description = n }).ToList();
		}
	}
}
