/*
 * Builds the child-article entries (VakoArtikel) of a parent Artikel from the Wawi database and
 * writes them, together with the parent's property names, into that parent object. For Wawi
 * versions below JtlConnector.MinVersion, both public methods hand all their work to
 * TArtikel2.AddVakos. AddMinimumVakos fills only price-related fields per child. AddVakos first
 * gathers the parent's property names and then fills each child through UpdateVako, which relies
 * on those names already being on the parent. AddMinimumKonfigartikel turns the configuration
 * groups of this row into value lists with surcharges and lets GenerateMinimumVakosFromVariation
 * derive child entries from them.
 */
#region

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
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

#endregion


namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        /// <summary>
        /// Appends one VakoArtikel per active child row to artikel.VakoArtikel, setting tax, price,
        /// currency, special price and scale prices. Each step sits in its own try/catch, so a
        /// failing step logs a warning, leaves that field as it was and the next step still runs.
        /// Entries are appended without any VakoHash comparison, so a second call adds the same
        /// children again.
        /// </summary>
        public static void AddMinimumVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages,
            Dictionary<long, Artikel> knownArtikel, Artikel artikel, List<Features> supportedFeatures,
            ShopSettings shopSettings, Land steuerRelevantesLand)
        {
            // The version check decides the whole path: below MinVersion nothing after the
            // delegation runs, including the language merge below.
            var v = TVersion.GetVersion(wawi, shop);
            if (v < JtlConnector.MinVersion)
            {
                TArtikel2.AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    shopSettings);
            }
            else
            {
                // Missing languages are merged only when the article lists fewer languages than
                // are supported, and existing ones are kept. Example: article [de], supported [de,
                // en] gives [de, en]. An article already holding as many entries, even different
                // ones, is left unchanged.
                if (artikel.SupportedLanguages.Count < supportedLanguages.Count)
                {
                    foreach (var s in supportedLanguages)
                    {
                        if (!artikel.SupportedLanguages.Contains(s))
                        {
                            artikel.SupportedLanguages.Add(s);
                        }
                    }
                }

                // Counts the active rows whose VaterArtikel is this parent; rows count as active
                // when their Aktiv column is "Y".
                var cVaters = wawi.AggregateFunction<TArtikel>(0)
                    .Count(TArtikel.Columns.ID)
                    .Where(TArtikel.Columns.VaterArtikel, artikel.WawiId)
                    .Where(TArtikel.Columns.Aktiv, "Y")
                    .ExecuteInt64();

                // Exactly 10000 children still pass. Above that the exception is thrown before any
                // child is loaded, so artikel.VakoArtikel is left unchanged.
                if (cVaters > 10000)
                {
                    throw new NotSupportedException("Artikel has to many vakos(" + cVaters + ")");
                }

                // Ordering by the Sort column gives the order in which entries are appended to
                // artikel.VakoArtikel.
                var vakos = wawi.Select<TArtikel>()
                    .Where(TArtikel.Columns.VaterArtikel, artikel.WawiId)
                    .Where(TArtikel.Columns.Aktiv, "Y")
                    .OrderBy(TArtikel.Columns.Sort)
                    .Execute();

                foreach (var vako in vakos)
                {
                    // The new entry starts from the parent, with the InheritAttributeToParent
                    // setting passed through from the shop settings.
                    var vVako = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent);

                    // The tax is resolved from each child's own Steuerklasse, so children of one
                    // parent can end up with different rates.
                    var steuer = GetSteuerWithFallbackDe(wawi, shop, shopSettings, steuerRelevantesLand, vako.Steuerklasse);


                    try
                    {
                        vVako.MwSt = steuer;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Problem on adding mwst");
                        Log.Warning(ex);
                    }


                    try
                    {
                        // The gross price uses the MwSt just set; if that assignment failed, it
                        // uses whatever MwSt the entry already held.
                        vVako.Preis = JtlConnector.CalcBrutto(vako.VKNetto, vVako.MwSt);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Problem on adding preis");
                        Log.Warning(ex);
                    }

                    TWaehrung waehrung = null;

                    try
                    {
                        // The default currency is read again for every child; when none is found,
                        // OriginalWaehrung keeps its previous value.
                        waehrung = TWaehrung.GetDefault(wawi);
                        if (waehrung != null)
                            vVako.OriginalWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    try
                    {
                        // A reduced net price above zero sets both the special-price date and the
                        // gross reduced price. Zero or less sets the date to null and
                        // PreisReduziert to zero, so a later price check cannot see a stale
                        // reduction.
                        var reduced = GetNettoSonderpreis(wawi, unicorn, shop, vVako,
                            Convert.ToInt32(shopSettings.ArticleDetailsFromShop));
                        vVako.SonderpreisDatum = reduced > decimal.Zero ? GetSonderpreisDatum(wawi, shop, vVako) : null;
                        vVako.PreisReduziert = reduced > decimal.Zero
                            ? CalcBrutto(reduced, vVako.MwSt)
                            : decimal.Zero;
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Problem on adding reduced");
                        Log.Warning(ex);
                    }


                    try
                    {
                        // Scale prices are read for the same entry and with the same
                        // article-details setting as the special price.
                        vVako.StaffelPreise = TPreise.GetStaffelpreise(wawi, unicorn, shop, vVako,
                            Convert.ToInt32(shopSettings.ArticleDetailsFromShop));
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Problem on adding staffelpreis");
                        Log.Warning(ex);
                    }

                    try
                    {
                        // Replaces the Preis set above with the discounted gross price. It runs
                        // after the special and scale prices because it receives the filled vVako.
                        vVako.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, vVako);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning("Problem on set preise");
                        Log.Warning(ex);
                    }

                    // The query filters on the parent's WawiId, not the child's, so every loop
                    // pass reads the same rows. Names go into the parent's list, and after the
                    // first pass the duplicate check finds them already present.
                    var eigenschaften = wawi.Select<TEigenschaft>()
                        .Where(TEigenschaft.Columns.Artikel, artikel.WawiId)
                        .Where(TEigenschaft.Columns.Aktiv, "Y")
                        .OrderBy(TEigenschaft.Columns.Sort)
                        .Execute();
                    if (eigenschaften != null && eigenschaften.Count > 0)
                    {
                        foreach (var eigenschaft in eigenschaften)
                        {
                            EigenschaftBase eb = null;
                            try
                            {
                                // A property that fails to convert is skipped without logging.
                                eb = eigenschaft.Convert(wawi);
                            }
                            catch
                            {
                            }

                            if (eb != null)
                            {
                                // Names are compared with string.Equals, which is ordinal and
                                // case-sensitive, so "Farbe" and "farbe" are both kept.
                                if (!artikel.EigenschaftenNamen.Any(x => x.Name.Equals(eb.Name)))
                                {
                                    artikel.EigenschaftenNamen.Add(eb);
                                }
                            }
                        }
                    }


                    // Sorts the child's own name list by name. The list is replaced only when the
                    // sorted result has the same count, so a sort that yields fewer items leaves
                    // the original order.
                    if (vVako.EigenschaftenNamen.Count > 1)
                    {
                        var sortList =
                            vVako.EigenschaftenNamen.SortByProperty(e => Convert.ToString(e.Name));
                        if (sortList.Count == vVako.EigenschaftenNamen.Count)
                        {
                            vVako.EigenschaftenNamen.Clear();
                            vVako.EigenschaftenNamen.AddRange(sortList);
                        }
                    }

                    artikel.VakoArtikel.Add(vVako);
                }
            }
        }

        /// <summary>
        /// Fuller variant of AddMinimumVakos. It collects the parent's property names once, then
        /// fills each active child through UpdateVako. It also replaces an existing entry with the
        /// same VakoHash instead of adding a duplicate, so repeated calls refresh the list.
        /// </summary>
        public static void AddVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel,
            List<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand,
            ShopSettings shopSettings)
        {
            var v = TVersion.GetVersion(wawi, shop);
            if (v < JtlConnector.MinVersion)
            {
                TArtikel2.AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures,
                    shopSettings);
            }
            else
            {
                // Same active-child count and 10000 limit as in AddMinimumVakos; exceeding it
                // throws before the parent's names or children are touched.
                var cVaters = wawi.AggregateFunction<TArtikel>(0)
                    .Count(Columns.ID)
                    .Where(Columns.VaterArtikel, artikel.WawiId)
                    .Where(Columns.Aktiv, "Y")
                    .ExecuteInt64();

                if (cVaters > 10000)
                {
                    throw new NotSupportedException("Artikel has to many vakos(" + cVaters + ")");
                }

                // This must run before the child loop because UpdateVako copies
                // artikel.EigenschaftenNamen into every child and walks that list to match
                // combination values.
                var eigenschaften = wawi.Select<TEigenschaft>()
                    .Where(TEigenschaft.Columns.Artikel, artikel.WawiId)
                    .Where(TEigenschaft.Columns.Aktiv, "Y")
                    .OrderBy(TEigenschaft.Columns.Sort)
                    .Execute();
                if (eigenschaften != null && eigenschaften.Count > 0)
                {
                    foreach (var eigenschaft in eigenschaften)
                    {
                        EigenschaftBase eb = null;
                        try
                        {
                            // Conversion failures are swallowed, and the property is then simply
                            // absent from the parent's names.
                            eb = eigenschaft.Convert(wawi);
                        }
                        catch
                        {
                        }

                        if (eb != null)
                        {
                            if (!artikel.EigenschaftenNamen.Any(x => x.Name.Equals(eb.Name)))
                            {
                                artikel.EigenschaftenNamen.Add(eb);
                            }
                        }
                    }

                    // The sort only happens when property rows were found, and it covers names
                    // that were already on the parent before this call.
                    if (artikel.EigenschaftenNamen.Count > 1)
                    {
                        var sortList = artikel.EigenschaftenNamen.SortByProperty(e => Convert.ToString(e.Name));
                        if (sortList.Count == artikel.EigenschaftenNamen.Count)
                        {
                            artikel.EigenschaftenNamen.Clear();
                            artikel.EigenschaftenNamen.AddRange(sortList);
                        }
                    }
                }

                var vakos = wawi.Select<TArtikel>()
                    .Where(TArtikel.Columns.VaterArtikel, artikel.WawiId)
                    .Where(TArtikel.Columns.Aktiv, "Y")
                    .OrderBy(TArtikel.Columns.Sort)
                    .Execute();

                foreach (var tArtikelKind in vakos)
                {
                    // Each child gets a fresh entry, so data from an earlier run is never merged
                    // into it here.
                    var vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent);

                    UpdateVako(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, vakoArtikel,
                        tArtikelKind, supportedFeatures, maxPictures, steuerRelevantesLand);
                    // The hash is compared only after UpdateVako has filled the entry. On a match,
                    // the old entry is overwritten at its position so list order stays stable;
                    // otherwise the new entry is appended.
                    if (artikel.VakoArtikel.Any(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash)))
                    {
                        var vakoArtikelReference = artikel.VakoArtikel.First(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash));
                        var index = artikel.VakoArtikel.IndexOf(vakoArtikelReference);
                        if (index != -1)
                        {
                            artikel.VakoArtikel[index] = vakoArtikel;
                        }
                    }
                    else
                    {
                        artikel.VakoArtikel.Add(vakoArtikel);
                    }
                }
            }
        }

        /// <summary>
        /// Fills one child entry: copies the parent's categories and property names, loads the
        /// child row's own data, then attaches the child's property values in the default language
        /// and in each supported language.
        /// </summary>
        private static void UpdateVako(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop,
            List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel,
            VakoArtikel vakoArtikel, TArtikel tArtikelKind, List<Features> supportedFeatures, int maxPictures,
            Land steuerRelevantesLand)
        {
            // The collections are created when null so the AddRange calls and dictionary indexing
            // below cannot fail.
            if (vakoArtikel.Kategorien == null)
                vakoArtikel.Kategorien = new List<Kategorie>();
            if (vakoArtikel.EigenschaftenNamen == null)
                vakoArtikel.EigenschaftenNamen = new List<EigenschaftBase>();
            if (vakoArtikel.EigenschaftenMultiLanguage == null)
                vakoArtikel.EigenschaftenMultiLanguage = new Dictionary<Sprache, List<WertEigenschaft>>();
            // AddRange appends to whatever the entry's constructor already placed in these lists.
            vakoArtikel.Kategorien.AddRange(artikel.Kategorien);
            vakoArtikel.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);

            // Sorting happens after the copy so the child's name list follows the same name order
            // as the parent's.
            if (vakoArtikel.EigenschaftenNamen.Count > 1)
            {
                var sortList = vakoArtikel.EigenschaftenNamen.SortByProperty(e => Convert.ToString(e.Name));
                if (sortList.Count == vakoArtikel.EigenschaftenNamen.Count)
                {
                    vakoArtikel.EigenschaftenNamen.Clear();
                    vakoArtikel.EigenschaftenNamen.AddRange(sortList);
                }
            }

            // The child row writes its own data into vakoArtikel; the boolean arguments are passed
            // as fixed values.
            tArtikelKind.UpdateArtikel(wawi, unicorn, shop, supportedLanguages, knownArtikel, vakoArtikel,
                supportedFeatures, maxPictures, steuerRelevantesLand, true, false);


            // Reads the combination values of the child's EigenschaftKombi and keys them by
            // property id, so each parent property can be matched to the child's chosen value
            // below.
            var args = wawi.Select<TEigenschaftKombiWert>()
                .Where(TEigenschaftKombiWert.Columns.EigenschaftKombi, tArtikelKind.EigenschaftKombi)
                .Execute().Assoc(e => e.Eigenschaft);
            // Walks the parent's names: value properties take the child's value from the
            // combination, and free-text properties are copied as they are.
            foreach (var eigenschaft in artikel.EigenschaftenNamen)
            {
                var weigenschaft = eigenschaft as WertEigenschaft;
                var feigenschaften = eigenschaft as FreitextEigenschaft;
                // A value property without an entry in the child's combination contributes nothing
                // to this child.
                if (weigenschaft != null && args.ContainsKey(eigenschaft.WawiId))
                {
                    var kombiwert = args[eigenschaft.WawiId];
                    // A combination value whose value row is missing skips both the default and
                    // the per-language values for that property.
                    var eigenschaftswert = wawi.Select<TEigenschaftwert>()
                        .Where(TEigenschaftwert.Columns.ID, kombiwert.EigenschaftWert)
                        .ExecuteFirst();
                    if (eigenschaftswert != null)
                    {
                        // Converted with a null language; a result without Wert is not added, and
                        // a property name already present on the child is not added twice.
                        var ees = eigenschaftswert.ConvertWithImage(unicorn, wawi, shop, eigenschaft,
                            null);
                        if (ees.Wert != null)
                        {
                            var wertEigenschaftAdd = new WertEigenschaft(eigenschaft, ees);
                            if (!vakoArtikel.Eigenschaften.Any(v => v.Eigenschaft.Name.Equals(wertEigenschaftAdd.Eigenschaft.Name)))
                            {
                                vakoArtikel.Eigenschaften.Add(wertEigenschaftAdd);
                            }
                        }

                        // Per-language values are built only for languages listed on the parent.
                        // Each listed language gets a list, even an empty one.
                        if (artikel.SupportedLanguages != null)
                        {
                            foreach (var language in artikel.SupportedLanguages)
                            {
                                if (!vakoArtikel.EigenschaftenMultiLanguage.ContainsKey(language))
                                {
                                    vakoArtikel.EigenschaftenMultiLanguage[language] = new List<WertEigenschaft>();
                                }

                                var ev = new EigenschaftBase(eigenschaft, language);

                                // A language not found by its ISO code is skipped for this
                                // property.
                                var sprache = TSpracheUsed.FindByIso(wawi, language);

                                if (ev != null && sprache != null)
                                {
                                    // The translated name is looked up per property and language.
                                    // Only a non-empty translation renames the per-language copy
                                    // and triggers conversion of the value for that language.
                                    var eigenschaftSprache = wawi.Select<TEigenschaftSprache>()
                                        .Where(TEigenschaftSprache.Columns.Eigenschaft, ev.WawiId)
                                        .Where(TEigenschaftSprache.Columns.Sprache, sprache.WawiId)
                                        .ExecuteFirst();
                                    if (eigenschaftSprache != null)
                                    {
                                        var text = eigenschaftSprache.Name;
                                        if (TextUtils.HasContent(text))
                                        {
                                            ev.Name = text;
                                            var eev = eigenschaftswert.ConvertWithImage(unicorn, wawi, shop, ev, language);
                                            if (eev.Wert != null)
                                            {
                                                var wertEigenschaftAdd = new WertEigenschaft(ev, eev);
                                                // Deduplicated by the translated name within that
                                                // language's list.
                                                if (
                                                    !vakoArtikel.EigenschaftenMultiLanguage[language].Any(
                                                        v => v.Eigenschaft.Name.Equals(wertEigenschaftAdd.Eigenschaft.Name)))
                                                {
                                                    vakoArtikel.EigenschaftenMultiLanguage[language].Add(wertEigenschaftAdd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Free-text properties are appended without a duplicate check, once per entry in
                // the parent's name list.
                if (feigenschaften != null)
                {
                    vakoArtikel.FreitextEigenschaften.Add(feigenschaften);
                }
            }

            // Values are ordered by property name, with the same same-count guard as the name
            // sorts.
            if (vakoArtikel.Eigenschaften.Count > 1)
            {
                var sortList = vakoArtikel.Eigenschaften.SortByProperty(e => Convert.ToString(e.Eigenschaft.Name));
                if (sortList.Count == vakoArtikel.Eigenschaften.Count)
                {
                    vakoArtikel.Eigenschaften.Clear();
                    vakoArtikel.Eigenschaften.AddRange(sortList);
                }
            }
        }

        /// <summary>
        /// Instance method: it reads this row's Id and Steuerklasse, while artikel receives the
        /// results. With no configuration groups it changes nothing. In ART_SIMPLE mode it throws,
        /// and in ART_MIN mode it returns without changes; any other mode builds the variations.
        /// </summary>
        private void AddMinimumKonfigartikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel,
            List<Features> supportedFeatures, ShopSettings shopSettings)
        {
            // One list of values per configuration group that yields at least one active item; the
            // list order follows the group order.
            var variations = new List<List<Eigenschaftswert>>();

            var konfigitems = wawi.Select<TArtikelkonfiggruppe>().Where(TArtikelkonfiggruppe.Columns.Artikel, Id).Execute();
            if (konfigitems != null && konfigitems.Count > 0)
            {
                if (artikel != null && shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.ART_SIMPLE)
                {
                    throw new ArgumentException("Konfigartikel not supported");
                }

                if (artikel != null && shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.ART_MIN)
                {
                    return;
                }

                artikel.IsKonfiguratorartikel = true;

                foreach (var kconfigitem in konfigitems)
                {
                    // A group without a language entry is skipped entirely, including its items.
                    var kconfigitemsprache = TKonfiggruppesprache.GetLanguage(wawi, unicorn, shop, kconfigitem);
                    if (kconfigitemsprache != null)
                    {
                        var items = new List<Eigenschaftswert>();
                        // Items are read in Sort order, and that order is kept in the value list.
                        var artikels = wawi.Select<TKonfigitem>()
                            .Where(TKonfigitem.Columns.Konfiggruppe, kconfigitem.Konfiggruppe)
                            .OrderBy(TKonfigitem.Columns.Sort)
                            .Execute();

                        foreach (var tKonfigitem in artikels)
                        {
                            // Only items whose article is active produce a value; an inactive or
                            // missing article drops that item.
                            var tArtikel = wawi.Select<TArtikel>()
                                .Where(TArtikel.Columns.ID, tKonfigitem.Artikel)
                                .Where(TArtikel.Columns.Aktiv, "Y")
                                .ExecuteFirst();

                            if (tArtikel != null)
                            {
                                // The description is loaded through a temporary Artikel that
                                // carries only the item article's WawiId.
                                var artikelbeschreibung =
                                    TArtikelBeschreibung.GetComplete(wawi,
                                        new Artikel { WawiId = tArtikel.Id },
                                                Convert.ToInt32(shopSettings.ArticleDetailsFromShop),
                                        null, true);

                                // The tax row is chosen by this parent row's Steuerklasse, not the
                                // item article's, and the first matching row is used.
                                var tsteuer = wawi.Select<TSteuersatz>()
                                    .Where(TSteuersatz.Columns.Steuerklasse, Steuerklasse)
                                    .ExecuteFirst();

                                // The base surcharge of an item is the gross of its article's net
                                // selling price.
                                decimal itemPrice = JtlConnector.CalcBrutto(
                                    tArtikel.VKNetto, Steuer.GetSteuer(tsteuer.Steuersatz));

                                // When the item's Name flag is false and the item has a language
                                // entry, the item's own translated name replaces the article name.
                                if (!tKonfigitem.Name)
                                {
                                    var konfigitemsprache = TKonfigitemsprache.GetLanguage(wawi, unicorn, shop, tKonfigitem);
                                    if (konfigitemsprache != null)
                                    {
                                        if (TextUtils.HasContent(konfigitemsprache.Name))
                                        {
                                            artikelbeschreibung.Name = konfigitemsprache.Name;
                                        }
                                    }
                                }

                                // When the item's Preis flag is set, the item's price for the
                                // customer group is added on top.
                                if (tKonfigitem.Preis)
                                {
                                    var tkundengruppe = TKundenGruppe.GetOrStandard(wawi, shopSettings);

                                    if (tkundengruppe != null)
                                    {
                                        var tkonfigitemspreis = wawi.Select<TKonfigitempreis>()
                                            .Where(TKonfigitempreis.Columns.Konfigitem, tKonfigitem.Id)
                                            .Where(TKonfigitempreis.Columns.Kundengruppe, tkundengruppe.Id)
                                            .ExecuteFirst();

                                        if (tkonfigitemspreis != null)
                                        {
                                            // The tax for the item's own price is filtered to
                                            // Steuerzone 1 and the price row's own Steuerklasse;
                                            // without a match, nothing is added.
                                            var kSteuer = wawi.Select<TSteuersatz>()
                                                .Where(TSteuersatz.Columns.Steuerzone, 1)
                                                .Where(TSteuersatz.Columns.Steuerklasse, tkonfigitemspreis.Steuerklasse)
                                                .ExecuteFirst();

                                            if (kSteuer != null)
                                            {
                                                // The item price is multiplied by one plus the rate
                                                // divided by 100 and added to the base surcharge.
                                                var konfigitemprice =
                                                    tkonfigitemspreis.Preis * (1 + (kSteuer.Steuersatz / 100));
                                                itemPrice = itemPrice + konfigitemprice;
                                            }
                                        }
                                    }
                                }

                                // WawiId holds the configuration item's id, not an article id.
                                // ArtNr concatenates both numbers, so parent "100" and item "-A"
                                // give "100-A".
                                items.Add(new Eigenschaftswert
                                {
                                    WawiId = tKonfigitem.Id,
                                    Wert = artikelbeschreibung.Name,
                                    Aktiv = tArtikel.Aktiv,
                                    Aufpreis = itemPrice,
                                    ArtNr = artikel.ArtikelNummer + tArtikel.ArtNr,
                                });
                            }
                        }

                        // Only groups with at least one item become a variation and a property
                        // name, so both lists stay in step for the generator.
                        if (items.Count > 0)
                        {
                            variations.Add(items);
                            if (artikel.EigenschaftenNamen == null)
                            {
                                artikel.EigenschaftenNamen = new List<EigenschaftBase>();
                            }

                            // The property is built from an in-memory row with Id -1, and its name
                            // is then taken from the group's language entry.
                            var eigenschaft = new TEigenschaft
                            {
                                Artikel = Convert.ToInt32(artikel.WawiId),
                                Id = -1
                            };
                            var eigenschaftBase = eigenschaft.Convert(wawi);
                            eigenschaftBase.Name = kconfigitemsprache.Name;
                            if (!artikel.EigenschaftenNamen.Any(x => x.Name.Equals(eigenschaftBase.Name)))
                            {
                                artikel.EigenschaftenNamen.Add(eigenschaftBase);
                            }
                        }
                    }
                }

                // Names, including any that were already on the parent, are sorted once after all
                // groups are processed.
                if (artikel.EigenschaftenNamen.Count > 1)
                {
                    var sortList = artikel.EigenschaftenNamen.SortByProperty(e => Convert.ToString(e.Name));
                    if (sortList.Count == artikel.EigenschaftenNamen.Count)
                    {
                        artikel.EigenschaftenNamen.Clear();
                        artikel.EigenschaftenNamen.AddRange(sortList);
                    }
                }

                // Builds child entries from the collected variations; a null result adds nothing.
                var minvakos = GenerateMinimumVakosFromVariation(wawi, unicorn, shop, artikel, variations);

                if (minvakos != null)
                {
                    foreach (var minvako in minvakos)
                    {
                        foreach (var wertEigenschaft in minvako.Eigenschaften)
                        {
                            // Every value on a generated entry is marked active, regardless of the
                            // Aktiv value copied from the item article.
                            wertEigenschaft.Wert.Aktiv = true;
                        }

                        // Unlike AddVakos, an existing entry with the same hash is kept and the
                        // generated one is dropped.
                        if (!artikel.VakoArtikel.Any(vako => vako.VakoHash.Equals(minvako.VakoHash)))
                        {
                            artikel.VakoArtikel.Add(minvako);
                        }
                    }
                }
            }
        }
    }
}
