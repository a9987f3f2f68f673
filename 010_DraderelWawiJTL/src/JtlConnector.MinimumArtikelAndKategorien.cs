/*
 * Reads articles and categories from the wawi database for the connector's Shop and turns them
 * into common model objects. Article loading picks a page of active parent articles with ids above
 * the last one seen, or, for a special query string, the ids the unicorn store reports as
 * erroneous. Each article is then built on its own task with its own connectors through a factory
 * the caller passes in, and the results are collected under a lock. Category loading indexes
 * active categories by id and passes each through NewKategorie. NewKategorie shares a dictionary
 * of built categories with LoadOberkategorie, so parents come first and each id is built once per
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;

// ReSharper disable MethodTooLong I hate nest complexity

namespace Draderel.Wawi.JTL
{
    // ReSharper disable once ClassTooBig
    public partial class JtlConnector
    {
        /// <summary>
        /// Entry point for the reduced article form: no release-date filter, no modulo split, and
        /// TArtikel.CreateMinimumArtikel as the factory for each article.
        /// </summary>
        public virtual Common.Paging<Common.Artikel> GetMinimumArtikel(
            DatabaseConnector wawi
            ,DatabaseConnector unicorn
            ,Common.Paging<Common.Artikel> paging
            ,string query
            ,Action<Common.Artikel> onArtikel
            ,int maxCount
            ,Land steuerRelevantesLand
            ,List<Features> supportedFeatures
            ,List<Sprache> supportedLanguages
            ,bool calledFromGui = false
        )
        {
            // A null or empty language list falls back to four fixed languages, so the factory
            // always gets at least one language.
            if (supportedLanguages == null || supportedLanguages.Count == 0)
                supportedLanguages = new List<Sprache> {Sprache.Deutsch, Sprache.Englisch, Sprache.Franzoesisch, Sprache.Spanisch};
            return GetArtikel(
                wawi
                ,unicorn
                ,supportedLanguages
                ,supportedFeatures
                ,false
                ,null
                ,paging
                ,query
                ,onArtikel
                ,maxCount
                ,steuerRelevantesLand
                ,calledFromGui
                ,TArtikel.CreateMinimumArtikel
            );
        }

        // ReSharper disable once FunctionComplexityOverflow
        private Common.Paging<Common.Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, List<Sprache> supportedLanguages, List<Features> supportedFeatures, bool filterUnreleased, Common.Database.ModuloSplit split, Common.Paging<Common.Artikel> paging, string query, Action<Common.Artikel> onArtikel, int maxCount, Land steuerRelevantesLand, bool calledFromGui, Func<DatabaseConnector, DatabaseConnector,
                UShop, TArtikel, List<Sprache>, List<Features>, int, Land, bool, Common.Artikel> createArtikel
        )
        {
            // Builds one page of articles in two phases. First it queues one task per selected
            // wawi id, and each task builds that article through the per-article overload. Then it
            // waits for every task, sorts the results and passes them to paging. Results are only
            // ever added under returnListLock, because the tasks run at the same time.
            var returnList = new List<Common.Artikel>();
            var returnListLock = new object();
            // Filled only for the error-article query; ids from both article and variant errors
            // end up here.
            var wawiIdList = new List<long>();
            var errorArticlesQuery = false;
            if (query.HasContent() && query.Equals("$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$"))
            {
                errorArticlesQuery = true;
                try
                {
                    // Variants are stored by their parent's WawiArtId, so the Contains checks
                    // merge an article and its failing variants into one id. For example, errors
                    // on article 7 and on two of its variants give a single entry 7.
                    foreach (var uArtikel in UArtikel.GetAllErrorFromWawiId(unicorn, Shop))
                        if (!wawiIdList.Contains(uArtikel.WawiArtId))
                            wawiIdList.Add(uArtikel.WawiArtId);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }

                // Kept in its own try block, so a failure reading variant errors still keeps the
                // article error ids gathered above.
                try
                {
                    foreach (var uVariant in UVariant.GetAllErrorFromWawiId(unicorn, Shop))
                        if (!wawiIdList.Contains(uVariant.WawiArtId))
                            wawiIdList.Add(uVariant.WawiArtId);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }
            }

            // -1 means no shop restriction; it stays at -1 when the settings are missing, negative
            // or fail to load.
            long shopId = -1;
            try
            {
                var settings = SettingsConnector.LoadSettings(unicorn, Shop);
                if (settings != null && settings.ShopInsteadOfTrigger >= 0)
                {
                    shopId = settings.ShopInsteadOfTrigger;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            var sA = wawi.Select<VStandardArtikel>()
                .Select(maxCount)
                .ExplicitColumns(VStandardArtikel.Columns.Artikel)
                .Where(VStandardArtikel.Columns.Artikel, ">", paging.MaximumId)
                .Where(VStandardArtikel.Columns.Aktiv, 'Y')
                .Where(VStandardArtikel.Columns.VaterArtikel, "=", 0);
            // The opening "AND (" and the closing "is null)" group the two date conditions. This
            // keeps articles released up to now, or with no release date, without weakening the
            // other AND conditions.
            if (filterUnreleased)
                sA.Where("AND (", VStandardArtikel.Columns.Erscheinungsdatum, "<=", DateTime.Now).WhereRaw("OR", VStandardArtikel.Columns.Erscheinungsdatum, "is null)");
            // Keeps only ids in one residue class. For example, Modulo 4 with Id 1 selects
            // articles 5, 9, 13 and so on, so several callers can split the articles between them.
            if (split != null)
                sA.Where(VStandardArtikel.Columns.Artikel, $"% {split.Modulo} =", split.Id);
            if (query.HasContent() && !query.Equals("$#_DRADEREL_PLACEHOLDER_4_ERROR_ARTICLES_#$"))
            {
                // Single quotes are doubled before the text goes into the LIKE pattern. For
                // example, O'Neil becomes O''Neil.
                var escapedQuery = query.Replace("'", "''");
                // Matches the text anywhere in the name or the article number; the parentheses
                // keep the OR inside the other AND conditions.
                sA.WhereRaw("AND (", VStandardArtikel.Columns.Name, $"LIKE '%{escapedQuery}%'")
                  .WhereRaw("OR", VStandardArtikel.Columns.ArtNr, $"LIKE '%{escapedQuery}%')");
            }

            if (shopId >= 0)
            {
                try
                {
                    // Restricts the page to articles that tArtikelShop assigns to the configured
                    // shop id.
                    sA.WhereRaw("AND", VStandardArtikel.Columns.Artikel, $"IN (SELECT kArtikel from tArtikelShop where kShop = {shopId})");
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }
            }

            var tasks = new List<System.Threading.Tasks.Task>();
            // The normal path runs the query built above; the error path further down ignores it.
            if (!errorArticlesQuery) // Only VArtikel
            {
                try
                {
                    sA.OrderBy(VStandardArtikel.Columns.Artikel); // Ordered by id for paging
                    var vArtikel = sA.Execute();
                    if (vArtikel != null && vArtikel.Count > 0)
                    {
                        foreach (var standardArtikel in vArtikel)
                        {
                            // One task per article. Each task opens connectors through
                            // DoWithUnicorn and DoWithWawi instead of reusing the wawi and unicorn
                            // parameters shared by all tasks.
                            tasks.Add(System.Threading.Tasks.Task.Run(() =>
                            {
                                try
                                {
                                    DatabaseConnector.DoWithUnicorn(threadSafeUnicorn =>
                                    {
                                        DatabaseConnector.DoWithWawi(Shop, threadSafeWawi =>
                                        {
                                            // The view row only carries the id; the full TArtikel
                                            // row is loaded here and passed to the factory.
                                            var tArtikel = threadSafeWawi.Select<TArtikel>().Where(TArtikel.Columns.ID, standardArtikel.Artikel).ExecuteFirst();
                                            if (tArtikel != null)
                                                foreach (var artikel in GetArtikel(threadSafeWawi, threadSafeUnicorn, tArtikel, supportedLanguages, supportedFeatures, onArtikel, steuerRelevantesLand, calledFromGui, createArtikel))
                                                {
                                                    try
                                                    {
                                                        if (artikel != null)
                                                            lock (returnListLock)
                                                                returnList.Add(artikel);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // ignored
                                                    }
                                                }
                                        });
                                    });
                                }
                                catch (Exception ex)
                                {
                                    // Every exception is caught inside the task, so the tasks
                                    // never fault and WaitAll below does not throw because of one
                                    // article.
                                    Log.Warning(ex);
                                }
                            }));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, Shop);
                }
            }
            else // Only error articles
            {
                // Error path: only the collected ids are loaded. paging.MaximumId, maxCount, the
                // text search and the shop filter play no part here.
                foreach (var wawiId in wawiIdList)
                {
                    tasks.Add(System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            DatabaseConnector.DoWithUnicorn(threadSafeUnicorn =>
                            {
                                DatabaseConnector.DoWithWawi(Shop, threadSafeWawi =>
                                {
                                    var tArtikel = threadSafeWawi.Select<TArtikel>().Where(TArtikel.Columns.ID, "=", wawiId).ExecuteFirst();
                                    if (tArtikel != null)
                                        foreach (var artikel in GetArtikel(threadSafeWawi, threadSafeUnicorn, tArtikel, supportedLanguages, supportedFeatures, onArtikel, steuerRelevantesLand, calledFromGui, createArtikel))
                                        {
                                            try
                                            {
                                                if (artikel != null)
                                                    lock (returnListLock)
                                                        returnList.Add(artikel);
                                            }
                                            catch (Exception)
                                            {
                                                // ignored
                                            }
                                        }
                                });
                            });
                        }
                        catch (Exception)
                        {
                            // ignored
                        }
                    }));
                }

                // Results are stored on paging unsorted and returned directly, without going
                // through paging.GetNext.
                if (tasks.Count > 0)
                    System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
                paging.Results = returnList;
                return paging;
            }

            if (tasks != null && tasks.Count > 0)
            {
                // Every task must finish before returnList is read, or articles still being built
                // would be missing from the page.
                System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
            }

            try
            {
                // Tasks finish in any order, so the list is sorted by article number to give a
                // stable order.
                returnList = returnList.OrderBy(a => a?.ArtikelNummer).ToList();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // The list goes to paging sorted by article number, while the query itself selected
            // the page by id.
            return paging.GetNext(returnList);
        }

        // ReSharper disable once RedundantNameQualifier
        // ReSharper disable once FunctionComplexityOverflow
        private List<Common.Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, TArtikel tArtikel, List<Sprache> supportedLanguages, List<Features> supportedFeatures, Action<Common.Artikel> onArtikel, Land steuerRelevantesLand, bool calledFromGui, Func<DatabaseConnector, DatabaseConnector, UShop, TArtikel, List<Sprache>, List<Features>, int, Land, bool, Common.Artikel> createArtikel)
        {
            // Builds one article through the factory and returns a list with zero or one entry.
            // NotSupportedException and ArgumentException are logged and give an empty list. Any
            // other exception goes up to the calling task.
            var returnList = new List<Common.Artikel>();
            try
            {
                // The timing covers only the factory call and is used for the log line below.
                var stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                var artikel = createArtikel.Invoke(wawi, unicorn, Shop, tArtikel, supportedLanguages, supportedFeatures, 99, steuerRelevantesLand, calledFromGui);
                stopWatch.Stop();
                if (artikel != null)
                {
                    // Runs on worker threads when called from the paged overload, so several
                    // onArtikel calls can happen at the same time.
                    onArtikel(artikel);
                    returnList.Add(artikel);
                    Log.Info("Read artikel " + artikel.Name + " for shop " + Shop.Name + " in " + stopWatch.Elapsed.TotalSeconds.ToString("F2") + " seconds");
                }
            }
            catch (NotSupportedException ex)
            {
                Log.Warning("Artikel (" + tArtikel.ArtNr + ") not supported: " + ex.Message);
            }
            catch (ArgumentException ex)
            {
                Log.Warning("Artikel (" + tArtikel.ArtNr + ") not valid: " + ex.Message);
            }

            return returnList;
        }

        /// <summary>
        /// Passes straight through to TArtikel.LoadVakos with the connector's Shop.
        /// </summary>
        public virtual void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, Common.Artikel artikel, List<Features> supportedFeatures, Action<VakoArtikel> onVako, ShopSettings shopSettings, Land steuerRelevantesLand, List<Sprache> supportedLanguages)
        {
            TArtikel.LoadVakos(wawi, unicorn, Shop, artikel, onVako, supportedFeatures, shopSettings, steuerRelevantesLand, supportedLanguages);
        }

        // ReSharper disable once RedundantNameQualifier
        public virtual List<Common.Artikel> FilterDeletedArtikel(DatabaseConnector wawi, List<Common.Artikel> artikelList)
        {
            // Keeps the articles whose WawiId no longer matches any TArtikel row, whether active
            // or not. It runs one query per article.
            var returnList = new List<Common.Artikel>();
            foreach (var artikel in artikelList)
            {
                var artikelResult = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
                if (artikelResult == null) returnList.Add(artikel);
            }

            return returnList;

        }

        public virtual long GetKategorieCount(DatabaseConnector wawi)
        {
            // Counts active categories across the whole tree.
            return wawi.AggregateFunction<VKategorieStruktur>().Count(VKategorieStruktur.Columns.ID)
                .Where(VKategorieStruktur.Columns.Aktiv, 'Y')
                .ExecuteInt64();
        }

        public virtual long GetChildrenCount(DatabaseConnector wawi, Kategorie parentKategorie)
        {
            // Counts only the active direct children of parentKategorie.
            return wawi.AggregateFunction<VKategorieStruktur>().Count(VKategorieStruktur.Columns.ID)
                .Where(VKategorieStruktur.Columns.Aktiv, 'Y')
                .Where(VKategorieStruktur.Columns.OberKategorie, parentKategorie.WawiId)
                .ExecuteInt64();
        }

        // ReSharper disable once UnusedParameter.Global
        public virtual List<Kategorie> GetChildrenKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Kategorie parentKategorie, Action<long> onProcessed, ShopSettings shopSettings, Action<Kategorie> onLoadet)
        {
            // Loads only the direct active children of parentKategorie, ordered by UnicornSort.
            // They are built with recursive set to false, so no OberKategorie is filled in, and
            // onLoadet gets each one.
            var returnList = new List<Kategorie>();
            Log.Info("Start loading categories from wawi db for shop {0}", Shop.Name);
            var tKategorienList = new List<TKategorie>();
            try
            {
                // If this query throws, the same query runs once more in the catch block; an
                // exception from that second run reaches the caller.
                wawi.Select<VKategorieStruktur>()
                    .Where(VKategorieStruktur.Columns.Aktiv, 'Y')
                    .Where(VKategorieStruktur.Columns.OberKategorie, parentKategorie.WawiId)
                    .OrderBy(VKategorieStruktur.Columns.UnicornSort)
                    .Execute().ForEach(vKategorieStruktur => { tKategorienList.Add(vKategorieStruktur.ToTKategorie()); });
            }
            catch
            {
                wawi.Select<VKategorieStruktur>()
                    .Where(VKategorieStruktur.Columns.Aktiv, 'Y')
                    .Where(VKategorieStruktur.Columns.OberKategorie, parentKategorie.WawiId)
                    .OrderBy(VKategorieStruktur.Columns.UnicornSort)
                    .Execute().ForEach(vKategorieStruktur => { tKategorienList.Add(vKategorieStruktur.ToTKategorie()); });
            }

            Log.Info("Got {0} categories from wawi db for shop {1}, start process categories", tKategorienList.Count, Shop.Name);
            // Indexed by id so that LoadOberkategorie can find a parent; when an id appears twice,
            // the last row wins.
            var tKategorien = new Dictionary<long, TKategorie>();
            foreach (var tKategorie in tKategorienList)
            {
                tKategorien[tKategorie.Id] = tKategorie;
            }

            var kategorien = new Dictionary<long, Kategorie>();
            var index = 0L;
            foreach (var tKategorie in tKategorienList)
            {
                Log.Info("Processing Category {0} for shop {1}", tKategorie.Id, Shop.Name);
                try
                {
                    // A category that throws ArgumentException is skipped and onProcessed is not
                    // called for it, so index counts only the categories that were built.
                    NewKategorie(wawi, unicorn, tKategorie, tKategorien, kategorien, returnList, Shop, false, shopSettings, onLoadet);
                    onProcessed(++index);
                }
                catch (ArgumentException)
                {
                    // ignored
                }
            }

            return returnList;
        }

        /// <summary>
        /// Loads every active category and builds each with recursive set to true. Each one gets
        /// its parent link, and parents enter returnList before their children.
        /// </summary>
        public virtual List<Kategorie> GetKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Action<long> onProcessed, ShopSettings shopSettings)
        {
            var returnList = new List<Kategorie>();
            Log.Info("Start loading categories from wawi db for shop {0}", Shop.Name);
            var tKategorienList = new List<TKategorie>();

            wawi.Select<VKategorieStruktur>()
                .Where(VKategorieStruktur.Columns.Aktiv, 'Y')
                .Execute().ForEach(vKategorieStruktur => { tKategorienList.Add(vKategorieStruktur.ToTKategorie()); });
            Log.Info("Got {0} categories from wawi db for shop {1}, start process categories", tKategorienList.Count, Shop.Name);
            var tKategorien = new Dictionary<long, TKategorie>();
            foreach (var tKategorie in tKategorienList)
            {
                tKategorien[tKategorie.Id] = tKategorie;
            }
            var kategorien = new Dictionary<long, Kategorie>();
            var index = 0L;
            foreach (var tKategorie in tKategorienList)
            {
                Log.Info("Processing Category {0} for shop {1}", tKategorie.Id, Shop.Name);
                try
                {
                    // A duplicate id or an id already built as a parent returns early inside
                    // NewKategorie, but it still counts toward onProcessed.
                    NewKategorie(wawi, unicorn, tKategorie, tKategorien, kategorien, returnList, Shop, true, shopSettings, (oberkat) => { });
                    onProcessed(++index);
                }
                catch (ArgumentException)
                {
                    // ignored
                }
            }

            return returnList;
        }

        // ReSharper disable once UnusedParameter.Global
        public virtual bool Exists(DatabaseConnector wawi, DatabaseConnector unicorn, Common.Artikel artikel)
        {
            // ReSharper disable once UseNullPropagation
            return wawi.Select<TArtikel>().Where(TArtikel.Columns.Aktiv, 'Y').Where(TArtikel.Columns.ID, artikel.WawiId)
                       .ExecuteFirst() != null;
        }

        // ReSharper disable once UnusedParameter.Global
        public virtual bool Exists(DatabaseConnector wawi, DatabaseConnector unicorn, Kategorie kategorie)
        {
            // ReSharper disable once UseNullPropagation
            return wawi.Select<TKategorie>().Where(TKategorie.Columns.Aktiv, 'Y').Where(TKategorie.Columns.ID, kategorie.WawiId)
                       .ExecuteFirst() != null;
        }

        // ReSharper disable once UnusedParameter.Global
        public virtual bool Exists(DatabaseConnector wawi, DatabaseConnector unicorn, Common.Interface.ArtikelAttribut attribut)
        {
            // ReSharper disable once UseNullPropagation
            return wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, attribut.WawiId).ExecuteFirst() != null;
        }

        // ReSharper disable once RedundantNameQualifier
        private void NewKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, TKategorie tKategorie, Dictionary<long, TKategorie> tKategorien, Dictionary<long, Kategorie> kategorien, List<Kategorie> kategorieList, UShop shop, bool recursive, ShopSettings shopSettings, Action<Kategorie> onLoadet )
        {
            // Builds one category once per call and records it in kategorien before its parents
            // are resolved. It adds the category to kategorieList only after all its ancestors
            // have been added. Returning early for ids already built stops a parent from being
            // built again when several children share it.
            if (kategorien.ContainsKey(tKategorie.Id))
                return;

            var kategorie = tKategorie.CreateKategorie(wawi, unicorn, shop, shopSettings);
            // A positive UnicornSort becomes the position; otherwise the id is used. For example,
            // sort 3 gives 3, and sort 0 with id 17 gives 17. Convert.ToInt32 throws
            // OverflowException for ids outside the Int32 range.
            kategorie.KategoriePosition = tKategorie.UnicornSort > 0 ? tKategorie.UnicornSort : Convert.ToInt32(tKategorie.Id);
            // Recorded before the parents are resolved, so the dictionary already holds this id
            // while LoadOberkategorie runs.
            kategorien[tKategorie.Id] = kategorie;

            if (recursive)
            {
                try
                {
                    LoadOberkategorie(wawi, unicorn, tKategorie, tKategorien, kategorien, kategorieList, shop, kategorie, shopSettings);
                }
                catch (ArgumentException)
                {
                    // Removing the entry undoes the record above, so a failed category does not
                    // stay in kategorien. For a chain A→B→C whose top parent is inactive, each
                    // level removes itself and rethrows, and the caller skips C; B and A are
                    // dropped again on their own turns.
                    kategorien.Remove(tKategorie.Id);
                    throw;
                }
            }

            // Added only after the ancestors succeed, which puts parents ahead of children in the
            // list.
            kategorieList.Add(kategorie);
            onLoadet(kategorie);
        }

        // ReSharper disable once RedundantNameQualifier
        private void LoadOberkategorie(DatabaseConnector wawi, DatabaseConnector unicorn, TKategorie tKategorie, Dictionary<long, TKategorie> tKategorien, Dictionary<long, Kategorie> kategorien, List<Kategorie> kategorieList, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            // A parent id of 0 or less means a top-level category, and nothing is linked.
            var parent = tKategorie.OberKategorie;
            if (parent > 0)
            {
                // tKategorien holds only active rows, so a missing parent means it is inactive.
                // The exception makes NewKategorie drop the whole branch.
                if (!tKategorien.ContainsKey(parent)) // Parent isn't active
                    throw new ArgumentException("Inactive Oberkategorie");

                // Builds the parent on demand, recursively; after this call kategorien[parent] is
                // sure to exist for the link below.
                if (!kategorien.ContainsKey(parent))
                    NewKategorie(wawi, unicorn, tKategorien[parent], tKategorien, kategorien, kategorieList, shop, true, shopSettings, (oberkat) => { });
                kategorie.OberKategorie = kategorien[parent];
            }
        }
    }
}
