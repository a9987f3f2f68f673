/*
 * Reads and writes rows of the tEinstellungen table, where each row is a group, key and value
 * string identified by kId. Single settings of the "Settings" group go straight to the database.
 * GetMappings loads all rows into a group-to-key-to-value map and keeps it for one minute in a
 * static cache guarded by CacheLocker. SetMappings merges a requested map into that map, writes
 * only the differences, optionally deletes what the request leaves out, and then stores the merged
 * map as the cache. CreateUniqueId hands out increasing numbers from a counter row, and
 * DeleteDuplicates removes repeated rows with one SQL statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database.Views;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UEinstellungen : UnicornTable
    {
        #region Static Methods

        /// <summary>
        /// This is the one cache shared by GetMappings and SetMappings. Its LifeTime starts at
        /// DateTime.MinValue, so the first read always goes to the database.
        /// </summary>
        private static readonly UEinstellungenCache Cache = new UEinstellungenCache();
        /// <summary>
        /// Both mapping methods lock this object. SetMappings calls GetMappings while already
        /// holding it, which works because C# monitors are re-entrant for the same thread.
        /// </summary>
        private static readonly object CacheLocker = new object();

        /// <summary>
        /// A separate lock keeps counter increments in CreateUniqueId from waiting on mapping
        /// reads. It serializes only callers inside this process.
        /// </summary>
        private static readonly object UniqueIdLock = new object();

        public static string GetSettingValue(DatabaseConnector unicorn, string key)
        {
            // Only the Value column is fetched, and only the "Settings" group is searched. When no
            // row comes back, the null-conditional below makes the method return null instead of
            // throwing.
            var tSetting = unicorn.Select<UEinstellungen>()
                .ExplicitColumns(UEinstellungen.Columns.Value)
                .Where(UEinstellungen.Columns.Group, "Settings")
                .Where(UEinstellungen.Columns.Key, key)
                .ExecuteFirst();
            return tSetting?.Value;
        }

        /// <summary>
        /// Speichert die Einstellungen
        /// </summary>
        /// <param name="unicorn">Unicorn DB Connector</param>
        /// <param name="key">Key der Einstellung</param>
        /// <param name="value">Wert der Einstellung</param>
        public static void SetSettingValue(DatabaseConnector unicorn, string key, string value)
        {
            // The whole row is loaded here, not just Value, because it may be written back through
            // Update.
            var tSetting = unicorn.Select<UEinstellungen>()
                .Where(UEinstellungen.Columns.Group, "Settings")
                .Where(UEinstellungen.Columns.Key, key)
                .ExecuteFirst();

            if (tSetting == null)
            {

                // A missing setting is inserted as a new row in the "Settings" group.
                tSetting = new UEinstellungen
                {
                    Group = "Settings",
                    Key = key,
                    Value = value
                };
                unicorn.Insert(tSetting);
            }
            else if (tSetting.Value != value)
            {
                // Only a changed value causes a write. Neither branch touches Cache, so
                // GetMappings can keep returning the earlier value until its one-minute lifetime
                // ends.
                tSetting.Value = value;
                unicorn.Update(tSetting).Execute();
            }
        }

        public static Dictionary<string, Dictionary<string, string>> GetMappings(DatabaseConnector unicorn, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // A cached map is returned as the same dictionary instance while LifeTime lies in
                // the future. forceRefresh skips this check and reloads.
                if (!forceRefresh && Cache.LifeTime > DateTime.Now && Cache.Mappings != null)
                {
                    return Cache.Mappings;
                }

                var mappingsLocal = new Dictionary<string, Dictionary<string, string>>();
                try
                {
                    // Rows are read through the VEinstellungen view and converted back to
                    // UEinstellungen one by one. A failed conversion or an exception skips only
                    // that row.
                    var tEinstellungen = unicorn.Select<VEinstellungen>().Execute();

                    if (tEinstellungen == null || tEinstellungen.Count == 0)
                    {
                        // An empty table yields an empty map without touching the cache, so the
                        // next call queries again.
                        return mappingsLocal;
                    }

                    foreach (var vEinstellung in tEinstellungen)
                    {
                        try
                        {
                            var einstellung = vEinstellung.ToUEinstellungen();
                            if (einstellung == null)
                            {
                                Log.Warning("UEinstellungen.GetMappings vEinstellung.ToUEinstellungen() failed");
                                continue;
                            }

                            var group = einstellung.Group;
                            var key = einstellung.Key;
                            var value = einstellung.Value;
                            // Only the first row for a group and key is kept, and later duplicates
                            // never overwrite it. For example, rows (A,x,1) then (A,x,2) give
                            // A→x→1.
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

                    // The cache is replaced only after the whole loop has finished. If the query
                    // throws, the partly built map is returned and the old cache stays.
                    Cache.LifeTime = DateTime.Now.AddMinutes(1);
                    Cache.Mappings = mappingsLocal;
                }
                catch (InvalidOperationException e)
                {
                    Log.Warning(e);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
                return mappingsLocal;
            }
        }

        public static void SetMappings(DatabaseConnector unicorn, string user, Dictionary<string, Dictionary<string, string>> newMappings, bool allowDelete, bool forceRefresh = false)
        {
            lock (CacheLocker)
            {
                // currentMappings can be the cached dictionary itself, so the changes below also
                // show up in the cache. The full table is loaded once, so each key's row is found
                // in memory rather than by one query per key.
                var currentMappings = GetMappings(unicorn, forceRefresh);
                var tEinstellungen = unicorn.Select<UEinstellungen>().Execute();

                foreach (var newMap in newMappings)
                {
                    if (!currentMappings.ContainsKey(newMap.Key))
                    {
                        currentMappings.Add(newMap.Key, new Dictionary<string, string>());
                    }

                    foreach (var newSetting in newMap.Value)
                    {
                        // Matching is exact on group and key. When duplicate rows exist, only the
                        // first one found is written.
                        var tSetting = tEinstellungen.FirstOrDefault(x => x.Group == newMap.Key && x.Key == newSetting.Key);

                        // A key new to the map is added. Because the map may come from the cache,
                        // a row can still exist; such a row is updated rather than inserted a
                        // second time.
                        if (!currentMappings[newMap.Key].ContainsKey(newSetting.Key))
                        {
                            currentMappings[newMap.Key].Add(newSetting.Key, newSetting.Value);

                            if (tSetting == null)
                            {
                                var tInsert = new UEinstellungen
                                {
                                    Group = newMap.Key,
                                    Key = newSetting.Key,
                                    Value = newSetting.Value
                                };
                                unicorn.Insert(tInsert);
                                Log.Verbose("User " + user + ": Insert " + nameof(UEinstellungen) + " Group " + tInsert.Group + " Key " + tInsert.Key);
                            }
                            else if (tSetting.Value != newSetting.Value)
                            {
                                tSetting.Value = newSetting.Value;
                                unicorn.Update(tSetting).Execute();
                                Log.Verbose("User " + user + ": Update " + nameof(UEinstellungen) + " Group " + tSetting.Group + " Key " + tSetting.Key);
                            }
                        }
                        else if (currentMappings[newMap.Key][newSetting.Key] != newSetting.Value)
                        {
                            // The key is known but has a different value, so the map is changed
                            // and the row is inserted or updated as above. An equal value leads to
                            // no write at all.
                            currentMappings[newMap.Key][newSetting.Key] = newSetting.Value;
                            if (tSetting == null)
                            {
                                var tInsert = new UEinstellungen
                                {
                                    Group = newMap.Key,
                                    Key = newSetting.Key,
                                    Value = newSetting.Value
                                };
                                unicorn.Insert(tInsert);
                                Log.Verbose("User " + user + ": Insert " + nameof(UEinstellungen) + " Group " + tInsert.Group + " Key " + tInsert.Key);
                            }
                            else if (tSetting.Value != newSetting.Value)
                            {
                                tSetting.Value = newSetting.Value;
                                unicorn.Update(tSetting).Execute();
                                Log.Verbose("User " + user + ": Update " + nameof(UEinstellungen) + " Group " + tSetting.Group + " Key " + tSetting.Key);
                            }
                        }
                    }
                }

                // Deletion runs in two phases: targets are collected first and removed afterwards.
                // Removing entries from currentMappings while enumerating it would throw
                // InvalidOperationException.
                if (allowDelete)
                {
                    var deleteMappings = new Dictionary<string, Dictionary<string, string>>();

                    foreach (var currentMap in currentMappings)
                    {
                        if (!newMappings.ContainsKey(currentMap.Key))
                        {
                            // A null entry marks a whole group for deletion. For example, current
                            // {A:{x,y}, B:{z}} with request {A:{x}} gives B→null and A→{y}, so all
                            // of group B is deleted but only key y of A.
                            deleteMappings.Add(currentMap.Key, null);
                            continue;
                        }

                        foreach (var currentSetting in currentMap.Value)
                        {
                            if (!newMappings[currentMap.Key].ContainsKey(currentSetting.Key))
                            {
                                if (!deleteMappings.ContainsKey(currentMap.Key))
                                {
                                    deleteMappings.Add(currentMap.Key, new Dictionary<string, string>());
                                }

                                deleteMappings[currentMap.Key].Add(currentSetting.Key, currentSetting.Value);
                            }
                        }
                    }

                    foreach (var deleteMap in deleteMappings)
                    {
                        if (deleteMap.Value == null)
                        {
                            currentMappings.Remove(deleteMap.Key);
                            // One statement removes every row of the group, including duplicate
                            // rows that never reached the map.
                            unicorn.Delete<UEinstellungen>().Where(Columns.Group, deleteMap.Key).Execute();
                            Log.Verbose("User " + user + ": Delete " + nameof(UEinstellungen) + " Group " + deleteMap.Key);
                        }
                        else
                        {
                            foreach (var deleteSetting in deleteMap.Value)
                            {
                                currentMappings[deleteMap.Key].Remove(deleteSetting.Key);
                                unicorn.Delete<UEinstellungen>().Where(Columns.Group, deleteMap.Key).Where(Columns.Key, deleteSetting.Key).Execute();
                                Log.Verbose("User " + user + ": Delete " + nameof(UEinstellungen) + " Group " + deleteMap.Key + " Key " + deleteSetting.Key);
                            }
                        }
                    }

                    deleteMappings.Clear();
                }

                // The merged map becomes the cache for one minute, so the next GetMappings does
                // not reread the table.
                Cache.LifeTime = DateTime.Now.AddMinutes(1);
                Cache.Mappings = currentMappings;
            }
        }

        /// <summary>
        /// These values are the column indexes registered in RegisterColumns and used by the
        /// property indexers, so all three must stay in step.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Group = 1,
            Key = 2,
            Value = 3,
        }

        public static int CreateUniqueId(DatabaseConnector unicorn)
        {
            lock (UniqueIdLock)
            {
                // This is the value returned when no counter row exists yet, and it is also passed
                // as the parse fallback below.
                var uniqueId = 2;
                // The counter is looked up in group "Global", and a new counter row is created
                // there too.
                var dbUniqueId = unicorn.Select<UEinstellungen>()
                    .Where(Columns.Group, "Global")
                    .Where(Columns.Key, "UniqueId")
                    .ExecuteFirst();

                if (dbUniqueId == null)
                {
                    // On the first call, the row is created holding 3 and 2 is returned. The next
                    // call parses 3, stores 4 and returns 3.
                    dbUniqueId = new UEinstellungen
                    {
                        Group = "Global",
                        Key = "UniqueId",
                        Value = (uniqueId + 1).ToString()
                    };
                    unicorn.Insert(dbUniqueId);
                }
                else
                {
                    // The stored text is parsed into the number to return, with uniqueId as the
                    // fallback argument. The row then receives that number plus one.
                    uniqueId = dbUniqueId.Value.CatchParseErrors(int.Parse, uniqueId);
                    var val = (uniqueId + 1).ToString();
                    if (dbUniqueId.Value != val)
                    {
                        dbUniqueId.Value = val;
                        unicorn.Update(dbUniqueId).Execute();
                    }
                }
                return uniqueId;

            }
        }

        public static void DeleteDuplicates(DatabaseConnector unicorn)
        {
            try
            {
                // Every row that has an identical group, key and value twin with a lower kId is
                // deleted, so the row with the smallest kId survives. Values are compared after a
                // cast to VARCHAR(MAX). For example, kIds 5, 9 and 12 with equal triples leave
                // only 5.
                unicorn.Execute("DELETE FROM tEinstellungen WHERE kId IN ( \r\n" +
                                "SELECT T1.kId FROM tEinstellungen T1, tEinstellungen T2 WHERE \r\n" +
                                "T1.cGroup = T2.cGroup AND \r\n" +
                                "T1.cKey = T2.cKey AND \r\n" +
                                "CAST(T1.cValue AS VARCHAR(MAX)) = CAST(T2.cValue AS VARCHAR(MAX)) AND \r\n" +
                                "T1.kId > T2.kId )");
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so the caller gets no signal that nothing was
                // deleted.
                Log.Warning(e);
            }
        }
        #endregion
        #region Caching

        /// <summary>
        /// Holds the map and its expiry time, which is compared against DateTime.Now (local time).
        /// </summary>
        private class UEinstellungenCache
        {
            internal DateTime LifeTime { get; set; }
            internal Dictionary<string, Dictionary<string, string>> Mappings { get; set; }
        }

        #endregion

        public UEinstellungen() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// The base-class lifetime is 30 seconds, independent of the one-minute mapping cache kept
        /// in this class.
        /// </summary>
        public override TimeSpan CacheLifetime => TimeSpan.FromSeconds(30);

        public override string TableName => "tEinstellungen";

        public string Group
        {
            // Index 1 is the Group entry of Columns and is registered as cGroup.
            get { return (string)this[1]; }
            set { this[1] = value; }
        }

        public string Key
        {
            get { return (string)this[2]; }
            set { this[2] = value; }
        }

        public string Value
        {
            get { return (string)this[3]; }
            set { this[3] = value; }
        }

        /// <summary>
        /// Maps each index to a database column. Index 0, kId, is the identity DeleteDuplicates
        /// uses to keep the lowest-numbered row.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kId");
            RegisterColumn(1, "cGroup");
            RegisterColumn(2, "cKey");
            RegisterColumn(3, "cValue");
        }
    }
}
