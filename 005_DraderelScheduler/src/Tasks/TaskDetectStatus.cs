/*
 * Syncs article status with what a marketplace reports. For each syncing shop it walks the
 * marketplace's article list once, recording every shop id and promoting matching Synced rows to
 * Online. It then plans an add for each uploaded row, read with StatusValue.Online, whose shop id
 * was not listed. count adds up the promotions and the re-adds.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Compares the articles a marketplace lists with the shop's rows: a synced article found
    /// there is online; one that was online and is listed no more is planned to be added again.
    /// Marketplaces that list nothing are left alone.
    /// </summary>
    public class TaskDetectStatus : Task
    {
        public TaskDetectStatus()
        {
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = "TaskDetectStatus"; }, false);
        }

        protected override int DoWork()
        {
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn => ForEachSyncingShop(unicorn, (shop, shopSettings) =>
            {
                // Declared outside the try so that finally can reach it; it stays null when Create
                // throws, hence the null-conditional OnDestroy.
                MarketplaceConnector marketplace = null;
                try
                {
                    marketplace = MarketplaceConnectors.Create(shop);
                    marketplace.OnCreate();
                    var listed = new HashSet<string>();
                    marketplace.GetArtikel(a =>
                    {
                        CheckForInterruptFlag();
                        // Entries with no article or no shop id cannot be matched to a row and are
                        // skipped.
                        if (a?.ShopId == null)
                            return;
                        listed.Add(a.ShopId);
                        var row = UArtikel.GetFromShopId(unicorn, shop, a);
                        if (row != null && row.Status == StatusValue.Synced)
                        {
                            row.Status = StatusValue.Online;
                            unicorn.Save(row);
                            count++;
                        }
                    }, false);
                    // An empty list ends this shop's pass; otherwise every online row would be
                    // planned for a re-add.
                    if (listed.Count == 0)
                        return;
                    var lost = new List<UArtikel>();
                    // Rows promoted to Online above were listed, so they are not counted as lost.
                    UArtikel.ForAll(unicorn, shop, u => { if (u.IsUploaded() && !listed.Contains(u.ShopArtId)) lost.Add(u); }, StatusValue.Online);
                    foreach (var row in lost)
                    {
                        UArtikel.CheckAction(unicorn, shop, new Artikel { WawiId = row.WawiArtId }, false, ActionValue.Add, false, false, false, row, "TaskDetectStatus", true);
                        count++;
                    }
                }
                finally
                {
                    ExceptionUtils.DoCatched(() => marketplace?.OnDestroy(), false);
                }
            }));
            return count;
        }
    }
}
