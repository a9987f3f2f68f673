using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Articles sent in an upload job whose result is still open (ExportJobAdded) are planned for
    /// an update, whose run fetches the job's result from the marketplace. ExplicitUShopId limits
    /// it to one shop.
    /// </summary>
    public class TaskAsyncUploadResult : Task
    {
        public long ExplicitUShopId { get; set; }

        protected override int DoWork()
        {
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                foreach (var shop in UShop.GetActiveShops(unicorn))
                {
                    if (ExplicitUShopId > 0 && shop.Id != ExplicitUShopId)
                        continue;
                    CheckForInterruptFlag();
                    foreach (var row in UArtikel.WithFlag(unicorn, shop, ArtikelFlag.ExportJobAdded, true, -1))
                    {
                        ExceptionUtils.DoCatched(() => UArtikel.CheckAction(unicorn, shop, new Artikel { WawiId = row.WawiArtId }, false, ActionValue.Update, false, false, false, row,
                            "TaskAsyncUploadResult", true), false);
                        count++;
                    }
                    Log.Info("{0}: {1} articles waiting for an upload result", shop, count);
                }
            });
            return count;
        }
    }
}
