namespace Draderel.Common.Database
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Caching;
    using Utils;
    using Logging;
    using Draderel.Utils;

    /// <summary>
    /// Der <see cref="DatabaseCache"/> kommt in den internen Methoden, welche SECLECT-Stmt's ausführen wie die in den <see cref="CacheManager.CacheSQLManager"/>.
    /// Es ist ein i.d.F. von .NET implementiertes On-Demand-Cachesystem, welches nicht pro SQL-stmt cached, sondern pro TableObject.
    /// Werden z.B. in einem Plugin SELECT-stmts gegen die Notification, Delivery und Event-Tabellen geschickt, führt dies zur einer Speicherung der Query in den DatabaseCache.
    /// Im Anschluss wird im DatabaseCache während der Laufzeit der Speicherort angelegt und die Datenabfrage jeweils in diesen geschrieben.
    /// Eine Abfrage gegen einen bereits gecachten Speicherort wird dann aus dem Cache geholt, wenn sie sich auf exakt der gleichen Datenbank abspielt.
    /// Es ist daher zwingend notwendig, immer exakt die gleiche Datenbank, also nie localhost verwenden, sondern immer den Namen des jeweiligen Servers.
    /// </summary>
    public class DatabaseCache
    {
        /// <summary>
        /// Constant that none of the shown methods read.
        /// </summary>
        private const bool USE_DB_CACHE = true;
        /// <summary>
        /// Key is DatabaseConnector.ToString(), so two connectors that print the same share a
        /// cache, and different spellings of the same server do not.
        /// </summary>
        private static readonly Dictionary<string, DatabaseCacheObject> _cachedDatabases = new Dictionary<string, DatabaseCacheObject>();
        /// <summary>
        /// Guards _cachedDatabases in ClearCache and GetOrCreateDbCache and the per-database cache
        /// dictionaries in GetOrInsert.
        /// </summary>
        private static readonly object _databasesLock = new object();

        /// <summary>
        /// One MemoryCache per table type inside one database, so a write to one table can empty
        /// only that table's results.
        /// </summary>
        private class DatabaseCacheObject
        {
            private readonly Dictionary<string, MemoryCache> _memoryCaches;
            private readonly string _databaseConnectorIdentifier;

            public DatabaseCacheObject(string databaseConnectorIdentifier)
            {
                _memoryCaches = new Dictionary<string, MemoryCache>();
                _databaseConnectorIdentifier = databaseConnectorIdentifier;
            }

            /// <summary>
            /// A cached value is shared with concurrent callers through the Lazy; only the copy
            /// returned is given to the caller.
            /// </summary>
            public T GetOrInsert<T>(DatabaseAction databaseAction, Func<T> onNoCachedObject)
            {
                // Without an identifier the cache cannot be told apart from others, so the value
                // is fetched without caching.
                if (!_databaseConnectorIdentifier.HasContent()) // Must never be the case, bc. _cachedDatabases uses this to recognize if already cached
                {
                    return onNoCachedObject.Invoke();
                }

                if (databaseAction == null)
                {
                    return onNoCachedObject.Invoke();
                }

                MemoryCache cache;
                lock (_databasesLock)
                {
                    // Key is the table object's runtime type, so every instance of a table class
                    // shares one cache.
                    cache = GetOrCreateMemoryCache(databaseAction.Instance);
                }
                if (cache == null)
                {
                    return onNoCachedObject.Invoke();
                }

                // ExecutionAndPublication makes concurrent requests for the same statement run the
                // query only once.
                var lazy = new Lazy<T>(onNoCachedObject, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);


                // The key is the full SQL text, so statements that differ only in spacing are
                // cached apart. AddOrGetExisting returns null when our Lazy was stored, and the
                // one already there otherwise.
                var tmp = (Lazy<T>)cache.AddOrGetExisting(databaseAction.ToString(), lazy, new CacheItemPolicy
                {
                    AbsoluteExpiration = DateTimeOffset.Now.Add(databaseAction.Instance.CacheLifetime)
                });
                // Null means our own Lazy won, so it is the one to evaluate.
                if (tmp == null)
                {
                    tmp = lazy;
                }

                // make sure we only return cloned objects (so the caller cannot modify our cached objects)
                try
                {
                    return tmp.Value.Clone();
                }
                catch
                {
                    // A failed query is not kept: its entry is removed, so the next identical
                    // statement runs the query again instead of rethrowing the cached exception.
                    cache.Remove(databaseAction.ToString());
                    throw;
                }
            }


            private MemoryCache GetMemoryCache(TableObject tableObject)
            {
                if (tableObject == null)
                {
                    return null;
                }

                // Same type-name key as in CreateMemoryCache; the two have to match.
                var identifier = tableObject.GetType().ToString();
                if (!_memoryCaches.ContainsKey(identifier))
                {
                    return null;
                }

                return _memoryCaches[identifier];
            }

            private MemoryCache CreateMemoryCache(TableObject tableObject)
            {
                if (tableObject == null)
                {
                    return null;
                }

                // MemoryCache name is for identification only; the dictionary key below is what is
                // looked up.
                var jCache = new MemoryCache($"{_databaseConnectorIdentifier}.{tableObject}");
                var jIdentifier = tableObject.GetType().ToString();
                // Add throws on a duplicate key; callers only get here after GetMemoryCache found
                // nothing, under _databasesLock.
                _memoryCaches.Add(jIdentifier, jCache);

                return _memoryCaches[jIdentifier];
            }

            private MemoryCache GetOrCreateMemoryCache(TableObject tableObject)
            {
                if (tableObject == null)
                {
                    return null;
                }

                return GetMemoryCache(tableObject) ?? CreateMemoryCache(tableObject);
            }

            /// <summary>
            /// Null clears all table caches of this database; otherwise only that table's cache is
            /// cleared.
            /// </summary>
            public void ClearCache(TableObject tableObject = null)
            {
                try
                {
                    if (tableObject == null)
                    {
                        foreach (var memoryCache in _memoryCaches)
                        {
                            try
                            {
                                // Disposing a MemoryCache drops all its entries; an error here is
                                // printed and the loop goes on.
                                memoryCache.Value?.Dispose();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                                // ignore
                            }
                        }
                        // Entries are removed after disposal so the next access creates a new
                        // MemoryCache instead of using a disposed one.
                        _memoryCaches.Clear();
                    }
                    else
                    {
                        var memoryCache = GetMemoryCache(tableObject);
                        // Disposed before removal; a caller that already got this cache may still
                        // hold a disposed instance.
                        memoryCache?.Dispose();
                        var key = tableObject.GetType().ToString();
                        ExceptionUtils.DoCatched(() => { _memoryCaches.Remove(key); });
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // ignore
                }
            }
        }

        /// <summary>
        /// Mit dieser Methode wird der Cache angesteuert und zeitgleich die eigene verwundene Methode defineirt, falls das gecachte Objekt noch nicht im Cache ist.
        /// </summary>
        /// <typeparam name="T">welcher Typ von T-Klasse die Methode hat um sie mit onNoCachedObjectCall aufzurufen, als auch deren Rückgabe zu cachen.</typeparam>
        /// <param name="databaseConnector">Der DatabaseConnector, welcher in einem SQL-Action verwendet wird.</param>
        /// <param name="databaseAction">Der SQL-Action selbst wie z.b. eine <see cref="SelectAction"/>.</param>
        /// <param name="onNoCachedObjectCall">Der Rückgabewert des On-Demand-Aufrufs, sobald die Query noch nicht im Cache ist.</param>
        /// <returns>gibt das Ergebnis der Query, direkt aus dem Cache zurück (wenn vorhanden) ansonsten führt es zunächst den Zugriff auf die Datenbank durch, gibt dieses Ergebnis zurück und cached dienes entsprechend ab.</returns>
        public static T DoWithCache<T>(DatabaseConnector databaseConnector, DatabaseAction databaseAction, Func<T> onNoCachedObjectCall)
        {
            // this is just syntax sugar for executing the method like before. adds no additional functionality
            var noCachedObjectCall = new Func<T>(() => onNoCachedObjectCall.Invoke());

            // Without a connector or an action there is nothing to key on, so the call runs
            // without caching.
            if (databaseConnector == null)
            {
                return noCachedObjectCall();
            }

            if (databaseAction == null)
            {
                return noCachedObjectCall();
            }

            // The action's table can turn caching off; in that case no clearing is done either,
            // even for writes.
            if (!databaseAction.Instance.AllowCaching)
            {
                return noCachedObjectCall();
            }

            // Step 1: Check if we must clear our cache

            var asType = databaseAction.GetType();
            // Exact type match: subclasses of these actions are not caught here and fall through
            // to the text checks.
            if (asType == typeof(UpdateAction) || asType == typeof(InsertAction) || asType == typeof(DeleteAction) || asType == typeof(TruncateAction) || asType == typeof(ExecuteDatabaseAction))
            {
                // Only the written table's cache is cleared, so cached joins that read that table
                // from another table's cache can stay stale.
                ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
                return noCachedObjectCall();
            }

            var command = databaseAction.ToString();
            // Text check for writes sent through other action types. UPDATE is not listed, so an
            // update statement with a SELECT in it would be served from the cache.
            if (command.Contains("INSERT ") || command.Contains("DELETE ") || command.Contains("TRUNCATE ") || command.Contains("DROP "))
            {
                ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
                return noCachedObjectCall();
            }

            // Step 2: Check if we have some hits
            if (command.Contains("SELECT "))
            {
                if (!databaseAction.WithCache)
                {
                    return noCachedObjectCall();
                }
                // Lookup and creation under one lock, so one database never gets two cache
                // objects.
                var dbCache = GetOrCreateDbCache(databaseConnector);
                if (dbCache == null)
                {
                    return noCachedObjectCall();
                }

                return dbCache.GetOrInsert(databaseAction, noCachedObjectCall);
            }


            // Step 3: Nothing applied - so just clear whole cache (not scary)
            ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
            return noCachedObjectCall();
        }

        /// <summary>
        /// Version for statements without a result; same decisions as the generic overload, but
        /// without the AllowCaching check, so writes through here always clear.
        /// </summary>
        public static void DoWithCache(DatabaseConnector databaseConnector, DatabaseAction databaseAction, Action onNoCachedObjectCall)
        {
            // this is just syntax sugar for executing the method like before. adds no additional functionality
            var noCachedObjectCall = new Action(() => onNoCachedObjectCall.Invoke());

            if (databaseConnector == null)
            {
                noCachedObjectCall();
                return;
            }

            if (databaseAction == null)
            {
                noCachedObjectCall();
                return;
            }

            // Step 1: Check if we must clear our cache
            var asType = databaseAction.GetType();
            if (asType == typeof(UpdateAction) || asType == typeof(InsertAction) || asType == typeof(DeleteAction) || asType == typeof(TruncateAction) || asType == typeof(ExecuteDatabaseAction))
            {
                ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
                noCachedObjectCall();
                return;
            }

            var command = databaseAction.ToString();
            if (command.Contains("INSERT ") || command.Contains("DELETE ") || command.Contains("TRUNCATE ") || command.Contains("DROP "))
            {
                ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
                noCachedObjectCall();
                return;
            }

            if (command.Contains("SELECT "))
            {
                if (!databaseAction.WithCache)
                {
                    noCachedObjectCall();
                    return;
                }
                // A cached SELECT without a result would have nothing to store; only uncached
                // selects may go through this overload.
                throw new NotImplementedException($"Select stmts should never be void (and without an returning type!) - stmt was: {databaseAction}");
            }

            // Step 3: Nothing applied - so just clear whole cache (not scary)
            ExceptionUtils.DoCatched(() => { ClearCache(databaseConnector, databaseAction.Instance); });
            noCachedObjectCall();
        }

        /// <summary>
        /// No connector clears every database; a connector without a table clears that database and
        /// removes its entry; with a table only that table's results go.
        /// </summary>
        public static void ClearCache(DatabaseConnector databaseConnector = null, TableObject tableObject = null)
        {
            try
            {
                lock (_databasesLock)
                {
                    if (databaseConnector == null)
                    {
                        foreach (var db in _cachedDatabases)
                        {
                            // Each database's table caches are disposed before the dictionary is
                            // cleared, so no MemoryCache is left undisposed.
                            db.Value?.ClearCache();
                        }
                        _cachedDatabases.Clear();
                    }
                    else
                    {
                        // A connector that was never cached has nothing to clear; that is not an
                        // error.
                        var dbCache = GetDbCache(databaseConnector);
                        if (dbCache != null)
                        {
                            dbCache.ClearCache(tableObject);

                            if (tableObject == null)
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    // Only on a full clear for the database; a table-level clear
                                    // keeps the database entry.
                                    _cachedDatabases.Remove(databaseConnector.ToString());
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Clearing never throws to the caller; errors only go to the console.
                Console.WriteLine(e.Message);
                // ignore
            }
        }

        private static DatabaseCacheObject GetDbCache(DatabaseConnector databaseConnector)
        {
            if (databaseConnector == null)
            {
                return null;
            }

            // Same ToString key as in CreateDbCache; the two must match or lookups miss.
            var identifier = databaseConnector.ToString();
            if (!_cachedDatabases.ContainsKey(identifier))
            {
                return null;
            }

            return _cachedDatabases[identifier];
        }

        private static DatabaseCacheObject CreateDbCache(DatabaseConnector databaseConnector)
        {
            if (databaseConnector == null)
            {
                return null;
            }

            var identifier = databaseConnector.ToString();
            var dbCache = new DatabaseCacheObject(identifier);
            // Add throws if the key exists; only called after GetDbCache found nothing under
            // _databasesLock.
            _cachedDatabases.Add(identifier, dbCache);

            return _cachedDatabases[identifier];
        }

        private static DatabaseCacheObject GetOrCreateDbCache(DatabaseConnector databaseConnector)
        {
            if (databaseConnector == null)
            {
                return null;
            }

            // The same lock as ClearCache, which changes the same dictionary.
            lock (_databasesLock)
            {
                return GetDbCache(databaseConnector) ?? CreateDbCache(databaseConnector);
            }
        }

    }
}
