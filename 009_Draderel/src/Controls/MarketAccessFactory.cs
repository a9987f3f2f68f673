/*
 * Turns a Marketplaces value into a newly built access panel for that market through one switch,
 * with one case per supported value. Each call constructs a fresh instance, so panels are never
 * cached or shared between callers. The return type is MarketSpecificAccessPanel, so the caller
 * can host any market's panel the same way without knowing its concrete type. Settings panels for
 * an existing shop are built separately by MarketSettingsFactory, which switches on the shop's
 * recorded marketplace instead of a bare enum value.
 */
using Draderel.Common.Interface;
using Draderel.Controls;

namespace Draderel.Controls
{
    /// <summary>
    /// Holds no state, so CreatePanel's result depends only on its two arguments and the method can
    /// be called from anywhere without setup.
    /// </summary>
    public static class MarketAccessFactory
    {
        /// <summary>
        /// Returns null for any marketplace without a case below, so callers must check for null
        /// before showing the panel. Only the ManoMano, Bol and Lorvonia panels receive
        /// parentForm. For every other market it is never read, so null can be passed for them.
        /// </summary>
        public static MarketSpecificAccessPanel CreatePanel(Marketplaces market, System.Windows.Forms.Form parentForm)
        {
            // Matching is by exact enum value only, so closely named members such as Check24 and
            // Check24Fashion, or Ricardo and Ricardoshops, lead to different panel types. A newly
            // added enum member gets no panel until it has its own case here.
            switch (market)
            {
                case Marketplaces.Auvito:
                    return new Draderel.Controls.MarketAccess.AuvitoAccessPanel();
                case Marketplaces.HitMeister:
                    return new Draderel.Controls.MarketAccess.HitmeisterAccessPanel();
                case Marketplaces.Hood:
                    return new Draderel.Controls.MarketAccess.HoodAccessPanel();
                case Marketplaces.MeinPaket:
                    return new Draderel.Controls.MarketAccess.MeinPaketAccessPanel();
                case Marketplaces.Rakuten:
                    return new Draderel.Controls.MarketAccess.RakutenAccessPanel();
                case Marketplaces.Ricardo:
                    return new Draderel.Controls.MarketAccess.RicardoAccessPanel();
                case Marketplaces.Shopgate:
                    return new Draderel.Controls.MarketAccess.ShopgateAccessPanel();
                case Marketplaces.SumoScout:
                    return new Draderel.Controls.MarketAccess.SumoScoutAccessPanel();
                case Marketplaces.DaWanda:
                    return new Draderel.Controls.MarketAccess.DaWandaAccessPanel();
                case Marketplaces.ApiWeb:
                    return new Draderel.Controls.MarketAccess.ApiWebAccessPanel();
                case Marketplaces.ApiLokal:
                    return new Draderel.Controls.MarketAccess.ApiLokalAccessPanel();
                case Marketplaces.Shipcloud:
                    return new Draderel.Controls.MarketAccess.ShipcloudAccessPanel();
                // The DraderelDemo value is served by DraderelAccessPanel, so the panel's class
                // name does not mirror the enum member's name in this case.
                case Marketplaces.DraderelDemo:
                    return new Draderel.Controls.MarketAccess.DraderelAccessPanel();
                case Marketplaces.Ricardoshops:
                    return new Draderel.Controls.MarketAccess.RicardoshopsAccessPanel();
                case Marketplaces.Fyndiq:
                    return new Draderel.Controls.MarketAccess.FyndiqAccessPanel();
                case Marketplaces.Yatego:
                    return new Draderel.Controls.MarketAccess.YategoAccessPanel();
                case Marketplaces.Check24:
                    return new Draderel.Controls.MarketAccess.Check24AccessPanel();
                case Marketplaces.Priceminister:
                    return new Draderel.Controls.MarketAccess.PriceministerAccessPanel();
                case Marketplaces.CDiscount:
                    return new Draderel.Controls.MarketAccess.CDiscountAccessPanel();
                case Marketplaces.Etsy:
                    return new Draderel.Controls.MarketAccess.EtsyAccessPanel();
                case Marketplaces.Smartvie:
                    return new Draderel.Controls.MarketAccess.SmartvieAccessPanel();
                case Marketplaces.Crowdfox:
                    return new Draderel.Controls.MarketAccess.CrowdfoxAccessPanel();
                case Marketplaces.Idealo:
                    return new Draderel.Controls.MarketAccess.IdealoAccessPanel();
                case Marketplaces.Wish:
                    return new Draderel.Controls.MarketAccess.WishAccessPanel();
                // These three cases build their panels with the caller's form. Every other case
                // uses a parameterless constructor, so adding a form-dependent panel means passing
                // parentForm in its case as done here.
                case Marketplaces.ManoMano:
                    return new Draderel.Controls.MarketAccess.ManoManoAccessPanel(parentForm);
                case Marketplaces.Bol:
                    return new Draderel.Controls.MarketAccess.BolAccessPanel(parentForm);
                case Marketplaces.Lorvonia:
                    return new Draderel.Controls.MarketAccess.LorvoniaAccessPanel(parentForm);
                case Marketplaces.DeepL:
                    return new Draderel.Controls.MarketAccess.DeepLAccessPanel();
                case Marketplaces.Rewe:
                    return new Draderel.Controls.MarketAccess.ReweAccessPanel();
                case Marketplaces.Allegro:
                    return new Draderel.Controls.MarketAccess.AllegroAccessPanel();
                case Marketplaces.IndividualFeed:
                    return new Draderel.Controls.MarketAccess.IndividualFeedAccessPanel();
                case Marketplaces.MetroMarkets:
                    return new Draderel.Controls.MarketAccess.MetroMarketsAccessPanel();
                case Marketplaces.InternationalMarketplaceNetwork:
                    return new Draderel.Controls.MarketAccess.InternationalMarketplaceNetworkAccessPanel();
                case Marketplaces.Wayfair:
                    return new Draderel.Controls.MarketAccess.WayfairAccessPanel();
                case Marketplaces.Check24Fashion:
                    return new Draderel.Controls.MarketAccess.Check24FashionAccessPanel();
                case Marketplaces.OttoMarket:
                    return new Draderel.Controls.MarketAccess.OttoMarketAccessPanel();
                case Marketplaces.Breuninger:
                    return new Draderel.Controls.MarketAccess.BreuningerAccessPanel();
                // Besides enum members without a case, any integer cast to Marketplaces that
                // matches no defined member also reaches this branch.
                default:
                    return null;
            }
        }
    }
}
