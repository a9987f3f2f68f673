/*
 * Plans cleanup for article rows whose Wawi article is gone. For each syncing shop it loads every
 * existing Wawi article id into a set and collects the shop's rows that are missing from it. It
 * then plans a delete for each ghost that was uploaded and deletes each never-uploaded one at
 * once; count is the number of ghosts across all shops.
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
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Finds article rows of a shop whose Wawi article no longer exists (ghosts): one on the
    /// marketplace is planned for deletion, one never uploaded is dropped.
    /// </summary>
    public class TaskDetectGhosts : Task
    {
        public TaskDetectGhosts()
        {
            ExceptionUtils.DoCatched(() => { TaskIdentifierName = "TaskDetectGhosts"; }, false);
        }

        protected override int DoWork()
        {
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn => ForEachSyncingShop(unicorn, (shop, shopSettings) =>
            {
                var existing = DatabaseConnector.DoWith(wawi => new HashSet<long>(wawi.Select<VExistingArtikel>().Execute().Select(a => a.Id)), shopSettings.JtlAccess);
                // An empty id set ends this shop's pass; without this check, every row of the shop
                // would count as a ghost.
                if (existing.Count == 0)
                    return;
                var ghosts = new List<UArtikel>();
                // Ghosts are collected first and changed only after ForAll has finished walking
                // the rows.
                UArtikel.ForAll(unicorn, shop, u => { if (!existing.Contains(u.WawiArtId)) ghosts.Add(u); });
                foreach (var ghost in ghosts)
                {
                    var artikel = new Artikel { WawiId = ghost.WawiArtId };
                    if (ghost.IsUploaded())
                        UArtikel.CheckAction(unicorn, shop, artikel, false, ActionValue.Delete, false, false, false, ghost, "TaskDetectGhosts", false);
                    else
                        UArtikel.Delete(unicorn, shop, artikel);
                    count++;
                }
                if (ghosts.Count > 0)
                    Log.Info("{0}: {1} ghost articles", shop, ghosts.Count);
            }));
            return count;
        }
    }
}
