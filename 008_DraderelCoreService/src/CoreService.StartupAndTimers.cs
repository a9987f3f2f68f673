/*
 * Runs the Windows service's lifetime. Main hands a CoreService to ServiceBase.Run, StartTimers
 * builds the task executors and registers the periodic jobs, and OnStop takes all of it down
 * again. Every periodic job goes through AddTimer, which keeps its timer in timers under
 * timerLocker and skips the action once awaitingStop is set. TimerThread wraps AddTimer in an
 * unstarted background thread, which is kept in one of the thread fields. Per-shop work goes
 * through ForEachShop, which runs one thread for each shop read from the unicorn database. The
 * remaining static methods each do one step against the unicorn, master, licence or Wawi
 * databases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Task = Draderel.Scheduler.Executor.Task;

namespace Draderel.Core.Service
{
    /// <summary>
    /// The core service's state, start-up steps, timers and background threads.
    /// </summary>
    public partial class CoreService
    {
        /// <summary>
        /// ServiceBase.Run blocks the calling thread until the service ends; the service framework
        /// then calls OnStop on this instance.
        /// </summary>
        public static void Main()
        {
            ServiceBase.Run(new CoreService());
        }

        /// <summary>
        /// Guards the timers list, because AddTimer can run on the threads made by TimerThread
        /// while OnStop clears the list.
        /// </summary>
        private static readonly object timerLocker = new object();

        // Shared with the timer callbacks of the nested class k, which reach them without lb.
        private static ApplicationSettings appSettings;
        /// <summary>
        /// supportedFeatures holds, for each shop, an on/off entry per feature;
        /// supportedFeaturesLocker is declared beside it as its lock.
        /// </summary>
        private static readonly object supportedFeaturesLocker = new object();
        private static readonly Dictionary<UShop, Dictionary<Features, bool>> supportedFeatures = new Dictionary<UShop, Dictionary<Features, bool>>();
        /// <summary>
        /// The task lists are split into add and modify, each serial or parallel, and every list
        /// has its own lock object declared with it.
        /// </summary>
        private static readonly object serialAddTaskLocker = new object();
        private static readonly object parallelAddTaskLocker = new object();
        private static readonly object serialModTaskLocker = new object();
        private static readonly object parallelModTaskLocker = new object();
        private static readonly List<Task> serialAddTasks = new List<Task>();
        private static readonly List<Task> parallelAddTasks = new List<Task>();
        private static readonly List<Task> serialModTasks = new List<Task>();
        private static readonly List<Task> parallelModTasks = new List<Task>();
        /// <summary>
        /// All executors stay null until StartTimers creates them, so code that reaches them goes
        /// through Executors, which skips nulls.
        /// </summary>
        private static TaskExecutor executorParallel;
        private static TaskExecutor executorAddSerial;
        private static TaskExecutor executorAddParallel;
        private static TaskExecutor executorSetSerial;
        private static TaskExecutor executorSetParallel;
        private static TaskExecutor executorDetectStatus;
        private static TaskExecutor executorUploadEan;
        private static TaskExecutor executorUploadReport;

        private readonly CoreParameter coreParameter;
        /// <summary>
        /// Volatile because timer callbacks and per-shop threads read it on other threads while
        /// OnStop sets it.
        /// </summary>
        private volatile bool awaitingStop;
        /// <summary>
        /// These fields hold the threads returned by TimerThread; a field is null if TimerThread
        /// failed, and OnStop checks for that.
        /// </summary>
        private volatile Thread threadCloseDuplicateApplications;
        private volatile Thread threadClearUTask;
        private volatile Thread threadOptimizeDatabase;
        private volatile Thread threadWatchdog;
        private volatile Thread threadMonitorActivity;
        private volatile Thread theadUploadLog;
        private volatile Thread threadCheckMarketplaceOfflineDateTime;

        /// <summary>
        /// Builds a new array on each read and drops the null executors, so OnStop and the watchdog
        /// work even if StartTimers never ran or stopped partway.
        /// </summary>
        private static IEnumerable<TaskExecutor> Executors => new[] { executorParallel, executorAddSerial, executorAddParallel, executorSetSerial,
            executorSetParallel, executorDetectStatus, executorUploadEan, executorUploadReport }.Where(e => e != null);

        private sealed partial class k
        {
            internal CoreService lb;
            internal Action<DatabaseConnector> le, lf, li, lj, ll;
            internal Func<DatabaseConnector, bool> lm;
            internal Action<DatabaseConnector, UShop, ShopSettings> ln, lo;

            /// <summary>
            /// Tries the shop's Wawi login and logs a shop whose Wawi cannot be reached with it.
            /// </summary>
            internal void mw(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
            {
                try
                {
                    // The version read is only a probe, and its result is discarded; any failure
                    // to open the Wawi connection or query it lands in the catch below.
                    DatabaseConnector.DoWith(wawi => TVersion.GetVersion(wawi, shop), shopSettings.JtlAccess);
                }
                catch (Exception e)
                {
                    Log.Warning("Wawi credentials of shop {0} do not work: {1}", shop.Name, e.Message);
                }
            }
        }

        /// <summary>
        /// Order of teardown: first the flag, so timer events that fire meanwhile do nothing; then
        /// timers, executors and threads; and only then the upload manager and the base class.
        /// </summary>
        protected override void OnStop()
        {
            Log.Info("Stopping core service");
            awaitingStop = true;
            // Each Stop and Dispose is caught on its own, so one failing timer does not keep the
            // others running.
            lock (timerLocker)
            {
                foreach (var timer in timers)
                {
                    ExceptionUtils.DoCatched(() => timer.Stop());
                    ExceptionUtils.DoCatched(() => timer.Dispose());
                }
                timers.Clear();
            }
            // Shutdown is called on each executor that exists, and an exception from one does not
            // skip the rest.
            foreach (var executor in Executors)
                ExceptionUtils.DoCatched(executor.Shutdown);
            foreach (var thread in new[] { threadCloseDuplicateApplications, threadClearUTask, threadOptimizeDatabase, threadWatchdog,
                threadMonitorActivity, theadUploadLog, threadCheckMarketplaceOfflineDateTime })
            {
                try
                {
                    // Waits up to 15000 ms for each live thread before aborting it; a thread that
                    // has already ended is passed over.
                    if (thread != null && thread.IsAlive && !thread.Join(15000))
                        thread.Abort();
                }
                catch (Exception)
                {
                    // the thread ended meanwhile
                }
            }
            // Stopped after the executors and threads, so no job still running can hand it new
            // work.
            ExceptionUtils.DoCatched(UploadManager.Stop);
            base.OnStop();
            Log.Info("Stopped core service");
        }

        /// <summary>
        /// intervall goes straight to System.Timers.Timer, so it is in milliseconds.
        /// </summary>
        private void AddTimer(int intervall, Action action, bool executeNow = false)
        {
            // A non-positive interval switches the job off.
            if (intervall <= 0)
                return;
            // With AutoReset the timer keeps firing every interval; an event can start while the
            // previous action is still running.
            var timer = new System.Timers.Timer(intervall) { AutoReset = true };
            // Every run is wrapped in DoCatched, so an exception does not reach the timer thread,
            // and the action is skipped once the service awaits its stop.
            timer.Elapsed += (sender, args) =>
            {
                if (!awaitingStop)
                    ExceptionUtils.DoCatched(action);
            };
            // Added and started under the same lock OnStop uses, so a timer cannot start after
            // OnStop has cleared the list.
            lock (timerLocker)
            {
                timers.Add(timer);
                timer.Start();
            }
            // executeNow runs the action once at once, on its own background thread, without
            // waiting for the first interval; this run does not check awaitingStop.
            if (executeNow)
                new Thread(() => ExceptionUtils.DoCatched(action)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Starts the executors and wires the timer jobs of the nested class k to their intervals.
        /// </summary>
        private void StartTimers()
        {
            // Executor sizes follow CoreServiceProxy.ThreadCount; with 8, ExecutorParallel gets
            // max(2, 2)=2 and both add and set parallel executors get max(1, 4)=4, while with 2
            // they get 2, 1 and 1.
            var threads = CoreServiceProxy.ThreadCount;
            executorParallel = new TaskExecutor("ExecutorParallel", Math.Max(2, threads / 4));
            executorAddSerial = new TaskExecutor("ExecutorAddSerial", 1);
            executorAddParallel = new TaskExecutor("ExecutorAddParallel", Math.Max(1, threads / 2));
            executorSetSerial = new TaskExecutor("ExecutorSetSerial", 1);
            executorSetParallel = new TaskExecutor("ExecutorSetParallel", Math.Max(1, threads / 2));
            executorDetectStatus = new TaskExecutor("ExecutorDetectStatus", 1);
            executorUploadEan = new TaskExecutor("ExecutorUploadEan", 1);
            executorUploadReport = new TaskExecutor("ExecutorUploadReport", 1);
            // Executors are started before any timer is added, so jobs queued by the first timer
            // events find them running.
            foreach (var executor in Executors)
                executor.StartUp();

            // A failed load is only logged and leaves appSettings at its earlier value, which is
            // null on the first start.
            ExceptionUtils.DoCatched(() => DatabaseConnector.DoWithUnicorn(unicorn => appSettings = SettingsConnector.LoadSettings(unicorn)));
            // One instance of k carries the timer jobs below and reaches this service through lb.
            var jobs = new k { lb = this };
            // Both lazy jobs run only while the licence is active, and they check it again on
            // every tick.
            AddTimer(coreParameter.QuickIntervall, () =>
            {
                if (!LicenceActive)
                    return;
                ForEachShop("LazyAdd", (unicorn, shop, shopSettings) =>
                {
                    // LazyAddShop is called once for each id from 0 up to, but not including, the
                    // count lazyShopModulo.Get gives for the shop, with 21 passed to it.
                    for (int id = 0; id < lazyShopModulo.Get(shop, 21); id++)
                        jobs.LazyAddShop(id, unicorn, shop, shopSettings);
                }, true);
                // ForEachShop has joined every shop thread by now, so RunLazyAdd starts only after
                // all shops have run their lazy adds.
                jobs.RunLazyAdd(null);
            });
            // Same pattern as the add job, with LazyModShop for each shop and then RunLazyMod.
            AddTimer(coreParameter.QuickIntervall, () =>
            {
                if (!LicenceActive)
                    return;
                ForEachShop("LazyMod", (unicorn, shop, shopSettings) =>
                {
                    for (int id = 0; id < lazyShopModulo.Get(shop, 21); id++)
                        jobs.LazyModShop(id, unicorn, shop, shopSettings);
                }, true);
                jobs.RunLazyMod(null);
            });
            // Intervals from coreParameter can be zero or negative, and AddTimer then leaves that
            // job out.
            AddTimer(coreParameter.LizenzIntervall, jobs.CheckLicence);
            AddTimer(CoreParameter.Minutes(15), jobs.DetectStatus);
            AddTimer(CoreParameter.Minutes(60), jobs.UploadEan);
            AddTimer(CoreParameter.Minutes(24 * 60), jobs.UploadReport);
            AddTimer(CoreParameter.Minutes(60), jobs.DetectGhosts);
            // The backup check is the one job here that also runs right at start-up.
            AddTimer(CoreParameter.Minutes(10), jobs.CheckBackup, true);
            AddTimer(CoreParameter.Minutes(15), jobs.SendNotifications);
            AddTimer(coreParameter.EANPortalUploadIntervall, jobs.UploadEanPortal);
            AddTimer(CoreParameter.Minutes(24 * 60), jobs.RescheduleOld);
            AddTimer(CoreParameter.Minutes(60), jobs.CompleteUpdate);
            AddTimer(CoreParameter.Minutes(60), jobs.CheckWawiCredentials);
            AddTimer(CoreParameter.Minutes(1), jobs.IdleTick);
        }

        /// <summary>
        /// Runs onShop for every shop (with onlyActive: every active, not suppressed shop) with its
        /// settings, one thread a shop; nothing runs once the service awaits its stop.
        /// </summary>
        private void ForEachShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop, bool onlyActive)
        {
            // Checked before anything opens a connection, and again for each shop below.
            if (awaitingStop)
            {
                Log.Verbose("Core service awaiting stop, aborted {0} Task", type);
                return;
            }
            Log.Verbose("{0} Timer elapsed", type);
            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    var threads = new List<Thread>();
                    // The stop flag is checked before each shop, so no new shop thread starts
                    // after OnStop begins; threads already started still run to their end.
                    foreach (var shop in unicorn.Select<UShop>().Execute())
                    {
                        if (awaitingStop)
                            break;
                        var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                        // With onlyActive, a shop is skipped if it is inactive or its
                        // ShopSuppressUntil lies in the future.
                        if (onlyActive && (!shopSettings.ShopAktiv || shopSettings.ShopSuppressUntil > DateTime.Now))
                            continue;
                        // Every shop thread shares this one unicorn connector, and DoCatched keeps
                        // a failing shop from ending the others.
                        var thread = new Thread(() => ExceptionUtils.DoCatched(() => onShop(unicorn, shop, shopSettings)));
                        threads.Add(thread);
                        thread.Start();
                    }
                    // The connection stays open until every shop's job has ended.
                    foreach (var thread in threads)
                        thread.Join();
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException)
            {
                // A KeyNotFoundException from opening the unicorn login is reported as missing
                // registry data, and nothing runs.
                Log.Error("No registry data found");
            }
            catch (Exception e)
            {
                Log.Error("Could not run {0} for the shops", type);
                Log.Error(e);
            }
        }

        /// <summary>
        /// Returns a thread that is not yet started; once started, it logs, registers the timer and
        /// ends, while the timer keeps firing. It returns null if creating the thread throws.
        /// </summary>
        private Thread TimerThread(string name, int intervall, Action action, bool executeNow = false)
        {
            try
            {
                return new Thread(() =>
                {
                    Log.Info("Started thread {0}", name);
                    AddTimer(intervall, action, executeNow);
                }) { IsBackground = true };
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread {0}", name);
                Log.Warning(e);
                return null;
            }
        }

        /// <summary>
        /// Runs every 5 minutes and once at start.
        /// </summary>
        private void GenerateThreadCloseDuplicateApplications()
        {
            // Other core processes of this installation are ended, this one is kept.
            threadCloseDuplicateApplications = TimerThread("close duplicate applications", CoreParameter.Minutes(5),
                () => ProcessUtils.KillProcesses("CoreService", new List<int> { Process.GetCurrentProcess().Id }), true);
        }

        private void GenerateThreadClearUTask()
        {
            // Empties UTask through UTask.Clear every 60 minutes.
            threadClearUTask = TimerThread("clear uTask", CoreParameter.Minutes(60),
                () => DatabaseConnector.DoWithUnicorn(unicorn => UTask.Clear(unicorn)));
        }

        private void GenerateThreadOptimizeDatabase()
        {
            // Runs sp_updatestats once a day to refresh the SQL Server statistics of the unicorn
            // database.
            threadOptimizeDatabase = TimerThread("optimize database", CoreParameter.Minutes(24 * 60),
                () => DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Execute("EXEC sp_updatestats")));
        }

        private void GenerateThreadWatchdog()
        {
            // Every 5 minutes, each executor ends its hanging threads, and a failure in one
            // executor does not skip the others.
            threadWatchdog = TimerThread("watchdog", CoreParameter.Minutes(5), () =>
            {
                foreach (var executor in Executors)
                    ExceptionUtils.DoCatched(executor.KillHangingThreads);
            });
        }

        private void GenerateThreadMonitorActivity()
        {
            // Logs queue and running counts of each executor every minute.
            threadMonitorActivity = TimerThread("monitor activity", CoreParameter.Minutes(1), () =>
            {
                foreach (var executor in Executors)
                    Log.Verbose("{0}: {1} queued, {2} running", executor.Name, executor.QueuedCount, executor.RunningCount);
            });
        }

        private void GenerateThreadUploadLog()
        {
            // The job only logs a message every 60 minutes.
            theadUploadLog = TimerThread("upload log", CoreParameter.Minutes(60), () => Log.Verbose("No log collector to upload the log to"));
        }

        /// <summary>
        /// A marketplace that announced a downtime has its shops suppressed until then.
        /// </summary>
        private void GenerateThreadCheckMarketplaceOfflineDateTime()
        {
            // Runs every 15 minutes and at start, over active shops only; a shop suppressed right
            // now is skipped by ForEachShop until its suppression ends.
            threadCheckMarketplaceOfflineDateTime = TimerThread("check marketplace offline dates", CoreParameter.Minutes(15), () =>
                ForEachShop("CheckMarketplaceOfflineDateTime", (unicorn, shop, shopSettings) =>
                {
                    using (var marketplace = MarketplaceConnectors.Create(shop))
                    {
                        var offline = marketplace.MarketplaceOfflineDateTime;
                        // For example, with a downtime announced until 12:00 tomorrow and the
                        // shop's suppression already past, ShopSuppressUntil becomes 12:00
                        // tomorrow and is saved.
                        if (offline.HasValue && offline.Value > DateTime.Now && !(shopSettings.ShopSuppressUntil >= offline.Value))
                        {
                            Log.Info("{0} is offline until {1}: {2}", shop.Name, offline.Value, marketplace.MarketplaceOfflineMessage);
                            shopSettings.ShopSuppressUntil = offline.Value;
                            SettingsConnector.SaveSettings(unicorn, "CoreService", shop, shopSettings);
                        }
                    }
                }, true), true);
        }

        /// <summary>
        /// Sets both run-allowed flags in the application settings to true and saves them.
        /// </summary>
        private static void ResetCoreAndServicesRunAllowedState()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var settings = SettingsConnector.LoadSettings(unicorn);
                settings.CoreAllowedToRun = true;
                settings.OtherServicesAllowedToRun = true;
                SettingsConnector.SaveSettings(unicorn, "CoreService", settings, true);
            });
        }

        /// <summary>
        /// Reports the tables of the unicorn database that do not match the program's table classes.
        /// </summary>
        private static void UpdateDatabases()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                // Each table/difference pair is only logged, and the database itself is left as it
                // is.
                foreach (var inconsistency in unicorn.CheckConsistencyExcept())
                    Log.Warning("Table {0} differs from the database: {1}", inconsistency.Key.Name, inconsistency.Value.Implode());
            });
        }

        /// <summary>
        /// A shop whose Wawi login names no instance gets the instance of the unicorn database.
        /// </summary>
        private static void RepairBrokenJtlAccess()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                foreach (var shop in unicorn.Select<UShop>().Execute())
                {
                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                    // A shop with no Wawi access at all is left alone; only a present access with
                    // an empty Instance is changed.
                    if (shopSettings.JtlAccess != null && !shopSettings.JtlAccess.Instance.HasContent())
                    {
                        shopSettings.JtlAccess.Instance = new UnicornLogin().Instance;
                        SettingsConnector.SaveSettings(unicorn, "CoreService", shop, shopSettings, true);
                        Log.Info("Repaired the Wawi access of shop {0}", shop.Name);
                    }
                }
            });
        }

        /// <summary>
        /// Runs the statements of unicorn.sql beside the program once against the unicorn database,
        /// then renames the file so it does not run again.
        /// </summary>
        private static void ExecuteSqlFile()
        {
            // The file is looked for in UnicornEnvironment.EnvironmentPath.
            var file = Path.Combine(UnicornEnvironment.EnvironmentPath, "unicorn.sql");
            if (!File.Exists(file))
                return;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                // Batches are split at a newline followed by GO; for example "A\nGO\nB" runs "A"
                // and then "\nB". Each batch is caught on its own, so a failure is logged as a
                // warning and the rest still run.
                foreach (var statement in File.ReadAllText(file).Split(new[] { "\nGO" }, StringSplitOptions.RemoveEmptyEntries))
                    ExceptionUtils.DoCatched(() => unicorn.Execute(statement), false, Log.LogLevel.Warning);
            });
            // Renamed with a timestamp even if some batches failed; if opening the database
            // throws, the file keeps its name and runs again next time.
            File.Move(file, file + "." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".done");
        }

        /// <summary>
        /// Runs the version update queries not yet finished on the unicorn, master and licence
        /// databases and on every shop's Wawi database; the version given runs again even if it is
        /// finished. The finished versions are saved in the application settings.
        /// </summary>
        public static void ExecuteUpdateQueriesAndSchedules(string excludingVersion)
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                // One settings object goes through the unicorn check and every shop's Wawi check,
                // and is saved once at the end, so every check's changes go into the same save.
                var settings = SettingsConnector.LoadSettings(unicorn);
                // Opens the master connection first and the licence connection inside it, and both
                // are open while CheckUnicorn runs.
                DatabaseConnector.DoWith(master =>
                    DatabaseConnector.DoWith(licence =>
                        UpdateQueries.CheckUnicorn(settings, master, unicorn, licence, excludingVersion), new LicenceLogin()), new RegistryMasterLogin());
                foreach (var shop in unicorn.Select<UShop>().Execute())
                {
                    // A shop whose settings or Wawi update fails is logged and skipped, and the
                    // other shops go on; a failure in CheckUnicorn ends the method before the
                    // save.
                    try
                    {
                        var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                        DatabaseConnector.DoWith(wawi => UpdateQueries.CheckWawi(settings, wawi, excludingVersion), shopSettings.JtlAccess);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
                SettingsConnector.SaveSettings(unicorn, "CoreService", settings, true);
            });
        }

        private static void CheckUseShopInsteadOfTrigger()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                var settings = SettingsConnector.LoadSettings(unicorn);
                // Does nothing unless the Wawi shop is used in place of triggers; it only logs
                // warnings and changes no setting.
                if (!settings.UseShopInsteadOfTrigger)
                    return;
                foreach (var shop in unicorn.Select<UShop>().Execute())
                {
                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                    // A ShopInsteadOfTrigger of zero or less counts as not set.
                    if (shopSettings.ShopInsteadOfTrigger <= 0)
                        Log.Warning("Shop {0} has no Wawi shop set although the Wawi shop is used instead of triggers", shop.Name);
                }
            });
        }

        /// <summary>
        /// Removes temporary pictures and thumbnails older than a week.
        /// </summary>
        private static void DeleteOldTempPictures()
        {
            // Walks every file under the temp folder and its subfolders, whatever its type, and
            // deletes those last written more than 7 days ago; each delete is caught on its own.
            foreach (var file in Directory.GetFiles(UnicornEnvironment.TempDirPath, "*", SearchOption.AllDirectories))
                if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-7))
                    ExceptionUtils.DoCatched(() => File.Delete(file));
        }

        private static void CreateCheckUpdatesTask()
        {
            Log.Info("Updates are checked by the configuration program");
        }

        /// <summary>
        /// Logs the highest Wawi version of the shops' databases.
        /// </summary>
        private static void GetHighestWawiVersion(CoreService core)
        {
            // Shops whose Wawi cannot be reached are skipped, so highest stays null if no version
            // could be read.
            Version highest = null;
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                foreach (var shop in unicorn.Select<UShop>().Execute())
                {
                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                    ExceptionUtils.DoCatched(() => DatabaseConnector.DoWith(wawi =>
                    {
                        var version = TVersion.GetVersion(wawi, shop);
                        // Compared as System.Version, for example 1.5.10 is higher than 1.5.9.
                        if (highest == null || version > highest)
                            highest = version;
                    }, shopSettings.JtlAccess));
                }
            });
            Log.Info("Highest Wawi version: {0}", highest);
        }

        /// <summary>
        /// Writes the batch files that restart the services.
        /// </summary>
        private static void CreateBatchNew()
        {
            ServiceUtils.CreateRestartDeletionServiceBatch();
        }

        /// <summary>
        /// nameof gives the plain string "ArtikelBild" for the cType parameter.
        /// </summary>
        private static void SetPictureUploadComplete()
        {
            // Nothing is in progress at start-up: picture rows marked as being uploaded by the last run
            // are free again.
            DatabaseConnector.DoWithUnicorn(unicorn => unicorn.ExecuteWithParameters("UPDATE tArtikel SET dLastProcess = NULL WHERE cType = @p0", nameof(Draderel.Common.Interface.ArtikelBild)));
        }

        /// <summary>
        /// Creates the program's triggers in every shop's Wawi database.
        /// </summary>
        private static void CreateWawiShopTrigger()
        {
            DatabaseConnector.DoWithUnicorn(unicorn =>
            {
                foreach (var shop in unicorn.Select<UShop>().Execute())
                {
                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                    // Each shop's trigger script is caught on its own and logged as a warning, so
                    // a failing shop does not stop the rest.
                    ExceptionUtils.DoCatched(() => DatabaseConnector.DoWith(wawi =>
                        wawi.Execute(Draderel.Common.Properties.Resources.wawiTrigger), shopSettings.JtlAccess), false, Log.LogLevel.Warning);
                }
            });
        }

        /// <summary>
        /// Whether the licence is active (checked in full against the licence server); throws when
        /// the licence cannot be read or validated.
        /// </summary>
        private static bool CheckLicenceActive(CoreService core)
        {
            return DatabaseConnector.DoWith(licence =>
            {
                var active = Lic.CheckFullLicence(licence, Lic.GetLicence(licence));
                // Validate runs after the full check, whether or not the licence is active, and
                // its exception goes to the caller.
                Lic.Validate(licence);
                if (!active)
                    Log.Warning("Licence is not active");
                return active;
            }, new LicenceLogin());
        }

        /// <summary>
        /// Reads the licence e-mail through a separate licence connection.
        /// </summary>
        private static string GetLicenceMail()
        {
            return DatabaseConnector.DoWith(licence => Lic.GetEMail(licence), new LicenceLogin());
        }
    }
}
