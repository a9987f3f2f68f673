/*
 * For every shop that syncs, plans an add for each Wawi article id the shop has no unicorn row for
 * yet, and returns how many were planned over all shops. DoWork opens unicorn once and, inside it,
 * each shop's own Wawi connection through its JtlAccess. Handle then builds the candidate ids,
 * removes those already tracked, asks the marketplace once whether its article limit is reached,
 * and passes that flag with every planned add. An interrupt is checked before each article, and a
 * failing article is skipped without stopping the rest.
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
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Plans an add for every Wawi article a syncing shop has no row for yet. Without the shop
    /// mode the Wawi articles are split by id modulo; in shop mode a shop with a Wawi shop takes
    /// the articles assigned to that Wawi shop.
    /// </summary>
    public class TaskDetectUntrackedArtikel : Task
    {
        private readonly ModuloSplit split;
        private readonly bool useShopInsteadOfTrigger;

        public TaskDetectUntrackedArtikel(int id, int modulo, bool useShopInsteadOfTrigger)
        {
            // Instances with the same modulo and different ids share the work without overlap:
            // with modulo 4 and id 1 this instance takes ids 1, 5, 9 and so on.
            split = new ModuloSplit(modulo, id);
            this.useShopInsteadOfTrigger = useShopInsteadOfTrigger;
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = $"TaskDetectUntrackedArtikel.split={id}/{modulo}.shop={useShopInsteadOfTrigger}"; }, false);
        }

        protected override int DoWork()
        {
            var count = 0;
            // count is captured by the closure and adds up over every shop, so DoWork returns the
            // total for the run.
            DatabaseConnector.DoWithUnicorn(unicorn => ForEachSyncingShop(unicorn, (shop, shopSettings) =>
                DatabaseConnector.DoWith(wawi => { count += Handle(wawi, unicorn, shop, shopSettings); }, shopSettings.JtlAccess)));
            return count;
        }

        private int Handle(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            List<long> ids;
            // Shop mode needs both the constructor flag and a Wawi shop number above zero in the
            // shop's settings.
            if (useShopInsteadOfTrigger && shopSettings.ShopInsteadOfTrigger > 0)
                ids = wawi.Select<VExistingShopArtikel>().Where(VExistingShopArtikel.Columns.Shop, new WawiShop(shopSettings.ShopInsteadOfTrigger).WawiId).Execute().Select(a => a.Id).ToList();
            else
                ids = wawi.Select<VExistingArtikel>().Execute().Select(a => a.Id).Where(id => useShopInsteadOfTrigger || id % split.Modulo == split.Id).ToList();

            var known = new HashSet<long>();
            // The set makes each lookup below cheap and folds duplicate WawiArtIds together.
            UArtikel.ForAll(unicorn, shop, u => known.Add(u.WawiArtId));

            // Stays false if creating or querying the marketplace fails inside DoCatched.
            var limitReached = false;
            ExceptionUtils.DoCatched(() =>
            {
                var marketplace = MarketplaceConnectors.Create(shop);
                marketplace.OnCreate();
                marketplace.CheckUploadedArticleCount();
                // `>=` means a count exactly at the maximum already counts as reached.
                limitReached = marketplace.UploadedArticleCount >= marketplace.MaxArticleOnMarketplace;
                marketplace.OnDestroy();
            }, false);

            var count = 0;
            foreach (var id in ids.Where(id => !known.Contains(id)))
            {
                CheckForInterruptFlag();
                ExceptionUtils.DoCatched(() =>
                {
                    UArtikel.CheckAction(unicorn, shop, new Artikel { WawiId = id }, limitReached, ActionValue.Add, false, false, true, null, "TaskDetectUntrackedArtikel", false);
                    // Counted only when CheckAction returned without throwing, so the result and
                    // the log show adds that were actually planned.
                    count++;
                }, false);
            }
            if (count > 0)
                Log.Info("{0}: {1} untracked articles planned for add", shop, count);
            return count;
        }

        public override string ToString() => $"{GetType().Name} (id % {split.Modulo} = {split.Id})";
    }
}
