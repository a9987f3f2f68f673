/*
 * Base for tasks that synchronise one shop. The constructor builds the shop's marketplace
 * connector and keeps the settings and an optional split. OnCreate opens the three database
 * connections, builds the JTL connector on the wawi connection and starts the marketplace.
 * OnDestroy shuts the marketplace down and disposes the connections. Equality and hashing are
 * based on the concrete type and the shop, and equality also compares the split.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using static Draderel.Common.Logging.Log;

namespace Draderel.Scheduler.Executor
{
    public abstract class SyncTask : Task
    {
        /// <summary>
        /// Every subclass reports the same TypeLock value, whereas Task's default gives each
        /// concrete type its own.
        /// </summary>
        protected override Type TypeLock => typeof(SyncTask);

        protected JtlConnector jtl;

        protected readonly DatabaseConnector wawi = new DatabaseConnector();
        protected readonly DatabaseConnector unicorn = new DatabaseConnector();
        protected readonly DatabaseConnector licence = new DatabaseConnector();
        protected readonly MarketplaceConnector marketplace;
        protected readonly ModuloSplit split;
        protected readonly ShopSettings shopSettings;

        protected SyncTask(UShop shop, ShopSettings shopSettings) : this(shop, shopSettings, null) { }

        protected SyncTask(UShop shop, ShopSettings shopSettings, ModuloSplit split)
        {
            try
            {
                this.shopSettings = shopSettings;

                marketplace = MarketplaceConnectors.Create(shop);
                this.split = split;
            }
            catch (Exception ex)
            {
                // After a failure here, marketplace can still be null, which is why OnDestroy uses
                // a null-conditional call on it.
                Warning(ex);
                ExceptionUtils.DoCatched(OnDestroy);
            }
        }

        public override void OnCreate()
        {
            unicorn.Connect(new UnicornLogin());
            wawi.Connect(shopSettings.JtlAccess);
            licence.Connect(new Draderel.Common.Database.Licence.LicenceLogin());

            // The JTL connector is built on the wawi connection, so wawi must be connected first.
            jtl = JtlConnector.Create(wawi, marketplace.Shop);
            marketplace.OnCreate();
        }

        public override void OnDestroy()
        {
            marketplace?.OnDestroy();
            licence.Dispose();
            wawi.Dispose();
            unicorn.Dispose();
        }

        public override bool Equals(object obj)
        {
            try
            {
                if (obj == null)
                    return false;
                var task = (obj as SyncTask);
                // Two null splits match by reference; a null split never equals a non-null one.
                // Any exception, such as marketplace being null, gives false.
                return task != null
                    && (GetType() == task.GetType())
                    && marketplace.Shop.Equals(task.marketplace.Shop)
                    && ((split == task.split) || (split != null && (task.split != null && split.Equals(task.split))));
            }
            catch (Exception e)
            {
                Warning(e);
                return false;
            }
        }

        public override int GetHashCode()
        {
            string marketplaceName = "unknown";
            string shopId = "-1";
            ExceptionUtils.DoCatched(() => { marketplaceName = marketplace.Shop.Marketplace.ToString(); });
            ExceptionUtils.DoCatched(() => { shopId = marketplace.Shop.Id.ToString(); });
            // The split is left out, so tasks that differ only in split share a hash code while
            // Equals still tells them apart. A failed lookup falls back to "unknown" or "-1".
            return new object[] { GetType().Name, marketplaceName, shopId }.Implode(":").GetHashCode();
        }
    }
}
