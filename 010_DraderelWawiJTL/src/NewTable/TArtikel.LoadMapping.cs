/*
 * Maps a marketplace article onto a stored article record by filling in its WawiId and, where
 * found, its name and barcode. One static method queries the TArtikel, TArtikelBeschreibung and
 * shop-activity data through a fixed chain of fallback stages. The chain stops at the first stage
 * that settles on one record. A stage that finds several candidates first keeps only those active
 * for the configured shop, then compares article numbers, and in the barcode stages finally takes
 * the first hit. The artikel object passed in is the only shared state: each stage reads and
 * writes its fields, so a barcode padded in one stage is what later stages and the caller see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        #region LoadMapping

        /// <summary>
        /// Maps a marketplace article to a merchandise management article by setting
        /// artikel.WawiId, and where found takes over the stored name and, on some paths, a missing
        /// barcode. The search order is: variant via its parent, barcode with zero padding, article
        /// number, shop id as article number, exact name, then name prefix for names ending in
        /// "...". When nothing matches, WawiId keeps its value. A
        /// checkHinweis of false skips every CheckHinweis call. Errors are logged and never reach
        /// the caller.
        /// </summary>
        static public void LoadMappingWithoutFallback(DatabaseConnector wawi, UShop shop, Draderel.Common.Artikel artikel, ShopSettings shopSettings, Boolean checkHinweis = true)
        {
            // Any failure not handled inside reaches the catch at the end of the method and is
            // only logged. The artikel can then be left partly updated, for example with a copied
            // parent id or a padded barcode but no stored name.
            try
            {
                // Logged before the version check, so it appears for every call, including calls
                // handed to TArtikel2.
                Log.ReleaseVerbose("map article");
                
                // Databases below JtlConnector.MinVersion are handed to TArtikel2.LoadMapping and
                // the method returns at once. For them none of the stages below, the name takeover
                // or the final CheckHinweis run here.
                if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                {
                    TArtikel2.LoadMapping(wawi, artikel);
                    return;
                }
                // A WawiId of zero or less counts as not yet mapped and runs the search stages. A
                // positive id only refreshes the name in the else branch near the end.
                if (artikel.WawiId <= 0)
                {
                    // Only a negative id takes the variant path. An article with WawiId 0 goes
                    // straight to the barcode search, even when it has a parent.
                    if (artikel.WawiId < 0 && artikel.Parent != null)
                    {
                        // The parent is mapped first only while its own id is still negative. A
                        // parent that is already mapped skips straight to the copy of its id
                        // further down.
                        if (artikel.Parent.WawiId < 0)
                        {
                            // The parent goes through LoadMapping with the same checkHinweis flag,
                            // and its id is read back right after, whatever that call left in it.
                            TArtikel.LoadMapping(wawi, shop, artikel.Parent, shopSettings, checkHinweis);
                            artikel.WawiId = artikel.Parent.WawiId;
                            // The method ends here only when the parent got a positive id and
                            // CheckHinweis returns true. The parent's id has already been copied
                            // to the variant at this point.
                            if (artikel.Parent.WawiId > 0 && checkHinweis && TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings))
                            {
                                String artikelName = TArtikel.GetName(artikel.WawiId, wawi, shopSettings);
                                // A name that is empty or equals "unknown" is ignored, so the
                                // marketplace name stays. The same guard follows most GetName
                                // calls in this method.
                                if (artikelName.HasContent() && !artikelName.Equals("unknown"))
                                {
                                    artikel.Name = artikelName;
                                }
                                // Returning here keeps the CheckHinweis at the end of the method
                                // from running a second time for the variant.
                                return;
                            }
                        }
                        // Reached when the parent was already mapped on entry, or when the early
                        // return above did not happen, for example because checkHinweis is false
                        // or CheckHinweis returned false.
                        Log.ReleaseVerbose("article is variant, not variantcombination");
                        // The parent id is copied again so that this path also covers a parent
                        // mapped before the call. The copied id can still be zero or negative if
                        // the parent has no mapping.
                        artikel.WawiId = artikel.Parent.WawiId;
                        // Only an empty name or one containing Artikel.RawPrefix is replaced here,
                        // and it takes whatever GetName returns, even "unknown". The guarded
                        // lookup further down then overwrites it with any usable stored name.
                        if (!artikel.Name.HasContent() || artikel.Name.Contains(Draderel.Common.Artikel.RawPrefix))
                        {
                            artikel.Name = TArtikel.GetName(artikel.WawiId, wawi, shopSettings);
                        }
                        if (!artikel.Ean.HasContent(true))
                        {
                            // A missing barcode is taken from the stored record of the id just
                            // copied from the parent. An existing barcode is kept.
                            TArtikel tArtikelForEan = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
                            if (tArtikelForEan != null)
                            {
                                ExceptionUtils.DoCatched(() => artikel.Ean = tArtikelForEan.Barcode);
                            }
                        }
                        // On this path CheckHinweis runs for the variant and its result is
                        // ignored, unlike the early-return check above.
                        if (checkHinweis)
                        {
                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                        }
                        // Second name lookup: a usable stored name replaces any marketplace name,
                        // whatever the earlier RawPrefix check did.
                        String stockArtikelName = TArtikel.GetName(artikel.WawiId, wawi, shopSettings);
                        if (stockArtikelName.HasContent() && !stockArtikelName.Equals("unknown"))
                        {
                            artikel.Name = stockArtikelName;
                        }
                        // Returns so that the final CheckHinweis does not run again for the
                        // variant.
                        return;
                    }
                    // The barcode stages start only when the article has a barcode. Otherwise the
                    // search goes straight to the article number stage.
                    if (artikel.Ean.HasContent(true))
                    {
                        List<TArtikel> tArtikelListByEan = null;
                        // A failed query is swallowed and treated like an empty result, so the
                        // search moves on to the next stage instead of aborting.
                        try
                        {
                            tArtikelListByEan = wawi.Select<TArtikel>().Where(TArtikel.Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch { }
                        if (tArtikelListByEan != null && tArtikelListByEan.Count > 0)
                        {
                            // When several records share the barcode, they are narrowed in three
                            // steps: exactly one active in the shop, then the first whose article
                            // number matches, then the first hit.
                            if (tArtikelListByEan.Count > 1)
                            {
                                try
                                {
                                    List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                    foreach (TArtikel tArtikel in tArtikelListByEan)
                                    {
                                        // Activity is checked against a WawiShop built from
                                        // shopSettings.ShopInsteadOfTrigger with an empty second
                                        // argument, and a throwaway Artikel that carries only the
                                        // candidate's id. A null or false answer drops the
                                        // candidate.
                                        Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                        if (isActive != null && isActive == true)
                                        {
                                            activeTArtikelList.Add(tArtikel);
                                        }
                                    }
                                    // Only a single active candidate decides the match. For
                                    // example, three hits with two active fall through to the
                                    // article number comparison, and so do three hits with none
                                    // active.
                                    if (activeTArtikelList.Count == 1)
                                    {
                                        artikel.WawiId = activeTArtikelList[0].Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                                catch (Exception exn)
                                {
                                    // Errors while checking activity are logged, and the search
                                    // goes on with the article number comparison.
                                    Log.Warning(exn);
                                }
                                // The article numbers of all hits are compared in query order, not
                                // only those of the active ones.
                                foreach (TArtikel wawiArtikel in tArtikelListByEan)
                                {
                                    // Article numbers are compared after lower-casing and
                                    // trimming, so " ab-1 " matches "AB-1". The first matching hit
                                    // wins.
                                    if (wawiArtikel.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim()))
                                    {
                                        Log.ReleaseVerbose("found article by ean and artnr");
                                        artikel.WawiId = wawiArtikel.Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(wawiArtikel.Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                            }
                            // A single hit, or several hits that neither narrowing step decided,
                            // maps to the first record in the order the query returned.
                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = tArtikelListByEan[0].Id;
                            if (checkHinweis)
                            {
                                TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                            }
                            String articleNameByEan = TArtikel.GetName(tArtikelListByEan[0].Id, wawi, shopSettings);
                            if (articleNameByEan.HasContent() && !articleNameByEan.Equals("unknown"))
                            {
                                artikel.Name = articleNameByEan;
                            }
                            return;
                        }
                        // Padding aims at a 13-digit barcode: a 12-digit value gets one leading
                        // zero. The change is written into artikel.Ean and stays there even when
                        // nothing matches, so the caller sees the padded value.
                        if (artikel.Ean.Length == 12)
                        {
                            Log.ReleaseVerbose("ean.length = 12, search again in database with 0 as prefix for ean");
                            artikel.Ean = "0" + artikel.Ean;
                        }
                        try
                        {
                            // When no padding applied, this repeats the previous query with the
                            // same barcode. An 11-digit value, for example, is searched unchanged
                            // here, and its padding comes in the next stage.
                            tArtikelListByEan = wawi.Select<TArtikel>().Where(TArtikel.Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch { }
                        if (tArtikelListByEan != null && tArtikelListByEan.Count > 0)
                        {
                            // Same narrowing as in the first barcode stage: one active candidate,
                            // then a matching article number, then the first hit.
                            if (tArtikelListByEan.Count > 1)
                            {
                                try
                                {
                                    List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                    foreach (TArtikel tArtikel in tArtikelListByEan)
                                    {
                                        Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                        if (isActive != null && isActive == true)
                                        {
                                            activeTArtikelList.Add(tArtikel);
                                        }
                                    }
                                    if (activeTArtikelList.Count == 1)
                                    {
                                        artikel.WawiId = activeTArtikelList[0].Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                                catch (Exception exn)
                                {
                                    Log.Warning(exn);
                                }
                                foreach (TArtikel wawiArtikel in tArtikelListByEan)
                                {
                                    if (wawiArtikel.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim()))
                                    {
                                        Log.ReleaseVerbose("found article by ean and artnr");
                                        artikel.WawiId = wawiArtikel.Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(wawiArtikel.Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                            }
                            // Single hit or undecided candidates of the second barcode query map
                            // to the first record returned.
                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = tArtikelListByEan[0].Id;
                            if (checkHinweis)
                            {
                                TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                            }
                            String articleNameByEan = TArtikel.GetName(tArtikelListByEan[0].Id, wawi, shopSettings);
                            if (articleNameByEan.HasContent() && !articleNameByEan.Equals("unknown"))
                            {
                                artikel.Name = articleNameByEan;
                            }
                            return;
                        }
                        // Trace for an 11-digit barcode: the first two queries use it unchanged,
                        // here "00" makes it 13 digits, and the next query searches that. A
                        // 12-digit barcode is already 13 digits by now, so this check is skipped
                        // for it.
                        if (artikel.Ean.Length == 11)
                        {
                            Log.ReleaseVerbose("ean.length = 11, search again in database with 00 as prefix for ean");
                            artikel.Ean = "00" + artikel.Ean;
                        }
                        try
                        {
                            tArtikelListByEan = wawi.Select<TArtikel>().Where(TArtikel.Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch { }
                        if (tArtikelListByEan != null && tArtikelListByEan.Count > 0)
                        {
                            // Same three-step narrowing as in the earlier barcode stages.
                            if (tArtikelListByEan.Count > 1)
                            {
                                try
                                {
                                    List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                    foreach (TArtikel tArtikel in tArtikelListByEan)
                                    {
                                        Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                        if (isActive != null && isActive == true)
                                        {
                                            activeTArtikelList.Add(tArtikel);
                                        }
                                    }
                                    if (activeTArtikelList.Count == 1)
                                    {
                                        artikel.WawiId = activeTArtikelList[0].Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                                catch (Exception exn)
                                {
                                    Log.Warning(exn);
                                }
                                foreach (TArtikel wawiArtikel in tArtikelListByEan)
                                {
                                    if (wawiArtikel.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim()))
                                    {
                                        Log.ReleaseVerbose("found article by ean and artnr");
                                        artikel.WawiId = wawiArtikel.Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(wawiArtikel.Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                            }
                            // Single hit or undecided candidates of the third barcode query map to
                            // the first record returned.
                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = tArtikelListByEan[0].Id;
                            if (checkHinweis)
                            {
                                TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                            }
                            String articleNameByEan = TArtikel.GetName(tArtikelListByEan[0].Id, wawi, shopSettings);
                            if (articleNameByEan.HasContent() && !articleNameByEan.Equals("unknown"))
                            {
                                artikel.Name = articleNameByEan;
                            }
                            return;
                        }
                        // Last padding step: a 10-digit barcode becomes 13 digits with "000". A
                        // barcode of any other length, such as 13 digits, is searched four times
                        // unchanged.
                        if (artikel.Ean.Length == 10)
                        {
                            Log.ReleaseVerbose("ean.length = 10, search again in database with 000 as prefix for ean");
                            artikel.Ean = "000" + artikel.Ean;
                        }
                        try
                        {
                            tArtikelListByEan = wawi.Select<TArtikel>().Where(TArtikel.Columns.Barcode, artikel.Ean).Execute();
                        }
                        catch { }
                        if (tArtikelListByEan != null && tArtikelListByEan.Count > 0)
                        {
                            // Same three-step narrowing as in the earlier barcode stages. After
                            // this stage the barcode search is over.
                            if (tArtikelListByEan.Count > 1)
                            {
                                try
                                {
                                    List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                    foreach (TArtikel tArtikel in tArtikelListByEan)
                                    {
                                        Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                        if (isActive != null && isActive == true)
                                        {
                                            activeTArtikelList.Add(tArtikel);
                                        }
                                    }
                                    if (activeTArtikelList.Count == 1)
                                    {
                                        artikel.WawiId = activeTArtikelList[0].Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                                catch (Exception exn)
                                {
                                    Log.Warning(exn);
                                }
                                foreach (TArtikel wawiArtikel in tArtikelListByEan)
                                {
                                    if (wawiArtikel.ArtNr.ToLower().Trim().Equals(artikel.ArtikelNummer.ToLower().Trim()))
                                    {
                                        Log.ReleaseVerbose("found article by ean and artnr");
                                        artikel.WawiId = wawiArtikel.Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(wawiArtikel.Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                            }
                            // Single hit or undecided candidates of the last barcode query map to
                            // the first record returned.
                            Log.ReleaseVerbose("found article by ean");
                            artikel.WawiId = tArtikelListByEan[0].Id;
                            if (checkHinweis)
                            {
                                TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                            }
                            String articleNameByEan = TArtikel.GetName(tArtikelListByEan[0].Id, wawi, shopSettings);
                            if (articleNameByEan.HasContent() && !articleNameByEan.Equals("unknown"))
                            {
                                artikel.Name = articleNameByEan;
                            }
                            return;
                        }
                    }
                    // Reached when the article has no barcode or every barcode query returned no
                    // record. The article number is passed to the query as is, without the
                    // trimming and lower-casing used in the barcode comparisons.
                    List<TArtikel> tArtikelFallbackArtNr = null;
                    try
                    {
                        tArtikelFallbackArtNr = wawi.Select<TArtikel>().Where(TArtikel.Columns.ArtNr, artikel.ArtikelNummer).Execute();
                    }
                    catch { }
                    // Exactly one hit maps the article and fills in its name and barcode here.
                    // Nothing returns on this path, so CheckHinweis runs at the end of the method.
                    if (tArtikelFallbackArtNr != null && tArtikelFallbackArtNr.Count == 1)
                    {
                        Log.ReleaseVerbose("found article by artnr");
                        artikel.WawiId = tArtikelFallbackArtNr[0].Id;
                        // A missing barcode is copied from the matched record, and an existing one
                        // is kept.
                        if (!artikel.Ean.HasContent(true))
                        {
                            ExceptionUtils.DoCatched(() => artikel.Ean = tArtikelFallbackArtNr[0].Barcode);
                        }
                        String artikelName = TArtikel.GetName(tArtikelFallbackArtNr[0].Id, wawi, shopSettings);
                        if (artikelName.HasContent() && !artikelName.Equals("unknown"))
                        {
                            artikel.Name = artikelName;
                        }
                    }
                    else
                    {
                        // Reached for zero or several hits. With several hits, the activity filter
                        // below may still decide.
                        try
                        {
                            // Several article number hits are narrowed only by shop activity.
                            // Unlike the barcode stages there is no first-hit fallback, so two or
                            // more active records, or none, move on to the shop id search.
                            if (tArtikelFallbackArtNr.Count > 1)
                            {
                                List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                foreach (TArtikel tArtikel in tArtikelFallbackArtNr)
                                {
                                    Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                    if (isActive != null && isActive == true)
                                    {
                                        activeTArtikelList.Add(tArtikel);
                                    }
                                }
                                if (activeTArtikelList.Count == 1)
                                {
                                    artikel.WawiId = activeTArtikelList[0].Id;
                                    if (checkHinweis)
                                    {
                                        TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                    }
                                    String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                    if (articleName.HasContent() && !articleName.Equals("unknown"))
                                    {
                                        artikel.Name = articleName;
                                    }
                                    return;
                                }
                            }
                        }
                        catch (Exception exn)
                        {
                            Log.Warning(exn);
                        }

                        // Cleared so that the shop id stage works from its own result only and
                        // never reuses the article number hits when its query fails.
                        tArtikelFallbackArtNr = null;
                        try
                        {
                            // Second try: the marketplace shop id is used as an article number.
                            tArtikelFallbackArtNr = wawi.Select<TArtikel>().Where(TArtikel.Columns.ArtNr, artikel.ShopId).Execute();
                        }
                        catch { }
                        // One hit maps the article in the same way as the article number stage,
                        // and CheckHinweis is left to the end of the method.
                        if (tArtikelFallbackArtNr != null && tArtikelFallbackArtNr.Count == 1)
                        {
                            Log.ReleaseVerbose("found article by artnr from shopId");
                            artikel.WawiId = tArtikelFallbackArtNr[0].Id;
                            if (!artikel.Ean.HasContent(true))
                            {
                                ExceptionUtils.DoCatched(() => artikel.Ean = tArtikelFallbackArtNr[0].Barcode);
                            }
                            String artikelName = TArtikel.GetName(tArtikelFallbackArtNr[0].Id, wawi, shopSettings);
                            if (artikelName.HasContent() && !artikelName.Equals("unknown"))
                            {
                                artikel.Name = artikelName;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Same activity-only narrowing as in the article number stage.
                                // Without a single active record the search goes on to the name.
                                if (tArtikelFallbackArtNr.Count > 1)
                                {
                                    List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                    foreach (TArtikel tArtikel in tArtikelFallbackArtNr)
                                    {
                                        Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = tArtikel.Id });
                                        if (isActive != null && isActive == true)
                                        {
                                            activeTArtikelList.Add(tArtikel);
                                        }
                                    }
                                    if (activeTArtikelList.Count == 1)
                                    {
                                        artikel.WawiId = activeTArtikelList[0].Id;
                                        if (checkHinweis)
                                        {
                                            TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                        }
                                        String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                        if (articleName.HasContent() && !articleName.Equals("unknown"))
                                        {
                                            artikel.Name = articleName;
                                        }
                                        return;
                                    }
                                }
                            }
                            catch (Exception exn)
                            {
                                Log.Warning(exn);
                            }
                            // Name stage: descriptions are matched by exact name, and the article
                            // id comes from their Artikel column rather than from a TArtikel row.
                            List<TArtikelBeschreibung> tArtikelBeschreibungList = null;
                            try
                            {
                                tArtikelBeschreibungList = wawi.Select<TArtikelBeschreibung>().Where(TArtikelBeschreibung.Columns.Name, artikel.Name).Execute();
                            }
                            catch { }
                            // One matching description maps the article. The name is not looked up
                            // again, and only a missing barcode is loaded from the TArtikel row.
                            if (tArtikelBeschreibungList != null && tArtikelBeschreibungList.Count == 1)
                            {
                                Log.ReleaseVerbose("found article by name");
                                artikel.WawiId = tArtikelBeschreibungList[0].Artikel;
                                if (!artikel.Ean.HasContent(true))
                                {
                                    try
                                    {
                                        // The barcode is read from the TArtikel row of the id the
                                        // description points to. A missing row or a failed query
                                        // leaves the barcode empty without stopping the mapping.
                                        TArtikel tArtikelFallback = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
                                        if (tArtikelFallback != null)
                                        {
                                            ExceptionUtils.DoCatched(() => artikel.Ean = tArtikelFallback.Barcode);
                                        }
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                try
                                {
                                    // Several descriptions with the same name are resolved by
                                    // loading each referenced article and keeping those active in
                                    // the shop.
                                    if (tArtikelBeschreibungList.Count > 1)
                                    {
                                        List<TArtikel> activeTArtikelList = new List<TArtikel>();
                                        foreach (TArtikelBeschreibung tArtikelBeschreibung in tArtikelBeschreibungList)
                                        {
                                            // Each candidate is looked up by its own id;
                                            // artikel.WawiId is only set once a single active
                                            // article is found.
                                            TArtikel activetArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, tArtikelBeschreibung.Artikel).ExecuteFirst();
                                            if (activetArtikel != null)
                                            {
                                                // The activity check uses the id of the loaded row.
                                                // Descriptions whose article row is not found are
                                                // skipped.
                                                Boolean? isActive = TArtikelShop.IsShopActive(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""), new Draderel.Common.Artikel { WawiId = activetArtikel.Id });
                                                if (isActive != null && isActive == true)
                                                {
                                                    activeTArtikelList.Add(activetArtikel);
                                                }
                                            }
                                        }
                                        // Exactly one active article ends the method here.
                                        // Otherwise the prefix search below is tried.
                                        if (activeTArtikelList.Count == 1)
                                        {
                                            artikel.WawiId = activeTArtikelList[0].Id;
                                            if (checkHinweis)
                                            {
                                                TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                                            }
                                            String articleName = TArtikel.GetName(activeTArtikelList[0].Id, wawi, shopSettings);
                                            if (articleName.HasContent() && !articleName.Equals("unknown"))
                                            {
                                                artikel.Name = articleName;
                                            }
                                            return;
                                        }
                                    }
                                }
                                catch (Exception exn)
                                {
                                    Log.Warning(exn);
                                }
                                // The prefix search runs only for names ending in "..." and only
                                // when the exact name stage did not settle on one article.
                                // Example: "Blue Shirt Lar..." becomes the pattern LIKE 'Blue
                                // Shirt Lar%'.
                                if (artikel.Name.EndsWith("..."))
                                {
                                    List<TArtikelBeschreibung> artikelBeschreibungList = null;
                                    try
                                    {
                                        // Every "..." in the name is removed, not only the
                                        // trailing one. Single quotes are doubled because the
                                        // value is written into the raw SQL text rather than
                                        // passed as a parameter, so "O'Neil Cap..." gives LIKE
                                        // 'O''Neil Cap%'.
                                        artikelBeschreibungList = wawi.Select<TArtikelBeschreibung>().WhereRaw(TArtikelBeschreibung.Columns.Name, String.Format("LIKE '{0}%'", artikel.Name.Replace("...", String.Empty).Replace("'", "''"))).Execute();
                                    }
                                    catch { }
                                    // Only a unique prefix hit maps the article, and this stage
                                    // has no activity check. Several hits or none leave WawiId
                                    // unchanged.
                                    if (artikelBeschreibungList != null && artikelBeschreibungList.Count == 1)
                                    {
                                        Log.ReleaseVerbose("found article by name with ...");
                                        artikel.WawiId = artikelBeschreibungList[0].Artikel;
                                        if (!artikel.Ean.HasContent(true))
                                        {
                                            try
                                            {
                                                TArtikel tArtikelFallback = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
                                                if (tArtikelFallback != null)
                                                {
                                                    ExceptionUtils.DoCatched(() => artikel.Ean = tArtikelFallback.Barcode);
                                                }
                                            }
                                            catch { }
                                        }
                                        // Unlike the exact name stage, the stored full name
                                        // replaces the shortened marketplace name here.
                                        String artikelName = TArtikel.GetName(artikelBeschreibungList[0].Artikel, wawi, shopSettings);
                                        if (artikelName.HasContent() && !artikelName.Equals("unknown"))
                                        {
                                            artikel.Name = artikelName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Already mapped articles skip every search and only have their stored name
                    // applied. The log lines record both names for comparison.
                    String artikelName = TArtikel.GetName(artikel.WawiId, wawi, shopSettings);
                    Log.ReleaseVerbose("artikelname from marketplace : {0}", artikel.Name);
                    Log.ReleaseVerbose("found artikelname from wawidb: {0}", artikelName);
                    if (artikelName.HasContent() && !artikelName.Equals("unknown"))
                    {
                        artikel.Name = artikelName;
                    }
                }
                // Runs for every path that did not return earlier: an already mapped article, the
                // single-hit article number, shop id and name stages, and the case where no stage
                // matched. In that last case WawiId still holds its old value.
                if (checkHinweis)
                {
                    TArtikel.CheckHinweis(wawi, shop, artikel, shopSettings);
                }
            }
            catch (Exception exn)
            {
                // Outermost handler: any error not handled inside is logged as a warning, and the
                // method returns normally.
                Log.Warning(exn);
            }

        }
        #endregion
    }
}
