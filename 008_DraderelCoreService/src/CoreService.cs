/*
 * Builds and starts the core Windows service. The constructor reads parameters.json into
 * coreParameter and may dump the resulting parameters to dump.json. It then resets the sync flags
 * in the stored settings, applies the HTTP request options and fills the per-shop modulo tables
 * from article counts. OnStart hands the real start-up to DoWork on its own thread. DoWork runs a
 * fixed chain of repair and cleanup steps, checks the licence, starts the timers, flags shops for
 * a new-article search and launches the helper threads and sibling services. A licence error stops
 * the core before any timer or helper thread is started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Timers;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Scheduler.Tasks;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Newtonsoft.Json;

namespace Draderel.Core.Service {
    public partial class CoreService : ServiceExpander {
        /// <summary>
        /// Three per-shop divisors, filled only by the constructor: the shop's article count
        /// divided by the per-task article count that coreParameter sets for the shop's
        /// marketplace, rounded, with 1 as the minimum. For example, 25,000 counted articles at
        /// 1,000 articles per task gives 25. A shop whose settings or article count fail to load
        /// gets no entry in any of the three tables.
        /// </summary>
        private readonly Dictionary<UShop, int> quickPrioShopModulo = new Dictionary<UShop, int>();
        private readonly Dictionary<UShop, int> quickShopModulo =     new Dictionary<UShop, int>();
        private readonly Dictionary<UShop, int> lazyShopModulo =      new Dictionary<UShop, int>();

        /// <summary>
        /// Written as System.Timers.Timer because System.Threading is also imported, and it has its
        /// own Timer type, so the short name would be ambiguous.
        /// </summary>
        private volatile List<System.Timers.Timer> timers = new List<System.Timers.Timer>();

        public CoreService() {
            Log.Method();
            Log.Info("Creating core service");

            // ServiceName is required in multi core environment
            ServiceName = "draderelcore";

            // Upload speed from the application settings. It stays 0 if the settings can't be
            // read, and UploadManager.Init receives that value at the end of the constructor.
            long speed = 0;

            // Stays null when the executable's directory can't be found, when parameters.json
            // doesn't exist or when it fails to parse. CoreParameter is built from whatever this
            // holds, so the service still gets a parameter object without the file.
            CoreParameterFile coreParameterFile = null;
            try {
                string location = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(location)) {
                    string directory = Path.GetDirectoryName(location);
                    if (!string.IsNullOrEmpty(directory)) {
                        string path = Path.Combine(directory, "parameters.json");
                        if (File.Exists(path)) {
                            coreParameterFile = JsonConvert.DeserializeObject<CoreParameterFile>(new StreamReader(path).ReadToEnd());
                        }
                    }
                }
            } catch (Exception e) {
                Log.Warning("Could not load parameter file: {0}", e.Message);
                Log.Warning(e);
            }
            coreParameter = new CoreParameter(coreParameterFile);
            // The thread limits are copied to the static proxy so that code outside this instance
            // reads the same values.
            CoreServiceProxy.MinThreadCount = coreParameter.MinThreadCount;
            CoreServiceProxy.MaxThreadCount = coreParameter.MaxThreadCount;

            // delete existing dump parameter file
            try {
                // Any dump.json left from an earlier run is removed first, so the file only exists
                // when the current parameters have Dump set. Failure to delete is logged and
                // start-up continues.
                string location = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(location)) {
                    string directory = Path.GetDirectoryName(location);
                    if (!string.IsNullOrEmpty(directory)) {
                        string path = Path.Combine(directory, "dump.json");
                        if (File.Exists(path)) {
                            File.Delete(path);
                        }
                    }
                }
            } catch (Exception e) {
                Log.Warning("Could not delete parameter file: {0}", e.Message);
                Log.Warning(e);
            }

            // Writes the constructed CoreParameter, not the raw file, as indented JSON next to the
            // executable. The file then shows the values the service actually uses.
            if (coreParameter.Dump) {
                try {
                    string location = Assembly.GetExecutingAssembly().Location;
                    if (!string.IsNullOrEmpty(location)) {
                        string directory = Path.GetDirectoryName(location);
                        if (!string.IsNullOrEmpty(directory)) {
                            string path = Path.Combine(directory, "dump.json");
                            string text = JsonConvert.SerializeObject(coreParameter, Formatting.Indented);
                            StreamWriter writer = new StreamWriter(path);
                            writer.Write(text);
                            writer.Close();
                        }
                    }
                } catch (Exception e) {
                    Log.Warning("Could not dump parameter file: {0}", e.Message);
                    Log.Warning(e);
                }
            }

            // Slave mode is only reported here. The constructor does not branch on it anywhere
            // else.
            if (coreParameter.SlaveCore) {
                Log.Info("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                Log.Info("This core runs in slave mode (by parameter-file).");
                Log.Info("If you're using a multi-core-environment, make sure you have 1 (and only 1) core in master mode!");
                Log.Info("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            }
            else {
                Log.Info("This core runs in master mode");
            }

            try {
                // All of this runs on a single Unicorn connection. The steps are: clear UTask,
                // load the settings, apply proxy and request options, reset the sync flags,
                // compute the shop modulos, and save the settings once at the end.
                DatabaseConnector.DoWithUnicorn(unicorn => {
                    UTask.Clear(unicorn);

                    ApplicationSettings appSettings = SettingsConnector.LoadSettings(unicorn);
                    try {
                        ProxyUtils.DefaultProxy = appSettings.Proxy;
                        // A failure while setting or reading the proxy is ignored, so a bad proxy
                        // setting never blocks construction.
                        if (ProxyUtils.Host != null) Log.Info("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port);
                    } catch (Exception) { }
                    speed = appSettings.UpSpeed;
                    // Both sync-active flags are reset to 0 here and written back by the save
                    // after the shop loop. The saved settings therefore start with neither sync
                    // marked active.
                    appSettings.ArticleSyncActive   = 0;
                    appSettings.OrderSyncActive     = 0;
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                    // Each request option has its own DoCatched call, so one setting that fails to
                    // convert or apply does not stop the options after it.
                    ExceptionUtils.DoCatched(() => ApiRequest.Timeout = Convert.ToInt32(appSettings.Timeout), false, Log.LogLevel.ReleaseError);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    ExceptionUtils.DoCatched(() => ApiRequest.ParallelConnectionLimit = Convert.ToInt32(appSettings.ParallelConnection), false, Log.LogLevel.ReleaseError);
                    ExceptionUtils.DoCatched(() => ApiRequest.UseNagleAlgorithm = appSettings.UseNagleAlgorithm, false, Log.LogLevel.ReleaseError);
                    ExceptionUtils.DoCatched(() => ApiRequest.Expect100Continue = appSettings.Expect100Continue, false, Log.LogLevel.ReleaseError);

                    foreach (UShop shop in UShop.GetShops(unicorn, false)) {
                        try {
                            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

                            // The article count comes from the shop's own JTL access. If
                            // shopSettings is null, reading JtlAccess throws, the catch below logs
                            // it, and the shop simply gets no modulo entries.
                            DatabaseConnector.DoWith(wawi => {
                                long artikelCount = 1000;
                                // The shop-specific count is used only when the global setting is
                                // on and the shop has a positive ShopInsteadOfTrigger id.
                                // Otherwise the code counts TArtikel rows whose IstVater column is
                                // 0, counted by ID.
                                if (appSettings.UseShopInsteadOfTrigger && shopSettings != null && shopSettings.ShopInsteadOfTrigger > 0) {
                                    artikelCount = TArtikelShop.GetArtikelCount(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""));
                                }
                                else {
                                    artikelCount = wawi.AggregateFunction<TArtikel>().Count().Where(TArtikel.Columns.IstVater, 0).Count(TArtikel.Columns.ID).ExecuteInt64();
                                }
                                // The marketplace's per-task sizes turn the count into a divisor.
                                // A rounded result of 0 is stored as 1, so every shop that reaches
                                // this point has a divisor of at least 1 in each table.
                                int quickPrioShopModulo = (int) Math.Round(artikelCount / coreParameter[shop.Marketplace].QuickPrioArtikelPerTask);
                                int quickShopModulo = (int) Math.Round(artikelCount / coreParameter[shop.Marketplace].QuickArtikelPerTask);
                                int lazyShopModulo = (int) Math.Round(artikelCount / coreParameter[shop.Marketplace].LazyArtikelPerTask);
                                this.quickPrioShopModulo[shop] = quickPrioShopModulo > 0 ? quickPrioShopModulo : 1;
                                this.quickShopModulo[shop] = quickShopModulo > 0 ? quickShopModulo : 1;
                                this.lazyShopModulo[shop] = lazyShopModulo > 0 ? lazyShopModulo : 1;
                            }, shopSettings.JtlAccess);
                        
                        } catch (Exception e) {
                            Log.Warning(e);
                        }
                    }

                    // This saves the reset sync flags. Because the save runs after the shop loop,
                    // a failing shop does not prevent the flags from being written.
                    SettingsConnector.SaveSettings(unicorn, "Core service", appSettings, false);
                });
            } catch (KeyNotFoundException) {
                Log.Error("No registry data found");
            } catch (DatabaseException e) {
                Log.Error("Could not read upspeed setting / could not set modulos");
                Log.Error(e);
            }

            // Runs even when the settings block failed, in which case the upload manager starts
            // with speed 0.
            UploadManager.Init(CoreServiceProxy.UploadThreadCount, speed);

            Log.Info("Created core service");
        }

        // for the test-gui, so that the protected methods can be accessed
        public void TestStart() {
            OnStart(new string[0]);
        }

        // for the test-gui, so that the protected methods can be accessed
        public void TestStop() {
            OnStop();
        }

        protected override void OnStart(string[] args) {
            Log.Method(args.Select(s => (object) s).ToArray());
            Log.Info("Starting core service");

            // Cleared on every start, so a previous stop request does not carry over into this
            // run.
            awaitingStop = false;

            // The service refuses to run alongside the GUI and ends the whole process with exit
            // code 5 instead of returning.
            if (GUIUtils.IsGuiRunning()) {
                Log.Warning("Cant start service while GUI is running, close GUI first.");
                Environment.Exit(5);
            }

            try {
                // A one-time background check. After one minute, if the GUI has started in the
                // meantime, the service stops itself. Being a background thread, it does not keep
                // the process alive.
                new Thread(() => {
                    Thread.CurrentThread.IsBackground = true;
                    Thread.Sleep(1 * 60 * 1000); // wait for 1 minute
                    if (GUIUtils.IsGuiRunning()) {
                        Log.Info("GUI is running, stop core service now");
                        OnStop();
                    }
                }).Start();
            } catch { }

            try {
                base.OnStart(args);
                // The heavy start-up runs on a separate thread, so OnStart returns right after
                // base.OnStart. Exceptions raised inside DoWork are not caught by the handlers
                // below.
                new Thread(() => DoWork(this)).Start();
            } catch (ThreadAbortException) {
                Thread.ResetAbort();
                return;
            } catch (DatabaseException e) {
                Log.Error(e);
                throw;
            } catch (Exception e) {
                Log.Wtf(e);
                throw;
            }
        }

        /// <summary>
        /// Runs the start-up chain in a fixed order. Every maintenance step is wrapped in its own
        /// empty catch, so one failure never stops the steps after it. ReSchedule and the delete
        /// methods shown below start their own threads and return at once. Their work therefore
        /// overlaps with the later steps, and their errors are logged inside those threads instead
        /// of reaching this method.
        /// </summary>
        private static void DoWork(CoreService core) {
            ApplicationSettings appSettings = null;
            try {

                try { ResetCoreAndServicesRunAllowedState();      } catch { }
                try { UpdateDatabases();                          } catch { }
                try { RepairBrokenJtlAccess();                    } catch { }
                try { ExecuteSqlFile();                           } catch { }
                try { ExecuteUpdateQueriesAndSchedules(null);     } catch { }
                try { CheckUseShopInsteadOfTrigger();             } catch { }
                try { ReSchedule();                               } catch { }

                try { DeleteOldLabels();                          } catch { }
                try { DeleteOldMonitor();                         } catch { }
                try { DeleteOldDeletions();                       } catch { }

                try { DeleteDuplicateStorageEntries();            } catch { } // Remove duplicate storage table entries
                try { DeleteDuplicateEinstellungenEntries();      } catch { } // Remove duplicate einstellung table entries
                try { DeleteDuplicateEinstellungenShopEntries();  } catch { } // Remove duplicate einstellungShop table entries
                try { DeleteDuplicateArtikelAndVariantEntries();  } catch { } // Deletes duplicate artikel/variant entries with fk table problems

                try { DeleteOldTempPictures();                    } catch { } // remove old temp pictures and thumbs

                try { CreateCheckUpdatesTask();                   } catch { } // Checks for updates of unicorn

                try { GetHighestWawiVersion(core);                } catch { }

                try { CreateBatchNew();                           } catch { }

                try { SetPictureUploadComplete();                 } catch { }

                try { CreateWawiShopTrigger();                    } catch { }

                // Settings loaded here are used later for the duplicate-application check. If
                // loading fails, appSettings stays null.
                try {
                    DatabaseConnector.DoWithUnicorn(unicorn => {
                        appSettings = SettingsConnector.LoadSettings(unicorn);
                    });

                } catch { }

                // Only an exception from the licence check or the mail lookup leads to shutdown.
                // In that case both run-allowed flags are stored as false, and OnStop is called
                // before timers or threads are started.
                try {
                    core.LicenceActive = CheckLicenceActive(core);
                    core.LicenceMail = GetLicenceMail();
                } catch (Exception e) {
                    core.LicenceActive = false;
                    Log.Error("Could not validate licence, initiate core shutdown.");
                    Log.Error(e);
                    try {
                        DatabaseConnector.DoWithUnicorn(unicorn => {
                            appSettings = SettingsConnector.LoadSettings(unicorn);

                            if (appSettings != null) {
                                appSettings.OtherServicesAllowedToRun = false;
                                appSettings.CoreAllowedToRun = false;
                                // The timestamp is saved together with the two disabled run flags
                                // in a single save.
                                appSettings.LastRessourcesCheck = DateTime.Now;

                                ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicorn, "ProcessUtils", appSettings, true), false, Log.LogLevel.ReleaseError);
                            }
                        });
                    } catch { }

                    // Nothing below is started once the core has stopped.
                    core.OnStop();
                    return;
                }

                // Runs only after the licence step has completed without an exception. The timers
                // start right after it.
                MissingSettingsUtils.Check();

                core.StartTimers();
                Log.Info("Started core service");
            } catch (ThreadAbortException) {
                Thread.ResetAbort();
                return;
            } catch (DatabaseException e) {
                Log.Error(e);
                throw;
            } catch (Exception e) {
                Log.Wtf(e);
                throw;
            }

            // Reached only if the block above did not return. Each shop with article sync on is
            // marked for a new-article search and stamped with the current time. Shops outside
            // their lazy time spans, or with a ShopSuppressUntil value still in the future, are
            // skipped. An error in one shop is swallowed, and the loop moves on to the next shop.
            Log.Info("Set SearchNewArtikel: True");
            try {
                DatabaseConnector.DoWith(unicorn => {
                    foreach (UShop shop in unicorn.Select<UShop>().Execute()) {
                        try {
                            ShopSettings shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                            if (shopSettings.SyncArtikel) {
                                if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans)) {
                                    Log.Verbose("SearchNewArticle was suppressed for shop {0}, because of runtime settings", shop.Name);
                                    continue;
                                }
                                if (shopSettings.ShopSuppressUntil > DateTime.Now) {
                                    Log.ReleaseVerbose(string.Format("SearchNewArticle was suppressed for shop {0}, because of shopSuppressUntil-Setting till {1}", shop.Name, shopSettings.ShopSuppressUntil));
                                    continue;
                                }

                                shopSettings.SearchNewArtikel = true;
                                shopSettings.LastSearchNewArtikel = DateTime.Now;
                                SettingsConnector.SaveSettings(unicorn, "Core", shop, shopSettings, false);
                            }
                        } catch { }
                    }
                }, new UnicornLogin());
            } catch (Exception e) {
                Log.Error(e);
            }

            // The duplicate-application thread also starts when appSettings is null, meaning the
            // settings could not be loaded. It is skipped only when the setting was loaded and is
            // off.
            if (appSettings == null || appSettings.CheckForDuplicateApplications) { // if setting is really set to true OR if settings could not be loaded for any reason
                core.GenerateThreadCloseDuplicateApplications();
                if (core.threadCloseDuplicateApplications != null) {
                    Log.Info("Starting close duplicate applications");
                    core.threadCloseDuplicateApplications.Start();
                }
            }

            // Each Generate call sets its thread field, and a thread is started only when that
            // field is not null. Each helper is therefore optional and independent of the others.
            core.GenerateThreadClearUTask();
            if (core.threadClearUTask != null) {
                Log.Info("Starting clear uTask");
                core.threadClearUTask.Start();
            }

            core.GenerateThreadOptimizeDatabase();
            if (core.threadOptimizeDatabase != null) {
                Log.Info("Starting optimize database");
                core.threadOptimizeDatabase.Start();
            }

            core.GenerateThreadWatchdog();
            if (core.threadWatchdog != null) {
                Log.Info("Starting watchdog");
                core.threadWatchdog.Start();
            }

            core.GenerateThreadMonitorActivity();
            if (core.threadMonitorActivity != null) {
                Log.Info("Starting monitor activity");
                core.threadMonitorActivity.Start();
            }

            core.GenerateThreadUploadLog();
            if (core.theadUploadLog != null) {
                Log.Info("Starting log");
                core.theadUploadLog.Start();
            }

            core.GenerateThreadCheckMarketplaceOfflineDateTime();
            if (core.threadCheckMarketplaceOfflineDateTime != null) {
                Log.Info("Starting check marketplace offline dates");
                core.threadCheckMarketplaceOfflineDateTime.Start();
            }

            // One thread starts the sibling services one after another in this order, starting
            // only those not already running. Each start has its own empty catch, so one failing
            // service does not block the services after it.
            Log.Info("Start other unicorn 2 services");
            try {
                new Thread(() => {
                    try {
                        if (!UpdateServiceProxy.IsRunning()) UpdateServiceProxy.Start();
                    } catch { }
                    try {
                        if (!WawiServiceProxy.IsRunning()) WawiServiceProxy.Start();
                    } catch { }
                    try {
                        if (!RessourcesServiceProxy.IsRunning()) RessourcesServiceProxy.Start();
                    } catch { }
                    try {
                        if (!OrderServiceProxy.IsRunning()) OrderServiceProxy.Start();
                    } catch {  }
                    try {
                        if (!StockServiceProxy.IsRunning()) StockServiceProxy.Start();
                    } catch { }
                    try {
                        if (!DeletionServiceProxy.IsRunning()) DeletionServiceProxy.Start();
                    } catch { }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Starts a thread that reschedules articles, categories and variants on one Unicorn
        /// connection, then returns without waiting. All three calls share one try block, so an
        /// error in the article step also skips the category and variant steps.
        /// </summary>
        private static void ReSchedule() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UArtikel.ReSchedule(unicorn);
                                UKategorie.ReSchedule(unicorn);
                                UVariant.ReSchedule(unicorn);
                                Log.Info("Successfully rescheduled items");
                            } catch (Exception e) {
                                Log.Error("Error rescheduling");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Error(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Fire-and-forget: the method starts a thread and returns without waiting. Errors from the
        /// duplicate removal are logged inside the thread, and failures to connect or to start the
        /// thread are logged as warnings. None of them reaches DoWork's empty catch.
        /// </summary>
        private static void DeleteDuplicateStorageEntries() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UStorage.DeleteDuplicates(unicorn);
                                Log.Info("Successfully deleted storage duplicates");
                            } catch (Exception e) {
                                Log.Error("Error deleting storage duplicates");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Warning(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Same thread-and-log pattern as the storage cleanup, applied to the settings table
        /// duplicates.
        /// </summary>
        private static void DeleteDuplicateEinstellungenEntries() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UEinstellungen.DeleteDuplicates(unicorn);
                                Log.Info("Successfully deleted einstellungen duplicates");
                            } catch (Exception e) {
                                Log.Error("Error deleting einstellungen duplicates");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Warning(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Same pattern for the per-shop settings table. It runs in parallel with the other cleanup
        /// threads started by DoWork.
        /// </summary>
        private static void DeleteDuplicateEinstellungenShopEntries() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UEinstellungenShop.DeleteDuplicates(unicorn);
                                Log.Info("Successfully deleted einstellungenShop duplicates");
                            } catch (Exception e) {
                                Log.Error("Error deleting einstellungenShop duplicates");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Warning(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Article and variant duplicates are removed in two separate try blocks on the same
        /// connection. The variant cleanup therefore still runs when the article cleanup fails.
        /// </summary>
        private static void DeleteDuplicateArtikelAndVariantEntries() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UArtikel.DeleteDuplicateEntries(unicorn);
                                Log.Info("Successfully deleted artikel duplicates");
                            } catch (Exception e) {
                                Log.Error("Error deleting artikel duplicates");
                                Log.Error(e);
                            }
                            try {
                                UVariant.DeleteDuplicateEntries(unicorn);
                                Log.Info("Successfully deleted variant duplicates");
                            } catch (Exception e) {
                                Log.Error("Error deleting variant duplicates");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Warning(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Clears old entries in the deleted-objects table on a background thread. Errors are
        /// logged there and never reach DoWork.
        /// </summary>
        private static void DeleteOldDeletions() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UDeletedObjects.ClearOldEntries(unicorn);
                                Log.Info("Successfully cleared old deletion entries");
                            } catch (Exception e) {
                                Log.Error("Error clearing old deletion entries");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Warning(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Removes old labels on a background thread. Unlike the storage cleanup, connection errors
        /// are logged as errors here, not as warnings.
        /// </summary>
        private static void DeleteOldLabels() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                ULabel.DeleteOldLabels(unicorn);
                                Log.Info("Successfully deleted old labels");
                            } catch (Exception e) {
                                Log.Error("Error deleting old labels");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Error(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Removes old monitor entries on a background thread, following the same error handling as
        /// DeleteOldLabels.
        /// </summary>
        private static void DeleteOldMonitor() {
            try {
                new Thread(() => {
                    try {
                        DatabaseConnector.DoWith(unicorn => {
                            try {
                                UMonitor.DeleteOldMonitor(unicorn);
                                Log.Info("Successfully deleted old monitor");
                            } catch (Exception e) {
                                Log.Error("Error deleting old monitor");
                                Log.Error(e);
                            }
                        }, new UnicornLogin());
                    } catch (Exception e) {
                        Log.Error(e);
                    }
                }).Start();
            } catch (Exception e) {
                Log.Warning(e);
            }
        }
    }
}
