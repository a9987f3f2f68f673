/*
 * Maps a shop's marketplace to its connector class and falls back to DummyConnector for any
 * marketplace that has no case. Supports answers a feature question by building a connector just
 * for that check and disposing it afterwards.
 */
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Marketplace.Allegro;
using Draderel.Marketplace.Bol;
using Draderel.Marketplace.Breuninger;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.Dummy;
using Draderel.Marketplace.Etsy;
using Draderel.Marketplace.Hitmeister;
using Draderel.Marketplace.Idealo;
using Draderel.Marketplace.InternationalMarketplaceNetwork;
using Draderel.Marketplace.Lorvonia;
using Draderel.Marketplace.ManoMano;
using Draderel.Marketplace.MeinPaket;
using Draderel.Marketplace.MetroMarkets;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace.Wayfair;
using Draderel.Marketplace.Wish;

namespace Draderel.Marketplace
{
	public static class MarketplaceConnectors
	{
		/// <summary>
		/// A new, not yet created connector for the shop's marketplace (callers run OnCreate); a
		/// DummyConnector when the marketplace has none.
		/// </summary>
		public static MarketplaceConnector Create(UShop shop)
		{
			// Every case passes the same shop into the connector's constructor, which fixes its
			// name and feature set.
			switch (shop.Marketplace)
			{
				case Marketplaces.Etsy: return new EtsyConnector(shop);
				case Marketplaces.Wish: return new WishConnector(shop);
				case Marketplaces.ManoMano: return new ManoManoConnector(shop);
				case Marketplaces.Bol: return new BolConnector(shop);
				case Marketplaces.Lorvonia: return new LorvoniaConnector(shop);
				case Marketplaces.CDiscount: return new CdiscountConnector(shop);
				case Marketplaces.Idealo: return new IdealoConnector(shop);
				case Marketplaces.Hitmeister: return new HitmeisterConnector(shop);
				case Marketplaces.Breuninger: return new BreuningerConnector(shop);
				case Marketplaces.MetroMarkets: return new MetroMarketsConnector(shop);
				case Marketplaces.OttoMarket: return new OttoMarketConnector(shop);
				case Marketplaces.InternationalMarketplaceNetwork: return new InternationalMarketplaceNetworkConnector(shop);
				case Marketplaces.Wayfair: return new WayfairConnector(shop);
				case Marketplaces.Allegro: return new AllegroConnector(shop);
				case Marketplaces.MeinPaket: return new MeinPaketConnector(shop);
				default: return new DummyConnector(shop);
			}
		}

		/// <summary>
		/// The connector here never runs OnCreate, so its settings, databases and licence key are
		/// still null while Supports runs; the using block then disposes it through OnDestroy.
		/// </summary>
		public static bool Supports(UShop shop, Features feature)
		{
			using (var connector = Create(shop))
			{
				return connector.Supports(feature);
			}
		}
	}
}
