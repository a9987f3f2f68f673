/*
 * Fills a shop-facing Artikel from this Wawi article row, using settings loaded through the
 * unicorn connection and lookups against the wawi connection. AddBasicProperties runs a long fixed
 * sequence of steps. Nearly every step has its own try/catch that logs a warning and moves on, so
 * a failing step leaves its properties at their previous values while later steps still run. The
 * order carries dependencies: the language list is settled before descriptions, MwSt before the
 * gross and reduced prices, FunktionsAttribute before the delivery-time additions, the stock
 * figure before the stock-based activity rules, and the first gross price is later overwritten by
 * the discounted one.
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
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable {
    public partial class TArtikel : WawiTable {
        #region Methods

        /// <summary>
        /// Writes the basic properties onto the caller's artikel in place and returns nothing.
        /// Three settings objects are used: shop settings, global settings and marketplace
        /// settings. isVako is passed on to the description step only. filterArtikelList switches
        /// the drop-shipping and storage-place lookups on or off. supportedFeatures controls GTIN
        /// padding and whether out-of-stock articles are forced inactive.
        /// </summary>
        public void AddBasicProperties(
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            UShop shop,
            Artikel artikel,
            List<Sprache> supportedLanguages,
            List<Features> supportedFeatures,
            int maxPictures,
            List<FilterArtikel> filterArtikelList,
            Land steuerRelevantesLand,
            bool isVako = false
            ) {

            #region try catch Block 1

            // Identity and simple fields come first because later lookups such as attributes,
            // suppliers and stock query the wawi by artikel.WawiId.
            try {

                artikel.WawiId = Id;
                artikel.ArtikelPuffer = Puffer;
                artikel.Bearbeitungszeit = Bearbeitungszeit;
                artikel.MaxArtikelBilderCount = maxPictures;

            } catch (Exception ex) {
                Log.Warning("Problem on adding first basic properties");
                Log.Warning(ex);
            }

            #endregion

            // These are shop-specific settings. They drive most of the No* switches below and are
            // checked for null in only some steps.
            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

            // A null language list becomes empty so the fallbacks below can add to it. When no
            // languages are disallowed, the caller's list object itself is used, so the additions
            // below also appear in it.
            if (supportedLanguages == null) supportedLanguages = new List<Sprache>();
            // Except builds a new list without the disallowed languages, relying on Sprache
            // equality, and also drops duplicates.
            if (shopSettings?.DisallowedLanguages != null)
                supportedLanguages = supportedLanguages.Except(shopSettings.DisallowedLanguages).ToList();

            //no detected language for shop, add standard language
            if (supportedLanguages.Count == 0) {
                // The fallback order is: shop languages minus disallowed, then the Wawi standard
                // language, then German marked as standard.
                supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
            }

            if (supportedLanguages.Count == 0) {
                //Default
                var sprache = Sprache.Deutsch;
                sprache.Standard = true;
                supportedLanguages.Add(sprache);
            }

            try {
                // Guarantees at least one language is marked standard. When none is, the first
                // entry is promoted, for example [en, fr] makes en the standard.
                if (!supportedLanguages.Any(sprache => sprache.Standard)) {
                    supportedLanguages.First().Standard = true;
                }
            } catch (Exception ex) {
                Log.Warning(ex);
            }

            #region basic properties

            #region kategorien


            try {
                // Categories are resolved with both connections and the shop settings. A failure
                // only skips categories.
                TKategorie.AddKategorien(wawi, unicorn, artikel, shop, shopSettings);
            } catch (Exception ex) {
                Log.Warning("Problem on adding categories");
                Log.Warning(ex);
            }

            #endregion

            // These are global settings, then settings for the shop's marketplace. They are loaded
            // outside any try, so an exception here ends the whole method.
            var settings = SettingsConnector.LoadSettings(unicorn);
            var marketplaceSettings = SettingsConnector.LoadSettings(unicorn, shop.Marketplace);

            // The cast to int drops any fractional part of the global buffer.
            artikel.GlobalPuffer = (int)settings.GlobalPuffer;


            Grundpreis grundpreis = null;
            try {
                // A base price is built only when VPE is set and a measure unit id exists.
                // Otherwise artikel.Grundpreis ends up null.
                if (VPE && MassEinheit > 0) {
                    var massEinheitStruct = wawi.Select<TMassEinheit>()
                        .Where(TMassEinheit.Columns.Id, MassEinheit)
                        .ExecuteFirst();
                    // The first base price uses the article's own unit display code and MassMenge,
                    // for example 500 with the code for grams.
                    grundpreis = VPE && massEinheitStruct != null && TextUtils.HasContent(massEinheitStruct.DisplayCode)
                        ? Grundpreis.Create(
                            massEinheitStruct.DisplayCode,
                            (double)MassMenge
                            )
                        : null;
                    // It is converted to a separate base-price unit only when one is set, it
                    // differs from the measure unit, and it has a display code.
                    if (grundpreis != null && GrundPreisEinheit > 0) {
                        var grundpreisMassEinheitStruct = wawi.Select<TMassEinheit>()
                            .Where(TMassEinheit.Columns.Id, GrundPreisEinheit)
                            .ExecuteFirst();
                        if (grundpreisMassEinheitStruct != null &&
                            MassEinheit != GrundPreisEinheit && TextUtils.HasContent(grundpreisMassEinheitStruct.DisplayCode)) {
                            var m = (double)MassMenge;
                            // Each unit is reduced to its reference unit, or to itself if it has
                            // none. Conversion happens only when both share that reference.
                            var jtlMEInt = massEinheitStruct.BezugsMassEinheit > 0 ? massEinheitStruct.BezugsMassEinheit : massEinheitStruct.Id;
                            var jtlGPMEInt = grundpreisMassEinheitStruct.BezugsMassEinheit > 0 ? grundpreisMassEinheitStruct.BezugsMassEinheit : grundpreisMassEinheitStruct.Id;
                            // Worked example: MassMenge 500, measure unit referencing kg with
                            // factor 0.001, base unit kg without reference. Then m = 500 × 0.001 =
                            // 0.5 in the kg code. If the base unit instead referenced kg with
                            // factor 0.1, then m = 0.5 / 0.1 = 5. When the references differ, the
                            // first base price is kept.
                            if (jtlMEInt == jtlGPMEInt) {
                                if (massEinheitStruct.BezugsMassEinheit > 0) m = (double)MassMenge * (double)massEinheitStruct.BezugsMassEinheitFaktor;
                                if (grundpreisMassEinheitStruct.BezugsMassEinheit > 0) m = m / (double)grundpreisMassEinheitStruct.BezugsMassEinheitFaktor;
                                var newGrundpreis = Grundpreis.Create(
                                    grundpreisMassEinheitStruct.DisplayCode,
                                    m
                                    );
                                // If Create returns null for the converted value, the unconverted
                                // base price stays.
                                if (newGrundpreis != null) grundpreis = newGrundpreis;
                            } 
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding grundpreis");
                Log.Warning(ex);
            }

            #region beschreibung

            try {
                // Descriptions are loaded per supported language. The shop's
                // ArticleDetailsFromShop setting is passed as an int, together with isVako.
                TArtikelBeschreibung.UpdateBeschreibung(wawi, artikel, supportedLanguages, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), isVako);
            } catch (Exception ex) {
                Log.Warning("Problem on update beschreibung");
                Log.Warning(ex);
            }

            #endregion

            try {
                // Swaps long and short description when the shop asks for it: first the single
                // strings, then the per-language dictionaries.
                if (shopSettings.SwitchKurzBeschreibungToBeschreibung) {
                    var tmp = artikel.Beschreibung;
                    artikel.Beschreibung = artikel.KurzBeschreibung;
                    artikel.KurzBeschreibung = tmp;

                    if (artikel.KurzBeschreibungen != null && artikel.Beschreibungen != null) {
                        var changed = new Dictionary<Sprache, string>();
                        // A language is swapped only when its short text has content and a long
                        // text exists for it. Other languages keep both texts unchanged.
                        foreach (var kb in artikel.KurzBeschreibungen) {
                            if (kb.Value.HasContent() && artikel.Beschreibungen.ContainsKey(kb.Key)) {
                                var b = artikel.Beschreibungen[kb.Key];
                                artikel.Beschreibungen[kb.Key] = kb.Value;
                                // The old long texts are collected and written back after the
                                // loop, so KurzBeschreibungen is not modified while it is being
                                // enumerated.
                                changed[kb.Key] = b;
                            }
                        }
                        if (changed.Count > 0) {
                            foreach (var change in changed) {
                                artikel.KurzBeschreibungen[change.Key] = change.Value;
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // This warning is logged together with the shop, unlike most others in this
                // method.
                Log.Warning(ex, shop);
            }

            #region try catch Block 2

            try {
                artikel.LastCheck = TimeStamp;
                artikel.LastChange = Mod;
                // Shop assignments are looked up from the wawi for this artikel.
                artikel.Shops = TArtikelShop.GetShops(wawi, artikel);
                artikel.ArtikelNummer = ArtNr;


                // Customs tariff number and country of origin are copied unless the shop
                // suppresses them. Suppressed values keep whatever artikel already held.
                if (!shopSettings.NoTaric) {
                    artikel.Taric = Taric;
                }

                if (!shopSettings.NoHerkunftsland) {
                    artikel.Herkunftsland = Herkunftsland;
                }

            } catch (Exception ex) {
                Log.Warning("Problem on adding second basic properties");
                Log.Warning(ex);
            }

            #endregion

            #region versandklasse

            try {
                artikel.VersandKlasse = Versandklasse;
            } catch (Exception ex) {
                Log.Warning("Problem on adding basic properties versandklasse");
                Log.Warning(ex);
            }

            #endregion


            // Tax is resolved outside any try, so an exception from this call ends the method. It
            // runs before the price steps that use artikel.MwSt.
            var mwst = GetSteuerWithFallbackDe(wawi, shop, shopSettings, steuerRelevantesLand, Steuerklasse);


            #region liefertstatus

            TLieferStatus lieferStatus = null;
            try {
                // Looks up the Wawi's standard language so the delivery-status text comes from
                // that language's row.
                var defaultLanguage = wawi.Select<TSpracheUsed>()
                    .ExplicitColumns(TSpracheUsed.Columns.ID)
                    .Where(TSpracheUsed.Columns.Standard, 1)
                    .ExecuteFirst();

                if (defaultLanguage != null) {
                    lieferStatus = wawi.Select<TLieferStatus>()
                        .Where(TLieferStatus.Columns.ID, LieferStatus)
                        .Where(TLieferStatus.Columns.Sprache, defaultLanguage.Id)
                        .ExecuteFirst();
                } else {
                    // Without a standard language, the first row for the status id is taken, in
                    // whatever language it happens to be.
                    lieferStatus = wawi.Select<TLieferStatus>()
                        .Where(TLieferStatus.Columns.ID, LieferStatus)
                        .ExecuteFirst();
                }

                // An empty status object stands in when no row exists, so the name reads below do
                // not hit null. If the query throws, lieferStatus stays null and those reads fail
                // into their own catch blocks.
                if (lieferStatus == null) {
                    lieferStatus = new TLieferStatus();
                }
            } catch (Exception ex) {
                Log.Warning("Problem on getting tLieferstatus");
                Log.Warning(ex);
            }

            #endregion

            #region Mwst

            try {
                artikel.MwSt = mwst;
            } catch (Exception ex) {
                Log.Warning("Problem on adding mwst");
                Log.Warning(ex);
            }

            #endregion

            #region preis

            try {
                // First gross price from net VK and MwSt. It is overwritten near the end by the
                // discounted price, so it only remains when that later step fails.
                artikel.Preis = JtlConnector.CalcBrutto(VKNetto, artikel.MwSt);
            } catch (Exception ex) {
                Log.Warning("Problem on adding preis");
                Log.Warning(ex);
            }

            #endregion

            TWaehrung standardWaehrung = null;

            try {
                // The default currency's ISO mapping sets OriginalWaehrung here, and the same
                // object supplies EAMapping further down.
                standardWaehrung = TWaehrung.GetDefault(wawi);
                if (standardWaehrung != null)
                    artikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(standardWaehrung.EAMapping);
            } catch (Exception ex) {
                Log.Warning(ex);
            }

            #region UVP

            try {
                artikel.PreisUvp = UVP;
            } catch (Exception ex) {
                Log.Warning("Problem on adding uvp");
                Log.Warning(ex);
            }

            // NoUvp zeroes the RRP after it was set, and unlike most steps this check tolerates
            // null shop settings.
            if (shopSettings != null && shopSettings.NoUvp) {
                artikel.PreisUvp = 0;
            }

            #endregion
            #region sonderpreis

            try {
                // The special price is read as a net value. When it is 0 or below, there is no
                // special-price date and PreisReduziert is 0. Otherwise the gross is computed with
                // the MwSt set above.
                var nettoSonderpreis = GetNettoSonderpreis(
                        wawi,
                        unicorn,
                        shop,
                        artikel,
                        Convert.ToInt32(shopSettings.ArticleDetailsFromShop)
                        );
                artikel.SonderpreisDatum = nettoSonderpreis > 0 ? GetSonderpreisDatum(
                        wawi,
                        shop,
                        artikel
                        )
                    : null;
                artikel.PreisReduziert = nettoSonderpreis > 0
                    ? CalcBrutto(nettoSonderpreis, artikel.MwSt)
                    : default(decimal);
            } catch (Exception ex) {
                Log.Warning("Problem on adding reduced");
                Log.Warning(ex);
            }

            #endregion

            #region staffelpreise

            try {
                // Tiered prices are fetched with the same ArticleDetailsFromShop value used for
                // the descriptions.
                artikel.StaffelPreise = TPreise.GetStaffelpreise(
                    wawi,
                    unicorn,
                    shop,
                    artikel,
                    Convert.ToInt32(shopSettings.ArticleDetailsFromShop)
        );
            } catch (Exception ex) {
                Log.Warning("Problem on adding staffelpreis");
                Log.Warning(ex);
            }

            #endregion


            #region hersteller

            try {
                artikel.Hersteller = THersteller.GetHersteller(wawi, Hersteller);
            } catch (Exception ex) {
                Log.Warning("Problem on adding hersteller");
                Log.Warning(ex);
            }

            // NoHersteller replaces the manufacturer with an empty object rather than null.
            if (shopSettings != null && shopSettings.NoHersteller) artikel.Hersteller = new Draderel.Common.Interface.Hersteller();

            #endregion

            #region bearbeitungszeit

            try {
                // Bearbeitungszeit is assigned again here. It was already set in the first block,
                // and the delivery-time sum below reads it from artikel.
                artikel.Bearbeitungszeit = Bearbeitungszeit;
            } catch (Exception ex) {
                Log.Warning("Problem on adding bearbeitungszeit");
                Log.Warning(ex);
            }

            #endregion

            #region stockpolicywawi

            try {
                // Stock is managed from the Wawi side only when stock keeping is active and
                // negative stock is not allowed.
                artikel.StockPolicyWawi = LagerAktiv && !LagerKleinerNull;
            } catch (Exception ex) {
                Log.Warning("Problem on adding stockpolicy from lageraktiv and lagerkleinernull");
                Log.Warning(ex);
            }

            #endregion

            #region funktionsattribut

            try {
                // Function attributes for the shop's marketplace are loaded here. Several later
                // steps read keys from this dictionary.
                artikel.FunktionsAttribute = TArtikelAttribut.GetAttributes(wawi, shop.Marketplace, artikel.WawiId);
            } catch (Exception ex) {
                Log.Warning("Problem on adding funktionsattribute");
                Log.Warning(ex);
            }

            #endregion

            #region funktionsattribut multiLanguage

            try {
                artikel.FunktionsAttributeMultiLanguage = TArtikelAttribut.GetAttributesByLanguage(wawi, shop.Marketplace, artikel.WawiId);
            } catch (Exception ex) {
                Log.Warning("Problem on adding funktionsattribute multilanguage");
                Log.Warning(ex);
            }

            #endregion

            // Stock is read outside any try, so an exception here ends the method.
            var lagerbestand = VLagerbestandEx.GetLagerbestand(wawi, artikel);

            #region lagerbestand

            try {
                // Negative stock is clamped to zero for LagerbestandWawi. The unclamped value is
                // still used for the out-of-stock delivery days.
                artikel.LagerbestandWawi = lagerbestand > 0 ? lagerbestand : decimal.Zero;
            } catch (Exception ex) {
                Log.Warning("Problem on adding lagerbestand");
                Log.Warning(ex);
            }

            #endregion

            #region LieferStatusName

            try {
                artikel.Lieferstatus = lieferStatus.Name;
            } catch (Exception ex) {
                Log.Warning("Problem on adding lieferstatusname");
                Log.Warning(ex);
            }


            #endregion

            #region Lieferzeit

            try {
                // The base delivery time comes from the global status-name mapping, defaulting to
                // 0. When the name is empty, Lieferzeit is not reset here, so the additions below
                // build on the value artikel already held.
                if (TextUtils.HasContent(lieferStatus.Name)) {
                    var mapping = settings.Lieferzeit;
                    artikel.Lieferzeit = (int)mapping.Get(lieferStatus.Name, 0);
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding lieferzeitmapping");
                Log.Warning(ex);
            }

            try {
                if (artikel.FunktionsAttribute != null) {
                    // Each addition below adds to Lieferzeit. Example: mapping 2, processingtime
                    // "1", Bearbeitungszeit 1, and stock 0 with LiefertageWennAusverkauft 3 gives
                    // 2 + 1 + 1 + 3 = 7 before the remaining additions. A processingtime value
                    // that cannot be converted is silently ignored.
                    if (artikel.FunktionsAttribute.ContainsKey("processingtime")) {
                        try {
                            artikel.Lieferzeit += Convert.ToInt32(artikel.FunktionsAttribute["processingtime"]);
                        } catch {
                            //no op
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding processingtime");
                Log.Warning(ex);
            }

            try {
                artikel.Lieferzeit += Convert.ToInt32(artikel.Bearbeitungszeit);
            } catch (Exception ex) {
                Log.Warning("Problem on adding bearbeitungszeit");
                Log.Warning(ex);
            }

            try {
                // Out-of-stock days are added when the total stock read above is 0 or below.
                if (lagerbestand <= 0) {
                    artikel.Lieferzeit += LiefertageWennAusverkauft;
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding delivery time on low stock");
                Log.Warning(ex);
            }

            try {
                // When low-stock lead times are enabled, the local stock rather than the total is
                // compared with the threshold, for example local 2 against threshold 5.
                if (settings.IncreaseDeliveryTimeOnLowStock) {
                    var mindestalarm = settings.LowStockIncreaseThreshold;
                    var nLokalerBestand = VLagerbestandEx.GetLokalerBestand(wawi, artikel);
                    if (nLokalerBestand <= (decimal)mindestalarm) {
                        // Only the standard supplier is considered. Without one, nothing is added.
                        var tliefartikel = wawi.Select<TLiefartikel>()
                            .Where(TLiefartikel.Columns.ArtikelKArtikel, artikel.WawiId)
                            .Where(TLiefartikel.Columns.Standard, 1)
                            .ExecuteFirst();
                        if (tliefartikel != null) {
                            // The average lead time is rounded with Math.Round's default to-even
                            // rule, so 2.5 gives 2 and 3.5 gives 4. MathUtils.MinGreaterZero
                            // chooses between that and the configured lead time.
                            var durchschnlieferzeit = Convert.ToInt32(Math.Round(tliefartikel.DurchschnittlicheLieferzeit));
                            var lieferzeit = tliefartikel.Lieferzeit;
                            artikel.Lieferzeit += MathUtils.MinGreaterZero(lieferzeit, durchschnlieferzeit);
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding delivery time on low stock");
                Log.Warning(ex);
            }
            try {
                if (artikel.FunktionsAttribute != null) {
                    if (artikel.FunktionsAttribute.ContainsKey("deliverytimeaddition")) {
                        try {
                            var deliverytimeaddition = Convert.ToInt32(artikel.FunktionsAttribute["deliverytimeaddition"]);
                            // Only positive attribute additions count, and values that cannot be
                            // converted are ignored.
                            if(deliverytimeaddition > 0) {
                                artikel.Lieferzeit += deliverytimeaddition;
                            }                            
                        } catch {
                            //no op
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding fktrattr deliverytimeaddition");
                Log.Warning(ex);
            }

            try {
                if(shopSettings.DeliveryTimeShopAddition > 0) {
                    try {
                        artikel.Lieferzeit += Convert.ToInt32(shopSettings.DeliveryTimeShopAddition);
                    } catch {
                        //no op
                    }
                }                
            } catch (Exception ex) {
                Log.Warning("Problem on adding shop deliverytime addition");
                Log.Warning(ex);
            }

            try {
                if (marketplaceSettings != null) {
                    // The extra days per shipping class come from the marketplace settings,
                    // defaulting to 0 when the class has no entry.
                    var additional = marketplaceSettings.VersandKlassenLieferzeitAddMapping.Get(artikel.VersandKlasse, 0L);
                    if (additional > 0) {
                        try {
                            artikel.Lieferzeit += Convert.ToInt32(additional);
                        } catch {
                            //no op
                        }
                    }
                }                
            } catch (Exception ex) {
                Log.Warning("Problem on adding shop deliverytime addition by shippingClass");
                Log.Warning(ex);
            }

            #endregion

            TLiefartikel dropShippingSupplier = null;

            try {
                if (filterArtikelList != null) {
                    // Suppliers are looked up only when a drop-shipping export filter is present.
                    // With stock policy on, the supplier must report stock above 0. Otherwise any
                    // drop-shipping supplier counts.
                    if (filterArtikelList.Any(filter => filter.Type == (int)ExportFilterType.DropShipping)) {
                        if (artikel.StockPolicy) {
                            dropShippingSupplier = wawi.Select<TLiefartikel>()
                                .Where(TLiefartikel.Columns.ArtikelKArtikel, artikel.WawiId)
                                .Where(TLiefartikel.Columns.DropShipping, 1)
                                .Where(TLiefartikel.Columns.Lagerbestand, ">", 0)
                                .ExecuteFirst();
                        } else {
                            dropShippingSupplier = wawi.Select<TLiefartikel>()
                                .Where(TLiefartikel.Columns.ArtikelKArtikel, artikel.WawiId)
                                .Where(TLiefartikel.Columns.DropShipping, 1)
                                .ExecuteFirst();
                        }
                    }
                }

                // The flag becomes false whenever no supplier was found, including when there are
                // no filters at all.
                artikel.HatDropshippingLieferant = dropShippingSupplier != null;
            } catch (Exception ex) {
                Log.Warning("Problem on adding dropshipping");
                Log.Warning(ex);
            }

            try {
                // A VakoArtikel without its own drop-shipping supplier inherits its parent's flag.
                if (artikel.HatDropshippingLieferant == false) {
                    if (artikel is VakoArtikel) {
                        if (artikel.Parent != null) {
                            artikel.HatDropshippingLieferant = artikel.Parent.HatDropshippingLieferant;
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning(ex);
            }

            // The list is created only if missing, so entries the caller already put in it are
            // kept and added to.
            if (artikel.Lager == null) {
                artikel.Lager = new List<int>();
            }

            try {
                if (filterArtikelList != null) {
                    // Warehouses are collected only under a storage-place export filter. A
                    // warehouse is added once per matching place with stock above 0 in it, so
                    // several places in one warehouse add it repeatedly.
                    if (filterArtikelList.Any(filter => filter.Type == (int)ExportFilterType.WarenLagerPlatzArtikel)) {
                        var warenLagerPlatzArtikels = wawi.Select<TWarenLagerPlatzArtikel>()
                            .Where(TWarenLagerPlatzArtikel.Columns.Artikel, artikel.WawiId)
                            .Execute();
                        var warenLagerPlatze = wawi.Select<TWarenLagerPlatz>()
                            .WhereIn(TWarenLagerPlatz.Columns.ID, warenLagerPlatzArtikels.Select(twpa => twpa.Id))
                            .Execute();
                        if (warenLagerPlatzArtikels != null) {
                            foreach (var warenLagerPlatzArtikel in warenLagerPlatzArtikels) {
                                try {
                                    var warenLagerPlatz = warenLagerPlatze.FirstOrDefault(twpa => twpa.Id == warenLagerPlatzArtikel.Id);
                                    if (warenLagerPlatz != null) {
                                        if (VLagerbestandProLager.GetLagerbestand(wawi, artikel, warenLagerPlatz.WarenLager) > 0) {
                                            artikel.Lager.Add(warenLagerPlatz.WarenLager);
                                        }
                                    }
                                } catch {
                                    //no op
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on adding warenlagerplatzartikel");
                Log.Warning(ex);
            }

            #region basic properties 4

            try {
                artikel.EkNetto = EKNetto;
                artikel.LagerAktiv = LagerAktiv;
                // Minimum order quantity and order interval are copied unless suppressed.
                // Suppressed values keep artikel's previous ones.
                if (!shopSettings.NoMindestbestellmenge) {
                    artikel.MindestBestellMenge = (double)Mindestbestellmaenge;
                }
                if (!shopSettings.NoAbnahmeintervall) {
                    artikel.Staffelung = (double)Abnahmeintervall;
                }
                artikel.Grundpreis = grundpreis;
                artikel.Homepage = TopArtikel;
                if (!shopSettings.NoEan) {
                    // With UseUpcInsteadEan set, the UPC is used, or an empty string when UPC is
                    // also suppressed. Otherwise the barcode is used.
                    artikel.Ean = shopSettings.UseUpcInsteadEan
                        ? (!shopSettings.NoUpc ? UPC : string.Empty)
                        : Barcode;
                }

                try {
                    if (TextUtils.HasContent(artikel.Ean)) {
                        // Short codes are left-padded with zeros, for example "123456789012"
                        // becomes "0123456789012" for 13 digits. When both features are present,
                        // the 14-digit padding wins because it runs second.
                        if (supportedFeatures.Contains(Features.magicProductGTIN)) {
                            if (artikel.Ean.Length < 13) {
                                artikel.Ean = artikel.Ean.PadLeft(13, '0');
                            }
                        }

                        if (supportedFeatures.Contains(Features.magicProductGTIN14)) {
                            if (artikel.Ean.Length < 14) {
                                artikel.Ean = artikel.Ean.PadLeft(14, '0');
                            }
                        }
                    }
                } catch (Exception ex) {
                    Log.Warning(ex, shop);
                }

                if (!shopSettings.NoIsbn) {
                    artikel.Isbn = ISBN;
                }

                if (!shopSettings.NoHan) {
                    //mpn is han
                    artikel.Mpn = HAN;
                }

                artikel.Asin = ASIN;
                if (shopSettings.NoHtml) {
                    try {
                        artikel.Beschreibung = HtmlUtils.StripHtml(artikel.Beschreibung);
                        artikel.KurzBeschreibung = HtmlUtils.StripHtml(artikel.KurzBeschreibung);
                    } catch (Exception ex) {
                        Log.Warning(ex, shop);
                    }
                }
                // The note carries the Wawi id and the local time in dd.MM.yyyy HH:mm:ss. The
                // colons are escaped so they are not read as format separators.
                artikel.Anmerkung = $"kArtikel:{Id}   letztes Update: {DateTime.Now:dd.MM.yyyy HH\\:mm\\:ss}";
                artikel.WawiAnmerkung = Anmerkung;
                artikel.Suchbegriffe = Suchbegriffe;
                artikel.ArtikelGewicht = (float)ArtGewicht;
                artikel.VersandGewicht = (float)Gewicht;
                // Each dimension is converted on its own with failures not logged, so one bad
                // value does not block the others.
                ExceptionUtils.DoCatched(
                    () => {
                        artikel.Breite = Convert.ToSingle(Breite);
                    }, false, Log.LogLevel.None);
                ExceptionUtils.DoCatched(
                    () => {
                        artikel.Hoehe = Convert.ToSingle(Hoehe);
                    }, false, Log.LogLevel.None);
                ExceptionUtils.DoCatched(
                    () => {
                        artikel.Laenge = Convert.ToSingle(Laenge);
                    }, false, Log.LogLevel.None);
                // The release date needs both the global release-date check and the shop not
                // suppressing it.
                if (settings.CheckArticleReleaseDate && !shopSettings.NoErscheinungsdatum) {
                    artikel.ErscheinungsDatum = Erscheinungsdatum;
                }
            } catch (Exception ex) {
                Log.Warning("Problem on fourth basic properties");
                Log.Warning(ex);
            }
            
            try {
                if (standardWaehrung != null) {
                    artikel.EAMapping = standardWaehrung.EAMapping;
                }
            } catch (Exception ex) {
                Log.Warning("Problem on get waehrung");
                Log.Warning(ex);
            }

            try {
                // Replaces the earlier gross price with the discounted one from TPreise. If this
                // fails, the CalcBrutto value from above remains.
                artikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, artikel);
            } catch (Exception ex) {
                Log.Warning("Problem on set preise");
                Log.Warning(ex);
            }

            try {
                artikel.MultiAktiv.ValueWawi = Aktiv;

                if (!Aktiv) {
                    artikel.InactiveReason = "Inaktiv in JTL - Wawi";
                }

                // When artikel reports no stock policy and its stock floors to 0, for example 0.7,
                // the shop's default stock is used instead.
                if (artikel.StockPolicy == false && Math.Floor(artikel.Lagerbestand) == 0) {
                    artikel.LagerbestandWawi = (decimal)shopSettings.NoStockPolicyDefaultStock;
                }

                // A fakebestand attribute overrides the stock and forces Wawi stock policy on. A
                // value that cannot be converted is ignored.
                if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("fakebestand")) {
                    try {
                        artikel.LagerbestandWawi = Convert.ToDecimal(
                            artikel.FunktionsAttribute["fakebestand"]
                            );
                        artikel.StockPolicyWawi = true;
                    } catch {
                        //no op
                    }
                }

                //Marketplace supports no deactivation points
                if (artikel.StockPolicy && artikel.Lagerbestand <= 0) {
                    // Managed stock at or below 0 forces the final active flag to false, and the
                    // reason text replaces any earlier one.
                    if (!supportedFeatures.Contains(Features.magicSyncDeactivationPoints)) {
                        artikel.MultiAktiv.ValueFinal = false;
                        artikel.InactiveReason = "Bestandsverwaltung aktiv und Bestand <= 0 und Marktplatz unterstützt keine Bestandsverwaltung <= 0";
                    }
                }
            } catch (Exception ex) {
                Log.Warning("Problem on last add basic properties");
                Log.Warning(ex);
            }

            #endregion

            #endregion
        }

        #endregion
    }
}
