using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Order documents (invoices, delivery notes) for the marketplace. None of the marketplace
    /// connectors takes documents, so the run only reports that.
    /// </summary>
    public class TaskSyncBestellungFiles : SyncTask
    {
        public TaskSyncBestellungFiles(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings) { }

        protected override int DoWork()
        {
            Log.Info("{0}: the marketplace takes no order documents", marketplace.Shop);
            return 0;
        }
    }
}
