using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using static Draderel.Common.GUIUtils;
using static Draderel.Common.Logging.Log;
using static Draderel.Common.Utils.ExceptionUtils;
using Timer = System.Timers.Timer;

namespace OrderService
{
    /// <summary>
    /// The order service: for every active shop whose order sync is on, the marketplace's new orders
    /// into the Wawi, then shipping data, cancellations and returns back to the marketplace, and the
    /// check for orders missing in the Wawi where the shop asks for it. Behind the same licence check
    /// as the Wawi and deletion services.
    /// </summary>
    public class OrderService : ServiceBase
    {
        private static volatile object timerLocker = new object();
        private volatile bool stop;
        private volatile CoreParameter coreParameter;
        private volatile bool licenceActive;
        private volatile Thread threadLicenceCheck;
        private volatile Thread threadBestellungen;
        private volatile List<Timer> timers = new List<Timer>();
        private TaskExecutor executorBestellungen;

        public static void Main()
        {
            // Abort and interrupt exceptions end without logging; the others are logged and go to
            // Raygun, as in the other services.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
                    return;
                Wtf("OrderService", "Unhandled Exception");
                Wtf(args.ExceptionObject as Exception);
                Raygun.Send(args.ExceptionObject as Exception);
            };
            Method();

            try
            {
                Info("Running order service");
                Run(new OrderService());
            }
            catch (Exception excp)
            {
                Wtf(excp);
                throw;
            }
        }

        /// <summary>
        /// Reads parameters.json from the folder of the executable. A missing or unreadable file
        /// gives CoreParameter(null) and only logs a warning.
        /// </summary>
        public OrderService()
        {
            Method();

            // This name has to match the installed service (OrderServiceProxy).
            ServiceName = "draderelorder";

            CoreParameterFile coreParameterFile = null;
            try
            {
                var path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "parameters.json");
                if (File.Exists(path))
                    coreParameterFile = Newtonsoft.Json.JsonConvert.DeserializeObject<CoreParameterFile>(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                Warning("Could not load parameter file: {0}", e.Message);
                Warning(e);
            }

            coreParameter = new CoreParameter(coreParameterFile);

            Info("Created order service");
        }

        /// <summary>
        /// The service refuses to start while the configuration GUI runs and exits the process with
        /// code 5.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Method(args.Select(s => (object)s).ToArray());

            Info("Starting order service");

            stop = false;

            if (IsGuiRunning())
            {
                Warning("Cant start service while GUI is running, close GUI first.");
                Environment.Exit(5);
            }

