/*
 * Runs a Windows service that turns pending article deletions and deactivations into sync tasks
 * for each shop, drains a per-shop deletion queue, and deactivates or re-adds shop articles
 * according to stock limits. Main installs a process-wide handler for unhandled exceptions and
 * hands an instance to ServiceBase.Run. OnStart runs DoWork on its own thread. DoWork tears down
 * earlier timers and threads, loads settings, sizes the per-shop modulos, starts the
 * quick-priority executor and then creates the worker threads in a fixed order. Each worker thread
 * only registers a timer through AddTimer, so the real work runs in timer callbacks that share the
 * stop flag, licenceActive and appSettings. OnStop halts timers and threads and can launch a
 * restart batch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database.Licence;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Views;
using ExceptionUtils = Draderel.Common.Utils.ExceptionUtils;
using Timer = System.Timers.Timer;

namespace DeletionService
{
    /// <summary>
    /// Instance state (stop flag, threads, timers, settings) belongs to one service object, while
    /// the executor lists, the ForEachShop run table and the worker-count settings are static and
    /// shared by everything in the process.
    /// </summary>
    public class DeletionService : ServiceBase
    {
        /// <summary>
        /// Entry point: settings and licence data are read before the service runs so that
        /// useBackgroundWorker and the Raygun identity already hold values when the first exception
        /// or timer fires; ServiceBase.Run then blocks until the service ends.
        /// </summary>
        public static void Main()
        {
            // loading ApplicationSettings
            ApplicationSettings appSettings = null;
            try
            {
                // A failure here is swallowed and leaves appSettings null; the exception handler
                // below captures this same local and reloads it before using it.
                DatabaseConnector.DoWith(unicorn =>
                {
                    appSettings = SettingsConnector.LoadSettings(unicorn);
                    // At this point the background worker is on only when both flags are set;
                    // DoWork later reassigns the field from UseShopBackgroundWorker alone, so that
                    // later value wins once the service has started.
                    useBackgroundWorker = appSettings.UseShopInsteadOfTrigger && appSettings.UseShopBackgroundWorker;
                }, new UnicornLogin());
            }
            catch
            {
                // ignore
            }

            try
            {
                DatabaseConnector.DoWith(licence =>
                {
                    // The identity is filled only when the licence database returns a non-empty
                    // email, so without one Raygun keeps whatever values it had.
                    if (Lic.GetEMail(licence).HasContent())
                    {
                        Raygun.EMail = Lic.GetEMail(licence);
                        Raygun.Identifier = Lic.GetLicence(licence);
                        // Builds a label from GetFirma, GetInhaber and GetKdNr, for example values
                        // A, B and 42 give "A (B), KdNr: 42".
                        Raygun.FullName = string.Format("{0} ({1}), KdNr: {2}", Lic.GetFirma(licence), Lic.GetInhaber(licence), Lic.GetKdNr(licence));
                    }
                }, new LicenceLogin());
            }
            catch
            {
                // ignore
            }

            // Every exception that nothing else catches, on any thread, reaches this handler; it
            // sorts the exception by type and either logs a network diagnosis, sends a notice and
            // exits, adjusts a setting, or logs and reports it.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                // The exact type is compared, so a subclass of SocketException does not take this
                // branch and ends up in the final report branch instead.
                if (args.ExceptionObject.GetType() == typeof(SocketException))
                {
                    // Starts as Unknown so that a ping which throws or returns no reply counts as
                    // a failed check below.
                    IPStatus status = IPStatus.Unknown;

                    try
                    {
                        // Up to four pings of 500 ms each are tried one after another, stopping at
                        // the first success; a success means the internet is reachable and the
                        // socket error is blamed on the remote server, four failures are logged as
                        // no internet connection.
                        Ping ping = new Ping();
                        PingReply reply = ping.Send("google.de", 500);
                        if (reply != null)
                        {
                            status = reply.Status;
                        }
                    }
                    catch
                    {
                        // ignore
                    }

                    if (status == IPStatus.Success)
                    {
                        string remoteServer = "unknown";
                        try
                        {
                            SocketException socketException = args.ExceptionObject as SocketException;
                            if (socketException != null)
                            {
                                // Deletes every character outside the class of digits, dots,
                                // colons, hyphens, question marks and plus signs, so only the
                                // numeric parts of the message, such as an address and port,
                                // remain in the log line.
                                remoteServer = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                            }
                        }
                        catch
                        {
                            // ignore
                        }

                        // First ping succeeded, so the failure is logged as a single unreachable
                        // server and not as a general outage.
                        Log.Warning("DeletionService: {0}", "Server was unreachable: " + remoteServer);
                    }
                    else
                    {
                        // Second attempt, reached only when the first ping failed or threw.
                        try
                        {
                            Ping ping = new Ping();
                            PingReply reply = ping.Send("google.de", 500);
                            if (reply != null)
                            {
                                status = reply.Status;
                            }
                        }
                        catch
                        {
                            // ignore
                        }

                        // A second failure leads to a third attempt; a success here logs the
                        // unreachable server in the else branch further down.
                        if (status != IPStatus.Success)
                        {
                            try
                            {
                                Ping ping = new Ping();
                                PingReply reply = ping.Send("google.de", 500);
                                if (reply != null)
                                {
                                    status = reply.Status;
                                }
                            }
                            catch
                            {
                                // ignore
                            }

                            // Fourth and last attempt; only if this also fails is the outage
                            // reported.
                            if (status != IPStatus.Success)
                            {
                                try
                                {
                                    Ping ping = new Ping();
                                    PingReply reply = ping.Send("google.de", 500);
                                    if (reply != null)
                                    {
                                        status = reply.Status;
                                    }
                                }
                                catch
                                {
                                    // ignore
                                }

                                if (status != IPStatus.Success)
                                {
                                    // All four pings failed, so no server name is extracted and
                                    // only the missing connection is logged.
                                    Log.Warning("DeletionService: {0}", "No connection to the Internet is currently available.");
                                }
                                else
                                {
                                    string remoteServer = "unknown";
                                    try
                                    {
                                        SocketException socketException = args.ExceptionObject as SocketException;
                                        if (socketException != null)
                                        {
                                            remoteServer = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                                        }
                                    }
                                    catch
                                    {
                                        // ignore
                                    }

                                    Log.Warning("DeletionService: {0}", "Server was unreachable: " + remoteServer);
                                }
                            }
                            else
                            {
                                string remoteServer = "unknown";
                                try
                                {
                                    SocketException socketException = args.ExceptionObject as SocketException;
                                    if (socketException != null)
                                    {
                                        remoteServer = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                                    }
                                }
                                catch
                                {
                                    // ignore
                                }

                                Log.Warning("DeletionService: {0}", "Server was unreachable: " + remoteServer);
                            }
                        }
                        else
                        {
                            string remoteServer = "unknown";
                            try
                            {
                                SocketException socketException = args.ExceptionObject as SocketException;
                                if (socketException != null)
                                {
                                    remoteServer = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                                }
                            }
                            catch
                            {
                                // ignore
                            }

                            Log.Warning("DeletionService: {0}", "Server was unreachable: " + remoteServer);
                        }
                    }
                }
                else
                {
                    // Abort and interrupt exceptions are cancelled here so they produce neither a
                    // log entry nor a report.
                    if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
                    {
                        Thread.ResetAbort();
                    }
                    else if (args.ExceptionObject is FileNotFoundException)
                    {
                        // A missing file is treated as a damaged or quarantined installation: the
                        // user is warned by log and email and the process then ends.
                        Log.Warning("Some files are missing, please update unicorn 2 manually: update.example/manual");

                        // loading ApplicationSettings
                        try
                        {
                            // Settings are reloaded because the copy loaded in Main may be null or
                            // old; on failure the earlier value is kept.
                            DatabaseConnector.DoWith(unicorn => appSettings = SettingsConnector.LoadSettings(unicorn), new UnicornLogin());
                        }
                        catch
                        {
                            // ignore
                        }

                        // Without settings there is no recipient list, so the email step is
                        // skipped and the process still exits below.
                        if (appSettings != null)
                        {
                            try
                            {
                                string emailText = string.Empty;
                                StringBuilder emailTextBuilder = new StringBuilder();
                                // The German notice tells the user that program files are missing
                                // or blocked, asks them to stop both services and close the
                                // configuration window, add the program folder (filled in from
                                // UnicornEnvironment.LocalPath) to their antivirus exceptions,
                                // update manually and restart the machine.
                                emailTextBuilder.AppendLine($"Sehr geehrter Anwender, sehr geehrte Anwenderin,");
                                emailTextBuilder.AppendLine($"");
                                emailTextBuilder.AppendLine($"unicorn 2 hat festgestellt, dass Programmdateien fehlen oder blockiert wurden, bzw. in Quarantäne verschoben wurden.");
                                emailTextBuilder.AppendLine($"Um einen reibungslosen Abgleich mit den angebundenen Marktplätzen sicherstellen zu können, führen Sie bitte folgende");
                                emailTextBuilder.AppendLine($"Anleitung auf dem PC / Server aus, wo unicorn 2 installiert ist / ausgeführt wird:");
                                emailTextBuilder.AppendLine($"");
                                emailTextBuilder.AppendLine($"1. Halten Sie beide unicorn 2 Dienste an und schließen Sie die etwaige offene unicorn 2 Konfigurationsoberfläche");
                                emailTextBuilder.AppendLine($"2. Fügen Sie das komplette unicorn 2 Programmverzeichnis als Ausnahme in Ihren AntiViren - Programmen hinzu");
                                emailTextBuilder.AppendLine($"   ({UnicornEnvironment.LocalPath})");
                                emailTextBuilder.AppendLine($"3. Updaten Sie unicorn 2 nach folgender Anleitung: http://update.example/manual");
                                emailTextBuilder.AppendLine($"");
                                emailTextBuilder.AppendLine($"Abschließend starten Sie den betroffenen PC / Server einmal neu, danach sollten die Abgleiche wieder wie gewohnt ausgeführt werden.");
                                emailTextBuilder.AppendLine($"");
                                emailTextBuilder.AppendLine($"Mit freundlichen Grüßen");
                                emailTextBuilder.AppendLine($"und den besten Wünschen,");
                                emailTextBuilder.AppendLine($"");
                                emailTextBuilder.AppendLine($"telmevik software");

                                emailText = emailTextBuilder.ToString();

                                // Recipients come from MailWarningMail, which may hold one address
                                // or several separated by semicolons.
                                List<string> emails = new List<string>();
                                // With a semicolon present the value is split and only parts
                                // containing an at sign are kept, trimmed; for example "a@x; ;b@y"
                                // gives "a@x" and "b@y" and drops the blank part.
                                if (appSettings.MailWarningMail.Contains(";"))
                                {
                                    foreach (string email in appSettings.MailWarningMail.Split(';'))
                                    {
                                        if (email.Contains("@"))
                                        {
                                            emails.Add(email.Replace(";", string.Empty).Trim());
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a semicolon the whole value is used as one
                                    // recipient, with no at-sign check, so an empty setting yields
                                    // a single empty recipient.
                                    emails.Add(appSettings.MailWarningMail);
                                }

                                // Sends the notice as plain text with an empty HTML body over SMTP
                                // port 587; any failure, including a bad recipient, is swallowed
                                // so the exit below still happens.
                                new Mailer
                                {
                                    from = "noreply@vendor.example",
                                    to = emails,
                                    subject = "unicorn 2 - bitte manuell updaten!",
                                    textHtml = string.Empty,
                                    textPlain = emailText,
                                    server = "mailout.vendor.example",
                                    port = 587,
                                    login = "SMTP_LOGIN_PLACEHOLDER",
                                    pass = "SMTP_PASSWORD_PLACEHOLDER",
                                }.Send();
                            }
                            catch
                            {
                                // ignore
                            }
                        }

                        // Ends the process with code 0 right after the notice, so nothing else
                        // runs after a missing-file error.
                        ExitEnvironment(0);
                    }
                    else if (args.ExceptionObject is InvalidOperationException)
                    {
                        InvalidOperationException ioe = null;
                        // The cast is wrapped so a failure here leaves ioe null and the branch
                        // below does nothing.
                        ExceptionUtils.DoCatched(() => ioe = args.ExceptionObject as InvalidOperationException, false);
                        try
                        {
                            // Only exceptions whose message, in lower case, mentions "enumeration"
                            // switch image sorting off; other InvalidOperationExceptions are
                            // ignored without logging.
                            if (ioe != null && ioe.Message.ToLower().Contains("enumeration"))
                            {
                                DatabaseConnector.DoWith(unicorn =>
                                    {
                                        // ApplicationSettings
                                        appSettings = SettingsConnector.LoadSettings(unicorn);
                                        if (appSettings != null)
                                        {
                                            // SortImages is turned off and saved under the "Core"
                                            // section, so the setting persists for later runs and
                                            // not just for this process.
                                            appSettings.SortImages = false;
                                            SettingsConnector.SaveSettings(unicorn, "Core", appSettings);
                                        }
                                    },
                                    new UnicornLogin());
                            }
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                    else
                    {
                        // Every other exception type is logged and sent to Raygun; the handler
                        // does not try to keep the process alive.
                        Log.Wtf(nameof(DeletionService), "Unhandled Exception");
                        Log.Wtf(args.ExceptionObject as Exception);

                        Raygun.Send(args.ExceptionObject as Exception);
                    }
                }
            };

            // Anything thrown while creating or running the service is logged and rethrown, which
            // ends Main with that exception.
            Log.Method();
            try
            {
                Log.Info("Running deletion service");
                // ServiceBase.Run blocks until the service control manager stops the service.
                Run(new DeletionService());
            }
            catch (DatabaseException databaseException)
            {
                Log.Error(databaseException);
                throw;
            }
            catch (Exception e)
            {
                Log.Wtf(e);
                throw;
            }
        }

        #region Fields

        /// <summary>
        /// Set by OnStop and the restart and worker-count timers, read by every timer callback and
        /// by both ForEachShop loops; only OnStart sets it back to false.
        /// </summary>
        private volatile bool stop;

        /// <summary>
        /// Set only by the restart timer; OnStop reads it at its end to decide whether to launch
        /// the restart batch.
        /// </summary>
        private volatile bool awaitingRestart;

        /// <summary>
        /// Holds every timer created by AddTimer so OnStop and DoWork can stop and dispose them;
        /// changes are guarded by timerLocker.
        /// </summary>
        private volatile List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Static list of executors; DoWork clears it and adds the quick-priority executor again on
        /// every start.
        /// </summary>
        private static readonly List<TaskExecutor> executors = new List<TaskExecutor>();

        /// <summary>
        /// Executors whose worker counts ModifyWorkerCount adjusts; threadCount is shared out
        /// evenly among them.
        /// </summary>
        private static readonly List<TaskExecutor> syncExecutors = new List<TaskExecutor>();

        /// <summary>
        /// Holds the intervals and per-marketplace values read from parameters.json in the
        /// constructor.
        /// </summary>
        private volatile CoreParameter coreParameter;

        /// <summary>
        /// Per-shop modulus used to split article work into slices; filled in DoWork from the
        /// shop's article count and read by ForEachShop and by the ModuloSplit each sync task gets.
        /// </summary>
        private readonly Dictionary<UShop, int> quickPrioShopModulo = new Dictionary<UShop, int>();

        /// <summary>
        /// Starts false, so the deletion, inactive, clear-old-entries, queue and wawi workers do
        /// nothing until the licence check has run once and found an active licence.
        /// </summary>
        private volatile bool licenceActive;

        private volatile Thread threadLicenceCheck;

        private volatile Thread threadModifyWorker;

        private volatile Thread threadDel;

        private volatile Thread threadInactive;

        private volatile Thread threadShopBackgroundWorker;

        private volatile Thread threadCloseDuplicateApplications;

        private volatile Thread threadRestartApplication;

        private volatile Thread threadClearOldEntries;

        private volatile Thread threadDeletionQueue;

        private volatile Thread threadWawiShopDeactivation;
        
        private volatile Thread threadWawiShopReactivation;

        private volatile ApplicationSettings appSettings;

        private volatile DeletionService core;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first ModifyWorkerCount call always loads settings;
        /// afterwards they are reloaded at most every five seconds.
        /// </summary>
        private static DateTime lastModifyWorkerCountLoad;

        /// <summary>
        /// Total worker count to share across syncExecutors; 12 until settings supply ThreadCount.
        /// </summary>
        private static int threadCount = 12;

        private static ThrottleType throttleAction = default(ThrottleType);

        /// <summary>
        /// Cleared by ModifyWorkerCount when neither CoreAllowedToRun nor OtherServicesAllowedToRun
        /// is set; the modify-worker timer then stops the service.
        /// </summary>
        private static bool coreAllowedToRun = true;

        private static volatile object timerLocker = new object();

        private static volatile object deleteTasksLocker = new object();

        /// <summary>
        /// Maps a hash of a ForEachShop call's type, action and modulos to the time that run
        /// started; used to skip a run while an identical one is still in progress.
        /// </summary>
        public static Dictionary<long, DateTime> alreadyRunningForEachShops = new Dictionary<long, DateTime>();

        /// <summary>
        /// Time the run table was last emptied; null until the first ForEachShop call, which then
        /// empties it.
        /// </summary>
        public static DateTime? alreadyRunningLastClear = null;
        private static volatile object alreadyRunningLocker = new object();

        /// <summary>
        /// Shared by the deletion and inactive workers, so their separate task lists are never
        /// filled and drained at the same moment.
        /// </summary>
        private static volatile object deleteTaskLocker = new object();

        /// <summary>
        /// Gates the wawi shop deactivation and reactivation timers; when false those timers only
        /// log and return.
        /// </summary>
        private static bool useBackgroundWorker = false;

        /// <summary>
        /// Quick-priority executor that receives the sync tasks built by the deletion and inactive
        /// workers; replaced on every DoWork.
        /// </summary>
        private TaskExecutor executorQuickPrio;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads optional parameters from a JSON file beside the assembly and records this instance
        /// in core so timer callbacks can call OnStop on it.
        /// </summary>
        public DeletionService()
        {
            Log.Method();
            Log.Info("Creating deletion service");

            // The service name must match the name the service is installed under for the service
            // control manager to start it.
            ServiceName = "dradereldeletion";
            CoreParameterFile file = null;
            try
            {
                // Location can be empty, for example for an assembly loaded from memory, so both
                // it and its directory are checked before building the file path.
                string path = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(path))
                {
                    string directory = Path.GetDirectoryName(path);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        string filePath = Path.Combine(directory, "parameters.json");
                        if (File.Exists(filePath))
                        {
                            // The whole file is read and deserialized into CoreParameterFile; a
                            // missing file leaves file null.
                            file = Newtonsoft.Json.JsonConvert.DeserializeObject<CoreParameterFile>(new StreamReader(filePath).ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A bad file is only logged; the service carries on with a null file.
                Log.Warning("Could not load parameter file: {0}", e.Message);
                Log.Warning(e);
            }

            // Built in every case, including with a null file, so coreParameter is never null once
            // construction finishes.
            coreParameter = new CoreParameter(file);

            // Keeps a reference the modify-worker timer uses to call OnStop when the service is no
            // longer allowed to run.
            core = this;

            Log.Info("Created deletion service");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refuses to run beside the GUI, starts a watchdog that stops the service if the GUI
        /// appears within the first minute, and returns quickly by moving the startup work to a new
        /// thread.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Log.Method(args.Select(s => (object)s).ToArray());

            Log.Info("Starting deletion service");
            // Clears a stop flag left over from an earlier OnStop so the timer callbacks do work
            // again after a restart.
            stop = false;

            if (GUIUtils.IsGuiRunning())
            {
                Log.Warning("Cant start service while GUI is running, close GUI first.");
                // Exits the whole process with code 5 instead of returning, because the service
                // must not run while the GUI is open.
                Environment.Exit(5);
            }
            else
            {
                try
                {
                    new Thread(() =>
                    {
                        Thread.CurrentThread.IsBackground = true;
                        // The GUI is checked once, 60 seconds after the start; a GUI opened later
                        // is not detected by this thread.
                        Thread.Sleep(60000);

                        if (GUIUtils.IsGuiRunning())
                        {
                            Log.Info("GUI is running, stop deletion service now");
                            // Calls OnStop directly, which stops workers and timers but does not
                            // end the process.
                            OnStop();
                        }
                    }).Start();
                }
                catch
                {
                    // ignore
                }
            }

            try
            {
                // DoWork runs on its own thread so OnStart returns to the service control manager
                // without waiting for settings, executors and workers.
                new Thread(() => DoWork(this)).Start();
            }
            catch (ThreadAbortException)
            {
                // These handlers only cover creating and starting the thread; exceptions inside
                // DoWork go to the unhandled exception handler.
                Thread.ResetAbort();
            }
            catch (DatabaseException databaseException)
            {
                Log.Error(databaseException);
                throw;
            }
            catch (Exception e)
            {
                Log.Wtf(e);
                throw;
            }
        }

        /// <summary>
        /// Brings the service to a clean running state: first undoes a previous run (timers,
        /// threads, executors), then loads settings and modulos, starts the executor and creates
        /// the worker threads, pausing between some of them.
        /// </summary>
        private static void DoWork(DeletionService service)
        {
            // Cancel all Timers
            if (service.timers != null)
            {
                // Each timer step is wrapped alone so one failing timer does not keep the rest
                // from being stopped; the list is emptied afterwards so AddTimer starts fresh.
                try
                {
                    lock (timerLocker)
                    {
                        foreach (Timer timer in service.timers)
                        {
                            ExceptionUtils.DoCatched(() => timer.Stop(), false);
                            ExceptionUtils.DoCatched(() => timer.Close(), false);
                            ExceptionUtils.DoCatched(() => timer.Dispose(), false);
                        }
                        ExceptionUtils.DoCatched(() => service.timers.Clear(), false);
                    }
                }
                catch
                {
                    // ignore
                }
            }

            // stop the threads
            if (service.threadCloseDuplicateApplications != null)
            {
                try
                {
                    // Waits up to 15 seconds for the old thread and then aborts it; the reference
                    // is cleared so the matching Generate method creates a new thread.
                    service.threadCloseDuplicateApplications.Join(15000);
                    service.threadCloseDuplicateApplications.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadCloseDuplicateApplications = null, false);
            }

            if (service.threadLicenceCheck != null)
            {
                try
                {
                    service.threadLicenceCheck.Join(15000);
                    service.threadLicenceCheck.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadLicenceCheck = null, false);
            }

            if (service.threadModifyWorker != null)
            {
                try
                {
                    service.threadModifyWorker.Join(15000);
                    service.threadModifyWorker.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadModifyWorker = null, false);
            }

            if (service.threadShopBackgroundWorker != null)
            {
                try
                {
                    service.threadShopBackgroundWorker.Join(15000);
                    service.threadShopBackgroundWorker.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadShopBackgroundWorker = null, false);
            }

            if (service.threadDel != null)
            {
                try
                {
                    service.threadDel.Join(15000);
                    service.threadDel.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadDel = null, false);
            }
            if (service.threadInactive != null)
            {
                try
                {
                    service.threadInactive.Join(15000);
                    service.threadInactive.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadInactive = null, false);
            }
            if (service.threadRestartApplication != null)
            {
                try
                {
                    service.threadRestartApplication.Join(15000);
                    service.threadRestartApplication.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadRestartApplication = null, false);
            }
            if (service.threadClearOldEntries != null)
            {
                try
                {
                    service.threadClearOldEntries.Join(15000);
                    service.threadClearOldEntries.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadClearOldEntries = null, false);
            }
            if (service.threadDeletionQueue != null)
            {
                try
                {
                    service.threadDeletionQueue.Join(15000);
                    service.threadDeletionQueue.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    // ignore
                }
                ExceptionUtils.DoCatched(() => service.threadDeletionQueue = null, false);
            }

            // The old executor is dropped and both lists emptied before a new executor is created
            // below, so ModifyWorkerCount never divides work onto old executors.
            service.executorQuickPrio = null;

            executors.Clear();
            syncExecutors.Clear();

            // loading Settings
            try
            {
                // Settings and modulos are loaded inside one connection; a KeyNotFoundException or
                // DatabaseException from it is logged and the service still starts with whatever
                // it had.
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    ExceptionUtils.DoCatched(() => service.appSettings = SettingsConnector.LoadSettings(unicorn), false);
                    // Overwrites the value Main derived, now from UseShopBackgroundWorker alone.
                    useBackgroundWorker = service.appSettings.UseShopBackgroundWorker;

                    try
                    {
                        // A proxy failure is ignored; when a proxy host is set, it is logged with
                        // its port.
                        ProxyUtils.DefaultProxy = service.appSettings.Proxy;
                        if (ProxyUtils.Host != null)
                        {
                            Log.Info("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port);
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Each network setting is applied in its own wrapper so a bad value for one
                    // still lets the others be set.
                    ExceptionUtils.DoCatched(() => ApiRequest.Timeout = Convert.ToInt32(service.appSettings.Timeout), false);
                    ExceptionUtils.DoCatched(() => ApiRequest.ParallelConnectionLimit = Convert.ToInt32(service.appSettings.ParallelConnection), false);
                    ExceptionUtils.DoCatched(() => ApiRequest.UseNagleAlgorithm = service.appSettings.UseNagleAlgorithm, false);
                    ExceptionUtils.DoCatched(() => ApiRequest.Expect100Continue = service.appSettings.Expect100Continue, false);

                    // Each shop gets its own try block, so a shop whose database cannot be reached
                    // is logged and the other shops still get a modulus.
                    foreach (var shop in UShop.GetShops(unicorn))
                    {
                        try
                        {
                            var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

                            DatabaseConnector.DoWith(wawi =>
                            {
                                long articleCount = 1000;
                                // With the shop-instead-of-trigger mode on and a shop number above
                                // zero, only articles linked to that wawi shop are counted;
                                // otherwise all TArtikel rows whose IstVater column is 0 are
                                // counted.
                                if (service.appSettings.UseShopInsteadOfTrigger && shopSettings != null && shopSettings.ShopInsteadOfTrigger > 0)
                                {
                                    articleCount = TArtikelShop.GetArtikelCount(wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger));
                                }
                                else
                                {
                                    articleCount = wawi.AggregateFunction<TArtikel>().Count().Where(TArtikel.Columns.IstVater, 0).Count(TArtikel.Columns.ID).ExecuteInt64();
                                }

                                // Example: 10000 articles with QuickPrioArtikelPerTask 500 give
                                // 20; 200 articles give 0.
                                var newModulo = (int)Math.Round(articleCount / service.coreParameter[shop.Marketplace].QuickPrioArtikelPerTask);

                                // A zero or negative result is raised to 1, so a shop always has a
                                // usable modulus once its count succeeds.
                                service.quickPrioShopModulo[shop] = newModulo > 0 ? newModulo : 1;
                            }, shopSettings.JtlAccess);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }

                    // Writes the settings back under the "Deletion service" section after the
                    // modulos are set.
                    SettingsConnector.SaveSettings(unicorn, "Deletion service", service.appSettings, false);
                });
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (DatabaseException e)
            {
                Log.Error("Could not read upspeed setting / could not set modulos");
                Log.Error(e);
            }

            // Half of CoreServiceProxy.ThreadCount, but at least 4; for example 12 gives 6 and 6
            // gives 3, which is raised to 4.
            int count = Convert.ToInt32(Convert.ToDouble(CoreServiceProxy.ThreadCount / 2));
            if (count < 4)
            {
                count = 4;
            }

            // The executor is added to both lists so ModifyWorkerCount can resize it; StartUp is
            // called only after it is registered.
            service.executorQuickPrio = new TaskExecutor("ExecutorQuickPrio", count);
            executors.Add(service.executorQuickPrio);
            syncExecutors.Add(service.executorQuickPrio);
            service.executorQuickPrio.StartUp();

            // The licence check is started first and runs at once, since the other workers skip
            // their work until licenceActive is true.
            service.GenerateThreadLicenceCheck();
            if (service.threadLicenceCheck != null)
            {
                Log.Info("Starting thread licence check");
                service.threadLicenceCheck.Start();
            }

            // The two-second pause gives the immediate licence check time to run before the other
            // workers start.
            Thread.Sleep(2000);
            // Without loaded settings the duplicate check still runs, so a failed settings load
            // does not turn it off.
            if (service.appSettings == null || service.appSettings.CheckForDuplicateApplications)
            {
                service.GenerateThreadCloseDuplicateApplications();
                if (service.threadCloseDuplicateApplications != null)
                {
                    Log.Info("Starting close duplicate applications");
                    service.threadCloseDuplicateApplications.Start();
                }
            }

            // The modify-worker thread reads appSettings for its interval, so it must be created
            // after the settings load above.
            service.GenerateThreadModifyWorker();
            if (service.threadModifyWorker != null)
            {
                Log.Info("Starting thread modifyworker");
                service.threadModifyWorker.Start();
            }

            service.GenerateThreadWawiShopDeactivation();
            if (service.threadWawiShopDeactivation != null)
            {
                Log.Info("Starting thread wawi shop deactivation");
                service.threadWawiShopDeactivation.Start();
            }

            // Pauses a random one to four seconds (Random.Next upper bound is exclusive) so the
            // timers that follow do not all fire at the same moment.
            Thread.Sleep(new Random().Next(1, 5) * 1000);

            service.GenerateThreadWawiShopReactivation();
            if (service.threadWawiShopReactivation != null)
            {
                Log.Info("Starting thread wawi shop reactivation");
                service.threadWawiShopReactivation.Start();
            }

            // Del and inactive both use the quick-priority interval; the random pause between them
            // spreads their timer ticks apart.
            service.GenerateThreadDel();
            if (service.threadDel != null)
            {
                Log.Info("Starting thread del");
                service.threadDel.Start();
            }

            Thread.Sleep(new Random().Next(1, 5) * 1000);

            service.GenerateThreadInactive();
            if (service.threadInactive != null)
            {
                Log.Info("Starting thread inactive");
                service.threadInactive.Start();
            }

            service.GenerateThreadClearOldEntries();
            if (service.threadClearOldEntries != null)
            {
                Log.Info("Starting thread clear old entries");
                service.threadClearOldEntries.Start();
            }

            service.GenerateThreadRestartApplication();
            if (service.threadRestartApplication != null)
            {
                Log.Info("Starting thread restart application");
                service.threadRestartApplication.Start();
            }

            service.GenerateThreadDeletionQueue();
            if (service.threadDeletionQueue != null)
            {
                Log.Info("Starting thread deletion queue");
                service.threadDeletionQueue.Start();
            }

            // The wawi and resources services are installed and started when missing or stopped;
            // every step is wrapped alone and failures are ignored.
            try
            {
                if (!WawiServiceProxy.IsInstalled())
                {
                    WawiServiceProxy.Install();
                }
            }
            catch
            {
                // ignore
            }

            try
            {
                if (!WawiServiceProxy.IsRunning())
                {
                    WawiServiceProxy.Start();
                }
            }
            catch
            {
                // ignore
            }

            try
            {
                if (!RessourcesServiceProxy.IsInstalled())
                {
                    RessourcesServiceProxy.Install();
                }
            }
            catch
            {
                // ignore
            }

            try
            {
                if (!RessourcesServiceProxy.IsRunning())
                {
                    RessourcesServiceProxy.Start();
                }
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Sets stop, halts the timers, waits for and aborts each worker thread, and, if a
        /// scheduled restart asked for it, launches the restart batch.
        /// </summary>
        protected override void OnStop()
        {
            Log.Info("Stopping deletion service");
            Log.Method();

            // Setting stop first makes running timer callbacks and ForEachShop loops give up
            // before the threads are joined.
            ExceptionUtils.DoCatched(() => { stop = true; }, false);

            // Cancel all Timers
            try
            {
                Log.Info("Stopping timers");
                // The timers are stopped and disposed but left in the list; DoWork clears the list
                // on the next start.
                if (timers != null)
                {
                    lock (timerLocker)
                    {
                        foreach (Timer timer in timers)
                        {
                            ExceptionUtils.DoCatched(() => timer.Stop(), false);
                            ExceptionUtils.DoCatched(() => timer.Close(), false);
                            ExceptionUtils.DoCatched(() => timer.Dispose(), false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            // stop the threads
            try
            {
                if (threadLicenceCheck != null)
                {
                    // Each thread gets up to 15 seconds to finish before Abort; a
                    // ThreadAbortException reaching this method is reset so OnStop itself goes on.
                    threadLicenceCheck.Join(15000);
                }
                threadLicenceCheck?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }

            try
            {
                if (threadCloseDuplicateApplications != null)
                {
                    threadCloseDuplicateApplications.Join(15000);
                }
                threadCloseDuplicateApplications?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }

            try
            {
                if (threadModifyWorker != null)
                {
                    threadModifyWorker.Join(15000);
                }
                threadModifyWorker?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }

            try
            {
                if (threadShopBackgroundWorker != null)
                {
                    threadShopBackgroundWorker.Join(15000);
                }
                threadShopBackgroundWorker?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }

            try
            {
                if (threadDel != null)
                {
                    threadDel.Join(15000);
                }
                threadDel?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }
            try
            {
                if (threadInactive != null)
                {
                    threadInactive.Join(15000);
                }
                threadInactive?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }
            try
            {
                if (threadClearOldEntries != null)
                {
                    threadClearOldEntries.Join(15000);
                }
                threadClearOldEntries?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }
            try
            {
                if (threadRestartApplication != null)
                {
                    threadRestartApplication.Join(15000);
                }
                threadRestartApplication?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }
            try
            {
                if (threadDeletionQueue != null)
                {
                    threadDeletionQueue.Join(15000);
                }
                threadDeletionQueue?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                // ignore
            }

            Log.Info("Stopped deletion service");

            // Only a stop requested by the restart timer launches the batch; a stop from the GUI
            // watchdog, licence check or service control manager does not.
            if (awaitingRestart)
            {
                try
                {
                    Log.Info($"Restart deletion service ({UnicornInstance.InstanceName})...");
                    
                    // The batch file is created when missing, and any failure doing so is ignored.
                    if (!File.Exists(ServiceUtils.RestartDeletionServicePath))
                    {
                        ExceptionUtils.DoCatched(ServiceUtils.CreateRestartDeletionServiceBatch, false);
                    }

                    // Runs the batch directly without the shell; any start failure is swallowed.
                    var proc = new Process();
                    proc.StartInfo = new ProcessStartInfo()
                    {
                        CreateNoWindow = false,
                        FileName = ServiceUtils.RestartDeletionServicePath,
                        LoadUserProfile = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas"
                    };
                    proc.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Lets code outside the service host run the normal start path with no arguments.
        /// </summary>
        public void TestStart()
        {
            OnStart(new string[0]);
        }

        public void TestStop()
        {
            OnStop();
        }

        /// <summary>
        /// Registers a repeating timer that calls action every intervall milliseconds; a zero or
        /// negative interval registers nothing and also skips the immediate run.
        /// </summary>
        private void AddTimer(int intervall, Action action, bool executeNow = false)
        {
            if (intervall > 0)
            {
                Timer timer = new Timer(intervall);
                timer.AutoReset = true;
                // System.Timers raises Elapsed on pool threads and, with AutoReset, fires again
                // even while a previous call is still running, so actions can overlap;
                // ForEachShop's run table guards against that.
                timer.Elapsed += (sender, args) => { action.Invoke(); };
                // The list is created again if it was ever set to null, before adding under the
                // lock.
                if (timers == null)
                {
                    timers = new List<Timer>();
                }
                lock (timerLocker)
                {
                    // Starting inside the lock means OnStop, which takes the same lock, sees
                    // either no timer or a started one.
                    timers.Add(timer);
                    timer.Start();
                }

                // With executeNow the action also runs once on a new thread right away, without
                // waiting for the first interval.
                if (executeNow)
                {
                    new Thread(() => action.Invoke()).Start();
                }
            }
        }

        /// <summary>
        /// Builds the thread that registers the quick-priority deletion timer; on each tick,
        /// ForEachShop yields ids for pending Delete actions and this worker turns them into
        /// TaskSyncArtikel tasks for executorQuickPrio.
        /// </summary>
        private void GenerateThreadDel()
        {
            try
            {
                threadDel = new Thread(() =>
                {
                    Log.Info("Started thread del");

                    // Tasks from the concurrent per-id threads collect here and are drained once
                    // ForEachShop calls onFinished.
                    List<Task> deleteTasks = new List<Task>();

                    this.AddTimer(this.coreParameter.QuickPrioIntervall, () =>
                    {
                        // ForEachShop also checks stop and returns at once, so a tick after stop
                        // does no shop work.
                        if (stop)
                        {
                            threadDel.Abort();
                        }

                        // The type "Artikel" with the Delete action hashes differently from the
                        // inactive worker's call, so the two workers do not block each other in
                        // the run table.
                        this.ForEachShop
                        (
                            "Artikel",
                            quickPrioShopModulo,
                            ActionValue.Delete,
                            (id, unicorn, shop, shopSettings) =>
                            {
                                // Runs for each id on its own thread; nothing is queued unless the
                                // licence is active and the shop is active with article sync on.
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                                {
                                    // Outside the shop's QuickTimeSpans the id is skipped, and is
                                    // offered again on a later tick.
                                    if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
                                    {
                                        Log.Verbose("Deletion sync was suppressed for shop {0}, because of runtime settings", shop.Name);
                                        return;
                                    }

                                    // ForEachShop already filters shops suppressed until a later
                                    // time, so this catches a suppression that started after that
                                    // filter ran.
                                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                    {
                                        Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                        return;
                                    }
                                    
                                    if (MarketplaceConnectors.Supports(shop, Features.Aggregate))
                                    {
                                        // Shops with the Aggregate feature are served only in even
                                        // minutes, for example a tick at 10:07 is skipped and one
                                        // at 10:08 goes ahead.
                                        if (DateTime.Now.Minute % 2 != 0)
                                        {
                                            Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
                                            return;
                                        }
                                    }

                                    // The ModuloSplit carries the shop's modulus, or 21 when the
                                    // shop has no entry, together with the id, telling the task
                                    // which slice of the shop's articles to process.
                                    var deleteTask = new TaskSyncArtikel(SyncType.Delete, shop, shopSettings, appSettings, new ModuloSplit(quickPrioShopModulo.Get(shop, 21), id));
                                    // Several per-id threads add at once and the list is not
                                    // thread-safe, hence the lock.
                                    lock (deleteTaskLocker)
                                    {
                                        deleteTasks.Add(deleteTask);
                                    }
                                }
                            },
                            onFinished =>
                            {
                                lock (deleteTaskLocker)
                                {
                                    // Shuffling is done only for more than two tasks, so tasks
                                    // reach the executor in random order across shops and slices.
                                    if (deleteTasks.Count > 2)
                                    {
                                        deleteTasks.Shuffle();
                                    }

                                    if (deleteTasks.Count > 0)
                                    {
                                        // All tasks are handed over through one database
                                        // connection and the list is cleared inside it, so a
                                        // failed connection keeps the tasks for the next tick.
                                        DatabaseConnector.DoWith(unicorn =>
                                        {
                                            foreach (Task task in deleteTasks)
                                            {
                                                executorQuickPrio.AddTask(unicorn, task);
                                            }
                                            deleteTasks.Clear();
                                        }, new UnicornLogin());
                                    }
                                }
                            }
                        );
                    }, false);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread del");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that registers the scheduled restart: when ServicesRestartIntervall
        /// elapses the service stops itself and OnStop launches the restart batch.
        /// </summary>
        private void GenerateThreadRestartApplication()
        {
            try
            {
                threadRestartApplication = new Thread(() =>
                {
                    Log.Info("Started thread restart application");

                    AddTimer(coreParameter.ServicesRestartIntervall, () =>
                    {
                        // Once stop is set, for example by a licence failure, the restart timer
                        // does nothing, so a stopped service is not brought back by it.
                        if (stop)
                        {
                            return;
                        }

                        // restart application
                        try
                        {
                            Log.Info("Automatically restart service in max. 60 seconds");
                            // Both flags are set before OnStop so its restart branch sees
                            // awaitingRestart as true.
                            stop = true;
                            awaitingRestart = true;
                            OnStop();
                        }
                        catch
                        {
                            // ignore
                        }
                    }, false);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread restart application");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that periodically calls the ClearOldEntries procedure for each active
        /// shop in shop-instead-of-trigger mode.
        /// </summary>
        private void GenerateThreadClearOldEntries()
        {
            try
            {
                threadClearOldEntries = new Thread(() =>
                {
                    Log.Info("Started thread clear old entries");
                    AddTimer(coreParameter.ClearOldEntriesIntervall, () =>
                    {
                        if (stop)
                        {
                            threadClearOldEntries.Abort();
                        }

                        DatabaseConnector.DoWithUnicorn(unicorn =>
                        {
                            var shops = UShop.GetActiveShops(unicorn);

                            // Nothing is cleared without an active licence or when the shop list
                            // is null.
                            if (licenceActive && shops != null)
                            {
                                foreach (var shop in shops)
                                {
                                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                                    // Requires loaded app settings with UseShopInsteadOfTrigger,
                                    // and per shop article sync plus a shop number above zero; a
                                    // failing procedure call is ignored so the other shops still
                                    // run.
                                    if (shopSettings != null && shopSettings.SyncArtikel && shopSettings.ShopInsteadOfTrigger > 0 && appSettings != null && appSettings.UseShopInsteadOfTrigger)
                                    {
                                        ExceptionUtils.DoCatched(() => Draderel.Common.Database.Unicorn.Procedures.Unicorn.ClearOldEntries(unicorn, shop.Id), false);
                                    }
                                }
                            }
                        });
                    }, false);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread clear old entries");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that does for the Inactive action what the deletion worker does for
        /// Delete: each id becomes a TaskSyncArtikel with SyncType.Delete on the quick-priority
        /// executor.
        /// </summary>
        private void GenerateThreadInactive()
        {
            try
            {
                threadInactive = new Thread(() =>
                {
                    Log.Info("Started thread inactive");

                    // This list belongs to this worker only, but it is guarded by the same
                    // deleteTaskLocker as the deletion worker's list.
                    List<Task> deleteTasks = new List<Task>();

                    AddTimer(coreParameter.QuickPrioIntervall, () =>
                    {
                        if (stop)
                        {
                            threadInactive.Abort();
                        }

                        // The Inactive action gives a different run-table hash than the Delete
                        // call, so both workers can run at the same tick.
                        this.ForEachShop
                        (
                            "Artikel",
                            quickPrioShopModulo,
                            ActionValue.Inactive,
                            (id, unicorn, shop, shopSettings) =>
                            {
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                                {
                                    if (!TimeUtils.IsInRange(shopSettings.QuickTimeSpans))
                                    {
                                        Log.Verbose("Deletion sync was suppressed for shop {0}, because of runtime settings", shop.Name);
                                        return;
                                    }

                                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                    {
                                        Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                        return;
                                    }
                                    
                                    if (MarketplaceConnectors.Supports(shop, Features.Aggregate))
                                    {
                                        if (DateTime.Now.Minute % 2 != 0)
                                        {
                                            Log.ReleaseVerbose($"Deletion sync was suppressed for shop {shop.Name}, because it features article aggregation and this minute is odd");
                                            return;
                                        }
                                    }

                                    // The task built here is the same kind as the deletion
                                    // worker's, with SyncType.Delete; only the ids handed in by
                                    // ForEachShop differ.
                                    var deleteTask = new TaskSyncArtikel(SyncType.Delete, shop, shopSettings, appSettings, new ModuloSplit(quickPrioShopModulo.Get(shop, 21), id));
                                    lock (deleteTaskLocker)
                                    {
                                        deleteTasks.Add(deleteTask);
                                    }
                                }
                            },
                            onFinished =>
                            {
                                lock (deleteTaskLocker)
                                {
                                    if (deleteTasks.Count > 2)
                                    {
                                        deleteTasks.Shuffle();
                                    }

                                    if (deleteTasks.Count > 0)
                                    {
                                        DatabaseConnector.DoWith(unicorn =>
                                        {
                                            foreach (Task task in deleteTasks)
                                            {
                                                executorQuickPrio.AddTask(unicorn, task);
                                            }
                                            deleteTasks.Clear();
                                        }, new UnicornLogin());
                                    }
                                }
                            }
                        );
                    }, false);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread inactive");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that checks the licence right away and then every LizenzIntervall; the
        /// result sets licenceActive, and a missing licence row, a decoding error or a database
        /// error marks all services as not allowed to run and stops this one.
        /// </summary>
        private void GenerateThreadLicenceCheck()
        {
            try
            {
                threadLicenceCheck = new Thread(() =>
                {
                    Log.Info("Started thread licence check");
                    AddTimer(coreParameter.LizenzIntervall, () =>
                    {
                        if (stop)
                        {
                            threadLicenceCheck.Abort();
                        }

                        try
                        {
                            DatabaseConnector.DoWith(unicorn =>
                            {
                                DatabaseConnector.DoWith(licence =>
                                {
                                    try
                                    {
                                        try
                                        {
                                            // Only the first licence row is read.
                                            var licenceTest = licence.Select<ULicence>().ExecuteFirst();
                                            // No row at all counts as manipulation: both run flags
                                            // are cleared in the settings and the service stops.
                                            if (licenceTest == null)
                                            {
                                                licenceActive = false;
                                                Log.Error("Licence was manipulated, initiate shutdown.");
                                                try
                                                {
                                                    DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                                    {
                                                        var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                        if (coreApplicationSettings != null)
                                                        {
                                                            // These settings are loaded fresh and saved under
                                                            // "ProcessUtils"; a save failure is ignored, and
                                                            // OnStop runs anyway.
                                                            coreApplicationSettings.CoreAllowedToRun = false;
                                                            coreApplicationSettings.OtherServicesAllowedToRun = false;
                                                            coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                                            ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                                        }
                                                    });
                                                }
                                                catch
                                                {
                                                    // ignore
                                                }
                                                OnStop();
                                            }
                                            else if (!Crypter.Decrypt(licenceTest.Active).Equals("Y"))
                                            {
                                                // A decrypted Active value other than "Y" only makes
                                                // licenceActive false; the service keeps running and
                                                // starts working again once a later check succeeds.
                                                licenceActive = false;
                                                Log.Warning("=============================================");
                                                Log.Warning("Licence is not active");
                                                Log.Warning("=============================================");
                                            }
                                            else
                                            {
                                                licenceActive = true;
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // Any error while reading or decoding the row is
                                            // handled like a missing row: run flags cleared and
                                            // service stopped.
                                            licenceActive = false;
                                            Log.Error(e);
                                            Log.Error("Licence was manipulated, initiate shutdown.");
                                            try
                                            {
                                                DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                                {
                                                    var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                    if (coreApplicationSettings != null)
                                                    {
                                                        coreApplicationSettings.CoreAllowedToRun = false;
                                                        coreApplicationSettings.OtherServicesAllowedToRun = false;
                                                        coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                                    }
                                                });
                                            }
                                            catch
                                            {
                                                // ignore
                                            }

                                            OnStop();
                                        }
                                    }
                                    catch (DatabaseException databaseException)
                                    {
                                        // A database error in the licence step is handled the same
                                        // way, but logged as a failed validation.
                                        licenceActive = false;
                                        Log.Error("Could not validate licence, initiate shutdown.");
                                        Log.Error(databaseException);
                                        try
                                        {
                                            DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                            {
                                                var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                if (coreApplicationSettings != null)
                                                {
                                                    coreApplicationSettings.CoreAllowedToRun = false;
                                                    coreApplicationSettings.OtherServicesAllowedToRun = false;
                                                    coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                                    ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                                }
                                            });
                                        }
                                        catch
                                        {
                                            // ignore
                                        }

                                        OnStop();
                                    }
                                    catch (Exception exception)
                                    {
                                        licenceActive = false;
                                        Log.Error("Could not validate licence, initiate shutdown.");
                                        Log.Wtf(exception);
                                        try
                                        {
                                            DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                            {
                                                var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                if (coreApplicationSettings != null)
                                                {
                                                    coreApplicationSettings.CoreAllowedToRun = false;
                                                    coreApplicationSettings.OtherServicesAllowedToRun = false;
                                                    coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                                    ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                                }
                                            });
                                        }
                                        catch
                                        {
                                            // ignore
                                        }

                                        OnStop();
                                    }
                                }, new LicenceLogin());
                            }, new UnicornLogin());
                        }
                        catch (ThreadAbortException)
                        {
                            // An abort reaching the licence callback is reset so the timer thread
                            // is not torn down.
                            Thread.ResetAbort();
                        }
                        catch (DatabaseException databaseException)
                        {
                            // Failing to open the unicorn or licence connection also disables all
                            // services, so a database outage here stops the service.
                            licenceActive = false;
                            Log.Error("Could not connect to unicorn/licence database, initiate shutdown.");
                            Log.Error(databaseException);
                            try
                            {
                                DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                {
                                    var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (coreApplicationSettings != null)
                                    {
                                        coreApplicationSettings.CoreAllowedToRun = false;
                                        coreApplicationSettings.OtherServicesAllowedToRun = false;
                                        coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                    }
                                });
                            }
                            catch
                            {
                                // ignore
                            }
                            OnStop();
                        }
                        catch (Exception exception)
                        {
                            licenceActive = false;
                            Log.Wtf("Could not connect to unicorn/licence database, initiate shutdown.");
                            Log.Wtf(exception);
                            try
                            {
                                DatabaseConnector.DoWithUnicorn(unicornIntern =>
                                {
                                    var coreApplicationSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (coreApplicationSettings != null)
                                    {
                                        coreApplicationSettings.CoreAllowedToRun = false;
                                        coreApplicationSettings.OtherServicesAllowedToRun = false;
                                        coreApplicationSettings.LastRessourcesCheck = DateTime.Now;
                                        ExceptionUtils.DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", coreApplicationSettings), false);
                                    }
                                });
                            }
                            catch
                            {
                                // ignore
                            }

                            OnStop();
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread licence check");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that, with the background worker on, finds articles at or below the
        /// deactivation limit in each shop's wawi database and marks them for deletion.
        /// </summary>
        private void GenerateThreadWawiShopDeactivation()
        {
            try
            {
                threadWawiShopDeactivation = new Thread(() =>
                {
                    Log.Info("Started thread wawi shop deactivation");
                    // Runs once at once and then every WawiShopDeactivationIntervall.
                    AddTimer(coreParameter.WawiShopDeactivationIntervall, () =>
                    {
                        Log.Info("Start wawi shop deactivation");
                        if (stop)
                        {
                            threadWawiShopDeactivation.Abort();
                        }

                        // useBackgroundWorker is read on every tick, so a new value from DoWork
                        // takes effect without a new timer.
                        if (useBackgroundWorker)
                        {
                            Log.Info("Use background worker");
                            // The overload without modulos runs this callback once per active
                            // shop, each on its own thread.
                            ForEachShop("WawiShopDeactivation", (unicorn, shop, shopSettings) =>
                            {
                                Log.Info($"Deactivate wawi articles for shop {shop} where stock <= {appSettings.ShopDeactivationLimit}");
                                // The same four conditions decide the log text in the else branch,
                                // which names the first one that failed.
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel && shopSettings.ShopInsteadOfTrigger > 0)
                                {
                                    try
                                    {
                                        DatabaseConnector.DoWith(wawi =>
                                        {
                                            // Selects rows for this wawi shop whose Verfuegbar is
                                            // at most ShopDeactivationLimit, with LagerAktiv 'Y'
                                            // and LagerKleinerNull 'N'.
                                            var articleIds = wawi.Select<VUnicornLagerbestandEx>()
                                                .ExplicitColumns
                                                    (
                                                        VUnicornLagerbestandEx.Columns.Artikel,
                                                        VUnicornLagerbestandEx.Columns.ArtNr,
                                                        VUnicornLagerbestandEx.Columns.VaterArtikel
                                                    )
                                                .Where(VUnicornLagerbestandEx.Columns.Shop, shopSettings.ShopInsteadOfTrigger)
                                                .Where(VUnicornLagerbestandEx.Columns.Verfuegbar, "<=", appSettings.ShopDeactivationLimit)
                                                .Where(VUnicornLagerbestandEx.Columns.LagerAktiv, 'Y')
                                                .Where(VUnicornLagerbestandEx.Columns.LagerKleinerNull, 'N')
                                                .Execute();

                                            foreach (var articleId in articleIds)
                                            {
                                                try
                                                {
                                                    Draderel.Common.Artikel artikel = new Draderel.Common.Artikel() { WawiId = articleId.Artikel, ArtikelNummer = articleId.ArtNr };
                                                    // A VaterArtikel above zero means the row is a child
                                                    // article, so its parent is attached as well.
                                                    if (articleId.VaterArtikel > 0)
                                                    {
                                                        artikel.Parent = new Draderel.Common.Artikel() { WawiId = articleId.VaterArtikel };
                                                    }
                                                    // Each article is marked in its own try block, so
                                                    // one failure is logged and the rest are still
                                                    // marked.
                                                    TQueue.MarkArtikelForDeletion(unicorn, wawi, new WawiShop(shopSettings.ShopInsteadOfTrigger), artikel, shop, (int)appSettings.ShopDeactivationLimit);
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Warning(e, shop);
                                                }
                                            }
                                        }, shopSettings.JtlAccess);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e, shop);
                                    }
                                }
                                else
                                {
                                    // The checks repeat the condition in order and report the
                                    // first failing one.
                                    string text = "No deactivation because ";
                                    if (!licenceActive)
                                    {
                                        text += "of licence not active";
                                    }
                                    else if (!shopSettings.ShopAktiv)
                                    {
                                        text += "of shop not active";
                                    }
                                    else if (!shopSettings.SyncArtikel)
                                    {
                                        text += "of article sync not active";
                                    }
                                    else if (shopSettings.ShopInsteadOfTrigger <= 0)
                                    {
                                        text += "of shop (wawiDb.kShop) <= 0";
                                    }
                                    else
                                    {
                                        text += "of unknown reason";
                                    }

                                    Log.Info(text);
                                }
                            });
                        }
                        else
                        {
                            Log.Info("no shop background worker because backgroundworker not active");
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread shop background worker");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that, with the background worker on, re-adds previously deleted
        /// articles to each shop once they are allowed back.
        /// </summary>
        private void GenerateThreadWawiShopReactivation()
        {
            try
            {
                threadWawiShopReactivation = new Thread(() =>
                {
                    Log.Info("Started thread wawi shop reactivation");
                    AddTimer(coreParameter.WawiShopReactivationIntervall, () =>
                    {
                        Log.Info("Start wawi shop reactivation");
                        if (stop)
                        {
                            threadWawiShopReactivation.Abort();
                        }

                        if (useBackgroundWorker)
                        {
                            Log.Info("Use background worker");
                            ForEachShop("WawiShopReactivation", (unicorn, shop, shopSettings) =>
                            {
                                Log.Info($"Reactivate wawi articles for shop {shop} where stock > {appSettings.ShopActivationLimit}");
                                // Same gate as deactivation: licence, active shop, article sync
                                // and a shop number above zero.
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel && shopSettings.ShopInsteadOfTrigger > 0)
                                {
                                    try
                                    {
                                        WawiShop wawiShop = new WawiShop(shopSettings.ShopInsteadOfTrigger);

                                        // The deleted articles are read from unicorn first; an
                                        // empty list returns before any wawi connection is opened.
                                        List<Draderel.Common.Artikel> deletedArticles = UWawiDeletion.GetDeletedArticles(unicorn, wawiShop);

                                        if (deletedArticles.Count == 0)
                                        {
                                            return;
                                        }

                                        DatabaseConnector.DoWith(wawi =>
                                        {
                                            // Stock amounts are loaded once per shop and looked up
                                            // per article, keyed by wawi article id.
                                            Dictionary<long, decimal> lagerbestaende = VLagerbestandEx.GetLagerbestaende(wawi);
                                            List<long> articleIdsWithoutStockPolicy = VUnicornLagerbestandEx.GetArtikelIdsWithoutStockPolicy(wawi, (int)shopSettings.ShopInsteadOfTrigger);

                                            foreach (var artikel in deletedArticles)
                                            {
                                                try
                                                {
                                                    // Articles without a stock policy are re-added
                                                    // unconditionally; otherwise an article is re-added
                                                    // only if it has a stock entry above
                                                    // ShopDeactivationLimit, passing ShopActivationLimit
                                                    // as int, and an article with no stock entry stays
                                                    // removed.
                                                    if (articleIdsWithoutStockPolicy.Contains(artikel.WawiId))
                                                    {
                                                        TArtikelShop.AddArtikelToShop(wawi, unicorn, wawiShop, artikel, shop);
                                                    }
                                                    else if (lagerbestaende.ContainsKey(artikel.WawiId) && lagerbestaende[artikel.WawiId] > appSettings.ShopDeactivationLimit)
                                                    {
                                                        TArtikelShop.AddArtikelToShop(wawi, unicorn, wawiShop, artikel, shop, (int)appSettings.ShopActivationLimit);
                                                    }
                                                }
                                                catch (Exception e)
                                                {
                                                    Log.Warning(e, shop);
                                                }
                                            }
                                        }, shopSettings.JtlAccess);
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e, shop);
                                    }
                                }
                                else
                                {
                                    string text = "No reactivation because ";
                                    if (!licenceActive)
                                    {
                                        text += "of licence not active";
                                    }
                                    else if (!shopSettings.ShopAktiv)
                                    {
                                        text += "of shop not active";
                                    }
                                    else if (!shopSettings.SyncArtikel)
                                    {
                                        text += "of article sync not active";
                                    }
                                    else if (shopSettings.ShopInsteadOfTrigger <= 0)
                                    {
                                        text += "of shop (wawiDb.kShop) <= 0";
                                    }
                                    else
                                    {
                                        text += "of unknown reason";
                                    }

                                    Log.Info(text);
                                }
                            });
                        }
                        else
                        {
                            Log.Info("no shop background worker because backgroundworker not active");
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread shop background worker");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that, every five minutes and once at start, ends other processes named
        /// DeletionService so only this instance keeps running.
        /// </summary>
        private void GenerateThreadCloseDuplicateApplications()
        {
            try
            {
                threadCloseDuplicateApplications = new Thread(() =>
                {
                    AddTimer(CoreParameter.Minutes(5), () =>
                    {
                        if (stop)
                        {
                            threadCloseDuplicateApplications.Abort();
                        }

                        try
                        {
                            // Waits a random 1 to 119 seconds so two instances started together do
                            // not try to kill each other at the same instant.
                            Thread.Sleep(new Random().Next(1, 120) * 1000);
                            try
                            {
                                Process currentProcess = Process.GetCurrentProcess();
                                if (currentProcess.Id > 0)
                                {
                                    // The current process id is passed so KillProcesses leaves
                                    // this process alone.
                                    ProcessUtils.KillProcesses("DeletionService", new List<int> { currentProcess.Id });
                                }
                            }
                            catch
                            {
                                // ignore
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate close duplicate applications thread");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that regularly resizes the executors' worker counts and stops the
        /// service once the settings no longer allow it to run.
        /// </summary>
        private void GenerateThreadModifyWorker()
        {
            try
            {
                threadModifyWorker = new Thread(() =>
                {
                    Log.Info("Started thread modifyWorker");

                    // The interval comes from CheckProcessIntervallInSeconds in milliseconds, for
                    // example 30 becomes 30000, or 15000 when settings failed to load.
                    AddTimer(Convert.ToInt32(appSettings != null ? appSettings.CheckProcessIntervallInSeconds * 1000 : 15000), () =>
                    {
                        if (stop)
                        {
                            threadModifyWorker.Abort();
                        }

                        try
                        {
                            try
                            {
                                // Settings are reloaded inside ModifyWorkerCount, which also
                                // updates coreAllowedToRun checked next.
                                ModifyWorkerCount();

                                if (!coreAllowedToRun)
                                {
                                    Log.Info("Service isn't anymore allowed to run => call onStop()");
                                    ExceptionUtils.DoCatched(() => stop = true  , false);
                                    if (core != null)
                                    {
                                        // Calls OnStop on the instance saved by the constructor,
                                        // with stop already set so running callbacks give up.
                                        ExceptionUtils.DoCatched(() => core.OnStop(), false);
                                    }
                                }
                            }
                            catch (ThreadAbortException)
                            {
                                Thread.ResetAbort();
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error("Error on adding task to TaskExecutor");
                            Log.Error(e);
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread modifyWorker");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Builds the thread that, every QuickIntervall while the licence is active, takes up to
        /// 100 deletion queue rows per active shop and runs a TaskDeletionQueue for each on its own
        /// thread.
        /// </summary>
        private void GenerateThreadDeletionQueue()
        {
            try
            {
                threadDeletionQueue = new Thread(() =>
                {
                    Log.Info("Started thread deletion queue");

                    List<Task> deleteTasks = new List<Task>();

                    AddTimer(this.coreParameter.QuickIntervall, () =>
                    {
                        if (stop)
                        {
                            threadDeletionQueue.Abort();
                        }
                        // Without an active licence the queue is left untouched and read again on
                        // the next tick.
                        if (!licenceActive)
                            return;

                        try
                        {
                            DatabaseConnector.DoWith(unicorn =>
                            {
                                var shops = UShop.GetActiveShops(unicorn);

                                foreach (var shop in shops)
                                {
                                    try
                                    {
                                        var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);

                                        // At most 100 rows per shop per tick; any further rows
                                        // wait for later ticks.
                                        var entries = unicorn.Select<UDeletionQueue>().Where(UDeletionQueue.Columns.uShopId, shop.Id).Top(100).Execute();

                                        foreach (var entry in entries)
                                        {
                                            try
                                            {
                                                // Each entry runs on a new thread that the task
                                                // records as its worker, so this loop does not wait
                                                // for the task.
                                                new Thread(() =>
                                                {
                                                    TaskDeletionQueue deletionQueue = new TaskDeletionQueue(shop, shopSettings, appSettings, entry);
                                                    deletionQueue.SetWorker(Thread.CurrentThread);
                                                    deletionQueue.Start();
                                                }).Start();
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Warning(e);
                                            }

                                            try
                                            {
                                                // The row is deleted right after its thread starts,
                                                // whatever the task's outcome, so an entry is never
                                                // started twice.
                                                unicorn.Delete(entry).Execute();
                                            }
                                            catch (Exception e)
                                            {
                                                Log.Warning(e);
                                            }

                                            // A 100 ms pause per entry spreads out the threads;
                                            // 100 entries take at least ten seconds per shop.
                                            Thread.Sleep(100);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e);
                                    }
                                }
                            },
                            new UnicornLogin());
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }
                    }, false);
                });
            }
            catch (Exception e)
            {
                Log.Warning("Could not generate thread deletion queue");
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Reloads the thread settings at most every five seconds, then shares threadCount evenly
        /// among syncExecutors and asks each to kill hanging threads and resize.
        /// </summary>
        public static void ModifyWorkerCount()
        {
            try
            {
                // load thread count
                if (syncExecutors != null && syncExecutors.Count > 0)
                {
                    // The reload happens only when there are executors; lastModifyWorkerCountLoad
                    // is updated even after a failed load, so a failing database is retried only
                    // after five seconds.
                    if (lastModifyWorkerCountLoad < DateTime.Now.AddSeconds(-5))
                    {
                        try
                        {
                            DatabaseConnector.DoWithUnicorn(unicorn =>
                            {
                                ApplicationSettings applicationSettings = SettingsConnector.LoadSettings(unicorn);

                                if (applicationSettings != null)
                                {
                                    threadCount = Convert.ToInt32(applicationSettings.ThreadCount);
                                    throttleAction = applicationSettings.ThrottleAction;
                                    // The service may run while either flag is set; only both
                                    // being false stops it.
                                    coreAllowedToRun = applicationSettings.OtherServicesAllowedToRun || applicationSettings.CoreAllowedToRun;
                                }
                            });
                        }
                        catch
                        {
                            // ignore
                        }

                        lastModifyWorkerCountLoad = DateTime.Now;
                    }
                }

                // Example: threadCount 12 over one executor gives 12, over five gives 2.4 rounded
                // to 2; a result below 1 is raised to 1.
                int tasksPerExecutor = Convert.ToInt32(Convert.ToDouble(threadCount) / Convert.ToDouble(syncExecutors.Count));
                if (tasksPerExecutor < 1)
                {
                    tasksPerExecutor = 1;
                }

                foreach (TaskExecutor executor in syncExecutors)
                {
                    try
                    {
                        // Hanging threads are removed before the count is changed, and a failure
                        // in either step is logged without skipping the other executors.
                        executor.KillHangingThreads();
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    try
                    {
                        executor.ModifyWorkerCount(tasksPerExecutor, throttleAction);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Joins every shop id and modulus into a string, for example shop 3 with 20 and shop 5
        /// with 1 give "|3-20||5-1|"; the order follows the dictionary's enumeration.
        /// </summary>
        public static string GetHashFromShopModulo(Dictionary<UShop, int> shopModulos)
        {
            return shopModulos.Aggregate(string.Empty, (current, shopModulo) => current + "|" + shopModulo.Key.Id + "-" + shopModulo.Value + "|");
        }

        /// <summary>
        /// Collects ids per active shop for the given action and calls onShop for each on a new
        /// thread, waits up to a minute for them, then calls onFinished; the run table skips a call
        /// while an identical one is still running.
        /// </summary>
        private void ForEachShop(string type, Dictionary<UShop, int> shopModulo, Draderel.Common.Interface.ActionValue action, Action<int, DatabaseConnector, UShop, ShopSettings> onShop, Action<object> onFinished)
        {
            // Raised and lowered by the per-id threads; the wait loop at the end polls it.
            int onShopWorking = 0;
            DateTime started = DateTime.Now;
            if (stop)
            {
                Log.Verbose("Core service awaiting stop, aborted {0} Task", type);
                return;
            }

            Log.Verbose("{0} Timer fired", type);

            // The key hashes type, action and the modulo string, so the same call with changed
            // modulos counts as a different run.
            long checkHashInt = TextUtils.ExtractDigitsToInt(HashUtils.CalculateMd5Hash(type + action + GetHashFromShopModulo(shopModulo)));

            lock (alreadyRunningLocker)
            {
                try
                {
                    // The whole run table is emptied every ten minutes, which also drops entries
                    // left by runs that never finished.
                    if (alreadyRunningLastClear == null || alreadyRunningLastClear < DateTime.Now.AddMinutes(-10))
                    {
                        alreadyRunningForEachShops.Clear();
                        alreadyRunningLastClear = DateTime.Now;
                    }
                }
                catch
                {
                    // ignore
                }

                if (alreadyRunningForEachShops.ContainsKey(checkHashInt))
                {
                    DateTime dateTime = alreadyRunningForEachShops[checkHashInt];
                    // A matching run younger than five minutes makes this call return; an older
                    // entry is treated as stale and replaced.
                    if (dateTime > DateTime.Now.AddMinutes(-5))
                    {
                        Log.ReleaseVerbose("ForEachShop for type: {0} and action {1} is already running!", type, action);
                        return;
                    }

                    ExceptionUtils.DoCatched(() => alreadyRunningForEachShops.Remove(checkHashInt), false);
                }

                try
                {
                    // Add throws on an existing key, in which case the entry is overwritten with
                    // the current time instead.
                    alreadyRunningForEachShops.Add(checkHashInt, DateTime.Now);
                }
                catch
                {
                    ExceptionUtils.DoCatched(() => alreadyRunningForEachShops[checkHashInt] = DateTime.Now, false);
                }
            }

            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    try
                    {
                        // All shops are read and then filtered, so shops with database shutdown,
                        // inactive shops or suppressed shops get no ids.
                        var shops = unicorn.Select<UShop>().Execute();

                        Log.Info("{0} Shops found", shops.Count);
                        // filter inactive/not found shops
                        List<UShop> filteredShops = new List<UShop>();
                        Dictionary<UShop, ShopSettings> shopSettings = new Dictionary<UShop, ShopSettings>();
                        foreach (UShop shop in shops)
                        {
                            if (stop)
                            {
                                Log.Verbose("Core service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            var shopSetting = SettingsConnector.LoadSettings(unicorn, shop);
                            try
                            {
                                // A shop whose database is shutting down is skipped and gets no
                                // settings entry; a failing check is logged and the shop is still
                                // treated as usable.
                                if (ProcessUtils.GetDatabaseShutdown(shopSetting.JtlAccess.Instance))
                                {
                                    Log.Verbose("Skip shop {0}, database was shutting down", shop.Name);
                                    continue;
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }

                            // Settings are kept for every checked shop, including inactive ones,
                            // so the per-id lookup later finds them.
                            shopSettings[shop] = shopSetting; 

                            // A shop is dropped when it is inactive or when ShopSuppressUntil lies
                            // in the future.
                            if (!shopSetting.ShopAktiv || shopSetting.ShopSuppressUntil > DateTime.Now)
                            {
                                Log.Info("{0} is not active", shop);
                            }
                            else
                            {
                                filteredShops.Add(shop);
                            }
                        }

                        List<ShopId> shopIds = new List<ShopId>();
                        #region PrepareTasks to get correct counter

                        try
                        {
                            foreach (var shop in filteredShops)
                            {
                                // A shop with no modulus entry gets 21.
                                int shopMod = shopModulo.Get(shop, 21);

                                // Ids come from both the article and the variant tables for this
                                // action in Created state; an error in this block keeps the ids
                                // gathered so far.
                                List<long> ids = unicorn.SelectModuloIds<UArtikel>(UArtikel.Columns.kArtikel, shopMod, typeof(Draderel.Common.Artikel).Name, shop, action, StatusValue.Created, 500);
                                List<long> variationIds = unicorn.SelectModuloIds<UVariant>(UVariant.Columns.kArtikel, shopMod, typeof(Draderel.Common.Interface.VakoArtikel).Name, shop, action, StatusValue.Created, 500);

                                Log.ReleaseVerbose("Found {0} {1} tasks for {2}", ids.Count, action, shop);
                                Log.ReleaseVerbose("Found {0} {1} vako tasks for {2}", variationIds.Count, action, shop);

                                foreach (long id in ids)
                                {
                                    shopIds.Add(new ShopId()
                                    {
                                        Shop = shop,
                                        Id = id,
                                    });
                                }

                                // A variant id is added only if that id is not already in the
                                // list for the same shop.
                                foreach (long id in variationIds.Where(id => !shopIds.Exists(x => x.Id == id && x.Shop == shop)))
                                {
                                    shopIds.Add(new ShopId()
                                    {
                                        Shop = shop,
                                        Id = id
                                    });
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Error(e);
                        }

                        #endregion

                        // Shuffling mixes shops so one shop's ids do not all start first.
                        shopIds.Shuffle();
                        Log.ReleaseVerbose("Now adding {0} Tasks", shopIds.Count);

                        // Starting an hour back forces a shutdown check on the first id;
                        // afterwards the check repeats at most every two minutes while shops are
                        // up.
                        DateTime startedDatabaseCheck = DateTime.Now.AddMinutes(-60);
                        int i = 1;
                        foreach (ShopId shopId in shopIds)
                        {
                            Log.Verbose("Adding Tasks for {0} {4} (Id: {1}), {2} / {3}", shopId.Shop, shopId.Id, i++, shopIds.Count, action);
                            if (stop)
                            {
                                Log.Verbose("Core service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            try
                            {
                                try
                                {
                                    // When a shutdown is found the timestamp is not updated, so
                                    // the next id is checked again at once.
                                    if (startedDatabaseCheck < DateTime.Now.AddMinutes(-2))
                                    {
                                        if (ProcessUtils.GetDatabaseShutdown(shopSettings.Get(shopId.Shop, new ShopSettings()).JtlAccess.Instance))
                                        {
                                            Log.Verbose("Skip shop {0}, database was shutting down", shopId.Shop.Name);
                                            continue;
                                        }

                                        startedDatabaseCheck = DateTime.Now;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                try
                                {
                                    // Each id gets its own thread with the shared unicorn
                                    // connection; a shop missing from the settings map gets
                                    // default ShopSettings.
                                    new Thread(() =>
                                    {
                                        // The counter is raised inside the new thread, so it
                                        // counts only threads that have started running.
                                        Interlocked.Increment(ref onShopWorking);
                                        ExceptionUtils.DoCatched(() => { onShop.Invoke((int)shopId.Id, unicorn, shopId.Shop, shopSettings.Get(shopId.Shop, new ShopSettings())); }, false);
                                        Interlocked.Decrement(ref onShopWorking);

                                    }).Start();
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Error(e);
                            }
                        }
                    }
                    catch (DatabaseException e)
                    {
                        Log.Error(e);
                    }
                    catch (Exception e)
                    {
                        Log.Wtf(e);
                    }
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (DatabaseException databaseException)
            {
                Log.Error("Could not read shops");
                Log.Error(databaseException);
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }

            // Waits until no onShop call is running or one minute has passed since this call
            // began, polling every 10 ms, so onFinished may run while slow calls are still adding
            // tasks.
            while (onShopWorking > 0 && DateTime.Now < started.AddMinutes(1))
            {
                Thread.Sleep(10);
            }
            // onFinished runs even after an early break or an exception above, so tasks gathered
            // so far are still handed on.
            onFinished.Invoke(null);

            lock (alreadyRunningLocker)
            {
                try
                {
                    if (alreadyRunningForEachShops.ContainsKey(checkHashInt))
                    {
                        // The timestamp is pushed an hour back before removal, so even if Remove
                        // fails the entry counts as stale and the next run is not blocked.
                        alreadyRunningForEachShops[checkHashInt] = DateTime.Now.AddHours(-1);
                    }
                    
                    alreadyRunningForEachShops.Remove(checkHashInt);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }

        /// <summary>
        /// Simpler overload for per-shop work: the same shop filtering, then onShop once per shop
        /// on a new thread, without the run table, ids or waiting.
        /// </summary>
        private void ForEachShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop)
        {
            if (stop)
            {
                Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
                return;
            }

            Log.Verbose("{0} Timer elapsed", type);

            try
            {
                DatabaseConnector.DoWith(unicorn =>
                {
                    try
                    {
                        var shops = unicorn.Select<UShop>().Execute();

                        Log.Info("{0} Shops found", shops.Count);
                        // filter inactive/not found shops
                        List<UShop> filteredShops = new List<UShop>();
                        // Settings are kept for every shop that passed the shutdown check, active
                        // or not.
                        Dictionary<UShop, ShopSettings> shopSettings = new Dictionary<UShop, ShopSettings>();
                        foreach (UShop shop in shops)
                        {
                            if (stop)
                            {
                                Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            var shopSetting = SettingsConnector.LoadSettings(unicorn, shop);
                            try
                            {
                                if (ProcessUtils.GetDatabaseShutdown(shopSetting.JtlAccess.Instance))
                                {
                                    Log.Verbose("Skip shop {0}, database was shutting down", shop.Name);
                                    continue;
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }

                            shopSettings[shop] = shopSetting;

                            if (!shopSetting.ShopAktiv || shopSetting.ShopSuppressUntil > DateTime.Now)
                            {
                                Log.Info("{0} is not active", shop);
                            }
                            else
                            {
                                filteredShops.Add(shop);
                            }
                        }

                        foreach (UShop shop in filteredShops)
                        {
                            Log.Verbose("Adding Tasks for {0}", shop);
                            if (stop)
                            {
                                Log.Verbose("Deletion service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            try
                            {
                                try
                                {
                                    // The shutdown check is repeated per shop before its thread
                                    // starts, because time has passed since filtering.
                                    if (ProcessUtils.GetDatabaseShutdown(shopSettings.Get(shop, new ShopSettings()).JtlAccess.Instance))
                                    {
                                        Log.Verbose("Skip shop {0}, database was shutting down", shop.Name);
                                        continue;
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }

                                // The thread is not waited for; this method returns while the shop
                                // callbacks may still be running.
                                new Thread(() =>
                                {
                                    ExceptionUtils.DoCatched(() => { onShop.Invoke(unicorn, shop, shopSettings.Get(shop, new ShopSettings())); }, false);
                                }).Start();
                            }
                            catch (Exception e)
                            {
                                Log.Error(e);
                            }
                        }
                    }
                    catch (DatabaseException e)
                    {
                        Log.Error(e);
                    }
                    catch (Exception e)
                    {
                        Log.Wtf(e);
                    }
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException)
            {
                Log.Error("No registry data found");
            }
            catch (DatabaseException databaseException)
            {
                Log.Error("Could not read shops");
                Log.Error(databaseException);
            }
            catch (Exception e)
            {
                Log.Error("Error on adding task to TaskExecutor");
                Log.Error(e);
            }
        }

        /// <summary>
        /// Records the exit code on the service before ending the process with it.
        /// </summary>
        public static void ExitEnvironment(DeletionService deletionService, int exitCode = 0)
        {
            deletionService.ExitCode = exitCode;
            ExitEnvironment(exitCode);
        }

        /// <summary>
        /// Ends the process at once with the given code; finally blocks on other threads do not
        /// run.
        /// </summary>
        public static void ExitEnvironment(int exitCode = 0)
        {
            Environment.Exit(exitCode);
        }

        /// <summary>
        /// FailFast ends the process without running finalizers and writes the message to the
        /// Windows event log.
        /// </summary>
        public static void ExitEnvironment(string exitMessage)
        {
            Environment.FailFast(exitMessage);
        }

        #endregion
    }
}
