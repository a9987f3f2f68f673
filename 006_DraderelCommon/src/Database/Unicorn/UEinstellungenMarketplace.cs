/*
 * Stores key-value settings per marketplace in tEinstellungenMarketplace and keeps a one-minute
 * static cache of the group-to-key-to-value map for each Marketplaces value. GetMappings serves
 * deep copies from that cache or rebuilds it from the database, so callers can change the returned
 * map freely. SetMappings holds the same lock while it compares the current map with the request
 * via ForEachChangedValue and saves or deletes the affected rows. It then rereads the
 * marketplace's rows and replaces the cache entry with that fresh map.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungenMarketplace : UnicornTable
    {
        #region Static Members

        /// <summary>
        /// One cache entry per marketplace. Dictionary is not thread-safe, so every access here
        /// happens under CacheLocker.
        /// </summary>
        private static readonly Dictionary<Marketplaces, UEinstellungenMarketplaceCache> Cache = new Dictionary<Marketplaces, UEinstellungenMarketplaceCache>();
        /// <summary>
        /// Held by GetMappings and SetMappings. SetMappings calls GetMappings while holding it,
        /// which C# monitors allow for the same thread.
        /// </summary>
        private static readonly object CacheLocker = new object();

        private class UEinstellungenMarketplaceCache
        {
            public DateTime LifeTime { get; set; }
            public Dictionary<string, Dictionary<string, string>> Mappings { get; set; }
        }

        private static Dictionary<string, Dictionary<string, string>> CopyMappings(Dictionary<string, Dictionary<string, string>> source)
        {
            // Copies two levels deep and keeps both comparers, so a case-insensitive source stays
            // case-insensitive. For example, {A:{x:1}} becomes a new outer and a new inner
            // dictionary, while a null inner map stays null.
            var copy = new Dictionary<string, Dictionary<string, string>>(source.Count, source.Comparer);
            foreach (var group in source)
            {
                copy.Add(group.Key, group.Value == null ? null : new Dictionary<string, string>(group.Value, group.Value.Comparer));
            }
            return copy;
        }

        /// <summary>
        /// Returns a copy of the cached dictionary, so changes made by a caller do not change
        /// the cache.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, Marketplaces marketplace, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // forceRefresh bypasses this check and leaves any existing entry to be overwritten
                // after the reload.
                if (!forceRefresh && Cache.ContainsKey(marketplace))
                {
                    var cacheMp = Cache[marketplace];
                    if (cacheMp != null && cacheMp.LifeTime > DateTime.Now && cacheMp.Mappings != null)
                    {
                        return CopyMappings(cacheMp.Mappings);
                    }

                    // An expired or empty entry is dropped before reloading, so it is not served
                    // again if the reload fails.
                    Cache.Remove(marketplace);
                }

                var mappingsLocal = new Dictionary<string, Dictionary<string, string>>();
                try
                {
                    // The marketplace is matched by its int value, and group and key must be
                    // non-null.
                    var einstellungen = unicorn.Select<UEinstellungenMarketplace>()
                        .Where(Columns.MarketplaceId, (int)marketplace)
                        .WhereRaw(Columns.Group, "is not null")
                        .WhereRaw(Columns.Key, "is not null")
                        .Execute();

                    if (einstellungen == null || einstellungen.Count == 0)
                    {
                        // With no rows, an empty map is returned and nothing is cached, so the
                        // next call queries again.
                        return mappingsLocal;
                    }

                    foreach (var einstellung in einstellungen)
                    {
                        try
                        {
                            var group = einstellung.Group;
                            var key = einstellung.Key;
                            var value = einstellung.Value;
                            // The first row per group and key wins, and later duplicates are
                            // ignored.
                            if (!mappingsLocal.ContainsKey(group))
                            {
                                mappingsLocal.Set(group, key, value);
                            }
                            else if (!mappingsLocal[group].ContainsKey(key))
                            {
                                mappingsLocal.Set(group, key, value);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }

                    if (!Cache.ContainsKey(marketplace))
                    {
                        Cache.Add(marketplace, new UEinstellungenMarketplaceCache());
                    }

                    Cache[marketplace].LifeTime = DateTime.Now.AddMinutes(1);
                    // The cache gets its own copy, so the map returned to this caller is not
                    // shared with it.
                    Cache[marketplace].Mappings = CopyMappings(mappingsLocal);
                }
                catch (InvalidOperationException e)
                {
                    Log.Warning(e);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
                // After an exception, the partly built map is returned and the cache entry is left
                // unchanged.
                return mappingsLocal;
            }
        }

        public static void SetMappings(DatabaseConnector unicorn, string user, Marketplaces marketplace, Dictionary<string, Dictionary<string, string>> mappings, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // GetMappings hands back a copy, so nothing done to it during the comparison
                // reaches the cache.
                GetMappings(unicorn, marketplace, forceRefresh).ForEachChangedValue(mappings,
                    (group, key, oldValue, newValue) =>
                    {
                        // All rows matching marketplace, group and key are fetched so duplicates
                        // all receive the new value. A null result becomes an empty list.
                        var tEinstellungen = unicorn.Select<UEinstellungenMarketplace>()
                            .Where(Columns.MarketplaceId, (int)marketplace)
                            .Where(Columns.Group, group)
                            .Where(Columns.Key, key)
                            .Execute() ?? new List<UEinstellungenMarketplace>();

                        if (tEinstellungen.Count == 0)
                        {
                            // When no row exists yet, a new entity is added and saved through the
                            // same loop.
                            tEinstellungen.Add(new UEinstellungenMarketplace { MarketplaceId = (int)marketplace, Group = group, Key = key });
                        }

                        foreach (var einstellung in tEinstellungen)
                        {
                            einstellung.Value = newValue;
                            // Each row is saved separately, so a failing row is logged and the
                            // others are still written.
                            try
                            {
                                unicorn.Save(einstellung);
                                Log.Verbose("User {0}, {1}: Set {2} from {3} to {4}", user, marketplace, key, oldValue, newValue);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    },
                    (group, key) =>
                    {
                        // This delete has no try block, so a database error leaves SetMappings and
                        // the cache rebuild below never runs.
                        unicorn.Delete<UEinstellungenMarketplace>()
                            .Where(Columns.MarketplaceId, (int)marketplace)
                            .Where(Columns.Group, group)
                            .Where(Columns.Key, key)
                            .Execute();
                        Log.Verbose("User {0}, {1}: Delete {2}", user, marketplace, key);
                    });

                // update cache
                mappings = new Dictionary<string, Dictionary<string, string>>();
                // The cache is rebuilt from the database after the writes, not from the request,
                // so it holds what was actually stored, including old values where a Save failed.
                // Reassigning the parameter does not change the caller's dictionary.
                var einstellungen = unicorn.Select<UEinstellungenMarketplace>()
                    .Where(Columns.MarketplaceId, (int)marketplace)
                    .WhereRaw(Columns.Group, "is not null")
                    .WhereRaw(Columns.Key, "is not null")
                    .Execute();
                foreach (var einstellung in einstellungen)
                {
                    // The first row per group and key wins, as in GetMappings.
                    var group = einstellung.Group ?? "Other";
                    if (mappings.ContainsKey(group))
                    {
                        if (!mappings[group].ContainsKey(einstellung.Key))
                        {
                            mappings.Set(group, einstellung.Key, einstellung.Value);
                        }
                    }
                    else
                    {
                        mappings.Set(group, einstellung.Key, einstellung.Value);
                    }
                }

                if (Cache.ContainsKey(marketplace))
                    Cache.Remove(marketplace);

                // Stored without copying, since this dictionary is local and never handed out;
                // GetMappings copies it on every read.
                Cache.Add(marketplace, new UEinstellungenMarketplaceCache
                {
                    LifeTime = DateTime.Now.AddMinutes(1),
                    Mappings = mappings
                });
            }
        }

        /// <summary>
        /// These indexes are shared by the private properties and RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            MarketplaceId = 1,
            Group = 2,
            Key = 3,
            Value = 4,
        }
        #endregion

        public UEinstellungenMarketplace() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenMarketplace";

        /// <summary>
        /// Assigned only on new rows, as the int value of the Marketplaces enum.
        /// </summary>
        private int MarketplaceId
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
            RegisterColumn(1, "kMarketplaceId");
            RegisterColumn(2, "cGroup");
            RegisterColumn(3, "cKey");
            RegisterColumn(4, "cValue");
        }
    }
}
