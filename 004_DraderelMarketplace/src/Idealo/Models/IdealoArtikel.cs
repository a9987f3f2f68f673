/*
 * Turns one shop article into a flat row of string fields for an Idealo CSV export, whose
 * LiquidPattern placeholders match the property names and line up with the LiquidHeader columns.
 * The public constructor reads the article, its shipping-cost table, its function attributes and
 * its free attributes, formats money with two decimals, and fills the matching properties;
 * articles flagged IsVakoParent return at once with every field left null. Alternate attribute
 * spellings are tried in a fixed order and the first one with content wins. GetHeaderName
 * normalizes a configured attribute name into the key that decides whether that attribute's value
 * joins the trailing CustomAttributes cells, and GetShippingTimeString builds the delivery-time
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.Idealo.Models
{
    /// <summary>
    /// One export row; every value is held as an already formatted string, and properties the
    /// constructor does not reach stay null.
    /// </summary>
    internal class IdealoArtikel
    {
        // ReSharper disable once InconsistentNaming
        #region Headers and Liquid Pattern

        public const string LiquidHeader =
            "sku;ean;han;hersteller;produktname;preis;spezialpreis;lieferzeit;produktgruppe;produktbeschreibung;produkt_url;bild_url;farbe;groesse;versandkosten;vorkasse;nachnahme;kreditkarte;paypal;rechnung;sofortueberweisung;amazon_pay;google_pay;skrill;giropay;bankeinzug;versandkommentar;grundpreis;gutschein;energieeffizienzklasse;gebindestueckzahl;pfandwert;direktkauf_freigabe;direktkauf_versandart;direktkauf_freigegebene_stueckzahl;direktkauf_lieferkosten_bis_zum_aufstellort;direktkauf_kosten_altgeraetemitnahme;direktkauf_repricing;pzn;dioptrien_sphaere;basiskurve;durchmesser;zylinder;achse;addition;kraftstoffeffizienz_kek;nasshaftung_nhk;externes_rollgeraeusch_rg;rollgeraeuschklasse_rgk;";

        /// <summary>
        /// Placeholders follow the header columns one for one and in the same order, then add
        /// {{CustomAttributes}}, for which the header line has no column name of its own; that slot
        /// holds several cells with their own separators between them.
        /// </summary>
        public const string LiquidPattern =
            "{{Sku}};{{Ean}};{{Han}};{{Hersteller}};{{Produktname}};{{Preis}};{{Spezialpreis}};{{Lieferzeit}};{{Produktgruppe}};{{Produktbeschreibung}};{{ProduktUrl}};{{BildUrl}};{{Farbe}};{{Größe}};{{Versandkosten}};{{Vorkasse}};{{Nachnahme}};{{Kreditkarte}};{{PayPal}};{{Rechnung}};{{Sofortüberweisung}};{{AmazonPay}};{{GooglePay}};{{Skrill}};{{Giropay}};{{Bankeinzug}};{{Versandkommentar}};{{Grundpreis}};{{Gutschein}};{{Energieeffizienzklasse}};{{Gebindestückzahl}};{{Pfandwert}};{{DirektkaufFreigabe}};{{DirektkaufVersandart}};{{DirektkaufFreigegebeneStückzahl}};{{DirektkaufLieferkostenBisZumAufstellort}};{{DirektkaufKostenAltgerätemitnahme}};{{DirektkaufRepricing}};{{Pzn}};{{DioptrienSphäre}};{{Basiskurve}};{{Durchmesser}};{{Zylinder}};{{Achse}};{{Addition}};{{KraftstoffeffizienzKEK}};{{NasshaftungNHK}};{{ExternesRollgeräuschRG}};{{RollgeräuschklasseRGK}};{{CustomAttributes}};";

        #endregion Headers and Liquid Pattern

        #region Explicit JsonProperty

        /// <summary>
        /// The JSON names are set here, separately from the placeholders in LiquidPattern, so
        /// renaming a property must also be done in the pattern while the JSON name stays as given
        /// in the attribute.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        [JsonProperty(PropertyName = "ean")]
        public string Ean { get; set; }

        [JsonProperty(PropertyName = "han")]
        public string Han { get; set; }

        [JsonProperty(PropertyName = "hersteller")]
        public string Hersteller { get; set; }

        [JsonProperty(PropertyName = "produktname")]
        public string Produktname { get; set; }

        [JsonProperty(PropertyName = "preis")]
        public string Preis { get; set; }

        [JsonProperty(PropertyName = "spezialpreis")]
        public string Spezialpreis { get; set; }

        [JsonProperty(PropertyName = "lieferzeit")]
        public string Lieferzeit { get; set; }

        [JsonProperty(PropertyName = "produktgruppe")]
        public string Produktgruppe { get; set; }

        [JsonProperty(PropertyName = "produktbeschreibung")]
        public string Produktbeschreibung { get; set; }

        [JsonProperty(PropertyName = "produkt_url")]
        public string ProduktUrl { get; set; }

        [JsonProperty(PropertyName = "bild_url")]
        public string BildUrl { get; set; }

        [JsonProperty(PropertyName = "farbe")]
        public string Farbe { get; set; }

        /// <summary>
        /// The umlaut property name is what the {{Größe}} placeholder refers to; the JSON and
        /// header names spell it groesse.
        /// </summary>
        [JsonProperty(PropertyName = "groesse")]
        public string Größe { get; set; }

        [JsonProperty(PropertyName = "versandkosten")]
        public string Versandkosten { get; set; }

        [JsonProperty(PropertyName = "vorkasse")]
        public string Vorkasse { get; set; }

        [JsonProperty(PropertyName = "nachnahme")]
        public string Nachnahme { get; set; }

        [JsonProperty(PropertyName = "kreditkarte")]
        public string Kreditkarte { get; set; }

        [JsonProperty(PropertyName = "paypal")]
        public string PayPal { get; set; }

        [JsonProperty(PropertyName = "rechnung")]
        public string Rechnung { get; set; }

        [JsonProperty(PropertyName = "sofortueberweisung")]
        public string Sofortüberweisung { get; set; }

        [JsonProperty(PropertyName = "amazon_pay")]
        public string AmazonPay { get; set; }

        [JsonProperty(PropertyName = "google_pay")]
        public string GooglePay { get; set; }

        [JsonProperty(PropertyName = "skrill")]
        public string Skrill { get; set; }

        [JsonProperty(PropertyName = "giropay")]
        public string Giropay { get; set; }

        [JsonProperty(PropertyName = "bankeinzug")]
        public string Bankeinzug { get; set; }

        [JsonProperty(PropertyName = "versand_kommentar")]
        public string Versandkommentar { get; set; }

        [JsonProperty(PropertyName = "grundpreis")]
        public string Grundpreis { get; set; }

        [JsonProperty(PropertyName = "gutschein")]
        public string Gutschein { get; set; }

        [JsonProperty(PropertyName = "energieeffizienzklasse")]
        public string Energieeffizienzklasse { get; set; }

        [JsonProperty(PropertyName = "gebindestueckzahl")]
        public string Gebindestückzahl { get; set; }

        [JsonProperty(PropertyName = "pfandwert")]
        public string Pfandwert { get; set; }

        [JsonProperty(PropertyName = "direktkauf_freigabe")]
        public string DirektkaufFreigabe { get; set; }

        [JsonProperty(PropertyName = "direktkauf_versandart")]
        public string DirektkaufVersandart { get; set; }

        [JsonProperty(PropertyName = "direktkauf_freigegebene_stueckzahl")]
        public string DirektkaufFreigegebeneStückzahl { get; set; }

        [JsonProperty(PropertyName = "direktkauf_lieferkosten_bis_zum_aufstellort")]
        public string DirektkaufLieferkostenBisZumAufstellort { get; set; }

        [JsonProperty(PropertyName = "direktkauf_kosten_altgerätemitnahme")]
        public string DirektkaufKostenAltgerätemitnahme { get; set; }

        [JsonProperty(PropertyName = "direktkauf_repricing")]
        public string DirektkaufRepricing { get; set; }

        [JsonProperty(PropertyName = "pzn")]
        public string Pzn { get; set; }

        [JsonProperty(PropertyName = "dioptrien__sphaere")]
        public string DioptrienSphäre { get; set; }

        [JsonProperty(PropertyName = "basiskurve")]
        public string Basiskurve { get; set; }

        [JsonProperty(PropertyName = "durchmesser")]
        public string Durchmesser { get; set; }

        [JsonProperty(PropertyName = "zylinder")]
        public string Zylinder { get; set; }

        [JsonProperty(PropertyName = "achse")]
        public string Achse { get; set; }

        [JsonProperty(PropertyName = "addition")]
        public string Addition { get; set; }

        [JsonProperty(PropertyName = "kraftstoffeffizienz_kek")]
        public string KraftstoffeffizienzKEK { get; set; }

        [JsonProperty(PropertyName = "nasshaftung_nhk")]
        public string NasshaftungNHK { get; set; }

        [JsonProperty(PropertyName = "externes_rollgeraeusch_rg")]
        public string ExternesRollgeräuschRG { get; set; }

        [JsonProperty(PropertyName = "rollgeraeuschklasse_rgk")]
        public string RollgeräuschklasseRGK { get; set; }

        /// <summary>
        /// Not a single value: it holds several quoted cells joined by semicolons, built at the end
        /// of the constructor.
        /// </summary>
        [JsonProperty(PropertyName = "custom_attributes")]
        public string CustomAttributes { get; set; }

        #endregion Explicit JsonProperty

        /// <summary>
        /// Parameterless construction is private, so code outside the class builds instances only
        /// through the article constructor.
        /// </summary>
        private IdealoArtikel()
        {
            // Do nothing.
        }

        /// <summary>
        /// Normierung des Header-Namen, muss wie in der DB angegeben übergeben werden.
        /// Liefert den Attribut-Namen als Key in <see cref="IdealoArtikel.CustomAttributes"/> 
        /// </summary>
        public static string GetHeaderName (string customAttribute)
        {
            // Null or empty input returns null before any Replace call is made.
            if (!customAttribute.HasContent())
            {
                return null;
            }

            // Spaces become underscores, quote, semicolon, brace and backslash characters are
            // dropped, and the result is lower-cased; e.g. "Material Typ" gives material_typ.
            string header = customAttribute.Replace(" ", "_").Replace("\"", "").Replace(";", "").Replace("{", "")
                .Replace("}", "").Replace("\\", "").ToLower();

            // A name made only of removed characters, such as "{;}", reduces to an empty string
            // and returns null rather than an empty key.
            return !header.HasContent() ? null : header;
        }

        /// <summary>
        /// The inner block handles core data, prices, images, shipping and repricing; the code
        /// after it reads free attributes. customAttributes is the list of normalized header names
        /// that may be emitted, checked against the names configured in idealoShopSettings.
        /// </summary>
        public IdealoArtikel(Artikel artikel, DatabaseConnector unicorn, UShop uShop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, IdealoShopSettings idealoShopSettings, List<string> customAttributes)
        {
            {
                // The return leaves the whole constructor, not only the inner block, so for these
                // articles the attribute section is skipped too and all properties stay null.
                if (artikel.IsVakoParent)
                {
                    return;
                }

                Sku = artikel.ArtikelNummer;

                Ean = artikel.Ean;
                Han = artikel.Mpn;
                // A missing manufacturer falls back to the literal "unknown" rather than an empty
                // cell.
                Hersteller = artikel.Hersteller?.Name ?? "unknown";
                Produktname = artikel.Name;
                // Format 0.00 always gives two decimals, e.g. 12.5 becomes 12.50; the decimal
                // separator comes from the current culture.
                Preis = $"{artikel.FinalPreis:0.00}";
                Lieferzeit = GetShippingTimeString(artikel);
                // Only the first category's path is used; an article with no categories, or a null
                // list, gets "unknown".
                Produktgruppe = artikel.Kategorien?.FirstOrDefault()?.Pfad ?? "unknown";
                Produktbeschreibung = artikel.Beschreibung;
                // Only the first URL is exported; a null or empty list leaves ProduktUrl null.
                ProduktUrl = artikel.ArtikelUrls?.FirstOrDefault();

                // Images that are null, have no positive WawiId or have no URL are skipped, and at
                // most 50 of the rest are kept, in list order.
                var images = artikel.ArtikelBilder?.Where(b =>
                        b != null && b.WawiId > 0 && b.Url.HasContent())
                        .Take(50);

                // images is null only when ArtikelBilder is null; an empty filtered sequence still
                // reaches the loop and leaves BildUrl as an empty string.
                if (images != null)
                {
                    var bilder = new StringBuilder();
                    foreach (var bild in images)
                    {
                        // Each URL is trimmed and followed by a comma; with images a and b the
                        // builder holds "a,b," before the last comma is removed below.
                        bilder.Append(bild.Url?.Trim() + ",");
                    }

                    BildUrl = bilder.ToString();
                    if (BildUrl.HasContent() && BildUrl.EndsWith(","))
                    {
                        BildUrl = BildUrl.RemoveLastChar()?.Trim();
                    }
                }

                // kosten is keyed by cost type: ShippingCosts carries the shipping price, carrier
                // codes mark available shipping methods, and two further keys are read only for
                // the spedition case.
                var kosten = artikel.GetVersandkosten(unicorn, uShop, shopSettings, marketplaceSettings);
                foreach (var kost in kosten)
                {
                    if (kost.Key.Equals("ShippingCosts"))
                    {
                        Versandkosten = $"{kost.Value:0.00}";
                    }
                }

                // Every key other than ShippingCosts adds one display name plus a comma, in the
                // order kosten enumerates; e.g. keys dhl and ups give "DHL,UPS," and, after
                // trimming, "DHL,UPS".
                var sb = new StringBuilder();

                foreach (var kost in kosten)
                {
                    if (kost.Key.Equals("ShippingCosts"))
                    {
                        Versandkosten = $"{kost.Value:0.00}";
                        continue;
                    }

                    switch (kost.Key)
                    {
                        case "dp":
                            sb.Append("Deutsche Post,");
                            break;
                        case "dhl":
                            sb.Append("DHL,");
                            break;
                        case "dpd":
                            sb.Append("DPD,");
                            break;
                        case "fedex":
                            sb.Append("FedEx,");
                            break;
                        case "gls":
                            sb.Append("GLS,");
                            break;
                        case "hermes":
                            sb.Append("Hermes,");
                            break;
                        case "iloxx":
                            sb.Append("iloxx,");
                            break;
                        case "liefery":
                            sb.Append("Liefery,");
                            break;
                        case "oep":
                            sb.Append("Östereichische Post,");
                            break;
                        case "parcelone":
                            sb.Append("Parcel One,");
                            break;
                        case "sp":
                            sb.Append("Schweizer Post,");
                            break;
                        case "tnt":
                            sb.Append("TNT,");
                            break;
                        case "trans":
                            sb.Append("Trans O Flex,");
                            break;
                        case "ups":
                            sb.Append("UPS,");
                            break;
                        case "spedition":
                            sb.Append("Spedition,");
                            // The two freight charges are copied only while handling the spedition
                            // key and only when present; without that key both Direktkauf cost
                            // fields stay null.
                            if (kosten.ContainsKey("lieferkostenAufstellort"))
                            {
                                DirektkaufLieferkostenBisZumAufstellort = $"{kosten["lieferkostenAufstellort"]:0.00}";
                            }

                            if (kosten.ContainsKey("kostenAltegeraete"))
                            {
                                DirektkaufKostenAltgerätemitnahme = $"{kosten["kostenAltegeraete"]:0.00}";
                            }

                            break;
                        // Any code not listed here is exported under the generic name Sonstige.
                        default:
                            sb.Append("Sonstige,");
                            break;
                    }
                }

                // The trailing comma is removed; with no carrier keys the field is an empty
                // string.
                DirektkaufVersandart = sb.ToString();
                if (DirektkaufVersandart.HasContent() && DirektkaufVersandart.EndsWith(","))
                {
                    DirektkaufVersandart = DirektkaufVersandart.RemoveLastChar()?.Trim();
                }

                // SHIPPING COMMENT
                try
                {
                    // The shipping comment is copied verbatim from the function attributes; a
                    // failure while reading it is logged as a warning and the row is still built.
                    if ((artikel.FunktionsAttribute != null) && artikel.FunktionsAttribute.ContainsKey("shippingcomment"))
                    {
                        Versandkommentar = artikel.FunktionsAttribute["shippingcomment"];
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                // BASE PRICE
                if (artikel.Grundpreis != null)
                {
                    // The base-price text is built by the article's Grundpreis object from the
                    // same final price that went into Preis.
                    Grundpreis = artikel.Grundpreis.GetCompleteString(artikel.FinalPreis);
                }

                // FREIGABE
                DirektkaufFreigabe = "ja";

                // FREIGE STÜKZAHL
                if (artikel.StockPolicy)
                {
                    // A quantity is exported only when StockPolicy is set; stock is rounded down
                    // to whole units, e.g. 7.6 gives 7, and otherwise the field stays null.
                    DirektkaufFreigegebeneStückzahl = $"{Math.Floor(artikel.Lagerbestand):F0}";
                }

                // SHIPPING COMMENT
                try
                {
                    if ((artikel.FunktionsAttribute != null) && artikel.FunktionsAttribute.ContainsKey("shippingcomment"))
                    {
                        Versandkommentar = artikel.FunktionsAttribute["shippingcomment"];
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                // REPRICER MIN PRICE

                var minimumPrice = artikel.FinalPreis;
                // The repricing floor starts at the final price and is lowered by the absolute
                // option only if that value lies above 0.01 and below the final price; e.g. final
                // price 20.00 with option 15 gives 15.
                artikel.FunktionsAttribute.GetOption("repricerminimumpriceabsolute").ParseDecimal()
                    .Apply(minPreisAbsolute =>
                    {
                        if ((minPreisAbsolute > 0.01m) && (minPreisAbsolute < artikel.FinalPreis))
                        {
                            minimumPrice = minPreisAbsolute;
                        }
                    });

                // The percent option is consulted only when the absolute one took no effect.
                // Values above 1 and below 100 are read as percentages, values between 0 and 1 as
                // fractions; e.g. 85 becomes 0.85, and 19.99 * 0.85 = 16.9915 rounds to 16.99.
                // Exactly 1 or 100 is ignored.
                if ((minimumPrice).IsApproximatelyEqual(artikel.FinalPreis))
                {
                    artikel.FunktionsAttribute.GetOption("repricerminimumpricepercent").ParseDecimal().Apply(factor =>
                    {
                        if ((factor > 1m) && (factor < 100m))
                        {
                            factor /= 100m;
                        }

                        if ((factor > 0) && (factor < 1))
                        {
                            minimumPrice = Math.Round(artikel.FinalPreis * factor, 2, MidpointRounding.AwayFromZero);
                        }
                    });
                }

                // A repricing value is written only when the floor ended up below the final price
                // and above 0.01; otherwise DirektkaufRepricing stays null.
                if (
                    !minimumPrice.IsApproximatelyEqual(artikel.FinalPreis) &&
                    (minimumPrice < artikel.FinalPreis) &&
                    (minimumPrice > 0.01m)
                    )
                {
                    DirektkaufRepricing = $"{minimumPrice:0.00}";
                }

            }

            // STUFF THAT ONLY WORKS WITH CUSTOM ATTRIBUTES.............

            #region CustomAttributes

            #region Energieeffizienzklasse

            if (artikel.FindAttribute("Energieeffizienzklasse").HasContent())
            {
                // Each attribute group below tries its spellings in the listed order, stops at the
                // first one with content and calls FindAttribute again to read it; if none
                // matches, the property stays null.
                Energieeffizienzklasse = artikel.FindAttribute("Energieeffizienzklasse");
            }
            else if (artikel.FindAttribute("Energieeffizienz-klasse").HasContent())
            {
                Energieeffizienzklasse = artikel.FindAttribute("Energieeffizienz-klasse");
            }
            else if (artikel.FindAttribute("EEK").HasContent())
            {
                Energieeffizienzklasse = artikel.FindAttribute("EEK");
            }

            #endregion Energieeffizienzklasse

            #region Pfandwert

            // Pfand takes precedence over Pfandwert when both are filled.
            if (artikel.FindAttribute("Pfand").HasContent())
            {
                Pfandwert = artikel.FindAttribute("Pfand");
            }
            else if (artikel.FindAttribute("Pfandwert").HasContent())
            {
                Pfandwert = artikel.FindAttribute("Pfandwert");
            }

            #endregion Pfandwert

            #region PZN

            if (artikel.FindAttribute("PZN").HasContent())
            {
                Pzn = artikel.FindAttribute("PZN");
            }

            #endregion PZN

            #region DioptrienSphäre

            // Seven spellings, with and without umlaut, slash and spaces, are tried for the sphere
            // value.
            if (artikel.FindAttribute("Dioptrien").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Dioptrien");
            }
            else if (artikel.FindAttribute("Sphäre").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Sphäre");
            }
            else if (artikel.FindAttribute("Sphaere").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Sphaere");
            }
            else if (artikel.FindAttribute("Dioptrien / Sphäre").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Dioptrien / Sphäre");
            }
            else if (artikel.FindAttribute("Dioptrien / Sphaere").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Dioptrien / Sphaere");
            }
            else if (artikel.FindAttribute("Dioptrien/Sphäre").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Dioptrien/Sphäre");
            }
            else if (artikel.FindAttribute("Dioptrien/Sphaere").HasContent())
            {
                DioptrienSphäre = artikel.FindAttribute("Dioptrien/Sphaere");
            }

            #endregion DioptrienSphäre

            #region Basiskurve

            if (artikel.FindAttribute("Basiskurve").HasContent())
            {
                Basiskurve = artikel.FindAttribute("Basiskurve");
            }

            #endregion Basiskurve

            #region Durchmesser

            if (artikel.FindAttribute("Durchmesser").HasContent())
            {
                Durchmesser = artikel.FindAttribute("Durchmesser");
            }

            #endregion Durchmesser

            #region Zylinder

            if (artikel.FindAttribute("Zylinder").HasContent())
            {
                Zylinder = artikel.FindAttribute("Zylinder");
            }

            #endregion Zylinder

            #region Achse

            if (artikel.FindAttribute("Achse").HasContent())
            {
                Achse = artikel.FindAttribute("Achse");
            }

            #endregion Achse

            #region Addition

            if (artikel.FindAttribute("Addition").HasContent())
            {
                Addition = artikel.FindAttribute("Addition");
            }

            #endregion Addition

            #region KraftstoffeffizienzKEK

            // The tyre groups each accept the full word, the bare abbreviation, and the word with
            // the abbreviation in parentheses, with or without a space.
            if (artikel.FindAttribute("Kraftstoffeffizienz").HasContent())
            {
                KraftstoffeffizienzKEK = artikel.FindAttribute("Kraftstoffeffizienz");
            }
            else if (artikel.FindAttribute("KEK").HasContent())
            {
                KraftstoffeffizienzKEK = artikel.FindAttribute("KEK");
            }
            else if (artikel.FindAttribute("Kraftstoffeffizienz (KEK)").HasContent())
            {
                KraftstoffeffizienzKEK = artikel.FindAttribute("Kraftstoffeffizienz (KEK)");
            }
            else if (artikel.FindAttribute("Kraftstoffeffizienz(KEK)").HasContent())
            {
                KraftstoffeffizienzKEK = artikel.FindAttribute("Kraftstoffeffizienz(KEK)");
            }

            #endregion KraftstoffeffizienzKEK

            #region NasshaftungNHK

            if (artikel.FindAttribute("Nasshaftung").HasContent())
            {
                NasshaftungNHK = artikel.FindAttribute("Nasshaftung");
            }
            else if (artikel.FindAttribute("NHK").HasContent())
            {
                NasshaftungNHK = artikel.FindAttribute("NHK");
            }
            else if (artikel.FindAttribute("Nasshaftung (NHK)").HasContent())
            {
                NasshaftungNHK = artikel.FindAttribute("Nasshaftung (NHK)");
            }
            else if (artikel.FindAttribute("Nasshaftung(NHK)").HasContent())
            {
                NasshaftungNHK = artikel.FindAttribute("Nasshaftung(NHK)");
            }

            #endregion NasshaftungNHK

            #region ExternesRollgeräuschRG

            if (artikel.FindAttribute("externes Rollgeräusch").HasContent())
            {
                ExternesRollgeräuschRG = artikel.FindAttribute("externes Rollgeräusch");
            }

            if (artikel.FindAttribute("Rollgeräusch").HasContent())
            {
                ExternesRollgeräuschRG = artikel.FindAttribute("Rollgeräusch");
            }
            else if (artikel.FindAttribute("RG").HasContent())
            {
                ExternesRollgeräuschRG = artikel.FindAttribute("RG");
            }
            else if (artikel.FindAttribute("externes Rollgeräusch (RG)").HasContent())
            {
                ExternesRollgeräuschRG = artikel.FindAttribute("externes Rollgeräusch (RG)");
            }
            else if (artikel.FindAttribute("externes Rollgeräusch(RG)").HasContent())
            {
                ExternesRollgeräuschRG = artikel.FindAttribute("externes Rollgeräusch(RG)");
            }

            #endregion ExternesRollgeräuschRG

            #region RollgeräuschklasseRGK

            if (artikel.FindAttribute("Rollgeräuschklasse").HasContent())
            {
                RollgeräuschklasseRGK = artikel.FindAttribute("Rollgeräuschklasse");
            }
            else if (artikel.FindAttribute("RGK").HasContent())
            {
                RollgeräuschklasseRGK = artikel.FindAttribute("RGK");
            }
            else if (artikel.FindAttribute("Rollgeräuschklasse (RGK)").HasContent())
            {
                RollgeräuschklasseRGK = artikel.FindAttribute("Rollgeräuschklasse (RGK)");
            }
            else if (artikel.FindAttribute("Rollgeräuschklasse(RGK)").HasContent())
            {
                RollgeräuschklasseRGK = artikel.FindAttribute("Rollgeräuschklasse(RGK)");
            }

            #endregion RollgeräuschklasseRGK

            #region Farbe

            // Farbe first checks the attributes under German and English spellings; only when none
            // has content does it fall back to the variant properties.
            if (artikel.FindAttribute("Farbe").HasContent())
            {
                Farbe = artikel.FindAttribute("Farbe");
            }
            else if (artikel.FindAttribute("Color").HasContent())
            {
                Farbe = artikel.FindAttribute("Color");
            }
            else if (artikel.FindAttribute("Colour").HasContent())
            {
                Farbe = artikel.FindAttribute("Colour");
            }
            else
            {
                try
                {
                    // The fallback runs only for articles with a Parent that are also VakoArtikel;
                    // otherwise the null-conditional chain yields null and Farbe stays unset.
                    if (artikel.Parent != null)
                    {
                        // Property names are compared lower-cased and trimmed, so " Color "
                        // matches; the first match wins and its Wert.Wert becomes the color.
                        var farbEigenschaft = (artikel as VakoArtikel)?.Eigenschaften
                            .FirstOrDefault(eigenschaft =>
                                eigenschaft.Name.ToLower().Trim() == "farbe" ||
                                eigenschaft.Name.ToLower().Trim() == "color" ||
                                eigenschaft.Name.ToLower().Trim() == "colour");

                        if (farbEigenschaft != null)
                        {
                            Farbe = farbEigenschaft.Wert?.Wert;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the fallback, such as a property with a null Name making
                    // ToLower throw, is logged with the shop and leaves Farbe as it was.
                    Log.Warning(ex, uShop);
                }
            }

            #region Größe

            // Größe uses the same order: five attribute spellings first, variant properties only
            // if none has content.
            if (artikel.FindAttribute("Größe").HasContent())
            {
                Größe = artikel.FindAttribute("Größe");
            }
            else if (artikel.FindAttribute("Groeße").HasContent())
            {
                Größe = artikel.FindAttribute("Groeße");
            }
            else if (artikel.FindAttribute("Grösse").HasContent())
            {
                Größe = artikel.FindAttribute("Grösse");
            }
            else if (artikel.FindAttribute("Groesse").HasContent())
            {
                Größe = artikel.FindAttribute("Groesse");
            }
            else if (artikel.FindAttribute("Size").HasContent())
            {
                Größe = artikel.FindAttribute("Size");
            }
            else
            {
                try
                {
                    if (artikel.Parent != null)
                    {
                        var größenEigenschaft = (artikel as VakoArtikel)?.Eigenschaften
                            .FirstOrDefault(eigenschaft =>
                                eigenschaft.Name.ToLower().Trim() == "größe" ||
                                eigenschaft.Name.ToLower().Trim() == "groeße" ||
                                eigenschaft.Name.ToLower().Trim() == "grösse" ||
                                eigenschaft.Name.ToLower().Trim() == "groesse" ||
                                eigenschaft.Name.ToLower().Trim() == "size");

                        if (größenEigenschaft != null)
                        {
                            Größe = größenEigenschaft.Wert?.Wert;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, uShop);
                }
            }

            #endregion Größe

            #endregion Farbe

            #region CustomAttributes

            // Custom cells are built in the order of idealoShopSettings.CustomAttributes, keeping
            // only names whose normalized header appears in customAttributes.
            try
            {
                foreach (string customAttribute in idealoShopSettings.CustomAttributes)
                {
                    try
                    {
                        // The normalized name serves only the membership check; the attribute
                        // itself is looked up below by the raw configured name.
                        string header = GetHeaderName(customAttribute);
                        if (header.HasContent() && customAttributes.Contains(header))
                        {
                            if (CustomAttributes == null)
                            {
                                // CustomAttributes stays null when no configured name qualifies
                                // and becomes a string only once the first cell is added.
                                CustomAttributes = string.Empty;
                            }

                            // Titles match ignoring case and spaces, so "Material Typ" finds an
                            // attribute titled materialtyp; the first match wins.
                            var attribut = artikel.ArtikelAttribute.FirstOrDefault(atr =>
                                atr.Titel.ToLower().Replace(" ", "") == customAttribute.ToLower().Replace(" ", ""));

                            // Each value is wrapped in double quotes with inner quotes doubled,
                            // and a missing attribute or value still emits an empty quoted cell;
                            // e.g. values A and B"x give "A";"B""x";.
                            CustomAttributes += $"\"{attribut?.Wert?.Replace("\"", "\"\"") ?? string.Empty}\";";
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure for one attribute is logged, no cell is added for it, and the
                        // remaining attributes are still processed.
                        Log.Warning(e, uShop);
                    }
                }

                // The last semicolon is dropped because LiquidPattern already places one after
                // {{CustomAttributes}}.
                if (CustomAttributes != null && CustomAttributes.EndsWith(";"))
                {
                    CustomAttributes = CustomAttributes.RemoveLastChar();
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-attribute handling, such as a null settings list in the
                // foreach, are logged and keep whatever cells were already built.
                Log.Warning(e, uShop);
            }

            #endregion
            #endregion CustomAttributes
        }

        /// <summary>
        /// Returns a day range such as "2-4 Tage": the lower bound is Lieferzeit but at least 1,
        /// and the upper bound adds the deliverydaytoaddition function attribute or, without a
        /// positive one, a single day.
        /// </summary>
        private string GetShippingTimeString (Artikel artikel)
        {
            // Values of 1 or less, including zero and negatives, become 1.
            var deliveryDays = artikel.Lieferzeit > 1 ? artikel.Lieferzeit : 1;

            var shippingTimeString = deliveryDays.ToString();

            // Has deliverydaytoaddition...
            try
            {
                if ((artikel.FunktionsAttribute != null) && artikel.FunktionsAttribute.ContainsKey("deliverydaytoaddition"))
                {
                    // A parsable addition outside 0 to 7 is replaced by 3; e.g. Lieferzeit 2 with
                    // addition 10 gives "2-5 Tage". Unparsable text leaves deliveryDaysToAdd at 0.
                    if (int.TryParse(artikel.FunktionsAttribute["deliverydaytoaddition"], out var deliveryDaysToAdd))
                    {
                        // BAD RANGE
                        if (deliveryDaysToAdd < 0 || deliveryDaysToAdd > 7)
                        {
                            deliveryDaysToAdd = 3;
                        }
                    }

                    // An addition of 0 adds nothing here, so the default range below applies.
                    if (deliveryDaysToAdd > 0)
                    {
                        shippingTimeString += $"-{deliveryDays + deliveryDaysToAdd} Tage";
                    }
                }
            }
            catch (Exception e)
            {
                // Errors while reading the attribute are logged, and the method still returns a
                // range.
                Log.Warning(e);
            }

            // Has no deliverydaytoaddition...
            if (!shippingTimeString.Contains("-"))
            {
                // Reached whenever no range was added above, e.g. Lieferzeit 0 gives "1-2 Tage";
                // the hyphen test works because deliveryDays is at least 1, so the bare number
                // never contains a hyphen.
                shippingTimeString += $"-{deliveryDays + 1} Tage";
            }

            return shippingTimeString;
        }
    }
}
