/*
 * Maps one catalogue article (Artikel) to one flat ManoMano product row. Every value is a string
 * except Quantity, and the JSON names and the LiquidHeader columns share one order and spelling.
 * The public constructor fills the properties in a fixed order: identifiers, texts in the shop
 * language with fallbacks, price, shipping and carriers, stock and images, parent data, text
 * placeholders, then attribute-based and base-price fields. GetShippingTimeString builds the
 * shipping-time string once per article. SetCarrierInformation then writes that string into up to
 * four carrier slots, numbered by the counter the constructor keeps. The final carrier count
 * decides whether one carrier is sent in the plain columns or several are sent as a grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;

using Newtonsoft.Json;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// Holds one product row for the ManoMano feed. The public constructor fills its values from an
    /// article together with shop, marketplace and database context.
    /// </summary>
    public class ManoManoArtikel
    {
        /// <summary>
        /// The carrier keys of the shipping-cost map with the names sent to ManoMano; any other key
        /// is sent as "other".
        /// </summary>
        public static readonly Dictionary<string, string> AllowedCarrier = new Dictionary<string, string>
        {
            { "dp", "Deutsche Post" }, { "dhl", "DHL" }, { "dpd", "DPD" }, { "fedex", "FedEx" }, { "gls", "GLS" },
            { "hermes", "Hermes" }, { "iloxx", "Iloxx" }, { "liefery", "Liefery" }, { "oep", "Österreichische Post" },
            { "parcelone", "Parcel One" }, { "sp", "Schweizer Post" }, { "tnt", "TNT" }, { "trans", "Trans O Flex" },
            { "ups", "UPS" }, { "other", "Transportunternehmen" }
        };

        /// <summary>
        /// Column names of the semicolon-separated feed, in output order. Each name equals the
        /// JsonProperty name of the property at the same position in LiquidPattern, so a column
        /// added here needs a matching property and placeholder at the same index.
        /// </summary>
        public const string LiquidHeader =
            "sku;sku_manufacturer;manufacturer;ean;title;description;product_price_vat_inc;shipping_price_vat_inc;quantity;brand;merchant_category;product_url;image_1;image_2;image_3;image_4;image_5;retail_price_vat_inc;product_vat_rate;shipping_vat_rate;manufacturer_pdf;ParentSKU;parent_title;Cross_Sell_SKU;ManufacturerWarrantyTime;carrier;shipping_time;use_grid;carrier_grid_1;shipping_time_carrier_grid_1;DisplayWeight;carrier_grid_2;shipping_time_carrier_grid_2;carrier_grid_3;shipping_time_carrier_grid_3;carrier_grid_4;shipping_time_carrier_grid_4;free_return;min_quantity;increment;sales;eco_participation;Price_per_m2_vat_inc;shipping_price_supplement_vat_inc;feature_1;Color;special_price_type;Sample_SKU;Style;Unit_count;Unit_count_type";

        /// <summary>
        /// One double-brace placeholder per property, named after the C# property rather than the
        /// column. Placeholders follow the LiquidHeader order, so filling them produces a line that
        /// aligns with the header columns.
        /// </summary>
        public const string LiquidPattern =
            "{{Sku}};{{SkuManufacturer}};{{Manufacturer}};{{Ean}};{{Title}};{{Description}};{{ProductPriceVatInc}};{{ShippingPriceVatInc}};{{Quantity}};{{Brand}};{{MerchantCategory}};{{ProductUrl}};{{Image1}};{{Image2}};{{Image3}};{{Image4}};{{Image5}};{{RetailPriceVatInc}};{{ProductVatRate}};{{ShippingVatRate}};{{ManufacturerPdf}};{{ParentSku}};{{ParentTitle}};{{CrossSellSku}};{{ManufacturerWarrantyTime}};{{Carrier}};{{ShippingTime}};{{UseGrid}};{{CarrierGrid1}};{{ShippingTimeCarrierGrid1}};{{DisplayWeight}};{{CarrierGrid2}};{{ShippingTimeCarrierGrid2}};{{CarrierGrid3}};{{ShippingTimeCarrierGrid3}};{{CarrierGrid4}};{{ShippingTimeCarrierGrid4}};{{FreeReturn}};{{MinQuantity}};{{Increment}};{{Sales}};{{EcoParticipation}};{{PricePerM2VatInc}};{{ShippingPriceSupplementVatInc}};{{Feature1}};{{Color}};{{SpecialPriceType}};{{SampleSku}};{{Style}};{{UnitCount}};{{UnitCountType}}";

        /// <summary>
        /// Has an empty body, so an instance created here keeps every property at its default: null
        /// strings and a Quantity of 0.
        /// </summary>
        private ManoManoArtikel()
        {
        }

        /// <summary>
        /// Each JsonProperty name below is spelled exactly like its LiquidHeader column, including
        /// the mixed-case names such as ParentSKU, Cross_Sell_SKU and Unit_count. Renaming one
        /// breaks the match with the header.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "sku_manufacturer")]
        public string SkuManufacturer { get; set; }

        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "product_price_vat_inc")]
        public string ProductPriceVatInc { get; set; }

        [JsonProperty(PropertyName = "shipping_price_vat_inc")]
        public string ShippingPriceVatInc { get; set; }

        /// <summary>
        /// This is the only non-string column. It defaults to 0, and a skipped parent article keeps
        /// that 0.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        [JsonProperty(PropertyName = "merchant_category")]
        public string MerchantCategory { get; set; }

        [JsonProperty(PropertyName = "product_url")]
        public string ProductUrl { get; set; }

        [JsonProperty(PropertyName = "image_1")]
        public string Image1 { get; set; }

        [JsonProperty(PropertyName = "image_2")]
        public string Image2 { get; set; }

        [JsonProperty(PropertyName = "image_3")]
        public string Image3 { get; set; }

        [JsonProperty(PropertyName = "image_4")]
        public string Image4 { get; set; }

        [JsonProperty(PropertyName = "image_5")]
        public string Image5 { get; set; }

        [JsonProperty(PropertyName = "retail_price_vat_inc")]
        public string RetailPriceVatInc { get; set; }

        [JsonProperty(PropertyName = "product_vat_rate")]
        public string ProductVatRate { get; set; }

        [JsonProperty(PropertyName = "shipping_vat_rate")]
        public string ShippingVatRate { get; set; }

        [JsonProperty(PropertyName = "manufacturer_pdf")]
        public string ManufacturerPdf { get; set; }

        [JsonProperty(PropertyName = "ParentSKU")]
        public string ParentSku { get; set; }

        [JsonProperty(PropertyName = "parent_title")]
        public string ParentTitle { get; set; }

        [JsonProperty(PropertyName = "Cross_Sell_SKU")]
        public string CrossSellSku { get; set; }

        [JsonProperty(PropertyName = "ManufacturerWarrantyTime")]
        public string ManufacturerWarrantyTime { get; set; }

        [JsonProperty(PropertyName = "carrier")]
        public string Carrier { get; set; }

        [JsonProperty(PropertyName = "shipping_time")]
        public string ShippingTime { get; set; }

        [JsonProperty(PropertyName = "use_grid")]
        public string UseGrid { get; set; }

        [JsonProperty(PropertyName = "carrier_grid_1")]
        public string CarrierGrid1 { get; set; }

        [JsonProperty(PropertyName = "shipping_time_carrier_grid_1")]
        public string ShippingTimeCarrierGrid1 { get; set; }

        [JsonProperty(PropertyName = "DisplayWeight")]
        public string DisplayWeight { get; set; }

        [JsonProperty(PropertyName = "carrier_grid_2")]
        public string CarrierGrid2 { get; set; }

        [JsonProperty(PropertyName = "shipping_time_carrier_grid_2")]
        public string ShippingTimeCarrierGrid2 { get; set; }

        [JsonProperty(PropertyName = "carrier_grid_3")]
        public string CarrierGrid3 { get; set; }

        [JsonProperty(PropertyName = "shipping_time_carrier_grid_3")]
        public string ShippingTimeCarrierGrid3 { get; set; }

        [JsonProperty(PropertyName = "carrier_grid_4")]
        public string CarrierGrid4 { get; set; }

        [JsonProperty(PropertyName = "shipping_time_carrier_grid_4")]
        public string ShippingTimeCarrierGrid4 { get; set; }

        [JsonProperty(PropertyName = "free_return")]
        public string FreeReturn { get; set; }

        [JsonProperty(PropertyName = "min_quantity")]
        public string MinQuantity { get; set; }

        [JsonProperty(PropertyName = "increment")]
        public string Increment { get; set; }

        [JsonProperty(PropertyName = "sales")]
        public string Sales { get; set; }

        [JsonProperty(PropertyName = "eco_participation")]
        public string EcoParticipation { get; set; }

        [JsonProperty(PropertyName = "Price_per_m2_vat_inc")]
        public string PricePerM2VatInc { get; set; }

        [JsonProperty(PropertyName = "shipping_price_supplement_vat_inc")]
        public string ShippingPriceSupplementVatInc { get; set; }

        [JsonProperty(PropertyName = "feature_1")]
        public string Feature1 { get; set; }

        [JsonProperty(PropertyName = "Color")]
        public string Color { get; set; }

        [JsonProperty(PropertyName = "special_price_type")]
        public string SpecialPriceType { get; set; }

        [JsonProperty(PropertyName = "Sample_SKU")]
        public string SampleSku { get; set; }

        [JsonProperty(PropertyName = "Style")]
        public string Style { get; set; }

        [JsonProperty(PropertyName = "Unit_count")]
        public string UnitCount { get; set; }

        [JsonProperty(PropertyName = "Unit_count_type")]
        public string UnitCountType { get; set; }

        /// <summary>
        /// Fills the row in one pass. Texts are resolved before the shipping step, because the
        /// placeholder step further down only replaces values that are still default text after
        /// every fallback has run. Exceptions from the article or settings objects propagate,
        /// except those raised in the placeholder step, which are only logged.
        /// </summary>
        public ManoManoArtikel(
            Artikel artikel,
            ManoManoShopSettings manoManoShopSettings,
            UShop shop,
            DatabaseConnector unicorn,
            ShopSettings shopSettings,
            MarketplaceSettings marketplaceSettings,
            List<Sprache> supportedLanguages)
        {
            // A variation parent (IsVakoParent) returns at once, so its row has every string null
            // and Quantity 0.
            if (artikel.IsVakoParent)
                return;
            Sku = artikel.ArtikelNummer;
            SkuManufacturer = artikel.Mpn;
            Manufacturer = artikel.Hersteller.Name;
            // The EAN is only set when it has content. It is left-padded with zeros to 13
            // characters, so "12345678" becomes "0000012345678", while a value that is already 13
            // characters or longer is kept unchanged.
            if ((artikel.Ean ?? "").HasContent()) Ean = artikel.Ean?.PadLeft(13, '0');

            // The article's default Name and Beschreibung are used when the shop has no language,
            // when no supported languages are given, or when the first supported language has the
            // same ISO code as the shop language. Otherwise the per-language dictionaries are
            // read.
            if (manoManoShopSettings.ShopLanguage == null || supportedLanguages == null
                || supportedLanguages.Count == 0 || supportedLanguages[0].Iso == manoManoShopSettings.ShopLanguage.Iso)
            {
                Title = artikel.Name;
                Description = artikel.Beschreibung;
            }
            else
            {
                // A translation is taken only if its key exists and it has content, so a missing
                // or empty translation leaves Title null for the fallbacks below.
                if (artikel.Bezeichnungen.ContainsKey(manoManoShopSettings.ShopLanguage) &&
                    artikel.Bezeichnungen[manoManoShopSettings.ShopLanguage].HasContent())
                    Title = artikel.Bezeichnungen[manoManoShopSettings.ShopLanguage];
                if (artikel.Beschreibungen.ContainsKey(manoManoShopSettings.ShopLanguage) &&
                    artikel.Beschreibungen[manoManoShopSettings.ShopLanguage].HasContent())
                    Description = artikel.Beschreibungen[manoManoShopSettings.ShopLanguage];
            }

            // First fallback: the German entry of Bezeichnungen, taken without a content check. An
            // empty German text therefore falls through to the next check.
            if (Title.IsNullOrEmpty() || Title.IsDefaultText())
            {
                if (artikel.Bezeichnungen.ContainsKey(Sprache.Deutsch))
                    Title = artikel.Bezeichnungen[Sprache.Deutsch];
            }

            if (Description.IsNullOrEmpty() || Description.IsDefaultText())
            {
                if (artikel.Beschreibungen.ContainsKey(Sprache.Deutsch))
                    Description = artikel.Beschreibungen[Sprache.Deutsch];
            }

            // Last fallback: the default name. If even that is default text, the placeholder step
            // below replaces it.
            if (Title.IsNullOrEmpty() || Title.IsDefaultText())
                Title = artikel.Name;

            if (Description.IsNullOrEmpty() || Description.IsDefaultText())
                Description = artikel.Beschreibung;

            // The format "0.00" always gives two decimals, for example 19.9 becomes "19.90". The
            // decimal separator follows the current culture because no culture is passed.
            ProductPriceVatInc = artikel.FinalPreis.ToString("0.00");

            // Versandkosten
            var versandkosten = artikel.GetVersandkosten(unicorn, shop, shopSettings, marketplaceSettings);
            // Counts the carrier slots filled so far and gives each new carrier its slot number.
            // Only the first four carrier keys are used, and later ones are skipped by the
            // carriercount < 4 test.
            int carriercount = 0;
            // Computed once, so every carrier slot gets the same min#max string.
            var shippingtime = GetShippingTimeString(artikel);
            // A single if/else-if chain handles each key. A fixed key is never treated as a
            // carrier, even when the carrier limit has been reached.
            foreach (var ver in versandkosten)
                if (ver.Key.Equals("ShippingCosts"))
                    ShippingPriceVatInc = ver.Value.ToString("0.00");
                else if (ver.Key.Equals("FreeReturn"))
                    FreeReturn = ver.Value > 0.01 ? "1" : "0";
                else if (ver.Key.Equals("AddCostPerArticle"))
                {
                    // The per-article supplement is written only when it is lower than the base
                    // shipping cost. With ShippingCosts 4.90 and AddCostPerArticle 1.50 the
                    // supplement "1.50" is sent, while an AddCostPerArticle of 5.00 leaves the
                    // column null.
                    if (ver.Value < versandkosten["ShippingCosts"])
                        ShippingPriceSupplementVatInc = ver.Value.ToString("0.00");
                }
                else if (carriercount < 4)
                    switch (ver.Key)
                    {
                        // Each case advances the slot counter before writing, so the first carrier
                        // lands in slot 1. The names match the AllowedCarrier values for the same
                        // keys.
                        case "dp":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Deutsche Post", shippingtime);
                            break;
                        case "dhl":
                            carriercount++;
                            SetCarrierInformation(carriercount, "DHL", shippingtime);
                            break;
                        case "dpd":
                            carriercount++;
                            SetCarrierInformation(carriercount, "DPD", shippingtime);
                            break;
                        case "fedex":
                            carriercount++;
                            SetCarrierInformation(carriercount, "FedEx", shippingtime);
                            break;
                        case "gls":
                            carriercount++;
                            SetCarrierInformation(carriercount, "GLS", shippingtime);
                            break;
                        case "hermes":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Hermes", shippingtime);
                            break;
                        case "iloxx":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Iloxx", shippingtime);
                            break;
                        case "liefery":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Liefery", shippingtime);
                            break;
                        case "oep":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Österreichische Post", shippingtime);
                            break;
                        case "parcelone":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Parcel One", shippingtime);
                            break;
                        case "sp":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Schweizer Post", shippingtime);
                            break;
                        case "tnt":
                            carriercount++;
                            SetCarrierInformation(carriercount, "TNT", shippingtime);
                            break;
                        case "trans":
                            carriercount++;
                            SetCarrierInformation(carriercount, "Trans O Flex", shippingtime);
                            break;
                        case "ups":
                            carriercount++;
                            SetCarrierInformation(carriercount, "UPS", shippingtime);
                            break;
                        // The key "other" and any unrecognised carrier key both end here and are
                        // sent as "Transportunternehmen". Because the counter advances, they still
                        // use up one of the four slots.
                        default:
                            carriercount++;
                            SetCarrierInformation(carriercount, "Transportunternehmen", shippingtime);
                            break;
                    }

            // With exactly one carrier, its name and time move from grid slot 1 into the plain
            // carrier and shipping_time columns. Slot 1 is then cleared and the grid is switched
            // off, so the carrier is not sent twice.
            if (carriercount == 1)
            {
                Carrier = CarrierGrid1;
                ShippingTime = ShippingTimeCarrierGrid1;
                CarrierGrid1 = null;
                ShippingTimeCarrierGrid1 = null;
                UseGrid = "0";
            }
            else
            {
                // Set for two to four carriers, and for zero carriers too. In the zero case the
                // next block overwrites it, so that check must stay after this one.
                UseGrid = "1";
            }

            if (carriercount == 0)
            {
                // With no carrier key in the map, the row still gets a carrier value ("Unknown")
                // plus the computed shipping time, and the grid stays off.
                Carrier = "Unknown";
                ShippingTime = shippingtime;
                UseGrid = "0";
            }

            // The cast to int drops any fraction toward zero, so a stock of 3.7 becomes 3.
            Quantity = (int)artikel.Lagerbestand;
            // The attribute "Marke" is preferred over "Brand". When neither has content, the
            // manufacturer name is used as the brand.
            var brand = artikel.FindAttribute("Marke") ?? artikel.FindAttribute("Brand");
            Brand = brand.HasContent() ? brand : Manufacturer;
            // Only the first category and the first article URL are sent. An article with no
            // categories gets the category "unknown", and one with no URLs gets a null URL.
            MerchantCategory = artikel.Kategorien.FirstOrDefault()?.Pfad ?? "unknown";
            ProductUrl = artikel.ArtikelUrls.FirstOrDefault();
            var imagecount = 1;
            // Only images that are non-null, have a positive WawiId and a non-empty URL are kept.
            // At most five are taken, in the article's order, so the switch never sees a sixth
            // image.
            var images = artikel.ArtikelBilder.Where(b => b != null && b.WawiId > 0 && b.Url.HasContent()).Take(5);
            foreach (var img in images)
            {
                // imagecount names the next image column to fill. After the fifth image it is set
                // to -1, which matches no case.
                switch (imagecount)
                {
                    case 1:
                        Image1 = img.Url;
                        imagecount = 2;
                        break;
                    case 2:
                        Image2 = img.Url;
                        imagecount = 3;
                        break;
                    case 3:
                        Image3 = img.Url;
                        imagecount = 4;
                        break;
                    case 4:
                        Image4 = img.Url;
                        imagecount = 5;
                        break;
                    case 5:
                        Image5 = img.Url;
                        imagecount = -1;
                        break;
                }
            }

            // A recommended retail price of 0 or less is sent as an empty string rather than
            // "0.00".
            RetailPriceVatInc = artikel.PreisUvp > 0 ? artikel.PreisUvp.ToString("0.00") : "";
            // The product and the shipping are both given the article's own VAT rate.
            ProductVatRate = artikel.MwSt.Satz.ToString("0.00");
            ShippingVatRate = artikel.MwSt.Satz.ToString("0.00");
            var manf = artikel.FindAttribute("Gebrauchsanweisung");
            ManufacturerPdf = manf.HasContent() ? manf : "";
            // Parent data is filled only for variation children. ParentSku takes the parent's
            // WawiId, not its article number.
            if (artikel.Parent != null)
            {
                ParentSku = artikel.Parent.WawiId.ToString();
                // The parent title uses the same language rule and fallback order as the child's
                // title: the shop language, then German, then the parent's default name.
                if (manoManoShopSettings.ShopLanguage == null || supportedLanguages == null
                    || supportedLanguages.Count == 0 || supportedLanguages[0].Iso == manoManoShopSettings.ShopLanguage.Iso)
                {
                    ParentTitle = artikel.Parent.Name;
                }
                else if (artikel.Parent.Bezeichnungen.ContainsKey(manoManoShopSettings.ShopLanguage) &&
                    artikel.Parent.Bezeichnungen[manoManoShopSettings.ShopLanguage].HasContent())
                    ParentTitle = artikel.Parent.Bezeichnungen[manoManoShopSettings.ShopLanguage];

                if (ParentTitle.IsNullOrEmpty() || ParentTitle.IsDefaultText())
                {
                    if (artikel.Parent.Bezeichnungen.ContainsKey(Sprache.Deutsch))
                        ParentTitle = artikel.Parent.Bezeichnungen[Sprache.Deutsch];
                }

                if (ParentTitle.IsNullOrEmpty() || ParentTitle.IsDefaultText()) ParentTitle = artikel.Parent.Name;
            }

            // Runs after every text fallback. Any title, description or parent title that is still
            // default text is replaced by a "name follows" or "description follows" text, in
            // German or in the shop language. An exception here is only logged, and construction
            // continues.
            try
            {
                if (Title.IsDefaultText())
                {
                    if (manoManoShopSettings.ShopLanguage == null || supportedLanguages == null
                        || supportedLanguages.Count == 0 || supportedLanguages[0].Iso == manoManoShopSettings.ShopLanguage.Iso)
                    {
                        Title = Constants.NameFolgt(Sprache.Deutsch);
                    }
                    else
                    {
                        Title = Constants.NameFolgt(manoManoShopSettings.ShopLanguage);
                    }
                }

                if (Description.IsDefaultText())
                {
                    if (manoManoShopSettings.ShopLanguage == null || supportedLanguages == null
                        || supportedLanguages.Count == 0 || supportedLanguages[0].Iso == manoManoShopSettings.ShopLanguage.Iso)
                    {
                        Description = Constants.BeschreibungFolgt(Sprache.Deutsch);
                    }
                    else
                    {
                        Description = Constants.BeschreibungFolgt(manoManoShopSettings.ShopLanguage);
                    }
                }

                // This check also runs for an article without a parent, so ParentTitle can be null
                // when it is reached.
                if (ParentTitle.IsDefaultText())
                {
                    if (manoManoShopSettings.ShopLanguage == null || supportedLanguages == null
                        || supportedLanguages.Count == 0 || supportedLanguages[0].Iso == manoManoShopSettings.ShopLanguage.Iso)
                    {
                        ParentTitle = Constants.NameFolgt(Sprache.Deutsch);
                    }
                    else
                    {
                        ParentTitle = Constants.NameFolgt(manoManoShopSettings.ShopLanguage);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            var man = artikel.FindAttribute("Herstellergarantie");
            ManufacturerWarrantyTime = man.HasContent() ? man : "";
            // The minimum order quantity is sent only when it is above 1, rounded down, so 2.7
            // becomes "2" and 1 leaves the column null.
            if (artikel.MindestBestellMenge > 1d) MinQuantity = ((int)Math.Floor(artikel.MindestBestellMenge)).ToString("D");
            // The increment is sent from 1 upward, rounded down, so 1.5 becomes "1". Values below
            // 1 leave the column null.
            if (artikel.Staffelung >= 1d) Increment = ((int)Math.Floor(artikel.Staffelung)).ToString("D");
            // The sale flag is "1" only when a reduced price is set (above 0.01) and lies below
            // the regular price. A reduced price equal to or above Preis gives "0".
            if (artikel.PreisReduziert > 0.01m &&
                artikel.PreisReduziert < artikel.Preis)
                Sales = "1";
            else
                Sales = "0";
            var eco = artikel.FindAttribute("EcoParticipation");
            EcoParticipation = eco.HasContent() ? eco : null;
            // Turns the base-price quantity into ManoMano's unit families. Weights are converted
            // to Kg, volumes to Kubikmeter or Liter, lengths to Meter, areas to Quadratmeter, and
            // Stueck is kept as pieces. The blocks are independent ifs and at most one matches. A
            // unit not listed leaves UnitCount and UnitCountType null.
            if (artikel.Grundpreis != null)
            {
                if (artikel.Grundpreis.Unit == Unit.Tonne)
                {
                    UnitCountType = "Kg";
                    // Format "F" uses the culture's default number of decimals. With two decimals,
                    // 0.5 Tonne becomes UnitCount "500.00" in Kg.
                    UnitCount = (artikel.Grundpreis.Volume * 1000d).ToString("F");
                }
                if (artikel.Grundpreis.Unit == Unit.Kilogramm)
                {
                    UnitCountType = "Kg";
                    UnitCount = artikel.Grundpreis.Volume.ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Gramm)
                {
                    UnitCountType = "Kg";
                    // Example: 250 Gramm gives 250 / 1000 = 0.25, sent as "0.25" Kg.
                    UnitCount = (artikel.Grundpreis.Volume / 1000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Milligramm)
                {
                    UnitCountType = "Kg";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Kubikmeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = artikel.Grundpreis.Volume.ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Kubikdezimeter)
                {
                    UnitCountType = "Kubikmeter";
                    // 1 m³ is 1000 dm³, so 500 Kubikdezimeter becomes "0.50" Kubikmeter.
                    UnitCount = (artikel.Grundpreis.Volume / 1000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Kubikzentimeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Kubikmillimeter)
                {
                    UnitCountType = "Kubikmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Liter)
                {
                    UnitCountType = "Liter";
                    UnitCount = artikel.Grundpreis.Volume.ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Deziliter)
                {
                    UnitCountType = "Liter";
                    // 1 l is 10 dl, so 7.5 Deziliter becomes "0.75" Liter.
                    UnitCount = (artikel.Grundpreis.Volume / 10d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Milliliter)
                {
                    UnitCountType = "Liter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Kilometer)
                {
                    UnitCountType = "Meter";
                    // 1 km is 1000 m, so 0.2 Kilometer becomes "200.00" Meter.
                    UnitCount = (artikel.Grundpreis.Volume * 1000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Meter)
                {
                    UnitCountType = "Meter";
                    UnitCount = artikel.Grundpreis.Volume.ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Dezimeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume / 10d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Zentimeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume / 100d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.Millimeter)
                {
                    UnitCountType = "Meter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000d).ToString("F");
                }

                // Only the area units also set a price per square metre: the final price divided
                // by the area in m². For example, a final price of 30 and a Volume of 2 m² give
                // "15.00".
                if (artikel.Grundpreis.Unit == Unit.QuadratMeter)
                {
                    PricePerM2VatInc = ((double)artikel.FinalPreis / artikel.Grundpreis.Volume).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = artikel.Grundpreis.Volume.ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.QuadratDezimeter)
                {
                    // 1 m² is 100 dm². A final price of 12 for 50 dm² gives 100 * (12 / 50) =
                    // "24.00" per m², and UnitCount is 50 / 100 = "0.50".
                    PricePerM2VatInc = (100d * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 100d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.QuadratZentimeter)
                {
                    // 1 m² is 10,000 cm². A final price of 5 for 2,500 cm² gives 10000 * (5 /
                    // 2500) = "20.00" per m², and UnitCount is "0.25".
                    PricePerM2VatInc = (10000d * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 10000d).ToString("F");
                }

                if (artikel.Grundpreis.Unit == Unit.QuadratMillimeter)
                {
                    PricePerM2VatInc = (1000000d * ((double)artikel.FinalPreis / artikel.Grundpreis.Volume)).ToString("F");
                    UnitCountType = "Quadratmeter";
                    UnitCount = (artikel.Grundpreis.Volume / 1000000d).ToString("F");
                }

                // Pieces are rounded down to whole numbers. A Volume of 2.9 is sent as "2", and
                // below 1 the unit columns stay null.
                if (artikel.Grundpreis.Unit == Unit.Stueck)
                {
                    var count = (int)Math.Floor(artikel.Grundpreis.Volume);
                    if (count >= 1)
                    {
                        UnitCountType = "Stück";
                        UnitCount = count.ToString("D");
                    }
                }
            }

            // Like EcoParticipation above, Style is null rather than empty when the attribute has
            // no content.
            var style = artikel.FindAttribute("Style");
            Style = style.HasContent() ? style : null;
        }

        /// <summary>
        /// Writes a carrier name and shipping time into grid slot 1 to 4. Any other slot number
        /// changes nothing. The constructor only passes 1 to 4, because it raises its counter only
        /// while the counter is below 4.
        /// </summary>
        private void SetCarrierInformation(int carrierNumber, string carrierName, string shippingTime)
        {
            switch (carrierNumber)
            {
                case 1:
                    CarrierGrid1 = carrierName;
                    ShippingTimeCarrierGrid1 = shippingTime;
                    break;
                case 2:
                    CarrierGrid2 = carrierName;
                    ShippingTimeCarrierGrid2 = shippingTime;
                    break;
                case 3:
                    CarrierGrid3 = carrierName;
                    ShippingTimeCarrierGrid3 = shippingTime;
                    break;
                case 4:
                    CarrierGrid4 = carrierName;
                    ShippingTimeCarrierGrid4 = shippingTime;
                    break;
            }
        }

        /// <summary>
        /// Builds "min#max" delivery days. The minimum is Lieferzeit raised to at least 1. The
        /// maximum is the minimum plus the deliverydaytoaddition attribute, or plus 1 when that
        /// attribute is missing or gives 0.
        /// </summary>
        private string GetShippingTimeString(Artikel artikel)
        {
            var lzmin = artikel.Lieferzeit;
            // Any Lieferzeit of 1 or less, including 0 and negative values, becomes 1. With no
            // attribute, Lieferzeit 0 gives "1#2".
            if (lzmin <= 1)
                lzmin = 1;
            var zeit = lzmin.ToString();

            try
            {
                if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("deliverydaytoaddition"))
                {
                    int val;
                    // A parsed value outside 0 to 7 becomes 3. If parsing fails, TryParse leaves
                    // val at 0, so nothing is appended here and the +1 default below applies.
                    if (Int32.TryParse(artikel.FunktionsAttribute["deliverydaytoaddition"], out val))
                        if (val < 0 || val > 7)
                            val = 3;
                    // Example: Lieferzeit 2 with attribute "4" gives "2#6", and with attribute
                    // "12" the value is clamped to 3, giving "2#5".
                    if (val > 0)
                        zeit += string.Format("#{0}", lzmin + val);
                }
            }
            catch (Exception ex)
            {
                // A failure while reading the attribute is only logged. The +1 default below still
                // gives the string a maximum.
                Log.Warning(ex);
            }

            // Ensures the string always contains a maximum after "#", so an article with
            // Lieferzeit 2 and no usable addition gets "2#3".
            if (!zeit.Contains("#")) zeit += string.Format("#{0}", lzmin + 1);
            return zeit;
        }
    }
}
