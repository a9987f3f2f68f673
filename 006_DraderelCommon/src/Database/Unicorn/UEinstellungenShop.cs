/*
 * Reads and writes per-shop settings as a group → key → value dictionary and keeps a copy per shop
 * id in a static cache guarded by CacheLocker. GetMappings serves the cached copy until it
 * expires, otherwise it reads the rows with a non-null group and key through Read. SetMappings
 * compares the current mappings with the given ones through ForEachChangedValue. It saves each
 * changed value to every matching row, or to a new row, and deletes keys that are no longer
 * present only when allowed. It then refills the cache entry from the database. DeleteDuplicates
 * removes repeated rows in SQL and empties the whole cache.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Row type for per-shop settings (tEinstellungenShop), with a one-minute cache per shop like
    /// the marketplace settings.
    /// </summary>
    [Serializable]
    public sealed class UEinstellungenShop : UnicornTable
    {
        /// <summary>
        /// Shop id → (expiry time, mappings). GetMappings returns the cached dictionary itself, so
        /// a caller that changes it changes what later callers see until the entry expires.
        /// </summary>
        private static readonly Dictionary<long, Tuple<DateTime, Dictionary<string, Dictionary<string, string>>>> Cache = new Dictionary<long, Tuple<DateTime, Dictionary<string, Dictionary<string, string>>>>();
        private static readonly object CacheLocker = new object();

        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, UShop shop, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // Item1 is the expiry time; a read at 10:00:00 is served from the cache until
                // 10:01:00 unless forceRefresh is set.
                if (!forceRefresh && Cache.TryGetValue(shop.Id, out var cached) && cached.Item1 > DateTime.Now)
                {
                    return cached.Item2;
                }
                // The expired or forced entry is removed first, so an empty read below leaves no
                // stale entry behind.
                Cache.Remove(shop.Id);

                var mappings = Read(unicorn, shop);
                // An empty result is not cached, so the next call asks the database again.
                if (mappings.Count > 0)
                {
                    Cache[shop.Id] = Tuple.Create(DateTime.Now.AddMinutes(1), mappings);
                }
                return mappings;
            }
        }

        private static Dictionary<string, Dictionary<string, string>> Read(DatabaseConnector unicorn, UShop shop)
        {
            var mappings = new Dictionary<string, Dictionary<string, string>>();
            var einstellungen = unicorn.Select<UEinstellungenShop>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .WhereRaw(Columns.Group, "is not null")
                .WhereRaw(Columns.Key, "is not null")
                .Execute();
            foreach (var einstellung in einstellungen)
            {
                // The first row of a group/key pair wins.
                if (!mappings.ContainsKey(einstellung.Group) || !mappings[einstellung.Group].ContainsKey(einstellung.Key))
                {
                    mappings.Set(einstellung.Group, einstellung.Key, einstellung.Value);
                }
            }
            return mappings;
        }

        /// <summary>
        /// Writes changed values; keys missing from mappings are deleted only with allowDelete.
        /// </summary>
        public static void SetMappings(DatabaseConnector unicorn, string user, UShop shop, Dictionary<string, Dictionary<string, string>> mappings, bool allowDelete, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // GetMappings takes CacheLocker again; C# lock is reentrant for the same thread,
                // so this nested call does not block.
                GetMappings(unicorn, shop, forceRefresh).ForEachChangedValue(mappings,
                    (group, key, oldValue, newValue) =>
                    {
                        // Execute may yield null, which is replaced by an empty list; when
                        // duplicates of a group/key exist, every one of them gets the new value.
                        var rows = unicorn.Select<UEinstellungenShop>()
                            .WithoutCache()
                            .Where(Columns.ShopId, shop.Id)
                            .Where(Columns.Group, group)
                            .Where(Columns.Key, key)
                            .Execute() ?? new List<UEinstellungenShop>();
                        if (rows.Count == 0)
                        {
                            // With no stored row, a new row carrying shop, group and key is built
                            // and saved by the loop below.
                            rows.Add(new UEinstellungenShop { ShopId = shop.Id, Group = group, Key = key });
                        }
                        foreach (var row in rows)
                        {
                            row.Value = newValue;
                            // A failed save is logged and the loop goes on with the next row, so
                            // that value stays unchanged in the database.
                            try
                            {
                                unicorn.Save(row);
                                Log.Verbose("User {0}, {1}: Set {2} from {3} to {4}", user, shop, key, oldValue, newValue);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    },
                    (group, key) =>
                    {
                        // Without allowDelete, keys missing from mappings keep their rows
                        // untouched.
                        if (!allowDelete)
                        {
                            return;
                        }
                        unicorn.Delete<UEinstellungenShop>()
                            .Where(Columns.ShopId, shop.Id)
                            .Where(Columns.Group, group)
                            .Where(Columns.Key, key)
                            .Execute();
                        Log.Verbose("User {0}, {1}: Delete {2}", user, shop, key);
                    });

                // The cache is rebuilt from the database, so failed saves do not show as stored.
                Cache.Remove(shop.Id);
                // Unlike GetMappings, this caches the fresh read even when it is empty.
                Cache[shop.Id] = Tuple.Create(DateTime.Now.AddMinutes(1), Read(unicorn, shop));
            }
        }

        /// <summary>
        /// Keeps the oldest row of each shop/group/key (the ShopAccess group is left alone).
        /// </summary>
        public static void DeleteDuplicates(DatabaseConnector unicorn)
        {
            try
            {
                // Self-join: a row is deleted when another row of the same shop, group and key has
                // a smaller kId. For example, with kIds 5, 9 and 12 rows 9 and 12 go and 5 stays.
                // Rows with a NULL group or key never compare equal and are kept.
                unicorn.Execute("DELETE FROM tEinstellungenShop WHERE kId IN (" +
                                "SELECT T1.kId FROM tEinstellungenShop T1, tEinstellungenShop T2 " +
                                "WHERE T1.kShopId = T2.kShopId AND T1.cGroup = T2.cGroup AND T1.cKey = T2.cKey AND T1.cGroup != 'ShopAccess' AND T1.kId > T2.kId)");
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            // The cache is cleared even when the delete failed.
            lock (CacheLocker)
            {
                Cache.Clear();
            }
        }

        /// <summary>
        /// The properties and RegisterColumns use these values as literal indexes (this[2] is
        /// Group), so renumbering must change all three together.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            ShopId = 1,
            Group = 2,
            Key = 3,
            Value = 4,
        }

        public UEinstellungenShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenShop";

        /// <summary>
        /// Only a setter exists; the shop id is filtered in queries but never read back into the
        /// object.
        /// </summary>
        private long ShopId
        {
            set { this[1] = value; }
        }

        private string Group
        {
            get { return (string)this[2]; }
            set { this[2] = value; }
        }

        private string Key
        {
            get { return (string)this[3]; }
            set { this[3] = value; }
        }

        private string Value
        {
            get { return (string)this[4]; }
            set { this[4] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kId");
            RegisterColumn(1, "kShopId");
            RegisterColumn(2, "cGroup");
            RegisterColumn(3, "cKey");
            RegisterColumn(4, "cValue");
        }
    }
}
