/*
 * Builds variant child records for a parent article from the JTL-Wawi database, and finds Wawi
 * articles that match a given article. LoadVakos reads each active child of the parent in sort
 * order and fills a VakoArtikel with its combination property values, descriptions, media, images,
 * stock, tax, prices, identifiers and base price. It hands each finished VakoArtikel to the
 * caller's onVako callback instead of returning a list. For Wawi databases older than
 * JtlConnector.MinVersion it delegates wholly to the older Table.TArtikel2 mapping. GetArtikel
 * runs a cascade of lookups (EAN, WawiId, article number with a manufacturer-number fallback,
 * name, manufacturer) and merges their results; each lookup turns VStandardArtikel rows into
 * Artikel objects and logs and skips rows that fail to convert.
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
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    ///     Repräsentiert die tArtikel-Tabelle des JTL-Wawi-Mandantens
    /// </summary>
    // ReSharper disable once InheritdocConsiderUsage
    public partial class TArtikel : WawiTable
    {
        #region Import

        /// <summary>
        /// Konvertiert ein WawiArtikel in einen UnicornArtikel
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="shop"></param>
        /// <param name="artikel"></param>
        /// <param name="onVako"></param>
        /// <param name="supportedFeatures"></param>
        /// <param name="shopSettings"> </param>
        /// <param name="steuerRelevantesLand"></param>
        /// <param name="supportedLanguages"></param>
        /// <returns></returns>
        public static void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, 
            Artikel artikel, Action<VakoArtikel> onVako, List<Features> supportedFeatures, ShopSettings shopSettings, 
            Land steuerRelevantesLand, List<Sprache> supportedLanguages)
        {
            // Altes Mapping nutzen wenn Jtl-Wawi älter als MinVersion

            Version version = TVersion.GetVersion(wawi, shop);

            // The version check comes first; older databases take the legacy path and nothing
            // below runs for them.
            if (version < JtlConnector.MinVersion)
            {
                Table.TArtikel2.LoadVakos(wawi, unicorn, shop, artikel, onVako, supportedFeatures, shopSettings);
                return;
            }

            // Kinder vom Artikle Laden
            List<TArtikel> artikelDatas = wawi.Select<TArtikel>().Where(Columns.VaterArtikel, artikel.WawiId).
                Where(Columns.Aktiv, "Y").OrderBy(Columns.Sort).Execute();

            // A parent without active children produces no callback at all, so the caller simply
            // receives nothing.
            if (artikelDatas.Count == 0)
            {
                return;
            }

            // Each iteration builds one VakoArtikel on its own and ends by calling onVako, so the
            // callback fires once per active child, in the Sort order of the query.
            foreach (TArtikel tArtikelKind in artikelDatas)
            {
                // Combination values of this child keyed by property; Assoc builds a
                // dictionary, so duplicate keys depend on Assoc's handling.
                Dictionary<long, TEigenschaftKombiWert> eigenschaftKombiWerte = wawi.Select<TEigenschaftKombiWert>().
                    Where(TEigenschaftKombiWert.Columns.EigenschaftKombi, tArtikelKind.EigenschaftKombi).Execute().
                    Assoc(p => p.Eigenschaft);

                // A fresh VakoArtikel is created from the parent for every child, and the shop's
                // InheritAttributeToParent setting is passed into it.
                VakoArtikel vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent);

                // Erstmal nur die globalen Eigenschaften (ohne Sprachabhängigkeit) einladen
                foreach (EigenschaftBase eigenschaft in artikel.EigenschaftenNamen)
                {
                    // The parent's property list drives this loop. Each entry is cast both ways;
                    // whichever kind it is not yields null, so at most one of the two branches
                    // below acts on it.
                    WertEigenschaft wertEigenschaft = eigenschaft as WertEigenschaft;
                    FreitextEigenschaft freitextEigenschaft = eigenschaft as FreitextEigenschaft;

                    // Only properties found in this child's combination produce an entry.
                    if ((wertEigenschaft != null) && (eigenschaftKombiWerte.ContainsKey(eigenschaft.WawiId)))
                    {
                        // The combination value holds only the id of the property value, so the
                        // value row itself is read by that id next.
                        TEigenschaftKombiWert kombiWert = eigenschaftKombiWerte[eigenschaft.WawiId];

                        TEigenschaftwert eigenschaftwert = wawi.Select<TEigenschaftwert>()
                            .Where(TEigenschaftwert.Columns.ID, kombiWert.EigenschaftWert).ExecuteFirst();

                        if (eigenschaftwert != null)
                        {
                            // The value is first converted with no language (null) for the
                            // language-neutral Eigenschaften list; a conversion whose Wert is null
                            // is dropped.
                            Eigenschaftswert wert = eigenschaftwert.ConvertWithImage(unicorn, wawi, shop, eigenschaft, null);
                            if (wert.Wert != null)
                            {
                                WertEigenschaft wertEigenschaftAdd = new WertEigenschaft(eigenschaft,wert);

                                // The duplicate check uses the == operator of WertEigenschaft, so
                                // an entry is added only when no existing entry compares equal
                                // that way.
                                if (!vakoArtikel.Eigenschaften.Any(merkmal => merkmal == wertEigenschaftAdd))
                                {
                                    vakoArtikel.Eigenschaften.Add(wertEigenschaftAdd);
                                }
                            }                            
                        }

                        // Per-language entries are built only when the parent lists supported
                        // languages. Each language gets its own list in
                        // EigenschaftenMultiLanguage, created on first use even if nothing is
                        // added to it afterwards.
                        if (artikel.SupportedLanguages != null)
                        {
                            foreach (Sprache tmp in artikel.SupportedLanguages)
                            {
                                if (!vakoArtikel.EigenschaftenMultiLanguage.ContainsKey(tmp))
                                {
                                    vakoArtikel.EigenschaftenMultiLanguage[tmp] = new List<WertEigenschaft>();
                                }

                                // eb is a language-bound copy of the property. Its WawiId finds
                                // the translated property name, and its Name is replaced by that
                                // translation before the value is converted for this language.
                                EigenschaftBase eb = new EigenschaftBase(eigenschaft, tmp);
                                // The language is resolved against the languages used in the Wawi;
                                // when there is no match, no translation row can be looked up and
                                // the language is skipped for this property.
                                Sprache mLang = TSpracheUsed.FindByIso(wawi, tmp);
                                if ((eb != null) && (mLang != null))
                                {
                                    TEigenschaftSprache eigenschaftSprache =
                                        wawi.Select<TEigenschaftSprache>().Where(TEigenschaftSprache.Columns.Eigenschaft, eb.WawiId).Where(
                                            TEigenschaftSprache.Columns.Sprache, mLang.WawiId).
                                            ExecuteFirst();

                                    // A translation row with an empty name counts as no row, so
                                    // that language gets no entry for this property.
                                    if (eigenschaftSprache != null && eigenschaftSprache.Name.HasContent())
                                    {
                                        eb.Name = eigenschaftSprache.Name;

                                        Eigenschaftswert wert = eigenschaftwert.ConvertWithImage(unicorn, wawi, shop, eb, tmp);
                                        if (wert.Wert != null)
                                        {
                                            var wertEigenschaftAdd = new WertEigenschaft(eb, wert);

                                            if (
                                                vakoArtikel.EigenschaftenMultiLanguage[tmp]
                                                    .Any(
                                                        merkmal => merkmal == wertEigenschaftAdd))
                                            {
                                                // Only the duplicate is left out here; the loop goes
                                                // on with the next language.
                                                continue;
                                            }

                                            vakoArtikel.EigenschaftenMultiLanguage[tmp].Add(wertEigenschaftAdd);
                                        }                            
                                    }
                                }
                            }
                        }
                    }

                    // Free-text properties are copied unchanged from the parent and do not depend
                    // on the child's combination.
                    if (freitextEigenschaft != null)
                    {
                        vakoArtikel.FreitextEigenschaften.Add(freitextEigenschaft);
                    }
                }

                // The child's id is set before the description, media, image, stock and price
                // steps below, which all receive vakoArtikel.
                vakoArtikel.WawiId = tArtikelKind.Id;

                // ArticleDetailsFromShop is passed as 0 or 1 through Convert.ToInt32; the image,
                // special-price and scale-price calls below use the same conversion.
                TArtikelBeschreibung.UpdateBeschreibung(wawi, vakoArtikel, supportedLanguages, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), true);

                // Überprüfe ob Kurzbeschreibung in die Beschreibung soll
                try
                {
                    // The swap has to follow UpdateBeschreibung, which fills the texts being
                    // swapped. The single-language fields are always swapped when the setting is
                    // on, even if one of them is empty.
                    if (shopSettings.SwitchKurzBeschreibungToBeschreibung)
                    {
                        String beschrTemp = vakoArtikel.Beschreibung;
                        vakoArtikel.Beschreibung = vakoArtikel.KurzBeschreibung;
                        vakoArtikel.KurzBeschreibung = beschrTemp;

                        // KurzBeschreibung und Beschreibung
                        if (vakoArtikel.KurzBeschreibungen != null && vakoArtikel.Beschreibungen != null)
                        {
                            // Translated texts are swapped only for languages whose short text has
                            // content and which also have a long text. For example, short "A" and
                            // long "B" in one language end up as long "A" and short "B", while a
                            // language with an empty short text keeps both texts as they are.
                            Dictionary<Sprache, String> mBackup = new Dictionary<Sprache, String>();

                            foreach (KeyValuePair<Sprache, String> kurzBeschrTemp in vakoArtikel.KurzBeschreibungen)
                            {
                                if (kurzBeschrTemp.Value.HasContent() && vakoArtikel.Beschreibungen.ContainsKey(kurzBeschrTemp.Key))
                                {
                                    String beschrTempMulti = vakoArtikel.Beschreibungen[kurzBeschrTemp.Key];
                                    vakoArtikel.Beschreibungen[kurzBeschrTemp.Key] = kurzBeschrTemp.Value;
                                    // The displaced long texts are kept in mBackup and written
                                    // into KurzBeschreibungen only after the loop, because
                                    // changing the dictionary that is being enumerated would
                                    // throw.
                                    mBackup[kurzBeschrTemp.Key] = beschrTempMulti;
                                }
                            }

                            // Gesicherte Beschreibungen als Kurzbeschreibungen übernehmen
                            if (mBackup.Count > 0)
                            {
                                foreach (KeyValuePair<Sprache, String> beschrTempBackup in mBackup)
                                {
                                    vakoArtikel.KurzBeschreibungen[beschrTempBackup.Key] = beschrTempBackup.Value;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure during the swap is only logged; the child is still processed with
                    // whatever texts it holds at that point.
                    Log.Warning(ex, shop);
                }

                // Medien
                Table.TMedienDatei.AddMedienDateien(wawi, unicorn, shop, vakoArtikel);

                // Artikelbild
                TArtikelbildPlattform.AddImages(unicorn, wawi, shop, vakoArtikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));


                // Lagerbestand
                vakoArtikel.LagerbestandWawi = VLagerbestandEx.GetLagerbestand(wawi, vakoArtikel);

                // Steuer
                Steuer mwSt = GetSteuerWithFallbackDe(wawi, shop, shopSettings, steuerRelevantesLand, tArtikelKind.Steuerklasse);

                // Sonderpreis (Netto)
                // ReSharper disable once InconsistentNaming
                decimal sonderpreisNetto = GetNettoSonderpreis(wawi, unicorn, shop, vakoArtikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));

                // The special-price date is read only when a net special price above 0 exists;
                // otherwise it is set to null.
                vakoArtikel.SonderpreisDatum = sonderpreisNetto > 0
                    ? GetSonderpreisDatum(wawi, shop, vakoArtikel)
                    : null;

                // Taric and the country of origin are copied from the child unless the matching
                // shop setting switches them off.
                if (!shopSettings.NoTaric)
                {
                    vakoArtikel.Taric = tArtikelKind.Taric;
                }

                if (!shopSettings.NoHerkunftsland)
                {
                    vakoArtikel.Herkunftsland = tArtikelKind.Herkunftsland;
                }
                        
                // This first active flag is taken directly from the child; it may be recomputed at
                // the end when multi-article policies are not supported.
                vakoArtikel.MultiAktiv.ValueWawi = tArtikelKind.Aktiv;

                vakoArtikel.MwSt = mwSt;
              
                // The gross price is derived from the child's net selling price and the tax
                // assigned just above, so MwSt must be set before this line.
                vakoArtikel.Preis = JtlConnector.CalcBrutto(tArtikelKind.VKNetto, vakoArtikel.MwSt);

                TWaehrung tWaehrung = null;
                try
                {
                    // The default Wawi currency is mapped from its ISO code. A missing currency or
                    // a failing lookup leaves OriginalWaehrung unset and only logs a warning.
                    tWaehrung = TWaehrung.GetDefault(wawi);
                    if (tWaehrung != null)
                    {
                        vakoArtikel.OriginalWaehrung = (WaehrungsUtil.MapFromIso(tWaehrung.EAMapping));
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // The reduced gross price uses the rate of the tax chosen above; 0 means the child
                // has no special price.
                vakoArtikel.PreisReduziert = sonderpreisNetto > 0
                    ? CalcBrutto(sonderpreisNetto, Steuer.GetSteuer(vakoArtikel.MwSt.Satz))
                    : 0;

                // The child's UVP is used when the parent has no function attributes, has no
                // "keinuvp" attribute, or has it set to "nein" in any letter case. Any other value
                // leaves PreisUvp as it was.
                if ((artikel.FunktionsAttribute == null) ||
                    !artikel.FunktionsAttribute.ContainsKey("keinuvp") ||
                    ((artikel.FunktionsAttribute["keinuvp"].ToLower()).Equals("nein")))
                {
                    vakoArtikel.PreisUvp = tArtikelKind.UVP;
                }
                
                // UVP global aus
                if (shopSettings != null && shopSettings.NoUvp)
                {
                    // The global NoUvp setting overrides the attribute check above and sets the
                    // UVP to 0.
                    vakoArtikel.PreisUvp = 0;
                }

                // Scale prices are fetched for the child by passing a new Artikel that carries
                // only the child's WawiId.
                vakoArtikel.StaffelPreise = TPreise.GetStaffelpreise(wawi, unicorn, shop, new Artikel {WawiId = tArtikelKind.Id},
                    Convert.ToInt32(shopSettings.ArticleDetailsFromShop));

                // Overwrites
                if (!shopSettings.NoIsbn)
                {
                    // Isbn, Ean and Mpn come from the parent, not the child, each unless its
                    // matching No... setting is set.
                    vakoArtikel.Isbn = artikel.Isbn;
                }
                if (!shopSettings.NoEan)
                {
                    vakoArtikel.Ean = artikel.Ean;
                }
                if (!shopSettings.NoHan)
                {
                    vakoArtikel.Mpn = artikel.Mpn;
                }

                // UPC auffüllen
                try
                {
                    // Ean/Upc auffüllen
                    if (vakoArtikel.Ean.HasContent())
                    {
                        // Short codes are left-padded with zeros. With only UpcLength13, "12345"
                        // becomes "0000000012345". With both features, the code is padded to 13
                        // first and then to 14, giving "00000000012345". Codes already at or above
                        // the length stay unchanged.
                        if (supportedFeatures.Contains(Features.UpcLength13) && vakoArtikel.Ean.Length < 13)
                        {
                            vakoArtikel.Ean = vakoArtikel.Ean.PadLeft(13, '0');
                        }

                        if (supportedFeatures.Contains(Features.UpcLength14) && vakoArtikel.Ean.Length < 14)
                        {
                            vakoArtikel.Ean = vakoArtikel.Ean.PadLeft(14, '0');
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop);
                }

                // Asin is always taken from the parent; no shop setting controls it.
                vakoArtikel.Asin = artikel.Asin;

                if (tArtikelKind != null)
                    vakoArtikel.Bearbeitungszeit = tArtikelKind.Bearbeitungszeit;

                // The child's measure unit is read here; without that unit or its DisplayCode, no
                // base price is set.
                TMassEinheit einheit = wawi.Select<TMassEinheit>()
                .Where(TMassEinheit.Columns.Id, tArtikelKind.MassEinheit).ExecuteFirst();

                // A base price exists only when the child's VPE flag is set; it is built from the
                // unit's display code and the VPE value.
                vakoArtikel.Grundpreis = tArtikelKind.VPE && einheit != null && einheit.DisplayCode != null
                    ? Grundpreis.Create(einheit.DisplayCode, (float)tArtikelKind.VPEWert)
                    : null;

                // A second unit is considered only when the child names a separate base-price unit
                // (id above 0) and a base price was created above.
                if (vakoArtikel.Grundpreis != null && tArtikelKind.GrundPreisEinheit > 0)
                {
                    var baseEinheit = wawi.Select<TMassEinheit>().Where(TMassEinheit.Columns.Id, tArtikelKind.GrundPreisEinheit).ExecuteFirst();
                    if (baseEinheit != null)
                    {
                        // The value is recalculated only when the measure unit differs from the
                        // base-price unit and the base unit has a display code; otherwise the
                        // VPE-based base price stays.
                        if (tArtikelKind.MassEinheit != tArtikelKind.GrundPreisEinheit && baseEinheit.DisplayCode.HasContent())
                        {
                            double massMenge = (double)tArtikelKind.MassMenge;
                        
                            // A unit with a reference unit is measured against that reference,
                            // otherwise against itself. The two units are converted only when both
                            // resolve to the same reference id.
                            var bezugsMassEinheitEinheit = einheit.BezugsMassEinheit > 0
                                ? einheit.BezugsMassEinheit
                                : einheit.Id; 
                            var bezugsMassEinheitBase = baseEinheit.BezugsMassEinheit > 0
                                ? baseEinheit.BezugsMassEinheit
                                : baseEinheit.Id;

                            if (bezugsMassEinheitEinheit == bezugsMassEinheitBase)
                            {
                                if (einheit.BezugsMassEinheit > 0)
                                {
                                    // Example: MassMenge 500 in a unit with reference factor
                                    // 0.001, and a base unit without a reference whose Id is that
                                    // reference, gives 500 * 0.001 = 0.5 with no division. If the
                                    // base unit instead pointed to the same reference with factor
                                    // 2, the result would be 0.5 / 2 = 0.25.
                                    massMenge = (double)tArtikelKind.MassMenge * (double)einheit.BezugsMassEinheitFaktor;
                                }

                                if (baseEinheit.BezugsMassEinheit > 0)
                                {
                                    massMenge /= (double)baseEinheit.BezugsMassEinheitFaktor;
                                }

                                var neuerGrundpreis = Grundpreis.Create(baseEinheit.DisplayCode, massMenge);
                                // If Grundpreis.Create returns null, the VPE-based base price from
                                // above is kept.
                                if (neuerGrundpreis != null)
                                {
                                    vakoArtikel.Grundpreis = neuerGrundpreis;
                                }
                            }
                        }
                    }
                }
                         
                // Varkombination 
                ExceptionUtils.DoCatched(() => VarkombinationKind(wawi, vakoArtikel));
                // Each variation step goes to ExceptionUtils.DoCatched in its own call, so
                // whatever that helper does with an exception applies to each step separately.
                ExceptionUtils.DoCatched(() => SetVariCombisSonderpreis(wawi, vakoArtikel));
                ExceptionUtils.DoCatched(() => SetVariCombisKstLagerbestand(wawi, vakoArtikel));

                // Both timestamps come straight from the child row.
                vakoArtikel.LastCheck = tArtikelKind.TimeStamp;

                vakoArtikel.LastChange = tArtikelKind.Mod;

                // The Wawi stock policy is on only when stock is tracked for the child and
                // negative stock is not allowed.
                vakoArtikel.StockPolicyWawi = tArtikelKind.LagerAktiv && !tArtikelKind.LagerKleinerNull;
                
                if (!supportedFeatures.Contains(Features.MultiarticlePolicies))
                {
                    // Without multi-article policy support, stock is folded into the active flag.
                    // An active child with StockPolicy on and Lagerbestand 0 or below becomes
                    // inactive, while with StockPolicy off it stays active whatever its stock.
                    vakoArtikel.MultiAktiv.ValueWawi = tArtikelKind.Aktiv &&
                                                       (!vakoArtikel.StockPolicy || !(vakoArtikel.Lagerbestand <= 0));
                }

                // The callback receives the completed object; nothing is kept in this method after
                // the call.
                onVako(vakoArtikel);
            }
        }

        /// <summary>
        /// Generiert vakoArtikel auf basis der Kind-Artikel.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="supportedLanguages"></param>
        /// <param name="supportedFeatures"></param>
        /// <param name="shopSettings"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static List<VakoArtikel> GenerateVakosFromParent(UShop shop, List<Sprache> supportedLanguages,
            List<Features> supportedFeatures, ShopSettings shopSettings, Artikel parent)
        {
            List<VakoArtikel> list = new List<VakoArtikel>();

            try
            {
                DatabaseConnector.DoWithWawi(shop, wawi =>
                {
                    // ReSharper disable once UnusedVariable
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                    {
                        return;
                    });
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return list;
        }

        #endregion

        #region Export

        /// <summary>
        /// Lädt die passenden Wawi Artikel
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="uShop"></param>
        /// <param name="artikel"></param>
        /// <param name="addParent"></param>
        /// <param name="returnOnSingleResult"></param>
        /// <returns></returns>
        // ReSharper disable once MethodTooLong
        public static List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, Artikel artikel, bool addParent = true, bool returnOnSingleResult = true)
        {
            List<Artikel> mReturn = new List<Artikel>();

            if (artikel == null)
            {
                // A null article yields an empty list rather than an exception.
                return mReturn;
            }

            try
            {
                // Ean
                if (artikel.Ean.HasContent())
                {
                    // EAN matches are added first. Duplicates are filtered with List.Contains,
                    // which relies on Artikel's Equals.
                    List<Artikel> mArtikelByEan = GetArtikelByEan(wawi, unicorn, uShop, artikel.Ean, addParent);
                    if (mArtikelByEan.Count > 0)
                    {
                        foreach (Artikel tmp in mArtikelByEan)
                        {
                            if (!mReturn.Contains(tmp))
                            {
                                mReturn.Add(tmp);
                            }
                        }
                    }                    
                }

                // From here on, each stage returns as soon as exactly one article is found and
                // returnOnSingleResult is true; with none or several matches the next key is
                // tried.
                if ((mReturn.Count == 1) & returnOnSingleResult)
                {
                    return mReturn;
                }

                // WawiId
                if (artikel.WawiId > 0)
                {
                    mReturn = GetArtikelByWawiId(wawi, unicorn, uShop, artikel.WawiId, addParent);
                }

                // After the id lookup, a single result is returned whatever returnOnSingleResult
                // is set to.
                if (mReturn.Count == 1)
                {
                    return mReturn;
                }

                if ((mReturn.Count == 1) & returnOnSingleResult)
                {
                    return mReturn;
                }

                // ArtNr
                if (artikel.ArtikelNummer.HasContent())
                {
                    List<Artikel> mArtikelByArtNr = GetArtikelByArtNr(wawi, unicorn, uShop, artikel.ArtikelNummer,
                        addParent, null);

                    // The manufacturer-number search runs only when the article number found
                    // nothing, and it matches the article number as a substring of the HAN.
                    if (mArtikelByArtNr.Count == 0)
                    {
                        mArtikelByArtNr.AddRange(GetArtikelByHAN(wawi, unicorn, uShop, artikel.ArtikelNummer, addParent));
                    }

                    foreach (Artikel tmp in mArtikelByArtNr)
                    {
                        if (!mReturn.Contains(tmp))
                        {
                            mReturn.Add(tmp);
                        }
                    }         
                }         

                if ((mReturn.Count == 1) & returnOnSingleResult)
                {
                    return mReturn;
                }

                // Name
                if (artikel.Name.HasContent())
                {
                    // The name lookup receives the list collected so far along with the name.
                    List<Artikel> mArtikelByName = GetArtikelByName(wawi, unicorn, uShop, artikel.Name, mReturn, false,
                        addParent);

                    foreach (Artikel tmp in mArtikelByName)
                    {
                        if (!mReturn.Contains(tmp))
                        {
                            mReturn.Add(tmp);
                        }
                    }
                }

                if ((mReturn.Count == 1) & returnOnSingleResult)
                {
                    return mReturn;
                }

                // Hersteller
                if (artikel.Hersteller != null && artikel.Hersteller.Name.HasContent())
                {
                    // The manufacturer lookup likewise receives the list collected so far.
                    List<Artikel> mArtikelByName = GetArtikelByHersteller(wawi, unicorn, uShop, artikel.Hersteller.Name, addParent,
                        mReturn);

                    foreach (Artikel tmp in mArtikelByName)
                    {
                        if (!mReturn.Contains(tmp))
                        {
                            mReturn.Add(tmp);
                        }
                    }
                }

                if ((mReturn.Count == 1) & returnOnSingleResult)
                {
                    return mReturn;
                }
            }
            catch (Exception ex)
            {
                // Any exception in the cascade is logged, and the articles collected up to that
                // point are returned.
                Log.Warning(ex);
            }
            
            return mReturn;
        }

        /// <summary>
        /// Lädt die Artikel anhand der EAN
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="uShop"></param>
        /// <param name="ean"></param>
        /// <param name="addParent"></param>
        /// <returns></returns>
        public static List<Artikel> GetArtikelByEan(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop,
            String ean, bool addParent = true)
        {
            List<Artikel> mReturn = new List<Artikel>();

            try
            {
                List<VStandardArtikel> mArtikel = wawi.Select<VStandardArtikel>()
                    .Where(VStandardArtikel.Columns.Barcode, ean).Execute();

                // Erneuter Versuch ohne führende Null
                if ((mArtikel == null) || (mArtikel.Count == 0))
                {
                    // If the exact barcode finds nothing, a single leading zero is removed and the
                    // search retried, e.g. "04012345678901" is retried as "4012345678901".
                    if (Equals(ean[0], '0'))
                    {
                        mArtikel = wawi.Select<VStandardArtikel>()
                            .Where(VStandardArtikel.Columns.Barcode, ean.Substring(1)).Execute();
                    }

                    if ((mArtikel == null) || (mArtikel.Count == 0))
                    {
                        return mReturn;
                    }
                }

                foreach (VStandardArtikel tArtikel in mArtikel)
                {
                    try
                    {
                        // Each row is converted on its own; a row that fails to convert is logged
                        // and skipped while the others are kept.
                        Artikel mArtikel2 = tArtikel.ToArtikel(addParent);
                        mReturn.Add(mArtikel2);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }


            return mReturn;
        }

        /// <summary>
        /// Lädt die passenden Wawi Artikel
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="uShop"></param>
        /// <param name="wawiId"></param>
        /// <param name="addParent"></param>
        /// <param name="retry"></param>
        /// <returns></returns>
        public static List<Artikel> GetArtikelByWawiId(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop,
            long wawiId, bool addParent = true, bool retry = true)
        {
            List<Artikel> mReturn = new List<Artikel>();

            try
            {
                List<VStandardArtikel> mArtikel = wawi.Select<VStandardArtikel>()
                .Where(VStandardArtikel.Columns.Artikel, wawiId).Execute();

                if ((mArtikel == null) || (mArtikel.Count == 0))
                {
                    return mReturn;
                }

                foreach (VStandardArtikel tArtikel in mArtikel)
                {
                    try
                    {
                        Artikel mArtikel2 = tArtikel.ToArtikel(addParent);
                        mReturn.Add(mArtikel2);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (AccessException)
            {
                // On an AccessException the lookup is repeated once with retry set to false; a
                // second AccessException returns an empty list without logging.
                if (retry)
                {
                    return GetArtikelByWawiId(wawi, unicorn, uShop, wawiId, addParent, false);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return mReturn;
        }

        /// <summary>
        /// Lädt die Artikel anhand der Artikelnummer
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="uShop"></param>
        /// <param name="artNr"></param>
        /// <param name="addParent"></param>
        /// <param name="candidates"></param>
        /// <returns></returns>
        public static List<Artikel> GetArtikelByArtNr(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop,
            String artNr, bool addParent = true, List<Artikel> candidates = null)
        {
            List<Artikel> mReturn = new List<Artikel>();

            try
            {
                List<VStandardArtikel> mArtikel = wawi.Select<VStandardArtikel>()
                    .Where(VStandardArtikel.Columns.ArtNr, artNr).Execute();

                if ((mArtikel == null) || (mArtikel.Count == 0))
                {
                    return mReturn;
                }

                foreach (VStandardArtikel tArtikel in mArtikel)
                {
                    try
                    {
                        Artikel mArtikel2 = tArtikel.ToArtikel(addParent);

                        // A null or empty candidate list means no filtering. Otherwise a row is
                        // kept only if some candidate has the same WawiId.
                        if ((candidates == null) || (candidates.Count == 0))
                        {
                            mReturn.Add(mArtikel2);
                        }
                        else
                        {
                            if (candidates.Any(candidate => candidate.WawiId == mArtikel2.WawiId))
                            {
                                mReturn.Add(mArtikel2);
                            }
                        }                        
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return mReturn;
        }

        /// <summary>
        /// Lädt die Artikel anhand der Hersteller Artikelnummer
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="unicorn"></param>
        /// <param name="uShop"></param>
        /// <param name="han"></param>
        /// <param name="addParent"></param>
        /// <param name="candidates"></param>
        /// <returns></returns>
        public static List<Artikel> GetArtikelByHAN(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop,
            String han, bool addParent = true, List<Artikel> candidates = null)
        {
            List<Artikel> mReturn = new List<Artikel>();

            try
            {
                // The HAN is matched as a substring with LIKE. Single quotes are doubled so the
                // value stays inside the SQL literal, and a null han becomes an empty string,
                // giving the pattern '%%'.
                List<VStandardArtikel> mArtikel = wawi.Select<VStandardArtikel>()
                    .WhereRaw(VStandardArtikel.Columns.HAN, "LIKE '%" + (han ?? String.Empty).Replace("'", "''") + "%'").Execute();

                if ((mArtikel == null) || (mArtikel.Count == 0))
                {
                    return mReturn;
                }

                foreach (VStandardArtikel tArtikel in mArtikel)
                {
                    try
                    {
                        Artikel mArtikel2 = tArtikel.ToArtikel(addParent);
                        // Candidate filtering works the same as in GetArtikelByArtNr, by WawiId.
                        if ((candidates == null) || (candidates.Count == 0))
                        {
                            mReturn.Add(mArtikel2);
                        }
                        else
                        {
                            if (candidates.Any(candidate => candidate.WawiId == mArtikel2.WawiId))
                            {
                                mReturn.Add(mArtikel2);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return mReturn;
        }

        #endregion
    }
}
