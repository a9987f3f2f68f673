/*
 * Keeps the in-memory list of markets and their shops, and passes save, delete and load requests
 * on to UnicornModel and to each shop's Wawi connection. LoadShops builds a Shop for every stored
 * shop record, groups it under a Market by marketplace and checks its Wawi database version.
 * StartWawiLoading then fetches categories and articles for active shops in background tasks and
 * reports progress through the static events. Loading state lives on each Shop: the callbacks here
 * set IsLoading, counters and article lists, and StopWawiLoading sets AbortLoading, which the
 * article callback checks. RemoveShop clears a shop's rows table by table, with triggers switched
 * off around the deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Exceptions;
using Draderel.Forms;
using Draderel.Marketplace;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Data
{
    /// <summary>
    /// Every member is static, so Markets and UnicornModel are shared by all callers for the life
    /// of the process; nothing in this class locks Markets itself.
    /// </summary>
    public static class DataModel
    {
        /// <summary>
        /// One instance is created when the type initializes, and it serves all persistence calls
        /// and application settings reads in this class.
        /// </summary>
        public static UnicornModel UnicornModel { get; } = new UnicornModel();
        /// <summary>
        /// Holds one Market per marketplace name. GetOrAddMarket adds entries, and RemoveShop drops
        /// a market once its last shop is removed.
        /// </summary>
        public static List<Market> Markets { get; } = new List<Market>();

        /// <summary>
        /// The static constructor runs once, before the first access to any DataModel member, so
        /// the update timer starts as soon as any code touches this class.
        /// </summary>
        static DataModel()
        {
            StartUpdateListner();
        }

        private static void StartUpdateListner()
        {
            // This is the Windows Forms Timer, so Tick runs on the thread that owns the message
            // loop; 15 minutes gives an Interval of 900,000 ms, which fits in an int.
            var autoUpdateListner = new Timer { Interval = (int)TimeSpan.FromMinutes(15).TotalMilliseconds };
            autoUpdateListner.Tick += (sender, args) =>
            {
                // Both conditions are checked again on every tick. While an update is available
                // and the suppression date has passed, OnUpdateAvailable is raised every 15
                // minutes until the settings change.
                if (!UnicornModel.ApplicationSettings.UpdateAvailable)
                    return;
                if (UnicornModel.ApplicationSettings.SuppressUpdateUntil > DateTime.Now)
                    return;
                OnUpdateAvailable?.Invoke();
            };
            autoUpdateListner.Start();
        }

        /// <summary>
        /// The load events are raised from whatever thread runs the load. StartWawiLoading runs
        /// loads through Task.Run, so handlers must not assume they are on the UI thread.
        /// </summary>
        public static event Action<Shop> OnArticleLoadStarted;
        public static event Action<Artikel> OnArticleLoaded;
        public static event Action<Shop> OnArticleLoadedFinished;
        public static event Action<Shop> OnCategoryLoaded;
        public static event Action<long, Shop> OnCategoryProcessed;
        public static event Action<Shop> OnCategoriesLoadedFinished;
        public static event Action<Shop> OnAbortedLoading;
        public static event Action OnUpdateAvailable;

        #region METHODS
        /// <summary>
        /// The shop record is saved first and its settings second, inside one
        /// ExceptionUtils.DoCatched call at Error level. An exception in the first save skips the
        /// second.
        /// </summary>
        public static void SaveShop(Shop shop)
        {
            if (shop == null)
            {
                Log.Warning("Shop was null! Could not save shop");
                return;
            }

            ExceptionUtils.DoCatched(() =>
            {
                UnicornModel.Save(shop.UnicornShop);
                UnicornModel.Save(shop.UnicornShop, shop.Settings);
            }, true, Log.LogLevel.Error);
        }

        /// <summary>
        /// Only filters whose target is Article are stored, and the cast to FilterArtikel depends
        /// on that check. Other filters and null return without doing anything.
        /// </summary>
        public static void SaveFilter(Shop shop, Filter filter)
        {
            if (filter == null)
                return;
            // The FilterTarget check must stay before the cast below. Without it, a filter of
            // another target would reach the cast to FilterArtikel.
            if (filter.FilterTarget != Filter.Target.Article)
                return;
            ExceptionUtils.DoCatched(() =>
            {
                UnicornModel.Save(shop.UnicornShop, (FilterArtikel)filter);
            }, true, Log.LogLevel.Debug);
        }

        /// <summary>
        /// The caller string goes to UnicornModel.SetChanged unchanged, together with the shop
        /// record and the article.
        /// </summary>
        public static void SetChanged(Shop shop, Artikel artikel, string caller)
        {
            ExceptionUtils.DoCatched(() =>
            {
                UnicornModel.SetChanged(shop.UnicornShop, artikel, caller);
            }, true, Log.LogLevel.Debug);
        }

        /// <summary>
        /// Unlike SaveFilter, there is no target check here. A filter that is not a FilterArtikel
        /// fails the cast with InvalidCastException, which is caught below and only logged at
        /// Verbose level.
        /// </summary>
        public static void RemoveFilter(Shop shop, Filter filter)
        {
            if (filter == null)
                return;
            try
            {
                UnicornModel.Delete(shop.UnicornShop, (FilterArtikel)filter);

            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// Null shop or binary returns silently, and save errors are logged only at Verbose level,
        /// so the caller gets no sign of failure.
        /// </summary>
        public static void SaveBinary(Shop shop, Binary binary)
        {
            if (shop == null)
                return;
            if (binary == null)
                return;
            try
            {
                UnicornModel.Save(shop.UnicornShop, binary);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// Uses the same pattern as SaveBinary: null inputs return quietly, and exceptions from
        /// UnicornModel.Save are swallowed after a Verbose log.
        /// </summary>
        public static void SaveArticle(Shop shop, Artikel article)
        {
            if (shop == null)
                return;
            if (article == null)
                return;
            try
            {
                UnicornModel.Save(shop.UnicornShop, article);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }
        /// <summary>
        /// The list overload also skips an empty list, so UnicornModel.Save never receives zero
        /// articles from here.
        /// </summary>
        public static void SaveArticle(Shop shop, List<Artikel> articles)
        {
            if (shop == null)
                return;
            if (articles == null)
                return;
            if (articles.Count == 0)
                return;
            try
            {
                UnicornModel.Save(shop.UnicornShop, articles);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }
        /// <summary>
        /// Single-category save: null shop or category returns, and persistence errors stay inside
        /// this method.
        /// </summary>
        public static void SaveKategorie(Shop shop, Kategorie category)
        {
            if (shop == null)
                return;
            if (category == null)
                return;
            try
            {
                UnicornModel.Save(shop.UnicornShop, category);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// An empty or null category list returns before any database call.
        /// </summary>
        public static void SaveKategorie(Shop shop, List<Kategorie> categories)
        {
            if (shop == null)
                return;
            if (categories == null)
                return;
            if (categories.Count == 0)
                return;
            try
            {
                UnicornModel.Save(shop.UnicornShop, categories);
            }
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

        /// <summary>
        /// There are no null checks, so a null shop throws NullReferenceException to the caller,
        /// and lookup errors from GetBinary are not caught.
        /// </summary>
        public static Binary LoadBinary(Shop shop, string binaryKey)
        {
            return UnicornModel.GetBinary(shop.UnicornShop, binaryKey);
        }

        /// <summary>
        /// Uses one connection for all shops. Each shop first gets the SearchNewArtikel key written
        /// if it is missing, then is set inactive if its Wawi access data is not formally valid. A
        /// failure for one shop is logged at Verbose level and the loop moves to the next.
        /// </summary>
        public static void DeactivateFormallyInvalidShops()
        {
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                foreach (var shop in UnicornModel.AllShops)
                {
                    try
                    {
                        var settings = ShopSettings.Load(unicorn, shop);
                        var dirty = false;
                        // GetValue reads the raw stored entry, so null means the key is absent
                        // from the stored settings, not merely that it has a default value.
                        var searchNewArtikel = settings.GetValue("Settings", "SearchNewArtikel");
                        if (searchNewArtikel == null)
                        {
                            // The self-assignment runs the property setter with the value the
                            // getter currently returns, and dirty makes the Save below run so that
                            // this value is written.
                            settings.SearchNewArtikel = settings.SearchNewArtikel;
                            dirty = true;
                        }
                        if (dirty)
                            ShopSettings.Save(unicorn, shop, settings, "Updater", false);
                        // Deactivation writes ShopAktiv = 'False' directly into tEinstellungenShop
                        // rather than through ShopSettings, so the in-memory settings object is
                        // not changed by this step.
                        if (!settings.JtlAccess.IsFormallyValid())
                        {
                            Log.Info("Remove destroyed shop: {0} ({1})", shop.Name, shop.Id);
                            unicorn.Execute(
$@"UPDATE tEinstellungenShop
SET cValue = 'False'
WHERE cKey = 'ShopAktiv' AND kShopId = {shop.Id} ");
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Verbose(exception);
                    }
                }
            }
        }
        /// <summary>
        /// If reading AllShops fails, the list stays empty, the error is shown in a message box and
        /// no shop is loaded. Otherwise each shop is created, then its filters and orders are
        /// loaded in separate try blocks.
        /// </summary>
        public static void LoadShops()
        {
            Log.Info("Loading shops");
            var unicornShops = new List<UShop>();
            try
            {
                unicornShops = UnicornModel.AllShops;

                Log.Info("Loading {0} shops", unicornShops.Count);
            }
            catch (Exception exception)
            {
                Log.Error("Error on loading shops");
                Log.Error(exception);
                MessageBoxUnicorn.Show("DbDataPreparator: {0}", exception.Message);
            }
            foreach (var unicornShop in unicornShops)
            {
                Log.Info("Loading shop {0}", unicornShop);
                try
                {
                    // GetOrAddMarket runs before CreateShop, so a market is created even when
                    // CreateShop then throws and no shop is added to it.
                    var addedShop = CreateShop(GetOrAddMarket(unicornShop.Marketplace), unicornShop);
                    try
                    {
                        // CreateShop has already added the shop to its market, so if loading
                        // filters or orders fails the shop stays listed with that property not set
                        // here.
                        addedShop.ArticleFilter = UnicornModel.GetFilter(unicornShop);
                    }
                    catch (Exception exception)
                    {
                        Log.Error("Error on getting ArtikelFilter");
                        Log.Error(exception);
                    }
                    try
                    {
                        addedShop.Bestellungen = UnicornModel.GetBestellungen(unicornShop);

                    }
                    catch (Exception exception)
                    {
                        Log.Error("Error on getting Bestellungen");
                        Log.Error(exception);
                    }
                }
                catch (Exception exception)
                {
                    try
                    {
                        // A ConnectException means the Wawi connection data for this shop failed,
                        // and it is logged as a warning. Every other exception is logged as an
                        // error with its details.
                        if (exception is ConnectException)
                        {
                            Log.Warning(string.Format("Verbindungsdaten zur Wawi Datenbank für Shop {0} sind nicht richtig!", unicornShop));
                            Log.Warning(string.Format("Shop {0}, kann daher nicht geladen werden", unicornShop));
                        }
                        else
                        {
                            Log.Error(string.Format("Error on adding shop {0}", unicornShop));
                            Log.Error(exception);
                        }
                    }
                    catch (Exception innerExcept)
                    {
                        Log.Error(string.Format("Error on adding shop {0}", unicornShop));
                        Log.Error(innerExcept);
                    }
                }
            }
        }

        /// <summary>
        /// ToList takes a snapshot of the active shops, so the loop walks a fixed list while each
        /// call starts its own background tasks.
        /// </summary>
        public static void StartWawiLoading()
        {
            foreach (var shop in Markets.SelectMany(market => market.Shops).Where(shop => shop.Settings.ShopAktiv).ToList())
                StartWawiLoading(shop);
        }

        /// <summary>
        /// Checks Wawi access first, then decides from ShopAktiv, SyncKategorien and SyncArtikel
        /// whether to load categories, articles or both. Each chosen load runs in its own Task.Run,
        /// so the method returns before any data arrives.
        /// </summary>
        public static void StartWawiLoading(Shop shop)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            // CheckJtlAccess uses 3-second timeouts, so a shop with an unreachable Wawi is skipped
            // quickly instead of holding up the loop in the overload above.
            if (!CheckJtlAccess(shop))
                return;
            shop.IsLoading = true;
            // An empty filter list is reloaded from UnicornModel, so filters that failed to load
            // in LoadShops get a second attempt here.
            if (shop.ArticleFilter.Count == 0)
                shop.ArticleFilter = UnicornModel.GetFilter(shop.UnicornShop);
            var loadKategorie = true;
            var loadArtikel = true;
            if (!shop.Settings.ShopAktiv)
            {
                loadKategorie = false;
                loadArtikel = false;
            }
            else
            {
                if (!shop.Settings.SyncKategorien)
                    loadKategorie = false;
                if (!shop.Settings.SyncArtikel)
                    loadArtikel = false;
            }
            if (loadKategorie || loadArtikel)
            {
                var marketplace = MarketplaceConnectors.Create(shop.UnicornShop);
                // When the marketplace reports support for the combined NoProductList and
                // NoCategoryList flags, both sync settings are switched off and saved. Later calls
                // then stop at the settings checks above.
                if (marketplace.Supports(Common.Enums.Features.NoProductList | Common.Enums.Features.NoCategoryList))
                {
                    loadKategorie = false;
                    loadArtikel = false;
                    shop.Settings.SyncKategorien = false;
                    shop.Settings.SyncArtikel = false;
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                    {
                        ShopSettings.Save(unicorn, shop.UnicornShop, shop.Settings, "DataModel", true);
                    });
                }
            }
            if (loadKategorie)
            {
                Task.Run(() =>
                {
                    // A Kategorie with WawiId 0 stands for the root. That makes
                    // StartCategoryLoading raise OnCategoryLoaded and OnCategoriesLoadedFinished,
                    // and the empty onFinished ignores the returned list.
                    StartCategoryLoading(shop,
                        new Kategorie
                        {
                            WawiId = 0
                        },
                        childs => { });

                });
            }
            if (loadArtikel)
            {
                Task.Run(() =>
                {
                    // Requests up to 50 articles, starting after shop.HighestArtikelWawiId,
                    // through the paged LoadArtikel overload. The final page is merged into
                    // shop.Articles inside this callback.
                    LoadArtikel(shop, 50, null, artikels =>
                    {
                        // The lock on shop.Articles serializes this merge with other code that
                        // also locks that list.
                        lock (shop.Articles)
                        {
                            foreach (var addArtikel in artikels)
                            {
                                try
                                {
                                    // Duplicates are detected by WawiId through a linear scan.
                                    // Merging 50 articles into 1,000 existing ones costs up to
                                    // 50,000 comparisons. An exception for one article is logged,
                                    // and the rest are still merged.
                                    if (!shop.Articles.Any(a => a.WawiId == addArtikel.WawiId))
                                        shop.Articles.Add(addArtikel);
                                }
                                catch (Exception exception)
                                {
                                    Log.Warning(exception);
                                }
                            }
                        }
                    });
                });
            }
        }
        /// <summary>
        /// Calls shop.Wawi.GetKategorieChildren with six callbacks, in this order: total count,
        /// each category, finished, abort, exception and processed. Only a root load (null parent
        /// or WawiId 0) raises the category events, but every load adds to shop.Categories.
        /// </summary>
        public static void StartCategoryLoading(Shop shop, Kategorie parentKategorie, Action<List<Kategorie>> onFinished)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            // loadetCategories collects only the categories read by this call. onFinished
            // therefore gets the children of parentKategorie, while shop.Categories keeps growing
            // across calls.
            var loadetCategories = new List<Kategorie>();
            shop.Wawi.GetKategorieChildren(parentKategorie, count =>
            {
                Log.Info("Start loading {0} categories for shop {1}", count, shop.Name);
                shop.CategoriesMax = count;
            },
                                           kategorie =>
                                           {
                                               Log.Info("Read category {0} for shop {1}", kategorie.Name, shop.Name);
                                               shop.Categories.Add(kategorie);
                                               loadetCategories.Add(kategorie);
                                               // Events fire only for a root load, so nested child
                                               // loads do not produce extra OnCategoryLoaded
                                               // notifications.
                                               if (parentKategorie == null || parentKategorie.WawiId == 0)
                                               {
                                                   if (OnCategoryLoaded != null)
                                                       OnCategoryLoaded(shop);
                                               }
                                           },
                                           () =>
                                           {
                                               Log.Info("Finish loading {0} categories for shop {1}", shop.Categories.Count, shop.Name);
                                               // CategoriesLoaded is set at the end of any category
                                               // load, including child loads, not only the root
                                               // one.
                                               shop.CategoriesLoaded = true;
                                               if (parentKategorie == null || parentKategorie.WawiId == 0)
                                               {
                                                   if (OnCategoriesLoadedFinished != null)
                                                       OnCategoriesLoadedFinished(shop);
                                               }
                                               // onFinished is called without a null check, so
                                               // callers must pass a delegate; StartWawiLoading
                                               // passes an empty one.
                                               onFinished(loadetCategories);
                                           }, abort =>
                                           {
                                               // An abort is only logged. Nothing here clears
                                               // IsLoading or AbortLoading for category loads.
                                               Log.Info("Abort loading categories for shop {0}", shop.Name);
                                           }, exception =>
                                           {
                                               Log.Warning("Exception on load category for shop {0}", shop.Name);
                                               Log.Warning(exception);
                                           }, processed =>
                                           {
                                               // The long passed to OnCategoryProcessed comes from
                                               // the loader's processed callback, unchanged.
                                               if (OnCategoryProcessed != null)
                                                   OnCategoryProcessed(processed, shop);
                                           });
        }

        /// <summary>
        /// Only shops with ShopAktiv set get the abort request; inactive shops keep their current
        /// abort fields.
        /// </summary>
        public static void StopWawiLoading()
        {
            Markets.SelectMany(m => m.Shops)
                   .Where(s => s.Settings.ShopAktiv)
                   .ToList()
                   .ForEach(s => StopWawiLoading(s, AbortReason.NotSecified, AbortTyp.All));
        }
        /// <summary>
        /// Reason and type are always stored, but AbortLoading is set only while the shop is
        /// loading. Aborting depends on the loader: the article callback in CallWithCallbacks
        /// throws when it sees the flag.
        /// </summary>
        public static void StopWawiLoading(Shop shop, AbortReason reason = AbortReason.NotSecified, AbortTyp typ = AbortTyp.All)
        {
            if (shop == null)
                return;
            shop.AbortReason = reason;
            shop.AbortTyp = typ;
            if (shop.IsLoading)
                shop.AbortLoading = true;
        }

        /// <summary>
        /// Passes a null query to the three-argument overload, so shop.Wawi.GetArtikel runs with no
        /// query and onFinish gets the result.
        /// </summary>
        public static void LoadArtikelWithFinish(Shop shop, Action<List<Artikel>> onFinish)
        {
            LoadArtikel(shop, null, onFinish);
        }
        /// <summary>
        /// Creates the marketplace connector and calls OnCreate before reading SupportedFeatures,
        /// SteuerRelevantesLand and AllowedLanguages. These three values then go to
        /// shop.Wawi.GetArtikel together with the loader callbacks.
        /// </summary>
        public static void LoadArtikel(Shop shop, string query, Action<List<Artikel>> onFinish)
        {
            var marketplace = MarketplaceConnectors.Create(shop.UnicornShop);
            marketplace.OnCreate();
            var features = marketplace.SupportedFeatures;
            var steuerRelavantesLand = marketplace.SteuerRelevantesLand;
            var sprachen = marketplace.AllowedLanguages;
            CallWithCallbacks(shop, onFinish, (max, artikel, finished, abort, exception) =>
              {
                  shop.Wawi.GetArtikel(query,
                                       steuerRelavantesLand,
                                       features,
                                       sprachen, max,
                                       artikel, finished, abort, exception);
              });
        }

        /// <summary>
        /// Goes through LoadArtikel(shop, string) with a null query, which ends in LoadArtikelOld.
        /// </summary>
        public static void LoadArtikel(Shop shop)
        {
            LoadArtikel(shop, null);
        }

        /// <summary>
        /// Returns the count straight from the shop's Wawi, with no null check on shop and no
        /// exception handling.
        /// </summary>
        public static long GetArtikelAmount(Shop shop)
        {
            return shop.Wawi.GetArtikelAmount();
        }
        /// <summary>
        /// Either branch ends in LoadArtikelOld with the same query, so null, empty and non-empty
        /// queries take the same path.
        /// </summary>
        public static void LoadArtikel(Shop shop, string query)
        {
            if (query.IsNullOrEmpty())
            {
                LoadArtikelOld(shop, query);
            }
            else
            {
                LoadArtikelOld(shop, query);
            }
        }
        /// <summary>
        /// An empty query falls back to the full load. Otherwise only OnArticleLoadStarted is
        /// raised here, and shop.FindArtikel gets the marketplace's features, tax country and
        /// languages. IsLoading is set true and not reset in this method.
        /// </summary>
        public static void LoadArtikelNew(Shop shop, string query)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            if (query.IsNullOrEmpty())
            {
                LoadArtikel(shop);
                return;
            }
            shop.IsLoading = true;
            if (OnArticleLoadStarted != null)
                OnArticleLoadStarted(shop);
            var marketplace = MarketplaceConnectors.Create(shop.UnicornShop);
            marketplace.OnCreate();
            var features = marketplace.SupportedFeatures;
            var steuerRelavantesLand = marketplace.SteuerRelevantesLand;
            var sprachen = marketplace.AllowedLanguages;
            shop.FindArtikel(query, features, steuerRelavantesLand, sprachen);
        }
        /// <summary>
        /// Same call as LoadArtikel with onFinish, except that the finish callback discards the
        /// list it receives.
        /// </summary>
        public static void LoadArtikelOld(Shop shop, string query)
        {
            var marketplace = MarketplaceConnectors.Create(shop.UnicornShop);
            marketplace.OnCreate();
            var features = marketplace.SupportedFeatures;
            var steuerRelavantesLand = marketplace.SteuerRelevantesLand;
            var sprachen = marketplace.AllowedLanguages;
            CallWithCallbacks(shop, paging => { },
                              (max, artikel, finished, abort, exception) => shop.Wawi.GetArtikel(query,
                                                                                    steuerRelavantesLand,
                                                                                    features,
                                                                                    sprachen, max,
                                                                                    artikel, finished, abort, exception));
        }

        /// <summary>
        /// Paged variant: passes shop.HighestArtikelWawiId and count to GetArtikel, so each call
        /// asks for at most count articles beyond the highest WawiId already known.
        /// </summary>
        public static void LoadArtikel(Shop shop, int count, string query, Action<List<Artikel>> onFinish)
        {
            var market = MarketplaceConnectors.Create(shop.UnicornShop);
            market.OnCreate();
            var features = market.SupportedFeatures;
            var steuerRelavantesLand = market.SteuerRelevantesLand;
            var sprachen = market.AllowedLanguages;
            CallWithCallbacks(shop, onFinish, (max, artikel, finished, abort, exception) => shop.Wawi.GetArtikel(
                                                                                                       shop.HighestArtikelWawiId, count,
                                                                                                       query,
                                                                                                       steuerRelavantesLand,
                                                                                                       features,
                                                                                                       sprachen, max, artikel, finished, abort,
                                                                                                       exception));
        }

        /// <summary>
        /// Runs onCall with five callbacks in this order: max, each article, finished, abort and
        /// exception. Each callback updates the shop's loading state and raises the matching event.
        /// onCall decides when and on which thread they run.
        /// </summary>
        private static void CallWithCallbacks(Shop shop, Action<List<Artikel>> onFinish, Action<Action<long>, Action<Artikel>, Action<List<Artikel>>, Action<Exception>, Action<Exception>> onCall)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            OnArticleLoadStarted?.Invoke(shop);
            shop.IsLoading = true;
            // The max callback clears the shop's articles before any new article arrives, so each
            // load replaces the list instead of adding to it.
            onCall(max =>
            {
                shop.ArticlesClear();
                shop.ArtikelMax = max;
            }, artikel =>
            {
                shop.IsLoading = true;
                // The article is added and OnArticleLoaded is raised before the abort check. When
                // an abort is requested, the current article is still kept, and
                // AbortLoadingException is thrown from inside the loader's callback.
                shop.ArticlesDistinctAdd(artikel);
                OnArticleLoaded?.Invoke(artikel);
                if (shop.AbortLoading)
                    throw new AbortLoadingException(ItemType.Shops);
            }, paging =>
            {
                // onFinish runs before OnArticleLoadedFinished and has no null check. AbortLoading
                // is reset only when the event has subscribers.
                shop.IsLoading = false;
                onFinish(paging);
                if (OnArticleLoadedFinished != null)
                {
                    OnArticleLoadedFinished(shop);
                    shop.AbortLoading = false;
                }
            }, abort =>
            {
                // The abort path clears both IsLoading and AbortLoading, so the shop can start a
                // new load afterwards.
                shop.IsLoading = false;
                shop.AbortLoading = false;
                OnAbortedLoading?.Invoke(shop);
            }, exception =>
            {
                shop.IsLoading = false;
                // A load exception is shown in a message box, and IsLoading is cleared first so
                // the shop does not stay marked as loading.
                MessageBoxUnicorn.Show("Could not load artikel because of {0}\n{1}", exception, exception.StackTrace);
            });
        }

        /// <summary>
        /// Picks the active filters of Type 4 in Position order, then runs
        /// TaskSyncArtikel.FilterInactive on each article to set MultiAktiv.ValueFilter. The same
        /// list instance that was passed in is returned, with its articles changed in place.
        /// </summary>
        private static List<Artikel> FilterArticle(List<Artikel> articles, List<Filter> filters, Shop shop, DatabaseConnector wawi, DatabaseConnector unicorn, MarketplaceConnector marketplace)
        {
            List<Filter> filtersArticle = new List<Filter>();
            // Sort works on the caller's list in place and is not stable, so filters with the same
            // Position may change their relative order.
            filters.Sort((x, y) => x.Position.CompareTo(y.Position));
            foreach (var filter in filters)
            {
                if (filter.Type == 4 && filter.IsActive)
                    filtersArticle.Add(filter);
            }
            // ConvertAll casts each chosen filter to FilterArtikel, so a Type 4 filter of another
            // class throws InvalidCastException here.
            var articleFilters = filtersArticle.ConvertAll(x => (FilterArtikel)x);
            if (articleFilters.Count > 0)
            {
                foreach (var article in articles)
                {
                    // Each article is reset before filtering: ValueFilter becomes null and
                    // ValueWawi becomes true. After that, only the onActive or onInActive callback
                    // can set ValueFilter to true or false.
                    article.MultiAktiv.ValueFilter = null;
                    article.MultiAktiv.ValueWawi = true;

                    TaskSyncArtikel.FilterInactive(
                                                   article,
                                                   onActive =>
                                                   {
                                                       article.MultiAktiv.ValueFilter = true;
                                                   },
                                                   onInActive =>
                                                   {
                                                       article.MultiAktiv.ValueFilter = false;
                                                   },
                                                   unicorn,
                                                   wawi,
                                                   marketplace,
                                                   shop.Settings,
                                                   shop.UnicornShop,
                                                   articleFilters);
                    var withZeroFilter = false;
                    foreach (var filter in articleFilters)
                    {
                        if (((Filter)filter).Type == 4 && filter.IsActive)
                            withZeroFilter = true;
                    }
                    if (!withZeroFilter)
                    {
                        if (article.OriginalPreis != null && article.OriginalPreis != article.Preis)
                            article.Preis = Convert.ToDecimal(article.OriginalPreis);
                        if (article.OriginalPreisReduziert != null && article.OriginalPreisReduziert != article.PreisReduziert)
                            article.PreisReduziert = Convert.ToDecimal(article.OriginalPreisReduziert);
                        foreach (var gp in article.OriginalStaffelPreise)
                        {
                            if (gp.Value != article.StaffelPreise[gp.Key])
                                article.StaffelPreise[gp.Key] = gp.Value;
                        }
                    }
                }
            }
            return articles;
        }

        /// <summary>
        /// Returns the existing Market whose MarketplaceName equals name, or adds a new
        /// Market(name) and looks it up again. The exception is thrown only if the new Market does
        /// not report that name.
        /// </summary>
        public static Market GetOrAddMarket(Marketplaces name)
        {
            var market = Markets.FirstOrDefault(m => m.MarketplaceName == name);
            if (market != null)
                return market;
            Markets.Add(new Market(name));
            market = Markets.FirstOrDefault(m => m.MarketplaceName == name);
            if (market != null)
                return market;
            throw new ArgumentException(string.Format("name {0} is not a valid Marketplace", name));
        }
        /// <summary>
        /// Shops that are new or have WawiDbWrong skip the version check. Every other shop reads
        /// the first TVersion row from its Wawi and is flagged WawiVersionWrong when the version is
        /// missing or out of range. On every path that returns, the shop is added to the market,
        /// flagged or not.
        /// </summary>
        private static Shop CreateShop(Market market, UShop unicornShop, bool createdNow = false)
        {
            if (market == null)
                throw new ArgumentNullException("market");
            if (unicornShop == null)
                throw new ArgumentNullException("unicornShop");
            var shop = new Shop(market, unicornShop, createdNow);
            if (createdNow || shop.WawiDbWrong)
            {
                market.Shops.Add(shop);
                return shop;
            }
            var mandantUnicornVersion = UnicornModel.ApplicationSettings.ExceedingWawiVersion;
            var wawiDbVersionMin = UnicornModel.ApplicationSettings.MinWawiVersion;
            var wawiDbVersionMax = UnicornModel.ApplicationSettings.MaxWawiVersion;
            Version actualWawiVersion = null;
            // Runs with the shop's JtlAccess. A connection or query exception leaves this method
            // before the shop is added to the market, and LoadShops then logs it.
            DatabaseConnector.DoWith(wawi =>
            {
                var version = wawi.Select<Wawi.JTL.Table.TVersion>().ExecuteFirst();
                actualWawiVersion = version?.Version;
            }, shop.Settings.JtlAccess);
            if (actualWawiVersion == null)
            {
                Log.Error("Die Wawi Version des ausgewählten Mandanten konnte nicht ermittelt werden.\r\n\r\n" +
                          "Bitte prüfen Sie die Wawi-Datenbank.");
                shop.WawiVersionWrong = true;
                market.Shops.Add(shop);
                return shop;
            }
            // A version equal to ExceedingWawiVersion is accepted even if it lies outside the min
            // and max range. For example, with a minimum of 1.5.0 and an actual version of 1.4.9,
            // only the too-low branch applies.
            if (actualWawiVersion != mandantUnicornVersion)
            {
                if (actualWawiVersion < wawiDbVersionMin)
                {
                    // Version.ToString(3) prints major.minor.build. It throws ArgumentException
                    // when the version has no build component.
                    Log.Error("Die Wawi Version " + actualWawiVersion.ToString(3) + " des ausgewählten Mandanten ist zu niedrig.\r\n\r\n" +
                              "Bitte updaten Sie die entsprechende Wawi, bzw. den Mandanten mindestens auf Version " + (wawiDbVersionMin.ToString(3)) + ",\r\n" +
                              "bzw. wählen Sie einen anderen Mandanten mit der entsprechenden Version (oder höher) aus.");
                    shop.WawiVersionWrong = true;
                }
                if (actualWawiVersion > wawiDbVersionMax)
                {
                    Log.Error("Die Wawi Version " + actualWawiVersion.ToString(3) + " des ausgewählten Mandanten ist zu hoch.\r\n\r\n" +
                              "unicorn 2 ist derzeit maximal bis Version " + wawiDbVersionMax.ToString(3) + " freigegeben,\r\n" +
                              "bitte wählen Sie einen anderen Mandanten mit der entsprechenden Version (oder niedriger) aus.");
                    shop.WawiVersionWrong = true;
                }
            }
            market.Shops.Add(shop);
            return shop;
        }

        /// <summary>
        /// try to sql statement on DB, return true on success else false
        /// </summary>
        private static bool TrySql(DatabaseConnector dbCon, string sSql)
        {
            // Any exception is logged as a warning and turned into false, so RemoveShop can go on
            // to the next table when one delete fails.
            try
            {
                dbCon.Execute(sSql);
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return false;
        }

        /// <summary>
        /// try to enable/disable a DML-Trigger on DB, if exists, return true on success else false
        /// </summary>
        private static bool TryEnDisableTriggerIfExists(DatabaseConnector dbCon, bool bEnable, string sTable, string sTrigger)
        {
            // With bEnable false, table tArtikel and trigger trDeleteOnArtikel, the statement runs
            // ALTER TABLE tArtikel DISABLE TRIGGER trDeleteOnArtikel, but only when a trigger with
            // that name exists in sys.triggers.
            string sEnDis = (bEnable ? "ENABLE" : "DISABLE");
            try
            {
                dbCon.Execute("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '" + sTrigger + "') " +
                    "BEGIN ALTER TABLE " + sTable + " " + sEnDis + " TRIGGER " + sTrigger + " END");
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return false;
        }

        /// <summary>
        /// Removal has three independent stages. First the shop entry in the Wawi is deleted, if
        /// configured. Then the shop is removed from the in-memory market. Last come the direct
        /// deletes in the Unicorn database. A failure in one stage is logged, and the later stages
        /// still run.
        /// </summary>
        public static void RemoveShop(Shop shop)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            // Wawi-DB Shops v3-NEW
            ExceptionUtils.DoCatched(() =>
                {
                    var jtlAccess = shop.Settings.JtlAccess;
                    // The Wawi-side delete runs only when access data exists, ShopInsteadOfTrigger
                    // is positive and the freshly loaded application settings enable
                    // UseShopInsteadOfTrigger.
                    if (jtlAccess.IsNullOrEmpty())
                        return;

                    var shopInsteadOfTrigger = shop.Settings.ShopInsteadOfTrigger;
                    if (shopInsteadOfTrigger <= 0)
                        return;

                    var useShopInsteadOfTrigger = ApplicationSettings.Load().UseShopInsteadOfTrigger;
                    if (!useShopInsteadOfTrigger)
                        return;
                    using (var wawi = new DatabaseConnector(jtlAccess))
                    {
                        var tShop = TShop.GetById(wawi, shopInsteadOfTrigger);
                        if (tShop == null)
                            return;
                        tShop.DeleteShop(wawi);
                    }
                }, true, Log.LogLevel.Error);

            ExceptionUtils.DoCatched(() =>
                {
                    // Single throws when no market, or more than one, has this name. DoCatched
                    // then handles that, and the database deletes below still run.
                    var market = Markets.Single(m => m.MarketplaceName == shop.Market.MarketplaceName);
                    market.Shops.Remove(shop);
                    // A market with no shops left is removed, so GetOrAddMarket will create a new
                    // Market the next time that marketplace appears.
                    if (!market.Shops.Any())
                        Markets.Remove(market);
                }, true, Log.LogLevel.Error);

            // Direkte SQLs, falls die v3-shop-Prozedur nicht greift
            var shopId = shop.UnicornShop.Id;
            // Each trigger is disabled just before its table is cleared, and all are enabled again
            // in reverse order after the last delete. Because every step ignores failure, a delete
            // still runs if disabling its trigger failed.
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                // delete existing tBestellung
                TrySql(unicorn, $"DELETE FROM tBestellung WHERE kShopId = {shopId}");

                // delete existing tBinariesShop
                TrySql(unicorn, $"DELETE FROM tBinariesShop WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnEinstellungenShop if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tEinstellungenShop", "trUpdateChangedOnEinstellungenShop");

                // delete existing tEinstellungenShop
                TrySql(unicorn, $"DELETE FROM tEinstellungenShop WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnEinstellungenArtikel if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tEinstellungenArtikel", "trUpdateChangedOnEinstellungenArtikel");

                // delete existing tEinstellungenArtikel
                TrySql(unicorn, $"DELETE FROM tEinstellungenArtikel WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnEinstellungenKategorie if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tEinstellungenKategorie", "trUpdateChangedOnEinstellungenKategorie");

                // delete existing tEinstellungenKategorie
                TrySql(unicorn, $"DELETE FROM tEinstellungenKategorie WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnFilter if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tFilterArtikel", "trUpdateChangedOnFilter");

                // delete existing tFilter
                TrySql(unicorn, $"DELETE FROM tFilterArtikel WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnTemplate if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tTemplate", "trUpdateChangedOnTemplate");

                // delete existing tTemplate
                TrySql(unicorn, $"DELETE FROM tTemplate WHERE kShopId = {shopId}");

                // disable trUpdateChangedOnTemplateVars if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tTemplateVars", "trUpdateChangedOnTemplateVars");

                // delete existing tTemplateVars
                TrySql(unicorn, $"DELETE FROM tTemplateVars WHERE kShopId = {shopId}");

                // delete existing tArtikelbeschreibung
                TrySql(unicorn, $"DELETE FROM tArtikelbeschreibung WHERE kShopId = {shopId}");

                // delete existing tKategorie
                TrySql(unicorn, $"DELETE FROM tKategorie WHERE kShopId = {shopId}");

                // disable trAddDeletedVariantToList if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tVariant", "trAddDeletedVariantToList");

                // delete existing tVariant
                TrySql(unicorn, $"DELETE FROM tVariant WHERE kShopId = {shopId}");

                // disable trAddDeletedArtikelToList if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tArtikel", "trAddDeletedArtikelToList");

                // disable trDeleteOnArtikel if exists
                TryEnDisableTriggerIfExists(unicorn, false, "tArtikel", "trDeleteOnArtikel");

                // delete existing tArtikel
                TrySql(unicorn, $"DELETE FROM tArtikel WHERE kShopId = {shopId}");

                // delete existing tDeletedObjects incl. tDeletionQueue
                TrySql(unicorn, $"DELETE FROM tDeletedObjects WHERE kShopId = {shopId}");
                // tDeletedObjects and tDeletionQueue are cleared after tArtikel, with the article
                // triggers still disabled, so no rows for this shop are left in either table.
                TrySql(unicorn, $"DELETE FROM tDeletionQueue WHERE kShopId = {shopId}");

                // enable trDeleteOnArtikel if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tArtikel", "trDeleteOnArtikel");

                // enable trAddDeletedArtikelToList if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tArtikel", "trAddDeletedArtikelToList");

                // enable trAddDeletedVariantToList if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tVariant", "trAddDeletedVariantToList");

                // enable trUpdateChangedOnTemplateVars if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tTemplateVars", "trUpdateChangedOnTemplateVars");

                // enable trUpdateChangedOnTemplate if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tTemplate", "trUpdateChangedOnTemplate");

                // enable trUpdateChangedOnFilter if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tFilterArtikel", "trUpdateChangedOnFilter");

                // enable trUpdateChangedOnEinstellungenKategorie if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tEinstellungenKategorie", "trUpdateChangedOnEinstellungenKategorie");

                // enable trUpdateChangedOnEinstellungenArtikel if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tEinstellungenArtikel", "trUpdateChangedOnEinstellungenArtikel");

                // enable trUpdateChangedOnEinstellungenShop if exists
                TryEnDisableTriggerIfExists(unicorn, true, "tEinstellungenShop", "trUpdateChangedOnEinstellungenShop");

                // Unicorn-DB
                ExceptionUtils.DoCatched(() =>
                {
                    // UnicornModel.Delete runs after the triggers are back on. The tShop row below
                    // is deleted last, after every table keyed by kShopId has been cleared.
                    UnicornModel.Delete(shop.UnicornShop);
                }, true, Log.LogLevel.Error);

                // delete existing base tShop, if exists
                TrySql(unicorn, $"DELETE FROM tShop WHERE tShop.kId = {shopId}");
            }
        }




        #endregion

        public static bool CheckJtlAccess(Shop shop)
        {
            if (shop == null)
                throw new ArgumentNullException("shop");
            if (shop.WawiDbWrong || shop.WawiVersionWrong)
                return false;

            var settings = shop.Settings.JtlAccess;
            if (settings.Instance.IsNullOrEmpty())
                return false;
            if (settings.Password.IsNullOrEmpty())
                return false;
            if (settings.User.IsNullOrEmpty())
                return false;
            // The short timeouts are set on the object returned by Clone, not on
            // shop.Settings.JtlAccess, and only that object is used for the probe.
            var access = settings.Clone();
            access.CommandTimeout = 3; // 3 Sekunden Command Timeout
            access.ConnectionTimeout = 3; // 3 Sekundenm Connection Timeout
            try
            {
                DatabaseConnector.DoWith(wawi =>
                {
                    wawi.Execute("SELECT @@version");
                }, access);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the stored settings version, or VersionUtils.Standardversion when none is
        /// stored, with VersionUtils.Version. An exception while reading either version gives Ok.
        /// </summary>
        public static ApplicationSettings.VersionDifference CheckUnicornVersion()
        {
            Version usedVersion;
            Version standardVersion;
            try
            {
                usedVersion = UnicornModel.ApplicationSettings.Version ?? VersionUtils.Standardversion;
                standardVersion = VersionUtils.Version;
            }
            catch (Exception)
            {
                return ApplicationSettings.VersionDifference.Ok;
            }

            // These are Version comparisons, so 2.1 and 2.1.0 are not equal: an undefined build
            // counts as lower, and 2.1 would give SettingsVersionIsOlder.
            if (usedVersion == standardVersion)
                return ApplicationSettings.VersionDifference.Ok;
            if (usedVersion > standardVersion)
                return ApplicationSettings.VersionDifference.SettingsVersionIsHigher;
            if (usedVersion < standardVersion)
                return ApplicationSettings.VersionDifference.SettingsVersionIsOlder;
            return ApplicationSettings.VersionDifference.Ok;
        }
    }
}
