/*
 * Base for article tasks that work on one shop and one modulo partition of it, holding the shop,
 * both settings objects, the split and two database connectors. OnCreate opens the unicorn
 * connection and the wawi connection from the shop's JtlAccess, and OnDestroy disposes both, so
 * the connectors are usable only between those two calls. Save and Delete store or remove the task
 * row keyed by shop, concrete type and split id, and log failures instead of throwing. Equality
 * and hashing use the type, shop and split, so two instances for the same shop and partition count
 * as the same task.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Common.Logging;
using Draderel.Scheduler.Executor;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    public abstract class TaskArtikel : Task
    {
        #region Fields
        /// <summary>
        /// Created unconnected; OnCreate connects it with the shop's JtlAccess and OnDestroy
        /// disposes it.
        /// </summary>
        protected readonly DatabaseConnector wawi = new DatabaseConnector();
        /// <summary>
        /// Created unconnected; OnCreate connects it with a UnicornLogin.
        /// </summary>
        protected readonly DatabaseConnector unicorn = new DatabaseConnector();
        protected readonly UShop shop;
        protected readonly ApplicationSettings applicationSettings;
        protected readonly ShopSettings shopSettings;
        /// <summary>
        /// Selects the partition this instance handles; for example Modulo 4 and Id 1 makes
        /// ToString give "Name (id % 4 = 1)".
        /// </summary>
        protected readonly ModuloSplit split;
        #endregion


        #region Init
        protected TaskArtikel(UShop shop, ShopSettings shopSettings, ApplicationSettings appSettings, ModuloSplit split)
        {
            // Settings fall back to a load through a short-lived unicorn connection, since the
            // task's own connector is not yet connected here.
            if (appSettings == null)
            {
                using (var settingsDb = new DatabaseConnector())
                {
                    settingsDb.Connect(new UnicornLogin());
                    appSettings = SettingsConnector.LoadSettings(settingsDb);
                }
            }
            this.shop = shop;
            this.shopSettings = shopSettings;
            this.split = split;
            this.applicationSettings = appSettings;
        }
        #endregion

        #region Database
        public override void Save(DatabaseConnector uni, string executor, string status)
        {
            try
            {
                // Set before the save attempt, so the executor is kept in memory even when writing
                // to the database fails.
                lastExecutor = executor;
                // The empty string and split.Id form the same key that Delete uses, so Delete
                // removes exactly the row written here.
                UTask.Save(uni, shop, GetType(), string.Empty, split.Id, executor, status);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(e);
            }
        }
        public override void Delete(DatabaseConnector uni)
        {
            try
            {
                UTask.Delete(uni, shop, GetType(), string.Empty, split.Id);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
        }
        #endregion

        #region Overrides
        public override void OnCreate()
        {
            base.OnCreate();
            // Unicorn is connected first; if the wawi connect throws, unicorn is already open and
            // is closed only by OnDestroy.
            unicorn.Connect(new UnicornLogin());
            wawi.Connect(shopSettings.JtlAccess);
        }

        public override void OnDestroy()
        {
            unicorn.Dispose();
            wawi.Dispose();
            base.OnDestroy();
        }
        #endregion

        #region Rest
        public override bool Equals(object obj)
        {
            var p = obj as TaskArtikel;
            // The reference check lets two null splits compare equal, and the null checks keep the
            // Equals call from running on a null split.
            return p != null && GetType()==p.GetType() && Equals(shop, p.shop) && (ReferenceEquals(split, p.split) || (split!=null && p.split!=null && split.Equals(p.split)));
        }

        public override int GetHashCode()
        {
            // Hashes the joined string "TypeName:Marketplace:ShopId:Modulo:SplitId", so instances
            // that differ in any of these parts get different keys.
            return ListExtension.Implode<object>(new object[] { this.GetType().Name, shop.Marketplace, shop.Id, split.Modulo, split.Id }, ":").GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("{0} (id % {1} = {2})", GetType().Name, split.Modulo, split.Id);
        }
        #endregion
    }
}
