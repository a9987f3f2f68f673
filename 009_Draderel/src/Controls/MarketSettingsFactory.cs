/*
 * Builds the settings panel for an existing shop by switching on the marketplace recorded in the
 * shop's Market and constructing that market's panel type. Depending on the case, the constructor
 * receives nothing, the whole shop, or only shop.UnicornShop. Each call returns a new instance.
 * Markets without a case yield null, so the caller must check the result before hosting it.
 */
using Draderel.Common.Interface;
using Draderel.Controls;

namespace Draderel.Controls
{
    public static class MarketSettingsFactory
    {
        /// <summary>
        /// Takes a shop rather than a bare marketplace because many settings panels are constructed
        /// from the shop's data. Both shop and shop.Market must be non-null: the switch
        /// dereferences them before any case is chosen, so a null throws NullReferenceException.
        /// </summary>
        public static MarketSpecificSettingsPanel CreatePanel(Draderel.Data.Shop shop)
        {
            switch (shop.Market.MarketplaceName)
            {
                case Marketplaces.Rakuten:
                    return new Draderel.Controls.MarketSettings.RakutenSettingsPanel();

                case Marketplaces.Shopgate:
                    return new Draderel.Controls.MarketSettings.ShopgateSettingsPanel();

                case Marketplaces.MeinPaket:
                    return new Draderel.Controls.MarketSettings.MeinPaketSettingsPanel();

                case Marketplaces.Hood:
                    return new Draderel.Controls.MarketSettings.HoodSettingsPanel();

                case Marketplaces.Shipcloud:
                    // The full shop is passed here, as it is for Wish, Etsy, ManoMano, Idealo and
                    // several later cases, so these panels can read more of the shop than its
                    // UnicornShop alone.
                    return new Draderel.Controls.MarketSettings.ShipcloudSettingsPanel(shop);

                case Marketplaces.HitMeister:
                    // Only shop.UnicornShop is passed, as in the Crowdfox, MetroMarkets and
                    // InternationalMarketplaceNetwork cases. This method passes it on without
                    // checking it for null.
                    return new Draderel.Controls.MarketSettings.HitmeisterSettingsPanel(shop.UnicornShop);

                case Marketplaces.DaWanda:
                    return new Draderel.Controls.MarketSettings.DaWandaSettingsPanel();

                case Marketplaces.Ricardo:
                    return new Draderel.Controls.MarketSettings.RicardoSettingsPanel();

                case Marketplaces.Wish:
                    return new Draderel.Controls.MarketSettings.WishSettingsPanel(shop);

                case Marketplaces.Etsy:
                    return new Draderel.Controls.MarketSettings.EtsySettingsPanel(shop);

                case Marketplaces.CDiscount:
                    return new Draderel.Controls.MarketSettings.CdiscountSettingsPanel();

                case Marketplaces.ManoMano:
                    return new Draderel.Controls.MarketSettings.ManoManoSettingsPanel(shop);

                case Marketplaces.Idealo:
                    return new Draderel.Controls.MarketSettings.IdealoSettingsPanel(shop);

                case Marketplaces.Check24:
                    return new Draderel.Controls.MarketSettings.Check24SettingsPanel(shop);

                case Marketplaces.DeepL:
                    return new Draderel.Controls.MarketSettings.DeepLSettingsPanel(shop);

                case Marketplaces.Rewe:
                    return new Draderel.Controls.MarketSettings.ReweSettingsPanel(shop);

                case Marketplaces.Allegro:
                    return new Draderel.Controls.MarketSettings.AllegroSettingsPanel();

                case Marketplaces.Crowdfox:
                    return new Draderel.Controls.MarketSettings.CrowdfoxSettingsPanel(shop.UnicornShop);

                case Marketplaces.IndividualFeed:
                    return new Draderel.Controls.MarketSettings.IndividualFeedSettingsPanel(shop);

                case Marketplaces.MetroMarkets:
                    return new Draderel.Controls.MarketSettings.MetroMarketsSettingsPanel(shop.UnicornShop);

                case Marketplaces.InternationalMarketplaceNetwork:
                    return new Draderel.Controls.MarketSettings.InternationalMarketplaceNetworkSettingsPanel(shop.UnicornShop);

                case Marketplaces.Wayfair:
                    return new Draderel.Controls.MarketSettings.WayfairSettingsPanel(shop);

                case Marketplaces.Check24Fashion:
                    return new Draderel.Controls.MarketSettings.Check24FashionSettingsPanel(shop);

                case Marketplaces.OttoMarket:
                    return new Draderel.Controls.MarketSettings.OttoMarketSettingsPanel(shop);

                // Markets that have an access panel in MarketAccessFactory but no case here, such
                // as Auvito, Bol, Lorvonia, Breuninger and ApiWeb, get null from this branch.
                default:
                    return null;
            }
        }
    }
}
