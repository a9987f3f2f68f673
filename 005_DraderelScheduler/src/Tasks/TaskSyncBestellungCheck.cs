/*
 * Runs only while the shop's CheckBestellungen option is on; otherwise it returns 0 without
 * opening the Wawi. Each open marketplace order counts as missing when unicorn has no row for it
 * or the Wawi order that row points to no longer exists. Each missing order is logged and passed
 * to onMissing, and then all of them are imported through TaskSyncBestellungGet.Import. The result
 * is the number imported, and the marketplace is destroyed in finally even when the import throws.
 */
using System;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// While the shop's CheckBestellungen option is on: the marketplace's open orders that never
    /// reached the Wawi (no row, or the Wawi order is gone) are imported again; each one found is
    /// also handed to onMissing when given.
    /// </summary>
    public class TaskSyncBestellungCheck : Task
    {
        private readonly UShop shop;
        private readonly JTLAccess access;
        /// <summary>
        /// May be null: it is called with `?.`.
        /// </summary>
        private readonly Action<Bestellung> onMissing;

        public TaskSyncBestellungCheck(UShop shop, JTLAccess access, Action<Bestellung> onMissing)
        {
            this.shop = shop;
            this.access = access;
            this.onMissing = onMissing;
            TaskIdentifierName = $"TaskSyncBestellungCheck.shop={shop.Id}";
        }

        protected override int DoWork()
        {
            var count = 0;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                if (!ShopSettings.Load(unicorn, shop).CheckBestellungen)
                    return;
                DatabaseConnector.DoWith(wawi =>
                {
                    var marketplace = MarketplaceConnectors.Create(shop);
                    try
                    {
                        marketplace.OnCreate();
                        // ToList runs the lookups once, before logging and import; each order
                        // costs one unicorn query and, when a row exists, one Wawi query.
                        var missing = marketplace.Bestellungen.Where(b =>
                        {
                            var row = UBestellung.GetByShopId(unicorn, shop, b);
                            // `||` short-circuits, so the Wawi is queried only for orders that
                            // have a unicorn row.
                            return row == null || wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, row.WawiOrderId).ExecuteFirst() == null;
                        }).ToList();
                        foreach (var bestellung in missing)
                        {
                            Log.Warning("order {0} is missing in the Wawi", shop, bestellung.ShopId);
                            onMissing?.Invoke(bestellung);
                        }
                        // The licence key is passed on to the import for each order.
                        var licenceKey = DatabaseConnector.DoWith(licence => Lic.GetLicence(licence), new LicenceLogin());
                        count = TaskSyncBestellungGet.Import(wawi, unicorn, JtlConnector.Create(wawi, shop), marketplace, licenceKey, missing, CheckForInterruptFlag);
                    }
                    finally
                    {
                        // Paired with OnCreate above, and reached even when the lookup or the
                        // import throws.
                        marketplace.OnDestroy();
                    }
                }, access);
            });
            return count;
        }
    }
}
