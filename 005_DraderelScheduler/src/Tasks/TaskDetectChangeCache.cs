/*
 * Turns Wawi change-cache entries into planned article actions in the unicorn database. DoWork
 * gathers the active shops that sync categories or articles, as the kategorie flag chooses, and
 * groups them by JtlAccess. It opens one Wawi connection per group, so each Wawi database is read
 * once; shops whose settings fail to load are logged and skipped. Handle plans each cached change
 * for every shop of the group through HandleArtikel or HandleKategorie, then deletes the handled
 * cache entries. The quick flag picks the quick article view and the quick tArtikelShop reads
 * instead of the full ones.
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
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Reads the Wawi change cache (articles, the quick article view, or categories) once per Wawi
    /// database, schedules the changes for every syncing shop on that database and then removes
    /// the handled entries.
    /// </summary>
    public class TaskDetectChangeCache : Task
    {
        private readonly bool quick;
        private readonly bool kategorie;

        public TaskDetectChangeCache(bool quick, bool kategorie)
        {
            this.quick = quick;
            this.kategorie = kategorie;
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = $"TaskDetectChangeCache.quick={quick}.kategorie={kategorie}"; }, false);
        }

        protected override int DoWork()
        {
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var shops = new List<Tuple<UShop, ShopSettings>>();
                foreach (var shop in UShop.GetShops(unicorn))
                {
                    try
                    {
                        var shopSettings = ShopSettings.Load(unicorn, shop);
                        if (shopSettings.ShopAktiv && (kategorie ? shopSettings.SyncKategorien : shopSettings.SyncArtikel))
                            shops.Add(Tuple.Create(shop, shopSettings));
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }

                // Example: three shops, two on one JtlAccess and one on another, give two Wawi
                // connections and two Handle calls; a group that fails is logged and the next
                // group still runs.
                foreach (var group in shops.GroupBy(s => s.Item2.JtlAccess))
                {
                    CheckForInterruptFlag();
                    try
                    {
                        DatabaseConnector.DoWith(wawi => { count += Handle(wawi, unicorn, group.ToList()); }, group.Key);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            });
            return count;
        }

        private int Handle(DatabaseConnector wawi, DatabaseConnector unicorn, List<Tuple<UShop, ShopSettings>> shops)
        {
            if (kategorie)
            {
                // The categories are read once and applied to every shop, and the returned count
                // is the number of categories, not shops times categories.
                var kategorien = VKategorie.GetAll(wawi);
                foreach (var shop in shops)
                    foreach (var k in kategorien)
                        ExceptionUtils.DoCatched(() => HandleKategorie(wawi, unicorn, shop.Item1, k.Key), false);
                // Cache entries are deleted only after all shops were handled, so an exception
                // that leaves Handle earlier keeps them for the next run.
                VChangeCache.Delete(wawi, kategorien.Keys.Select(k => k.WawiId).ToList());
                return kategorien.Count;
            }

            var artikel = quick ? VArtikelQuick.GetAll(wawi) : VArtikel.GetAll(wawi);
            // count starts at the number of cached articles and grows by each shop's tArtikelShop
            // changes; for example, 10 cached articles and one shop with 3 changed tArtikelShop
            // rows return 13.
            var count = artikel.Count;
            foreach (var shop in shops)
            {
                CheckForInterruptFlag();
                var limitReached = false;
                // limitReached tells whether the marketplace already holds its maximum article
                // count; only HandleArtikel's add case uses it, and it stays false if the check
                // throws.
                ExceptionUtils.DoCatched(() =>
                {
                    var marketplace = MarketplaceConnectors.Create(shop.Item1);
                    marketplace.OnCreate();
                    marketplace.CheckUploadedArticleCount();
                    limitReached = marketplace.UploadedArticleCount >= marketplace.MaxArticleOnMarketplace;
                    marketplace.OnDestroy();
                }, false);
                HashSet<long> inShop = null;
                // With a Wawi shop set, inShop holds the ids of the articles that exist in that
                // Wawi shop, and HandleArtikel adds only unknown articles found there; otherwise
                // inShop is null and no such filter applies.
                if (shop.Item2.ShopInsteadOfTrigger > 0)
                    inShop = new HashSet<long>(wawi.Select<VExistingShopArtikel>().Where(VExistingShopArtikel.Columns.Shop, new WawiShop(shop.Item2.ShopInsteadOfTrigger).WawiId)
                        .Execute().Select(a => a.Id));
                foreach (var a in artikel)
                    ExceptionUtils.DoCatched(() => HandleArtikel(unicorn, shop.Item1, a.Key, a.Value, limitReached, inShop), false);
                if (shop.Item2.ShopInsteadOfTrigger <= 0)
                    continue;
                // The articles the Wawi marked as changed for the shop's Wawi shop (tArtikelShop), marked as transferred once planned.
                var wawiShop = new WawiShop(shop.Item2.ShopInsteadOfTrigger);
                var changed = quick ? TArtikelShop.GetQuick(wawi, wawiShop) : TArtikelShop.GetFull(wawi, wawiShop);
                // These rows are handled with a null inShop, so an unknown article that is not
                // deleted is planned for an add without the inShop check.
                foreach (var a in changed)
                    ExceptionUtils.DoCatched(() => HandleArtikel(unicorn, shop.Item1, a.Key, a.Value, limitReached, null), false);
                // The rows are marked finished for this Wawi shop only after all of them were
                // handled.
                TArtikelShop.SetFinish(wawi, changed.Keys.Select(a => a.WawiId).ToList(), wawiShop);
                count += changed.Count;
            }
            VChangeCache.Delete(wawi, artikel.Keys.Select(a => a.WawiId).ToList());
            return count;
        }

        // Deleted articles are planned for removal, known ones for an update, unknown ones (of the
        // shop's Wawi shop, when it has one) for an add.
        private static void HandleArtikel(DatabaseConnector unicorn, UShop shop, Artikel artikel, ActionValue change, bool limitReached, HashSet<long> inShop)
        {
            var uArtikel = UArtikel.GetFromWawiId(unicorn, shop, artikel);
            // A delete for an article that has no unicorn row is dropped without any action.
            if (change == ActionValue.Delete)
            {
                if (uArtikel != null)
                    UArtikel.CheckAction(unicorn, shop, artikel, false, ActionValue.Delete, false, false, false, uArtikel, "TaskDetectChangeCache", false);
                return;
            }
            if (uArtikel != null)
            {
                UArtikel.CheckAction(unicorn, shop, artikel, false, ActionValue.Update, false, false, false, uArtikel, "TaskDetectChangeCache", false);
                return;
            }
            if (inShop != null && !inShop.Contains(artikel.WawiId))
                return;
            UArtikel.CheckAction(unicorn, shop, artikel, limitReached, ActionValue.Add, false, false, true, null, "TaskDetectChangeCache", false);
        }

        // A changed category is sent again with the articles in it that are already known.
        private static void HandleKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            // Articles without a row for this shop are skipped, so a category change never plans
            // an add.
            foreach (var artikel in TKategorie.GetArtikel(wawi, unicorn, shop, kategorie))
            {
                var uArtikel = UArtikel.GetFromWawiId(unicorn, shop, artikel);
                if (uArtikel != null)
                    UArtikel.CheckAction(unicorn, shop, artikel, false, ActionValue.Update, false, false, false, uArtikel, "TaskDetectChangeCache (kategorie)", false);
            }
        }
    }
}
