/*
 * Defines the numbered shop filter types and the article filter that applies them.
 * FilterArtikel.Apply is the entry point. An inactive filter does nothing. The price-adaption type
 * rewrites the article's prices through Preisanpassung.berechnen. Every other type goes through
 * Matches, which reads its parameters from Options by fixed keys and sets the article's filter
 * activity only on a match. Option values are read loosely: a missing key gives null as text, 0 as
 * a number and false as a flag, so a filter with no options still runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// Numbers of the article filters as stored in Filter.Type (the export side reads them).
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Matches casts Filter.Type back to these numbers, so changing a number would make stored
        /// Type values select a different rule.
        /// </summary>
        AllArticlesFilter = 0, Manufacturer = 1, Kundengruppe = 2, Price = 3, PriceAdaption = 4, Webshop = 5, Stock = 6,
        PriceDifference = 7, DropShipping = 8, Pictures = 9, Variants = 10, DynamicText = 11, Lieferstatus = 12,
        WarenLagerPlatzArtikel = 13, WebshopInvert = 14, Versandklasse = 15, Artikelgewicht = 16, Versandgewicht = 17,
        Zustand = 18, EanNichtVorhanden = 19,
        /// <summary>
        /// AdvancedFilter is an alias with the value 4, so it names the same rule as PriceAdaption.
        /// </summary>
        AdvancedFilter = PriceAdaption
    }

    /// <summary>
    /// Repeats the names and numbers of FilterType, apart from AllArticle, so a value converts
    /// between the two enums by cast only while both keep equal numbers.
    /// </summary>
    public enum ExportFilterType
    {
        AllArticle = 0, Manufacturer = 1, Kundengruppe = 2, Price = 3, PriceAdaption = 4, Webshop = 5, Stock = 6,
        PriceDifference = 7, DropShipping = 8, Pictures = 9, Variants = 10, DynamicText = 11, Lieferstatus = 12,
        WarenLagerPlatzArtikel = 13, WebshopInvert = 14, Versandklasse = 15, Artikelgewicht = 16, Versandgewicht = 17,
        Zustand = 18, EanNichtVorhanden = 19
    }

    /// <summary>
    /// A rule of a shop that activates or deactivates matching objects (or adapts prices). Type says
    /// which rule it is, Options hold its parameters by name, Position the order they run in.
    /// </summary>
    [Serializable]
    public abstract class Filter
    {
        /// <summary>
        /// These nested enums reuse the outer numbers: Option.PriceAdaption and
        /// FilterType.AdvancedFilter are both 4, and AllArticlesFilter is 0.
        /// </summary>
        public enum Option
        {
            PriceAdaption = Exchange.FilterType.PriceAdaption
        }

        public enum FilterType
        {
            AllArticlesFilter = Exchange.FilterType.AllArticlesFilter, AdvancedFilter = Exchange.FilterType.AdvancedFilter
        }

        public enum Target
        {
            Article, Category
        }

        public enum FilterAction
        {
            Activate, Deactivate
        }

        public long Id { get; set; }
        public int ShopId { get; set; }
        public int Position { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Holds an Exchange.FilterType number as an int; a number with no case in Matches matches
        /// nothing.
        /// </summary>
        public int Type { get; set; }
        public Target FilterTarget { get; set; }
        public FilterAction Action { get; set; }
        /// <summary>
        /// Initialised empty so the option readers can test keys without a null check; the keys
        /// each type reads are fixed in Matches and AdaptPrices.
        /// </summary>
        public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// The action as a flag: true activates, false deactivates.
        /// </summary>
        public bool Value
        {
            get => Action == FilterAction.Activate;
            set => Action = value ? FilterAction.Activate : FilterAction.Deactivate;
        }
    }

    /// <summary>
    /// Article filter. Apply sets the article's filter activity when the article matches (or, for
    /// the price adaption, recomputes its prices from the original ones).
    /// </summary>
    [Serializable]
    public class FilterArtikel : Filter
    {
        /// <summary>
        /// Types whose options name ids of the merchandise system (shop assignment and its inverse,
        /// shipping class).
        /// </summary>
        public const int Marktplaetze_Global = (int) Exchange.FilterType.Webshop;
        public const int Marktplaetze_GlobalMySql = (int) Exchange.FilterType.WebshopInvert;
        public const int Versandklasse = (int) Exchange.FilterType.Versandklasse;

        /// <summary>
        /// Article filters set their target here, so callers need not set FilterTarget.
        /// </summary>
        public FilterArtikel()
        {
            FilterTarget = Target.Article;
        }

        public void Apply(Artikel artikel)
        {
            // An inactive filter leaves both the activity and the prices untouched.
            if (!IsActive)
                return;
            // Price adaption returns before Matches, so it never changes the activity flag and
            // adapts every article it is given.
            if (Type == (int) Exchange.FilterType.PriceAdaption)
            {
                AdaptPrices(artikel);
                return;
            }
            // A non-matching article keeps its previous filter value, so when several filters run
            // over one article the last matching one decides.
            if (Matches(artikel))
                artikel.MultiAktiv.ValueFilter = Action == FilterAction.Activate;
        }

        /// <summary>
        /// A missing key gives null, which no WawiId text equals, so id comparisons fail for
        /// filters without the option.
        /// </summary>
        private string Text(string key) => Options.ContainsKey(key) ? Convert.ToString(Options[key], CultureInfo.InvariantCulture) : null;

        /// <summary>
        /// A missing key reads as 0, which also makes an unset limit in Compare equal to 0.
        /// </summary>
        private double Number(string key) => Options.ContainsKey(key) ? Convert.ToDouble(Options[key], CultureInfo.CurrentCulture) : 0d;

        private bool Bool(string key) => Options.ContainsKey(key) && Convert.ToBoolean(Options[key]);

        /// <summary>
        /// "over" matches values above the limit, anything else values below it.
        /// </summary>
        private bool Compare(double value, string key) => Text("OverUnder") == "over" ? value > Number(key) : value < Number(key);

        /// <summary>
        /// Id-based types compare the article's WawiId as text with the option value, e.g. a
        /// manufacturer with WawiId 17 matches only the option "17".
        /// </summary>
        private bool Matches(Artikel artikel)
        {
            switch ((Exchange.FilterType) Type)
            {
                case Exchange.FilterType.AllArticlesFilter: return true;
                case Exchange.FilterType.Manufacturer: return artikel.Hersteller != null && artikel.Hersteller.WawiId.ToString() == Text("Manufacturer");
                case Exchange.FilterType.Kundengruppe: return artikel.KundenGruppen != null && artikel.KundenGruppen.Any(k => k.WawiId.ToString() == Text("Customer"));
                // With OverUnder "over" and Price 50, an article at 49.99 fails and one at 50.01
                // matches; a value equal to the limit never matches.
                case Exchange.FilterType.Price: return Compare((double) artikel.Preis, "Price");
                // The compared value is the margin, the sales price minus the net purchase price,
                // e.g. 20 - 12 = 8.
                case Exchange.FilterType.PriceDifference: return Compare((double) (artikel.Preis - artikel.EkNetto), "Delta");
                case Exchange.FilterType.DropShipping: return artikel.HatDropshippingLieferant;
                case Exchange.FilterType.Webshop: return artikel.Shops != null && artikel.Shops.Any(s => s.WawiId.ToString() == Text("WawiShop"));
                // Inverse of Webshop: also matches an article with no shop list or an empty one.
                case Exchange.FilterType.WebshopInvert: return artikel.Shops == null || artikel.Shops.All(s => s.WawiId.ToString() != Text("WawiShop"));
                // Uses the buffered marketplace stock Lagerbestand, not the raw merchandise-system
                // stock.
                case Exchange.FilterType.Stock: return Compare((double) artikel.Lagerbestand, "Stock");
                case Exchange.FilterType.Pictures: return Compare(artikel.ArtikelBilder.Count, "Count");
                case Exchange.FilterType.Variants: return Compare(artikel.VakoArtikel.Count, "Count");
                case Exchange.FilterType.DynamicText:
                    // Reads the public Artikel property named by the option through reflection; an
                    // unknown name gives null and so no match.
                    var property = Text("Property") == null ? null : typeof(Artikel).GetProperty(Text("Property"));
                    // Indexed properties are skipped because GetValue with no index arguments
                    // cannot read them.
                    var value = property == null || property.GetIndexParameters().Length > 0 ? null : TextUtils.ToString(property.GetValue(artikel, null));
                    // Case-insensitive substring test; an empty Text option matches every article
                    // whose property has a value.
                    return value != null && Text("Text") != null && value.IndexOf(Text("Text"), StringComparison.OrdinalIgnoreCase) >= 0;
                case Exchange.FilterType.Lieferstatus: return artikel.Lieferstatus == Text("Delivery");
                case Exchange.FilterType.WarenLagerPlatzArtikel:
                    // A storage place matches either in the Lager list by its text or among the
                    // WarenLaeger keys by WawiId.
                    return (artikel.Lager != null && artikel.Lager.Any(l => l.ToString() == Text("Lager"))) ||
                           (artikel.WarenLaeger != null && artikel.WarenLaeger.Keys.Any(l => l.WawiId.ToString() == Text("Lager")));
                case Exchange.FilterType.Versandklasse: return artikel.VersandKlasse.ToString() == Text("ShippingClass");
                case Exchange.FilterType.Artikelgewicht: return Compare(artikel.ArtikelGewicht, "Artikelgewicht");
                case Exchange.FilterType.Versandgewicht: return Compare(artikel.VersandGewicht, "Versandgewicht");
                // The condition is compared as its number, e.g. Condition.gut gives "4".
                case Exchange.FilterType.Zustand: return ((int) artikel.Condition).ToString() == Text("Condition");
                case Exchange.FilterType.EanNichtVorhanden: return !artikel.Ean.HasContent();
                // PriceAdaption is handled in Apply and never reaches this point; any type without
                // a case never matches.
                default: return false;
            }
        }

        /// <summary>
        /// Options: ExtraChargeEnabled/ExtraCharge, ExtraPercentageEnabled/ExtraPercentage,
        /// Sequence (0 = surcharge first), SmoothEnabled, Smooth (index of the ending 0, 50, 99, 49,
        /// 95, 45) and Round (0 commercial, 1 up, 2 down).
        /// </summary>
        private void AdaptPrices(Artikel artikel)
        {
            // A disabled surcharge or percentage counts as 0, so with both disabled and smoothing
            // off the price is only rounded to cents.
            var fix = Bool("ExtraChargeEnabled") ? Number("ExtraCharge") : 0d;
            var prozent = Bool("ExtraPercentageEnabled") ? Number("ExtraPercentage") : 0d;
            var order = (int) Number("Sequence") == 0 ? "fix,prozent" : "prozent,fix";
            // Out-of-range indexes are clamped, e.g. Smooth 9 uses index 5 (ending 45) and -1 uses
            // index 0.
            var ziel = new[] { 0, 50, 99, 49, 95, 45 }[Math.Min(5, Math.Max(0, (int) Number("Smooth")))];
            var round = new[] { "commercial", "aufrunden", "abrunden" }[Math.Min(2, Math.Max(0, (int) Number("Round")))];
            // Trace: price 10, surcharge 2, 10 %, Sequence 0, Smooth 2 (ending 99), Round 0 gives
            // (10 + 2) * 1.1 = 13.2, then k = 13.21 rounds to 13, giving 12.99. Prices of zero or
            // less stay as they are.
            Func<decimal, decimal> adapt = preis => preis <= 0 ? preis : (decimal) Preisanpassung.berechnen((double) preis, fix, prozent, order, Bool("SmoothEnabled"), ziel, round);
            // The prices before the adaption are kept, so applying the filter again starts from them.
            artikel.OriginalPreis = artikel.OriginalPreis ?? artikel.Preis;
            artikel.OriginalPreisReduziert = artikel.OriginalPreisReduziert ?? artikel.PreisReduziert;
            // Both originals are non-null here because the two lines above fill them when they are
            // empty.
            artikel.Preis = adapt(artikel.OriginalPreis.Value);
            artikel.PreisReduziert = adapt(artikel.OriginalPreisReduziert.Value);
            // Records whether smoothing was on when these prices were computed.
            artikel.IsGlättung = Bool("SmoothEnabled");
            artikel.PreisBerechnet = true;
        }
    }
}
