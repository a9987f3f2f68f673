/*
 * Records the progress of worker tasks in tTask, one row per shop, worker type name, sync type and
 * modulo, or per type alone for tasks not bound to a shop. SetJob and both Save overloads find a
 * matching row or build a new one in memory, stamp it with the current thread name and local time,
 * and write it; Delete and Clear remove rows. Most failures are written to the console and not
 * rethrown. Caching is off, so every lookup reads the table.
 */
using System;
using System.Threading;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class UTask : UnicornTable
    {
        /// <summary>
        /// Updates only the job text on an existing row; a new row starts with status "Working".
        /// The executor is overwritten only when one with content is given, and the job text is cut
        /// to 490 characters.
        /// </summary>
        public static void SetJob(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo, string executor, string job)
        {
            try
            {
                var task = Find(unicorn, shop, type, syncType, modulo) ?? Create(shop, type, syncType, modulo, executor, "Working");
                if (executor.HasContent())
                    task.Executor = executor;

                // Thread.Name is null for an unnamed thread, so the stored thread can be empty.
                task.CurrentThread = Thread.CurrentThread.Name;
                task.LastUpdate = DateTime.Now;
                task.CurrentJob = TextUtils.Cut(job, 490);

                unicorn.Save(task);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Here Find runs outside the try, so a failing lookup reaches the caller, while failures
        /// while saving are only printed. Executor and status are always overwritten, even when
        /// empty.
        /// </summary>
        public static UTask Save(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo, string executor, string status)
        {
            var task = Find(unicorn, shop, type, syncType, modulo) ?? Create(shop, type, syncType, modulo, executor, status);
            try
            {
                task.Executor = executor;
                task.Status = status;
                task.CurrentThread = Thread.CurrentThread.Name;
                task.LastUpdate = DateTime.Now;

                unicorn.Save(task);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return task;
        }

        /// <summary>
        /// For tasks not bound to a shop: the row is found by type name alone, and a new one gets
        /// ShopId -1.
        /// </summary>
        public static UTask Save(DatabaseConnector unicorn, Type type, string executor, string status)
        {
            var task = Find(unicorn, type) ?? Create(type, executor, status);
            try
            {
                task.Executor = executor;
                task.Status = status;
                task.CurrentThread = Thread.CurrentThread.Name;
                task.LastUpdate = DateTime.Now;

                unicorn.Save(task);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return task;
        }

        public static void Delete(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo)
        {
            try
            {
                // All four values must match exactly, including a modulo of 0, unlike Find, which
                // drops the filters it treats as missing.
                unicorn.Delete<UTask>().Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Type, type.Name)
                    .Where(Columns.SyncType, syncType)
                    .Where(Columns.Modulo, modulo)
                    .Execute();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public static void Delete(DatabaseConnector unicorn, Type type)
        {
            try
            {
                // Removes the rows of this type name for every shop, including rows with ShopId
                // -1.
                unicorn.Delete<UTask>().Where(Columns.Type, type.Name).Execute();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        private static UTask Create(UShop shop, Type type, string syncType, int modulo, string executor, string status)
        {
            var task = new UTask
            {
                ShopId = shop.Id,
                Type = type.Name,
                SyncType = syncType,
                Modulo = modulo,
                Executor = executor,
                Status = status,
                CurrentThread = Thread.CurrentThread.Name,
                LastUpdate = DateTime.Now,
                CurrentJob = "none"
            };
            return task;
        }

        private static UTask Create(Type type, string executor, string status)
        {
            var task = new UTask
            {
                ShopId = -1,
                Type = type.Name,
                Executor = executor,
                Status = status,
                CurrentThread = Thread.CurrentThread.Name,
                LastUpdate = DateTime.Now,
                CurrentJob = "none"
            };
            return task;
        }

        /// <summary>
        /// The shop filter always applies; a null type, a sync type without content or a modulo of
        /// 0 or less drops that filter, so the first row of the shop matching the rest is returned.
        /// With modulo 0, a row with any modulo can match.
        /// </summary>
        private static UTask Find(DatabaseConnector unicorn, UShop shop, Type type, string syncType, int modulo)
        {
            var select = unicorn.Select<UTask>().Where(Columns.ShopId, shop.Id);
            if (type != null && type.Name.HasContent())
                select.Where(Columns.Type, type.Name);

            if (syncType != null && syncType.HasContent())
                select.Where(Columns.SyncType, syncType);

            if (modulo > 0)
                select.Where(Columns.Modulo, modulo);

            return select.ExecuteFirst();
        }

        private static UTask Find(DatabaseConnector unicorn, Type type)
        {
            try
            {
                return unicorn.Select<UTask>().Where(Columns.Type, type.Name).ExecuteFirst();
            }
            catch
            {
                return null;
            }
        }

        public static void Clear(DatabaseConnector unicorn)
        {
            try
            {
                // Deletes every task row of every shop.
                unicorn.Delete<UTask>().Execute();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public UTask() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Off so that task status read by other threads or processes is never stale.
        /// </summary>
        public override bool AllowCaching => false;

        public override string TableName => "tTask";

        /// <summary>
        /// Setters marked private here are set only by Create and the static methods above.
        /// </summary>
        public long ShopId
        {
            get => GetValue<long>((int)Columns.ShopId);
            private set => this[(int)Columns.ShopId] = value;
        }

        public string Type
        {
            get => (string)this[(int)Columns.Type];
            set => this[(int)Columns.Type] = value;
        }

        public string SyncType
        {
            get => (string)this[(int)Columns.SyncType];
            set => this[(int)Columns.SyncType] = value;
        }

        public long Modulo
        {
            get => GetValue<long>((int)Columns.Modulo);
            private set => this[(int)Columns.Modulo] = value;
        }

        public string Executor
        {
            get => (string)this[(int)Columns.Executor];
            private set => this[(int)Columns.Executor] = value;
        }

        public string Status
        {
            get => (string)this[(int)Columns.Status];
            set => this[(int)Columns.Status] = value;
        }

        public string CurrentThread
        {
            get => (string)this[(int)Columns.CurrentThread];
            private set => this[(int)Columns.CurrentThread] = value;
        }

        /// <summary>
        /// Taken from DateTime.Now, so this is local time.
        /// </summary>
        public DateTime? LastUpdate
        {
            get => (DateTime?)this[(int)Columns.LastUpdate];
            set => this[(int)Columns.LastUpdate] = value;
        }

        public string CurrentJob
        {
            get => (string)this[(int)Columns.CurrentJob];
            set => this[(int)Columns.CurrentJob] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.SyncType, "cSyncType");
            RegisterColumn((int)Columns.Modulo, "cModulo");
            RegisterColumn((int)Columns.Executor, "cExecutor");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.CurrentThread, "cCurrentThread");
            RegisterColumn((int)Columns.LastUpdate, "dLastUpdate");
            RegisterColumn((int)Columns.CurrentJob, "cCurrentJob");
        }

        public enum Columns
        {
            ID,
            ShopId,
            Type,
            SyncType,
            Modulo,
            Executor,
            Status,
            CurrentThread,
            LastUpdate,
            CurrentJob
        }
    }
}
