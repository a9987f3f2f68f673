/*
 * Scans every shop in the unicorn database for wawi queue entries that mark deleted articles and
 * categories, and turns them into marketplace actions. Shops whose settings fail to load, that are
 * inactive, or that sync neither articles nor categories are skipped. For each remaining shop a
 * marketplace connector and a WawiShop are built. Each deleted article gets either a Delete action
 * on its UArtikel, or a Delete on its UVariant plus an Update on its parent article. Each deleted
 * category triggers Update actions for the articles in its child tree when ShopInsteadOfTrigger is
 * above zero. After an entry is handled, its queue mark is removed and counted, and the method
 * returns the total count. Errors are logged per shop or per entry, and processing goes on with
 * the next one.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Common;

namespace Draderel.Scheduler.Tasks
{
    public class TaskDetectDeletions : Task
    {
        public TaskDetectDeletions()
        {
            // Wrapped so that an exception while setting the identifier does not abort
            // construction.
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = "TaskDetectDeletions"; }, false);
        }

        protected override int DoWork()
        {
            // Counts queue entries that reached the removal step across all shops; entries skipped
            // by a continue are not counted.
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                //Shops öffnen
                foreach (var shop in UShop.GetShops(unicorn))
                {
                    //ShopSettings laden
                    ShopSettings shopSettings;
                    try
                    {
                        // A shop whose settings cannot be loaded is logged and skipped, not
                        // treated as inactive.
                        shopSettings = ShopSettings.Load(unicorn, shop);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        continue;
                    }

                    //Wenn Shop aktiv ist
                    if (!shopSettings.ShopAktiv)
                        continue;

                    //und Geister synchronisiert werden sollen
                    if (!shopSettings.SyncArtikel && !shopSettings.SyncKategorien)
                        continue;

                    //Marketplace-Handler anlegen und erzeugen
                    //und WawiShop laden
                    MarketplaceConnector marketplace;
                    WawiShop wawiShop;
                    try
                    {
                        // OnCreate and CheckUploadedArticleCount must run before the
                        // UploadedArticleCount and MaxArticleOnMarketplace comparisons below; any
                        // failure here skips the whole shop.
                        marketplace = MarketplaceConnectors.Create(shop);
                        marketplace.OnCreate();
                        marketplace.CheckUploadedArticleCount();
                        wawiShop = new WawiShop(shopSettings.ShopInsteadOfTrigger);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        continue;
                    }

                    //Artikel-Geister behandeln
                    if (shopSettings.SyncArtikel)
                    {
                        try
                        {
                            // Opens the shop's wawi database with its JtlAccess; if this block
                            // throws, the continue below also skips the category pass for this
                            // shop.
                            DatabaseConnector.DoWith(wawi =>
                            {
                                var hatArtikel = new Dictionary<Artikel, ActionValue>();
                                try
                                {
                                    // If reading the queue fails, the dictionary stays empty and
                                    // no article entries are handled for this shop.
                                    hatArtikel = TQueue.GetArtikelDeletions(wawi, wawiShop);
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                foreach (var a in hatArtikel)
                                {
                                    try
                                    {
                                        var artikel = a.Key;
                                        // For example, with IsVako true, ShopInsteadOfTrigger 1
                                        // and VariationNames supported, the value is true unless
                                        // the marketplace also supports VariationSigleArticle.
                                        // With only VariationValueNames supported,
                                        // ForceEmulatedVakos must also be set.
                                        var forceEmulateVako = artikel.IsVako && shopSettings.ShopInsteadOfTrigger > 0 &&
                                                               (marketplace.Supports(Features.VariationNames) || (marketplace.Supports(Features.VariationValueNames) && shopSettings.ForceEmulatedVakos)) &&
                                            !marketplace.Supports(Features.VariationSigleArticle);
                                        // The article branch is taken when ShopInsteadOfTrigger is
                                        // 0 or less, when there is no parent, when the article is
                                        // not a Vako, or when emulation is forced; otherwise the
                                        // Vako branch is used.
                                        if (shopSettings.ShopInsteadOfTrigger <= 0 || artikel.Parent == null ||
                                            !artikel.IsVako || forceEmulateVako) //normale Artikel
                                        {
                                            UArtikel uArtikel = null;
                                            try
                                            {
                                                uArtikel = UArtikel.GetOrCreate(unicorn, shop, artikel);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Error on get or creating uArtikel #1, {0} for deleting artikel", shop);
                                                Log.Error(e);
                                            }

                                            // When the UArtikel could not be fetched or created,
                                            // the entry is skipped, so its queue mark stays and it
                                            // is not counted.
                                            if (uArtikel == null)
                                                continue;
                                            try
                                            {
                                                // The full flag is true once the marketplace is at
                                                // its limit, for example 500 uploaded with a maximum
                                                // of 500.
                                                UArtikel.CheckAction(unicorn, shop, artikel,
                                                                      marketplace.UploadedArticleCount >=
                                                                      marketplace.MaxArticleOnMarketplace,
                                                                      ActionValue.Delete, true, forceEmulateVako, true,
                                                                      uArtikel, "TaskDetectDeletions", true);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Error on check Action for uArtikel #1, {0} for deleting artikel", shop);
                                                Log.Error(e);
                                                // A failed action skips the mark removal, so the
                                                // entry is read again on a later run.
                                                continue;
                                            }
                                        }
                                        else //Vako Artikel
                                        {
                                            VakoArtikel vArtikel = null;
                                            try
                                            {
                                                vArtikel = artikel.Parent != null
                                                    ? new VakoArtikel(artikel.Parent, shopSettings.InheritAttributeToParent)
                                                    : new VakoArtikel();
                                                // Copying the WawiId makes the variant Delete target
                                                // the deleted article, not its parent.
                                                vArtikel.WawiId = artikel.WawiId;
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Error on creating vako Artikel for {0} deleting artikel", shop);
                                                Log.Error(e);
                                            }

                                            if (vArtikel == null)
                                                continue;
                                            try
                                            {
                                                // The variant is queued for deletion before its
                                                // parent is updated; if this throws, the parent step
                                                // and the mark removal are skipped.
                                                UVariant.CheckAction(unicorn, shop, vArtikel, ActionValue.Delete, false);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Error on check Action for uVariant, {0} for deleting artikel", shop);
                                                Log.Error(e);
                                                continue;
                                            }

                                            if (artikel.Parent == null)
                                                continue;
                                            //Hauptartikel nur als Update
                                            UArtikel uVaterArtikel = null;
                                            try
                                            {
                                                uVaterArtikel = UArtikel.GetOrCreate(unicorn, shop, artikel.Parent);
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Error("Error on get or creating uArtikel for parent, {0} for deleting artikel", shop);
                                                Log.Error(e);
                                            }

                                            if (uVaterArtikel == null)
                                                continue;
                                            try
                                            {
                                                // Inside this branch ShopInsteadOfTrigger is always
                                                // above zero, so the flag passed here is true.
                                                UArtikel.CheckAction(unicorn, shop, artikel.Parent,
                                                                      marketplace.UploadedArticleCount >=
                                                                      marketplace.MaxArticleOnMarketplace, ActionValue.Update,
                                                                      shopSettings.ShopInsteadOfTrigger > 0, forceEmulateVako, true, uVaterArtikel,
                                                                      "TaskDetectDeletions", false);
                                            }
                                            catch (Exception e)
                                            {
                                                // A failed parent update is only logged; the mark is
                                                // still removed and the entry still counted.
                                                Log.Error("Error on check Action for uArtikel for parent, {0} for deleting artikel", shop);
                                                Log.Error(e);
                                            }
                                        }

                                        //Artikel löschen (Markierung entfernen)
                                        try
                                        {
                                            // Skipped when queuing the delete failed, so that article
                                            // is retried on later runs.
                                            TQueue.DeleteArtikel(wawi, new TShop() {Id = wawiShop.WawiId}, a.Key);
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Error("Error on deleting artikel from tqueue ({0})", shop);
                                            Log.Error(e);
                                        }
                                        // Incremented even when DeleteArtikel failed, so the count
                                        // reflects entries handled, not marks removed.
                                        count++;
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Error("Could not check {0} for deleting artikel", shop);
                                        Log.Error(e);
                                    }
                                }
                            }, shopSettings.JtlAccess);
                        }
                        catch (Exception e)
                        {
                            // Covers a failed wawi connection; continue moves on to the next shop
                            // and skips its categories.
                            Log.Warning(e);
                            continue;
                        }
                    }

                    //Kategorien-Geister behandeln
                    if (shopSettings.SyncKategorien)
                    {
                        try
                        {
                            DatabaseConnector.DoWith(wawi =>
                            {
                                var hatKategorie = new Dictionary<Kategorie, ActionValue>();
                                try
                                {
                                    // On a read failure the dictionary stays empty, but the mark
                                    // removal for categories is also not reached.
                                    hatKategorie = TQueue.GetKategorieDeletions(wawi, wawiShop);
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                foreach (var a in hatKategorie)
                                {
                                    try
                                    {
                                        var kat = a.Key;
                                        // With ShopInsteadOfTrigger at 0 or less, the category
                                        // mark is only removed and no articles are touched.
                                        if (shopSettings.ShopInsteadOfTrigger > 0)
                                        {
                                            // Visits the deleted category and its child
                                            // categories, and queues an Update for each article in
                                            // them that already has a UArtikel.
                                            TKategorie.GetChildrenTree(wawi, unicorn, shop, kat, shopSettings).Visit(
                                                k =>
                                                {
                                                    foreach (var artikel in TKategorie.GetArtikel(wawi, unicorn, shop, k))
                                                    {
                                                        UArtikel uArtikel = null;
                                                        ExceptionUtils.DoCatched(() =>
                                                        {
                                                            // A failed lookup is swallowed and leaves uArtikel
                                                            // null, so that article is skipped, not created.
                                                            uArtikel = UArtikel.GetFromWawiId(unicorn, shop,
                                                                                              artikel);
                                                        }, false);
                                                        if (uArtikel == null)
                                                            continue;
                                                        // The full flag is passed as false here, and the
                                                        // emulation flag is computed without the trigger and
                                                        // VariationSigleArticle checks used for article
                                                        // deletions.
                                                        UArtikel.CheckAction(unicorn, shop, artikel, false,
                                                                              ActionValue.Update, true,
                                                                              artikel.IsVako && (
                                                                                  marketplace.Supports(Features.
                                                                                                        VariationNames) ||
                                                                                      (marketplace.Supports(Features.
                                                                                                             VariationValueNames) &&
                                                                                       shopSettings.ForceEmulatedVakos
                                                                                      )),
                                                                              true, null,
                                                                              "TaskDetectDeletions (at kategorie changes)", true);
                                                    }
                                                });
                                        }

                                        //Kategorie löschen (Markierung entfernen)
                                        TQueue.DeleteKategorie(wawi, new TShop() {Id = wawiShop.WawiId}, kat);
                                        // Reached only if the tree walk and DeleteKategorie both
                                        // succeed; an exception in either skips the count and
                                        // leaves the mark in place.
                                        count++;
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Error("Could not check {0} for deleting kategorie", shop);
                                        Log.Error(e);
                                    }
                                }
                            }, shopSettings.JtlAccess);
                        }
                        catch (Exception e)
                        {
                            // A failed wawi connection for categories is only logged; the loop
                            // then moves on to the next shop.
                            Log.Warning(e);
                        }
                    }
                }
            });
            // Returns the sum of handled article and category entries over all shops, or 0 when
            // none were found.
            return count;
        }
    }
}