            new Thread(() => DoWork(this)).Start();
        }

        /// <summary>
        /// Proxy and request settings as the Wawi service takes them, the executor, then the
        /// licence check and the order job.
        /// </summary>
        private static void DoWork(OrderService service)
        {
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var applicationSettings = SettingsConnector.LoadSettings(unicorn);
                    DoCatched(() => ProxyUtils.DefaultProxy = applicationSettings.Proxy);
                    DoCatched(() => ApiRequest.Timeout = Convert.ToInt32(applicationSettings.Timeout));
                    DoCatched(() => ApiRequest.ParallelConnectionLimit = Convert.ToInt32(applicationSettings.ParallelConnection));
                    DoCatched(() => ApiRequest.UseNagleAlgorithm = applicationSettings.UseNagleAlgorithm);
                    DoCatched(() => ApiRequest.Expect100Continue = applicationSettings.Expect100Continue);
                });
            }
            catch (Exception excp)
            {
                Error("Could not read settings");
                Error(excp);
            }

            // One worker: a shop's orders are imported before its shipping data is sent.
            service.executorBestellungen = new TaskExecutor("ExecutorBestellungen", 1);
            service.executorBestellungen.StartUp();

            service.GenerateThreadLicenceCheck();
            service.threadLicenceCheck?.Start();

            service.GenerateThreadBestellungen();
            service.threadBestellungen?.Start();
        }

        protected override void OnStop()
        {
            Info("Stopping order service");
            Method();

            DoCatched(() => stop = true);

            lock (timerLocker)
            {
                foreach (var timer in timers)
                {
                    DoCatched(() => timer.Stop());
                    DoCatched(() => timer.Dispose());
                }
            }

            Info("Stopped order service");
        }

        public void TestStop()
        {
            OnStop();
        }

        /// <summary>
        /// A non-positive interval registers no timer; with executeNow the action also runs once at
        /// once on its own thread.
        /// </summary>
        private void AddTimer(int intervall, Action action, bool executeNow = false)
        {
            if (intervall > 0)
            {
                var timer = new Timer(intervall)
                {
                    AutoReset = true
                };
                timer.Elapsed += (sender, args) => { action.Invoke(); };

                lock (timerLocker)
                {
                    timers.Add(timer);
                    timer.Start();
                }

                if (executeNow)
                {
                    new Thread(() => { action.Invoke(); }).Start();
                }
            }
        }

        /// <summary>
        /// Checks the licence at once and then every LizenzIntervall, as the Wawi service does: an
        /// active licence row lets the order job run, an inactive one holds it; no licence row, or
        /// one that cannot be read, sets the run flags of the core and the other services off and
        /// stops this service.
        /// </summary>
        private void GenerateThreadLicenceCheck()
        {
            try
            {
                threadLicenceCheck = new Thread(() =>
                {
                    Info("Started thread licence check");
                    AddTimer(coreParameter.LizenzIntervall, () =>
                    {
                        if (stop)
                            return;

                        try
                        {
                            ULicence u = null;
                            DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                            {
                                DatabaseConnector.DoWith(delegate (DatabaseConnector licence)
                                {
                                    u = licence.Select<ULicence>().ExecuteFirst();
                                }, new LicenceLogin());
                            }, new UnicornLogin());

                            if (u == null)
                            {
                                Shutdown("Licence was manipulated, initiate shutdown.");
                            }
                            else if (!Crypter.Decrypt(u.Active).Equals("Y"))
                            {
                                licenceActive = false;
                                Warning("=============================================");
                                Warning("Licence is not active");
                                Warning("=============================================");
                            }
                            else
                            {
                                licenceActive = true;
                            }
                        }
                        catch (Exception excp)
                        {
                            Error(excp);
                            Shutdown("Could not validate licence, initiate shutdown.");
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread licence check");
                Warning(e);
            }
        }

        private void Shutdown(string reason)
        {
            licenceActive = false;
            Error(reason);

            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var appSettings = SettingsConnector.LoadSettings(unicorn);
                    if (appSettings != null)
                    {
                        appSettings.CoreAllowedToRun = false;
                        appSettings.OtherServicesAllowedToRun = false;
                        appSettings.LastRessourcesCheck = DateTime.Now;

                        DoCatched(() => SettingsConnector.SaveSettings(unicorn, "ProcessUtils", appSettings, true));
                    }
                });
            }
            catch
            {
                //
            }

            OnStop();
        }

        /// <summary>
        /// Every BestellungenIntervall, and once at once, while the licence is active: for each
        /// active, not suppressed shop whose order sync is on, the order tasks as FormManualAction
        /// builds them (Rest with neither flag does cancellations and returns). A task still queued
        /// or running is not queued again.
        /// </summary>
        private void GenerateThreadBestellungen()
        {
            try
            {
                threadBestellungen = new Thread(() =>
                {
                    Info("Started thread orders");
                    AddTimer(coreParameter.BestellungenIntervall, () =>
                    {
                        if (stop || !licenceActive)
                            return;

                        try
                        {
                            DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                            {
                                foreach (var shop in UShop.GetActiveShops(unicorn))
                                {
                                    var settings = ShopSettings.Load(unicorn, shop);
                                    if (!settings.SyncBestellungen || settings.ShopSuppressUntil > DateTime.Now)
                                    {
                                        Verbose("Orders of {0} are not synced", shop);
                                        continue;
                                    }

                                    executorBestellungen.AddTask(unicorn, new TaskSyncBestellungGet(shop, settings));
                                    executorBestellungen.AddTask(unicorn, new TaskSyncBestellungSent(shop, settings));
                                    executorBestellungen.AddTask(unicorn, new TaskSyncBestellungRest(shop, settings));
                                    if (settings.CheckBestellungen)
                                        executorBestellungen.AddTask(unicorn, new TaskSyncBestellungCheck(shop, settings.JtlAccess, null));
                                }
                            });
                        }
                        catch (Exception e)
                        {
                            Warning("Could not add order tasks");
                            Warning(e);
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread orders");
                Warning(e);
            }
        }
    }
}
