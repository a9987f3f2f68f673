using System;
using System.Collections.Generic;

namespace Draderel.Common.Exchange
{
    /// <summary>
    /// Numbers of the article filters as stored in Filter.Type (the export side reads them).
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
        public enum Option
        {
            PriceAdaption = ExportFilterType.PriceAdaption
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
        public int Type { get; set; }
        public Target FilterTarget { get; set; }
        public FilterAction Action { get; set; }
        public Dictionary<string, object> Options { get; set; } = new Dictionary<string, object>();
    }

    [Serializable]
    public class FilterArtikel : Filter
    {
        public FilterArtikel()
        {
            FilterTarget = Target.Article;
        }
    }
}
