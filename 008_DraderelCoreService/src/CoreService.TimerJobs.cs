/*
 * Timer callbacks of the core service: each checks lb.LicenceActive (or, for the licence check,
 * lb.awaitingStop) and then either queues work on a task executor or runs it directly against the
 * unicorn database. Lazy article sync works in two phases. LazyAddShop and LazyModShop are called
 * per shop with an id and collect TaskSyncArtikel objects into serial or parallel lists, each
 * guarded by its own lock. RunLazyAdd and RunLazyMod later flush those lists to the matching
 * executors inside one database session. Per-shop support for ForceSerialSync and
 * ArticleAggregation is cached in supportedFeatures on first use, and complete updates keep a
 * per-shop NextCompleteUpdate in the saved shop settings.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Threading;
using Draderel.Addon.Benachrichtigungen;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Scheduler.Tasks.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Action = System.Action;
using Task = Draderel.Scheduler.Executor.Task;

namespace Draderel.Core.Service
{
    /// <summary>
    /// Basis for unicorn 2 that runs as Service
    /// </summary>
    public partial class CoreService : ServiceExpander
    {
        private sealed partial class k
        {
            /// <summary>
            /// Builds an Add-type TaskSyncArtikel for one shop, unless a check below suppresses it.
            /// The task is not sent to an executor here; it waits in serialAddTasks or
            /// parallelAddTasks until RunLazyAdd flushes the lists.
            /// </summary>
            internal void LazyAddShop(int id, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
            {
                // Shops that do not sync articles are skipped before any feature lookup or
                // logging.
                if (!shopSettings.SyncArtikel)
                    return;

                // LazyTimeSpans limits lazy sync to configured time windows; outside them the call
                // only logs at Verbose level and returns.
                if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans))
                {
                    Log.Verbose("Lazy sync was suppressed for shop {0}, because of runtime settings", shop.Name);
                    return;
                }

                // A ShopSuppressUntil in the future pauses this shop. For example, if it is set to
                // tomorrow 06:00, every call before then returns here.
                if (shopSettings.ShopSuppressUntil > DateTime.Now)
                {
                    Log.ReleaseVerbose(string.Format("Lazy sync was suppressed for shop {0}, because of shopSuppressUntil-Setting till {1}", shop.Name, shopSettings.ShopSuppressUntil));
                    return;
                }

                // Keeps its false value if the lookup below throws before setting it, so the
                // shop's own ForceSerial setting alone then decides the list.
                bool forceSerialFeature = false;
                try
                {
                    // supportedFeatures is shared between calls and threads, so reads and
                    // first-time fills happen under supportedFeaturesLocker. Each answer from
                    // MarketplaceConnectors.Supports is stored and reused on later calls for the
                    // same shop.
                    lock (supportedFeaturesLocker)
                    {
                        if (!supportedFeatures.ContainsKey(shop))
                            supportedFeatures.Add(shop, new Dictionary<Features, bool>());

                        if (!supportedFeatures[shop].ContainsKey(Features.ForceSerialSync))
                            supportedFeatures[shop][Features.ForceSerialSync] = MarketplaceConnectors.Supports(shop, Features.ForceSerialSync);

                        if (supportedFeatures[shop][Features.ForceSerialSync])
                            forceSerialFeature = true;

                        if (!supportedFeatures[shop].ContainsKey(Features.ArticleAggregation))
                            supportedFeatures[shop][Features.ArticleAggregation] = MarketplaceConnectors.Supports(shop, Features.ArticleAggregation);

                        // Shops with article aggregation are only queued on even minutes. At 10:07
                        // the remainder is 1 and the method returns; at 10:08 it is 0 and the
                        // method continues. Returning inside the lock releases it.
                        if (supportedFeatures[shop][Features.ArticleAggregation] && DateTime.Now.Minute % 2 != 0)
                        {
                            Log.ReleaseVerbose("Lazy sync was suppressed for shop " + shop.Name + ", because it features article aggregation and this minute is odd");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while checking features is only logged; the method carries on and
                    // still queues the task.
                    Log.Warning(ex);
                }

                // The split combines the value lb.lazyShopModulo.Get returns for this shop (called
                // with 21) and the caller's id.
                ModuloSplit split = new ModuloSplit(lb.lazyShopModulo.Get(shop, 21), id);
                TaskSyncArtikel syncTask = new TaskSyncArtikel(SyncType.Add, shop, shopSettings, appSettings, split);

                // Either the shop setting or the cached connector feature sends the task to the
                // serial list. Both operands are plain bools, so | gives the same result as ||.
                if (shopSettings.ForceSerial | forceSerialFeature)
                {
                    lock (serialAddTaskLocker)
                    {
                        serialAddTasks.Add(syncTask);
                    }
                }
                else
                {
                    lock (parallelAddTaskLocker)
                    {
                        parallelAddTasks.Add(syncTask);
                    }
                }
            }

            /// <summary>
            /// Flushes the lazy add lists, serial first and then parallel, each in its own DoWith
            /// session opened with a new UnicornLogin.
            /// </summary>
            internal void RunLazyAdd(object onFinished)
            {
                // The lock is held for the whole flush, so LazyAddShop calls on other threads wait
                // until the list has been handed over and cleared.
                lock (serialAddTaskLocker)
                {
                    if (serialAddTasks.Count > 0)
                    {
                        // Lists of one or two tasks keep their insertion order; longer lists are
                        // put in random order before hand-over.
                        if (serialAddTasks.Count > 2)
                            serialAddTasks.Shuffle();

                        Log.Verbose("Found {0} tasks for lazy add serial", serialAddTasks.Count);
                        // The delegate for AddSerialAddTasks is created on first use and kept in
                        // le, so later ticks reuse the same instance.
                        DatabaseConnector.DoWith(le ?? (le = new Action<DatabaseConnector>(AddSerialAddTasks)), new UnicornLogin());
                    }
                }

                lock (parallelAddTaskLocker)
                {
                    if (parallelAddTasks.Count > 0)
                    {
                        if (parallelAddTasks.Count > 2)
                            parallelAddTasks.Shuffle();

                        Log.Verbose("Found {0} tasks for lazy add parallel", parallelAddTasks.Count);
                        DatabaseConnector.DoWith(lf ?? (lf = new Action<DatabaseConnector>(AddParallelAddTasks)), new UnicornLogin());
                    }
                }
            }

            /// <summary>
            /// Hands every collected serial add task to executorAddSerial on the given connection.
            /// Each AddTask runs in its own ExceptionUtils.DoCatched call at warning level. The
            /// list is cleared only after the loop. If anything escapes the loop, the empty catch
            /// ends the method and the tasks stay queued for the next RunLazyAdd. RunLazyAdd calls
            /// this method through DoWith while it holds serialAddTaskLocker.
            /// </summary>
            internal void AddSerialAddTasks(DatabaseConnector unicorn)
            {
                try
                {
                    foreach (Task task in serialAddTasks)
                    {
                        ExceptionUtils.DoCatched(() => { executorAddSerial.AddTask(unicorn, task); }, false, Log.LogLevel.Warning);
                    }
                    serialAddTasks.Clear();
                }
                catch
                {
                }
            }

            /// <summary>
            /// Performs the same hand-over for parallelAddTasks to executorAddParallel; RunLazyAdd
            /// reaches it while holding parallelAddTaskLocker.
            /// </summary>
            internal void AddParallelAddTasks(DatabaseConnector unicorn)
            {
                try
                {
                    foreach (Task task in parallelAddTasks)
                    {
                        ExceptionUtils.DoCatched(() => { executorAddParallel.AddTask(unicorn, task); }, false, Log.LogLevel.Warning);
                    }
                    parallelAddTasks.Clear();
                }
                catch
                {
                }
            }

            /// <summary>
            /// Counterpart of LazyAddShop for modifications. It runs the same suppression checks
            /// and uses the same feature cache, but builds a Mod-type TaskSyncArtikel and files it
            /// into serialModTasks or parallelModTasks, which RunLazyMod flushes.
            /// </summary>
            internal void LazyModShop(int id, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
            {
                if (!shopSettings.SyncArtikel)
                    return;

                if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans))
                {
                    Log.Verbose("Lazy sync was suppressed for shop {0}, because of runtime settings", shop.Name);
                    return;
                }

                if (shopSettings.ShopSuppressUntil > DateTime.Now)
                {
                    Log.ReleaseVerbose(string.Format("Lazy sync was suppressed for shop {0}, because of shopSuppressUntil-Setting till {1}", shop.Name, shopSettings.ShopSuppressUntil));
                    return;
                }

                bool forceSerialFeature = false;
                try
                {
                    lock (supportedFeaturesLocker)
                    {
                        if (!supportedFeatures.ContainsKey(shop))
                            supportedFeatures.Add(shop, new Dictionary<Features, bool>());

                        if (!supportedFeatures[shop].ContainsKey(Features.ForceSerialSync))
                            supportedFeatures[shop][Features.ForceSerialSync] = MarketplaceConnectors.Supports(shop, Features.ForceSerialSync);

                        if (supportedFeatures[shop][Features.ForceSerialSync])
                            forceSerialFeature = true;

                        if (!supportedFeatures[shop].ContainsKey(Features.ArticleAggregation))
                            supportedFeatures[shop][Features.ArticleAggregation] = MarketplaceConnectors.Supports(shop, Features.ArticleAggregation);

                        // The odd-minute rule for aggregating shops applies to modifications as
                        // well as additions.
                        if (supportedFeatures[shop][Features.ArticleAggregation] && DateTime.Now.Minute % 2 != 0)
                        {
                            Log.ReleaseVerbose("Lazy sync was suppressed for shop " + shop.Name + ", because it features article aggregation and this minute is odd");
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }

                // Mod tasks use the same per-shop modulo value and caller id as the add path.
                TaskSyncArtikel syncTask = new TaskSyncArtikel(SyncType.Mod, shop, shopSettings, appSettings, new ModuloSplit(lb.lazyShopModulo.Get(shop, 21), id));

                // The serial or parallel choice follows the same rule as in LazyAddShop, with
                // separate locks for the mod lists.
                if (shopSettings.ForceSerial | forceSerialFeature)
                {
                    lock (serialModTaskLocker)
                    {
                        serialModTasks.Add(syncTask);
                    }
                }
                else
                {
                    lock (parallelModTaskLocker)
                    {
                        parallelModTasks.Add(syncTask);
                    }
                }
            }

            /// <summary>
            /// Flushes the mod lists the same way RunLazyAdd flushes the add lists, serial before
            /// parallel, with the delegates kept in li and lj.
            /// </summary>
            internal void RunLazyMod(object onFinished)
            {
                lock (serialModTaskLocker)
                {
                    if (serialModTasks.Count > 0)
                    {
                        // Lists of one or two mod tasks keep their insertion order; longer lists
                        // are put in random order.
                        if (serialModTasks.Count > 2)
                            serialModTasks.Shuffle();

                        Log.Verbose("Found {0} articles for lazy mod serial", serialModTasks.Count);
                        DatabaseConnector.DoWith(li ?? (li = new Action<DatabaseConnector>(AddSerialModTasks)), new UnicornLogin());
                    }
                }

                lock (parallelModTaskLocker)
                {
                    if (parallelModTasks.Count > 0)
                    {
                        if (parallelModTasks.Count > 2)
                            parallelModTasks.Shuffle();

                        Log.Verbose("Found {0} articles for lazy mod parallel", parallelModTasks.Count);
                        DatabaseConnector.DoWith(lj ?? (lj = new Action<DatabaseConnector>(AddParallelModTasks)), new UnicornLogin());
                    }
                }
            }

            /// <summary>
            /// Modification tasks go to executorSetSerial, not to the add executors. Clearing and
            /// failure behaviour match AddSerialAddTasks.
            /// </summary>
            internal void AddSerialModTasks(DatabaseConnector unicorn)
            {
                try
                {
                    foreach (Task task in serialModTasks)
                    {
                        ExceptionUtils.DoCatched(() => { executorSetSerial.AddTask(unicorn, task); }, false, Log.LogLevel.Warning);
                    }
                    serialModTasks.Clear();
                }
                catch
                {
                }
            }

            /// <summary>
            /// Parallel modification tasks go to executorSetParallel; RunLazyMod reaches this while
            /// holding parallelModTaskLocker.
            /// </summary>
            internal void AddParallelModTasks(DatabaseConnector unicorn)
            {
                try
                {
                    foreach (Task task in parallelModTasks)
                    {
                        ExceptionUtils.DoCatched(() => { executorSetParallel.AddTask(unicorn, task); }, false, Log.LogLevel.Warning);
                    }
                    parallelModTasks.Clear();
                }
                catch
                {
                }
            }

            /// <summary>
            /// Queues status detection only while lb.LicenceActive is true. Unlike the lazy sync
            /// paths, the task is added without a database connector.
            /// </summary>
            internal void DetectStatus()
            {
                if (lb.LicenceActive)
                    executorDetectStatus.AddTask(new TaskDetectStatus());
            }

            /// <summary>
            /// Queues the EAN upload on its own executor under the same licence condition.
            /// </summary>
            internal void UploadEan()
            {
                if (lb.LicenceActive)
                    executorUploadEan.AddTask(new TaskUploadEan());
            }

            /// <summary>
            /// Queues the report task on executorUploadReport under the same licence condition.
            /// </summary>
            internal void UploadReport()
            {
                if (lb.LicenceActive)
                    executorUploadReport.AddTask(new TaskSendReport());
            }

            /// <summary>
            /// The licence check is queued even when the licence is inactive; only lb.awaitingStop
            /// stops it. This sets it apart from the other jobs here, which require
            /// lb.LicenceActive.
            /// </summary>
            internal void CheckLicence()
            {
                if (lb.awaitingStop)
                    return;

                try
                {
                    // The task receives lb itself, and an exception from AddTask is logged instead
                    // of leaving the timer callback.
                    executorParallel.AddTask(new TaskCheckLicence(lb));
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            /// <summary>
            /// Opens a unicorn session to load application settings; AddBackupTask decides whether
            /// a backup is due.
            /// </summary>
            internal void CheckBackup()
            {
                if (!lb.LicenceActive)
                    return;

                try
                {
                    DatabaseConnector.DoWith(ll ?? (ll = new Action<DatabaseConnector>(AddBackupTask)), new UnicornLogin());
                }
                catch (KeyNotFoundException)
                {
                    // KeyNotFoundException gets its own message; any other exception is logged
                    // with the generic executor message below.
                    Log.Error("No registry data found");
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            /// <summary>
            /// Settings are loaded again on each call, so changed backup options take effect on the
            /// next tick.
            /// </summary>
            internal void AddBackupTask(DatabaseConnector unicorn)
            {
                ApplicationSettings settings = SettingsConnector.LoadSettings(unicorn);
                // A backup is due when the last backup plus AutoBackupInterval hours lies in the
                // past. For example, a backup at 08:00 with an interval of 24 is due after 08:00
                // the next day. Nothing is queued while AutoBackupAktiv is false.
                if (settings.AutoBackupAktiv && settings.LastAutoBackup.AddHours((int)settings.AutoBackupInterval) < DateTime.Now)
                    executorParallel.AddTask(unicorn, new TaskBackup());
            }

            /// <summary>
            /// Uses the same guard and error handling as CheckBackup, but calls the Func overload
            /// of DoWith because AddDetectGhostsTask returns a bool.
            /// </summary>
            internal void DetectGhosts()
            {
                if (!lb.LicenceActive)
                    return;

                try
                {
                    DatabaseConnector.DoWith<bool>(lm ?? (lm = new Func<DatabaseConnector, bool>(AddDetectGhostsTask)), new UnicornLogin());
                }
                catch (KeyNotFoundException)
                {
                    Log.Error("No registry data found");
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            /// <summary>
            /// Adds the task without using the connector, unlike AddBackupTask, and returns the
            /// result of executorParallel.AddTask.
            /// </summary>
            internal bool AddDetectGhostsTask(DatabaseConnector unicorn)
            {
                return executorParallel.AddTask(new TaskDetectGhosts());
            }

            /// <summary>
            /// Runs directly rather than through an executor: it loads every UShop from unicorn and
            /// calls Benachrichtigung.sendNotifications for each one in turn.
            /// </summary>
            internal void SendNotifications()
            {
                if (!lb.LicenceActive)
                    return;

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        foreach (UShop shop in unicorn.Select<UShop>().Execute())
                        {
                            // Each shop has its own try, so a failing shop only logs a warning and
                            // the loop continues with the next one.
                            try
                            {
                                Benachrichtigung.sendNotifications(shop);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }
                    }, new UnicornLogin());
                }
                catch (KeyNotFoundException)
                {
                    Log.Error("No registry data found");
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            /// <summary>
            /// Follows the same per-shop loop as SendNotifications, creating a new
            /// EanPortalUploader for each shop and calling Handle on it.
            /// </summary>
            internal void UploadEanPortal()
            {
                if (!lb.LicenceActive)
                    return;

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        foreach (UShop shop in unicorn.Select<UShop>().Execute())
                        {
                            // A failure for one shop is logged as a warning and does not stop the
                            // uploads for the remaining shops.
                            try
                            {
                                new EanPortalUploader(shop).Handle();
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }
                    }, new UnicornLogin());
                }
                catch (KeyNotFoundException)
                {
                    Log.Error("No registry data found");
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            internal void IdleTick()
            {
                bool licenceActive = lb.LicenceActive;
            }

            /// <summary>
            /// Calls ReScheduleOld on articles and then on variants in one session. If the article
            /// call throws, the variant call is skipped and the inner catch logs the error, so the
            /// outer handlers only see errors raised outside that block.
            /// </summary>
            internal void RescheduleOld()
            {
                if (!lb.LicenceActive)
                    return;

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        try
                        {
                            UArtikel.ReScheduleOld(unicorn);
                            UVariant.ReScheduleOld(unicorn);
                            Log.Info("Successfully rescheduled old items");
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Error rescheduling");
                            Log.Error(ex);
                        }
                    }, new UnicornLogin());
                }
                catch (KeyNotFoundException)
                {
                    Log.Error("No registry data found");
                }
                catch (Exception ex)
                {
                    Log.Error("Error on adding task to TaskExecutor");
                    Log.Error(ex);
                }
            }

            /// <summary>
            /// Passes ForEachShop a name and the delegate kept in ln. The third argument is true
            /// here and false in CheckWawiCredentials.
            /// </summary>
            internal void CompleteUpdate()
            {
                if (lb.LicenceActive)
                    lb.ForEachShop("CompleteUpdate", ln ?? (ln = new Action<DatabaseConnector, UShop, ShopSettings>(CompleteUpdateShop)), true);
            }

            /// <summary>
            /// Runs the per-shop complete update, driven by the saved NextCompleteUpdate. Nothing
            /// happens while article sync is off or the interval is None.
            /// </summary>
            internal void CompleteUpdateShop(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
            {
                if (!shopSettings.SyncArtikel || shopSettings.CompleteUpdateIntervall == ShopSettings.CompleteUpdateIntervallEnum.None)
                    return;

                // A shop without a date gets one computed and saved but is not updated in this
                // call, so its first run happens at that new date.
                if (!shopSettings.NextCompleteUpdate.HasValue)
                {
                    shopSettings.NextCompleteUpdate = GetNextCompleteUpdate(shopSettings);
                    SettingsConnector.SaveSettings(unicorn, "CoreService", shop, shopSettings, true);
                }

                // A lifted comparison with a null date would be false, but the block above always
                // leaves a value before this point.
                if (shopSettings.NextCompleteUpdate <= DateTime.Now)
                {
                    try
                    {
                        // The next date is computed and saved before any rescheduling. A failure
                        // during rescheduling therefore does not make the update run again on the
                        // next tick; it waits for the new date.
                        shopSettings.NextCompleteUpdate = GetNextCompleteUpdate(shopSettings);
                        SettingsConnector.SaveSettings(unicorn, "CoreService", shop, shopSettings, true);

                        try
                        {
                            // Reschedules the shop's articles in unicorn with ActionValue.Update,
                            // passing CoreService.CompleteUpdate as the source text.
                            UArtikel.ReSchedule(unicorn, shop, ActionValue.Update, "CoreService.CompleteUpdate");
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }

                        // This step has its own try, so a failure on the unicorn side does not
                        // stop the Wawi-side step, and the other way round.
                        try
                        {
                            // The Wawi side is touched only when the application setting is on and
                            // ShopInsteadOfTrigger is positive; a value of 0 skips it. The session
                            // opens with shopSettings.JtlAccess instead of UnicornLogin.
                            if (appSettings.UseShopInsteadOfTrigger && shopSettings.ShopInsteadOfTrigger > 0L)
                            {
                                DatabaseConnector.DoWith(wawi =>
                                {
                                    // WawiShop is built from the ShopInsteadOfTrigger id and an
                                    // empty string.
                                    TArtikelShop.ReSheduleShopAllArtikel(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger, ""));
                                }, shopSettings.JtlAccess);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }
            }

            /// <summary>
            /// Returns the next complete-update time for the shop's interval. The start value, one
            /// year from now, is kept for any interval other than Weekly, Monthly or Quarterly. It
            /// is also kept when a computation throws before its assignment. The interval has one
            /// value, so at most one of the three independent branches assigns.
            /// </summary>
            private static DateTime GetNextCompleteUpdate(ShopSettings shopSettings)
            {
                DateTime nextCompleteUpdate = DateTime.Now.AddYears(1);

                if (shopSettings.CompleteUpdateIntervall == ShopSettings.CompleteUpdateIntervallEnum.Weekly)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Weekly: 21 hours are added to the Saturday that DateTimeUtils.Next
                        // returns when starting from now.
                        nextCompleteUpdate = DateTimeUtils.Next(DateTime.Now, DayOfWeek.Saturday).AddHours(21d);
                    }, false, Log.LogLevel.Warning);
                }

                if (shopSettings.CompleteUpdateIntervall == ShopSettings.CompleteUpdateIntervallEnum.Monthly)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Monthly: applies the same Saturday-plus-21-hours rule, starting from
                        // DateTimeUtils.NextMonth of now.
                        nextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextMonth(DateTime.Now), DayOfWeek.Saturday).AddHours(21d);
                    }, false, Log.LogLevel.Warning);
                }

                if (shopSettings.CompleteUpdateIntervall == ShopSettings.CompleteUpdateIntervallEnum.Quarterly)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Quarterly: applies the same rule, starting from
                        // DateTimeUtils.NextQuarter of now.
                        nextCompleteUpdate = DateTimeUtils.Next(DateTimeUtils.NextQuarter(DateTime.Now), DayOfWeek.Saturday).AddHours(21d);
                    }, false, Log.LogLevel.Warning);
                }

                return nextCompleteUpdate;
            }

            /// <summary>
            /// Runs mw for each shop through lb.ForEachShop, with the delegate kept in lo; it is
            /// skipped while the licence is inactive.
            /// </summary>
            internal void CheckWawiCredentials()
            {
                if (lb.LicenceActive)
                    lb.ForEachShop("CheckWawiCredentials", lo ?? (lo = new Action<DatabaseConnector, UShop, ShopSettings>(mw)), false);
            }
        }
    }
}
