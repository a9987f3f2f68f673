/*
 * Builds a minimal Artikel for one shop from the current Wawi article row, combining the row's own
 * fields with lookups in the Wawi database (tax, descriptions, special price, currency,
 * categories, stock, images, conditions, attributes) and in the Unicorn database (settings,
 * article filters, article records). Shop settings decide which languages, identifiers and
 * descriptions are used. The shop's article filters both switch on optional lookups by filter type
 * and are applied to the finished article. Child variants and pictures are only counted here and
 * added as empty placeholders. Most optional steps sit in try/catch blocks that log a warning and
 * go on, so a failed lookup leaves its fields at their defaults instead of aborting the build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Erstellt einen Artikel aus den Wawi-Daten
        /// </summary>
        /// <param name="wawi">Wawi-Verbindung</param>
        /// <param name="unicorn">Unicorn-Verbindung</param>
        /// <param name="shop">Shop</param>
        /// <param name="supportedLanguages">Sprachen</param>
        /// <param name="supportedFeatures">unterstütze Features</param>
        /// <param name="maxPictures">maximale Anzahl Bilder</param>
        /// <param name="steuerRelevantesLand">steuerrelevantes Land</param>
        /// <param name="calledFromGui">Aufruf aus der Oberfläche</param>
        /// <returns>Artikel</returns>
        public Artikel CreateMinimumArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand, bool calledFromGui = false)
        {
            // Global application settings supply the stock buffer; the per-shop settings steer
            // most later steps and are dereferenced without a null check in several places.
            ApplicationSettings appSettings = SettingsConnector.LoadSettings(unicorn);
            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

            // A null list is replaced by a fresh one; otherwise the caller's own list is changed
            // in place by the removals and additions below.
            if (supportedLanguages == null)
            {
                supportedLanguages = new List<Sprache>();
            }

            try
            {
                // Removes every language the shop disallows. A failure here is only logged, so the
                // remaining list may still hold disallowed entries.
                if (shopSettings.DisallowedLanguages != null)
                {
                    foreach (Sprache sprache in shopSettings.DisallowedLanguages)
                    {
                        if (supportedLanguages.Contains(sprache))
                        {
                            supportedLanguages.Remove(sprache);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // When no language was passed or all were removed, the Wawi standard language is added
            // so descriptions can still be loaded.
            if (supportedLanguages.Count == 0)
            {
                supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
            }
            if (supportedLanguages.Count == 0)
            {
                Sprache deutsch = Sprache.Deutsch;
                deutsch.Standard = true;
                supportedLanguages.Add(deutsch);
            }

            try
            {
                // Guarantees that at least one language carries the Standard flag by flagging the
                // first entry when none has it; an exception such as a null entry is logged and
                // not rethrown.
                if (!supportedLanguages.Any(sprache => sprache.Standard))
                {
                    supportedLanguages.First().Standard = true;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // The tax is resolved from the shop, its settings, the tax-relevant country and this
            // row's Steuerklasse.
            Steuer steuer = GetSteuerWithFallbackDe(wawi, shop, shopSettings, steuerRelevantesLand, Steuerklasse);

            // The shop's article filters may be null; each null check below then skips the lookup
            // that the filter type would enable.
            List<FilterArtikel> shopFilterArtikel = UFilterArtikel.Get(unicorn, shop);

            string lieferstatus = string.Empty;
            if (shopFilterArtikel != null)
            {
                // The delivery status name is only fetched when a filter of type 12 exists;
                // otherwise Lieferstatus stays an empty string.
                if (shopFilterArtikel.Any(filter => filter.Type == 12))
                {
                    lieferstatus = TLieferStatus.GetName(wawi, LieferStatus, "");
                }
            }

            // StockPolicyWawi is true only when LagerAktiv is set and LagerKleinerNull is not. Ean
            // takes the UPC when the shop setting asks for it, otherwise the barcode. Both weights
            // are narrowed to float.
            Artikel artikel = new Artikel
            {
                WawiId = Id,
                ArtikelNummer = ArtNr,
                Hersteller = THersteller.GetHersteller(wawi, Hersteller),
                Taric = Taric,
                Herkunftsland = Herkunftsland,
                ArtikelGewicht = (float)ArtGewicht,
                VersandGewicht = (float)Gewicht,
                VersandKlasse = Versandklasse,
                StockPolicyWawi = LagerAktiv && !LagerKleinerNull,
                Ean = (shopSettings.UseUpcInsteadEan ? UPC : Barcode),
                Isbn = ISBN,
                Mpn = HAN,
                Lieferstatus = lieferstatus,
                MwSt = steuer,
                Bearbeitungszeit = Bearbeitungszeit,
                MaxArtikelBilderCount = maxPictures,
            };

            // Fills the per-language and default description texts for the supported languages;
            // the ArticleDetailsFromShop setting is passed on as an int.
            TArtikelBeschreibung.UpdateBeschreibung(wawi, artikel, supportedLanguages, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), false);

            #region KurzBeschreibung zu Beschreibung umschalten
            try
            {
                // Swaps long and short description, first for the default texts and then per
                // language. A language is only swapped when its short text has content and a long
                // text exists for it; e.g. short "Kurz" and long "Lang" become short "Lang" and
                // long "Kurz", while a language with an empty short text keeps both.
                if (shopSettings.SwitchKurzBeschreibungToBeschreibung)
                {
                    string tmp_kb = artikel.Beschreibung;
                    artikel.Beschreibung = artikel.KurzBeschreibung;
                    artikel.KurzBeschreibung = tmp_kb;

                    if (artikel.KurzBeschreibungen != null && artikel.Beschreibungen != null)
                    {
                        // New short texts are collected here and written back after the loop,
                        // because assigning into KurzBeschreibungen while enumerating it would
                        // throw an InvalidOperationException.
                        Dictionary<Sprache, string> newKBs = new Dictionary<Sprache, string>();

                        foreach (KeyValuePair<Sprache, string> kurzBeschreibung in artikel.KurzBeschreibungen)
                        {
                            if (kurzBeschreibung.Value.HasContent(false) && artikel.Beschreibungen.ContainsKey(kurzBeschreibung.Key))
                            {
                                string tmp_b = artikel.Beschreibungen[kurzBeschreibung.Key];
                                artikel.Beschreibungen[kurzBeschreibung.Key] = kurzBeschreibung.Value;
                                newKBs[kurzBeschreibung.Key] = tmp_b;
                            }
                        }

                        if (newKBs.Count > 0)
                        {
                            foreach (KeyValuePair<Sprache, string> newKB in newKBs)
                            {
                                artikel.KurzBeschreibungen[newKB.Key] = newKB.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
            #endregion

            try
            {
                //richtige EAN-Länge setzen
                if (artikel.Ean.HasContent(false))
                {
                    // Left-pads the EAN with zeros. With both features the result ends at 14
                    // digits: a 12-digit "012345678905" becomes "0012345678905" for Google and
                    // then "00012345678905" for eBay. Codes already long enough are left as they
                    // are.
                    if (supportedFeatures.Contains(Features.ValidEANGoogle) && artikel.Ean.Length < 13)
                    {
                        artikel.Ean = artikel.Ean.PadLeft(13, '0');
                    }
                    if (supportedFeatures.Contains(Features.ValidEANEbay) && artikel.Ean.Length < 14)
                    {
                        artikel.Ean = artikel.Ean.PadLeft(14, '0');
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }

            //ignorierte Felder wieder zurück setzen
            if (shopSettings != null && shopSettings.NoIsbn)
            {
                artikel.Isbn = string.Empty;
            }

            if (shopSettings != null && shopSettings.NoEan)
            {
                artikel.Ean = string.Empty;
            }

            if (shopSettings != null && shopSettings.NoHan)
            {
                artikel.Mpn = string.Empty;
            }

            // The global buffer is cast to int, which drops any fractional part. The Unicorn
            // article record is then matched by WawiId against the partly built article before
            // prices are set.
            artikel.GlobalPuffer = (int)appSettings.GlobalPuffer;
            UArtikel.UpdateFromWawiId(unicorn, shop, artikel); 

            //Preis gemacht
            artikel.Preis = JtlConnector.CalcBrutto(VKNetto, artikel.MwSt);

            //Sonderpreis berechnen
            try
            {
                // Gets the net special price. A value of zero or less means none: the date is null
                // and PreisReduziert is 0. A positive value is grossed up with the same tax as the
                // regular price.
                decimal sonderpreis = GetNettoSonderpreis(wawi, unicorn, shop, artikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));

                artikel.SonderpreisDatum = (sonderpreis <= decimal.Zero ? (DateTime?)null : GetSonderpreisDatum(wawi, shop, artikel));
                artikel.PreisReduziert = (sonderpreis > decimal.Zero ? CalcBrutto(sonderpreis, artikel.MwSt) : decimal.Zero);
            }
            catch (Exception ex)
            {
                Log.Warning("Problem on adding reduced");
                Log.Warning(ex);
            }

            //Waehrung setzen
            TWaehrung currency = null;
            try
            {
                // The Wawi default currency is mapped to the article's currency through its ISO
                // mapping; if there is none, OriginalWaehrung keeps its default.
                currency = TWaehrung.GetDefault(wawi);

                if (currency != null)
                {
                    artikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(currency.EAMapping);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // Categories must be set before InheritCategories runs at the end. The price computed
            // above is then replaced by the customer-specific gross price after discount.
            TKategorie.AddKategorien(wawi, unicorn, artikel, shop, shopSettings);

            //richtigen Preis holen (Sonderkundenpreise)
            artikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, artikel);

            artikel.Shops = TArtikelShop.GetShops(wawi, artikel);

            #region Sprachen für Texte filtern
            try
            {
                // Filters the caller's language list against the disallowed languages a second
                // time; every language already removed at the start is no longer present, so
                // Contains skips it.
                if (shopSettings.DisallowedLanguages != null)
                {
                    foreach (Sprache sprache in shopSettings.DisallowedLanguages)
                    {
                        if (supportedLanguages.Contains(sprache))
                        {
                            supportedLanguages.Remove(sprache);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            #endregion

            // Stock is read from the Wawi stock view; negative values are clamped to zero further
            // below.
            decimal lagerbestand = VLagerbestandEx.GetLagerbestand(wawi, artikel);
            TLiefartikel liefartikel = null;
            // Counts the active (Aktiv = "Y") TEigenschaft rows of this article. For each one an
            // empty VakoArtikel bound to this parent is appended, e.g. 3 active rows give 3
            // placeholders. These placeholders are what InheritCategories later fills.
            long childrenCount = wawi.AggregateFunction<TEigenschaft>(0).Count(TEigenschaft.Columns.ID).Where(TEigenschaft.Columns.Artikel, artikel.WawiId).Where(TEigenschaft.Columns.Aktiv, "Y").ExecuteInt64();
            if (childrenCount > 0)
            {
                if (artikel.VakoArtikel == null)
                {
                    artikel.VakoArtikel = new List<VakoArtikel>();
                }

                for (int i = 0; i < childrenCount; i++)
                {
                    artikel.VakoArtikel.Add(new VakoArtikel(artikel, shopSettings.InheritAttributeToParent));
                }
            }

            // The image count depends on the ArticleDetailsFromShop setting. At most maxPictures
            // empty placeholders are added, e.g. 12 images with maxPictures 8 give 8, and a
            // maxPictures of zero or less gives none.
            long countbilder = TArtikelbildPlattform.GetImageCount(unicorn, wawi, shop, artikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));
            if (countbilder > 0)
            {
                if (artikel.ArtikelBilder == null)
                {
                    artikel.ArtikelBilder = new List<ArtikelBild>();
                }

                for (int i = 0; i < countbilder; i++)
                {
                    // Stops adding image placeholders once maxPictures placeholders have been added.
                    if (i >= maxPictures)
                    {
                        break;
                    }

                    artikel.ArtikelBilder.Add(new ArtikelBild());
                }
            }

            if (shopFilterArtikel != null)
            {
                // With a filter of type 8 the first drop-shipping supplier row is looked up. When
                // the article uses a stock policy, that supplier must also report stock above
                // zero; otherwise any drop-shipping supplier row counts.
                if (shopFilterArtikel.Any(filter => filter.Type == 8))
                {
                    if (artikel.StockPolicy)
                    {
                        liefartikel = wawi.Select<TLiefartikel>()
                                          .Where(TLiefartikel.Columns.ArtikelKArtikel, artikel.WawiId)
                                          .Where(TLiefartikel.Columns.DropShipping, 1)
                                          .Where(TLiefartikel.Columns.Lagerbestand, ">", 0).ExecuteFirst();
                    }
                    else
                    {
                        liefartikel = wawi.Select<TLiefartikel>()
                                          .Where(TLiefartikel.Columns.ArtikelKArtikel, artikel.WawiId)
                                          .Where(TLiefartikel.Columns.DropShipping, 1).ExecuteFirst();
                    }
                }
            }

            // Negative Wawi stock becomes zero. HatDropshippingLieferant stays false when no
            // type-8 filter exists, because liefartikel is only assigned inside that branch.
            artikel.LagerbestandWawi = (lagerbestand > decimal.Zero ? lagerbestand : decimal.Zero);
            artikel.HatDropshippingLieferant = (liefartikel != null);

            try
            {
                if ((artikel.HatDropshippingLieferant == false) && (artikel is VakoArtikel))
                {
                    if (artikel.Parent != null)
                    {
                        artikel.HatDropshippingLieferant = artikel.Parent.HatDropshippingLieferant;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            if (artikel.Lager == null)
            {
                artikel.Lager = new List<int>();
            }
            if (shopFilterArtikel != null)
            {
                // With a filter of type 13, each storage place row of the article is resolved to
                // its warehouse. The warehouse id is added once, and only when stock in that
                // warehouse is above zero.
                if (shopFilterArtikel.Any(filter => filter.Type == 13))
                {
                    List<TWarenLagerPlatzArtikel> liefartikellagerplatz = wawi.Select<TWarenLagerPlatzArtikel>().Where(TWarenLagerPlatzArtikel.Columns.Artikel, artikel.WawiId).Execute();
                    if (liefartikellagerplatz != null)
                    {
                        foreach (TWarenLagerPlatzArtikel warenLagerPlatzArtikel in liefartikellagerplatz)
                        {
                            // A failing lookup for one row is swallowed so the remaining rows are
                            // still checked; that warehouse is simply not listed.
                            try
                            {
                                TWarenLagerPlatz warenLagerPlatz = wawi.Select<TWarenLagerPlatz>().Where(TWarenLagerPlatz.Columns.ID, warenLagerPlatzArtikel.Id).ExecuteFirst();
                                if (warenLagerPlatz != null)
                                {
                                    if ((artikel.Lager.Contains(warenLagerPlatz.WarenLager) == false) && VLagerbestandProLager.GetLagerbestand(wawi, artikel, warenLagerPlatz.WarenLager) > decimal.Zero)
                                    {
                                        artikel.Lager.Add(warenLagerPlatz.WarenLager);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            artikel.EkNetto = EKNetto;

            #region Zustand
            try
            {
                // Condition data is only read for a positive Zustand id. zustand is pre-set to
                // null so that, if the lookup yields nothing, the null check below skips every
                // condition mapping.
                if (Zustand > 0)
                {
                    TZustand zustand = null;

                    ExceptionUtils.DoCatched(() =>
                    {
                        zustand = wawi
                            .Select<TZustand>()
                            .Where(TZustand.Columns.ID, Zustand)
                            .ExecuteFirst();
                    });

                    if (zustand != null)
                    {
                        #region Zustand Suffix
                        try
                        {
                            if (zustand.Suffix.HasContent(false))
                            {
                                artikel.ZustandSuffix = zustand.Suffix;
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                        #region Zustand Google
                        try
                        {
                            // A positive Google code is mapped: 4, 3 and 1 have their own
                            // conditions, and any other positive code, e.g. 2, becomes New. A code
                            // of zero or less leaves ZustandGoogle untouched.
                            if (zustand.Code > 0)
                            {
                                switch (zustand.Code)
                                {
                                    case 4:
                                        artikel.ZustandGoogle = Condition.UsedLike;
                                        break;
                                    case 3:
                                        artikel.ZustandGoogle = Condition.ReConditioned;
                                        break;
                                    case 1:
                                        artikel.ZustandGoogle = Condition.Defect;
                                        break;
                                    default:
                                        artikel.ZustandGoogle = Condition.New;
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                        #region Zustand Ebay
                        try
                        {
                            // Several eBay codes share a condition: 2000 and 2500 both give
                            // ReConditioned, 3000 and 5000 both give UsedGood. 1500 and every
                            // unlisted positive code, e.g. 4500, give New.
                            if (zustand.EbayCode > 0)
                            {
                                switch (zustand.EbayCode)
                                {
                                    case 1750:
                                        artikel.ZustandEbay = Condition.Refurbished;
                                        break;
                                    case 2000:
                                    case 2500:
                                        artikel.ZustandEbay = Condition.ReConditioned;
                                        break;
                                    case 2750:
                                        artikel.ZustandEbay = Condition.UsedLike;
                                        break;
                                    case 3000:
                                        artikel.ZustandEbay = Condition.UsedGood;
                                        break;
                                    case 4000:
                                        artikel.ZustandEbay = Condition.UsedVery;
                                        break;
                                    case 5000:
                                        artikel.ZustandEbay = Condition.UsedGood;
                                        break;
                                    case 6000:
                                        artikel.ZustandEbay = Condition.UsedAcceptable;
                                        break;
                                    case 7000:
                                        artikel.ZustandEbay = Condition.Defect;
                                        break;
                                    case 1500:
                                    default:
                                        artikel.ZustandEbay = Condition.New;
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                        #region Zustand Amazon
                        try
                        {
                            // Amazon codes come in pairs, 1/5, 2/6, 3/7 and 4/8, each pair giving
                            // the same condition. 10 gives Refurbished, while 11 and any other
                            // positive code, e.g. 9, give New.
                            if (zustand.AmazonCode > 0)
                            {
                                switch (zustand.AmazonCode)
                                {
                                    case 1:
                                    case 5:
                                        artikel.ZustandAmazon = Condition.UsedLike;
                                        break;
                                    case 2:
                                    case 6:
                                        artikel.ZustandAmazon = Condition.UsedVery;
                                        break;
                                    case 3:
                                    case 7:
                                        artikel.ZustandAmazon = Condition.UsedGood;
                                        break;
                                    case 4:
                                    case 8:
                                        artikel.ZustandAmazon = Condition.UsedAcceptable;
                                        break;
                                    case 10:
                                        artikel.ZustandAmazon = Condition.Refurbished;
                                        break;
                                    case 11:
                                    default:
                                        artikel.ZustandAmazon = Condition.New;
                                        break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                        #region Zustand Name DE
                        try
                        {
                            TZustandSprache zustandSpracheDe = null;

                            // Reads the condition name for language id 1 into ZustandStringDe; an
                            // empty name leaves the field unchanged.
                            ExceptionUtils.DoCatched(() =>
                            {
                                zustandSpracheDe = wawi
                                    .Select<TZustandSprache>()
                                    .Where(TZustandSprache.Columns.ID, zustand.Id)
                                    .Where(TZustandSprache.Columns.Sprache, 1)
                                    .ExecuteFirst();
                            });

                            if (zustandSpracheDe != null)
                            {
                                if (zustandSpracheDe.Name.HasContent(false))
                                {
                                    artikel.ZustandStringDe = zustandSpracheDe.Name;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                        #region Zustand Name EN
                        try
                        {
                            TZustandSprache zustandSpracheEn = null;

                            // Same as above for language id 2 into ZustandStringEn.
                            ExceptionUtils.DoCatched(() =>
                            {
                                zustandSpracheEn = wawi
                                    .Select<TZustandSprache>()
                                    .Where(TZustandSprache.Columns.ID, zustand.Id)
                                    .Where(TZustandSprache.Columns.Sprache, 2)
                                    .ExecuteFirst();
                            });

                            if (zustandSpracheEn != null)
                            {
                                if (zustandSpracheEn.Name.HasContent(false))
                                {
                                    artikel.ZustandStringEn = zustandSpracheEn.Name;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            #endregion

            // Function attributes are loaded for the shop's marketplace, once as a plain set and
            // once per language; the plain set is read again below for "fakebestand".
            artikel.FunktionsAttribute = TArtikelAttribut.GetAttributes(wawi, shop.Marketplace, artikel.WawiId);
            artikel.FunktionsAttributeMultiLanguage = TArtikelAttribut.GetAttributesByLanguage(wawi, shop.Marketplace, artikel.WawiId);

            // A null filter list is treated as empty. Every filter then gets the finished article,
            // including filters of the types used above.
            foreach (FilterArtikel filter in shopFilterArtikel ?? new List<FilterArtikel>())
            {
                filter.Apply(artikel);
            }

            // Article-specific settings are applied after the filters, so the stock and activity
            // checks below see the values they leave.
            SettingsConnector.LoadSettings(unicorn, shop, artikel).Apply(artikel);

            if (calledFromGui)
            {
                // From the GUI, messages stored in Unicorn for this article and its variants are
                // appended: errors and asserts into ErrorMessages, inactive reasons into
                // InactiveReason.
                List<UArtikel> allErrorArtikel = UArtikel.GetAllErrorFromWawiId(unicorn, shop, artikel);
                List<UArtikel> allAssertArtikel = UArtikel.GetAllAssertsFromWawiId(unicorn, shop, artikel);
                List<UArtikel> allInactiveArtikel = UArtikel.GetAllInactiveFromWawiId(unicorn, shop, artikel);
                List<UVariant> allErrorVariants = UVariant.GetAllErrorFromWawiId(unicorn, shop, artikel);
                List<UVariant> allAssertVariants = UVariant.GetAllAssertsFromWawiId(unicorn, shop, artikel);
                List<UVariant> allInactiveVariants = UVariant.GetAllInactiveFromWawiId(unicorn, shop, artikel);

                string newErrorMessage = string.Empty;
                string newInactiveMessage = string.Empty;

                foreach (UArtikel uArtikel in allErrorArtikel)
                {
                    if (uArtikel.Message.HasContent(false))
                    {
                        // A message is skipped when it contains "WasSuppressed", "NotFound" or
                        // "zugewiesen" (case-sensitive) or "already", "bilder" or "picture"
                        // (case-insensitive). It is also skipped when it already occurs as a
                        // substring of the collected text, so after "Preis fehlt" a later "Preis"
                        // is dropped.
                        if (uArtikel.Message.Contains("WasSuppressed") == false && uArtikel.Message.Contains("NotFound") == false && uArtikel.Message.Contains("zugewiesen") == false && uArtikel.Message.ToLower().Contains("already") == false && uArtikel.Message.ToLower().Contains("bilder") == false && uArtikel.Message.ToLower().Contains("picture") == false && newErrorMessage.Contains(uArtikel.Message) == false)
                        {
                            newErrorMessage += (newErrorMessage.HasContent(false) ? Environment.NewLine : string.Empty) + uArtikel.Message;
                        }
                    }
                }

                foreach (UArtikel uArtikel in allAssertArtikel)
                {
                    if (uArtikel.Message.HasContent(false))
                    {
                        if (uArtikel.Message.Contains("WasSuppressed") == false && uArtikel.Message.Contains("NotFound") == false && uArtikel.Message.Contains("zugewiesen") == false && uArtikel.Message.ToLower().Contains("already") == false && uArtikel.Message.ToLower().Contains("bilder") == false && uArtikel.Message.ToLower().Contains("picture") == false && newErrorMessage.Contains(uArtikel.Message) == false)
                        {
                            newErrorMessage += (newErrorMessage.HasContent(false) ? Environment.NewLine : string.Empty) + uArtikel.Message;
                        }
                    }
                }

                foreach (UArtikel uArtikel in allInactiveArtikel)
                {
                    if (uArtikel.InactiveReason.HasContent(false))
                    {
                        // Inactive reasons are '|'-separated. Each trimmed part is kept once, and
                        // only if it is in neither the new text nor the article's existing reason;
                        // e.g. "A|B| |A" yields "A" and "B" on separate lines.
                        string[] tmp = uArtikel.InactiveReason.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (tmp != null)
                        {
                            foreach (string reason in tmp)
                            {
                                if (reason.Trim().HasContent(false) && newInactiveMessage.Contains(reason.Trim()) == false && artikel.InactiveReason.Contains(reason.Trim()) == false)
                                {
                                    newInactiveMessage += (newInactiveMessage.HasContent(false) ? Environment.NewLine : string.Empty) + reason.Trim();
                                }
                            }
                        }
                    }
                }

                foreach (UVariant uVariant in allErrorVariants)
                {
                    if (uVariant.Message.HasContent(false))
                    {
                        if (uVariant.Message.Contains("WasSuppressed") == false && uVariant.Message.Contains("NotFound") == false && uVariant.Message.Contains("zugewiesen") == false && uVariant.Message.ToLower().Contains("already") == false && uVariant.Message.ToLower().Contains("bilder") == false && uVariant.Message.ToLower().Contains("picture") == false && newErrorMessage.Contains(uVariant.Message) == false)
                        {
                            newErrorMessage += (newErrorMessage.HasContent(false) ? Environment.NewLine : string.Empty) + uVariant.Message;
                        }
                    }
                }

                foreach (UVariant uVariant in allAssertVariants)
                {
                    if (uVariant.Message.HasContent(false))
                    {
                        if (uVariant.Message.Contains("WasSuppressed") == false && uVariant.Message.Contains("NotFound") == false && uVariant.Message.Contains("zugewiesen") == false && uVariant.Message.ToLower().Contains("already") == false && uVariant.Message.ToLower().Contains("bilder") == false && uVariant.Message.ToLower().Contains("picture") == false && newErrorMessage.Contains(uVariant.Message) == false)
                        {
                            newErrorMessage += (newErrorMessage.HasContent(false) ? Environment.NewLine : string.Empty) + uVariant.Message;
                        }
                    }
                }

                foreach (UVariant uVariant in allInactiveVariants)
                {
                    if (uVariant.InactiveReason.HasContent(false))
                    {
                        // Variant reasons use the same splitting and deduplication as the article
                        // reasons above.
                        string[] tmp = uVariant.InactiveReason.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (tmp != null)
                        {
                            foreach (string reason in tmp)
                            {
                                if (reason.Trim().HasContent(false) && newInactiveMessage.Contains(reason.Trim()) == false && artikel.InactiveReason.Contains(reason.Trim()) == false)
                                {
                                    newInactiveMessage += (newInactiveMessage.HasContent(false) ? Environment.NewLine : string.Empty) + reason.Trim();
                                }
                            }
                        }
                    }
                }

                // A line break is inserted only when both the existing and the new text have
                // content, so empty parts add no blank lines.
                artikel.ErrorMessages += (artikel.ErrorMessages.HasContent(false) && newErrorMessage.HasContent(false) ? Environment.NewLine : string.Empty) + newErrorMessage;
                artikel.InactiveReason += (artikel.InactiveReason.HasContent(false) && newInactiveMessage.HasContent(false) ? Environment.NewLine : string.Empty) + newInactiveMessage;
            }

            // The Wawi active flag is stored as the Wawi-side value; the final value may be set to
            // false further below.
            artikel.MultiAktiv.ValueWawi = Aktiv;
            //Only set lagerbestand if stockpolicy is off and the calculated lagerbestand is 0
            if ((artikel.StockPolicy == false) && (long)Math.Floor(artikel.Lagerbestand) == 0)
            {
                // Math.Floor treats any stock below 1, e.g. 0.5, as zero here, while a stock of
                // -0.5 floors to -1 and keeps its value.
                artikel.LagerbestandWawi = shopSettings.NoStockPolicyDefaultStock;
            }
            // A "fakebestand" attribute overrides the stock and switches the stock policy on. If
            // the value does not convert to decimal, the exception fires before either assignment,
            // so both keep their previous values.
            if ((artikel.FunktionsAttribute != null) && (artikel.FunktionsAttribute.ContainsKey("fakebestand")))
            {
                try
                {
                    artikel.LagerbestandWawi = Convert.ToDecimal( artikel.FunktionsAttribute["fakebestand"]);
                    artikel.StockPolicyWawi = true;
                }
                catch
                {
                }   
            }

            // An article with a stock policy and no stock is deactivated in its final value,
            // unless the shop can update products without a price.
            if (artikel.StockPolicy && (artikel.Lagerbestand <= decimal.Zero) && !supportedFeatures.Contains(Features.CanUpdateProductsWithoutPrice))
            {
                artikel.MultiAktiv.ValueFinal = false;
            }
            // Runs last, after the categories and the child placeholders are both in place.
            InheritCategories(wawi, shop, artikel);
            return artikel;
        }
                
        /// <summary>
        /// Vererbt die Kategorien des Vaterartikels auf alle Kinder
        /// </summary>
        /// <param name="wawi">Wawi-Verbindung</param>
        /// <param name="shop">Shop</param>
        /// <param name="artikel">Vaterartikel</param>
        public static void InheritCategories(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            // Wawi versions below the connector's minimum use the TArtikel2 logic. Newer ones copy
            // the parent's categories into every child, adding a category only when no child
            // category has the same WawiId; e.g. parent {5, 7} and child {7} give child {7, 5}.
            // The same Kategorie objects are added, not copies, and a parent category listed twice
            // is added only once because the check runs against the growing child list.
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                TArtikel2.InheritCategories(artikel);
            }
            else
            {
                if (artikel.VakoArtikel != null && artikel.Kategorien != null && artikel.Kategorien.Count > 0)
                {                
                    foreach (VakoArtikel child in artikel.VakoArtikel)
                    {                        
                        if (child.Kategorien == null)
                        {
                            child.Kategorien = new List<Kategorie>();
                        }

                        foreach (Kategorie kategorie in artikel.Kategorien)
                        {
                            if(child.Kategorien.All(k => k.WawiId != kategorie.WawiId))
                            {
                                child.Kategorien.Add(kategorie);
                            }
                        }
                    }
                }
            }
        }
    }
}
