/*
 * Runs as a Windows service that loads settings from the unicorn database and registers repeating
 * System.Timers timers. The detection timers queue tasks for each active shop into their own
 * TaskExecutor queues; other timers check the licence, clean up duplicate processes, restart the
 * service on a schedule and collect and upload portal ids at night. Main sets up crash-reporter
 * identity and a process-wide handler for unhandled exceptions, then hands control to
 * ServiceBase.Run, and OnStart starts DoWork on its own thread. DoWork tears down any timers,
 * threads and executors left from an earlier run before building new ones. Three volatile flags
 * are shared: stop halts new work, licenceActive gates the shop tasks, and awaitingRestart makes
 * OnStop launch a restart batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using Draderel;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Scheduler.Executor;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using Draderel.Wawi.JTL.Views;
using static Draderel.Common.GUIUtils;
using static Draderel.Common.Logging.Log;
using static Draderel.Common.Logging.Log.LogLevel;
using static Draderel.Common.CoreParameter;
using static Draderel.Common.UnicornInstance;
using static Draderel.Common.Utils.ExceptionUtils;
using static Draderel.Common.Utils.ProcessUtils;
using static Draderel.Common.Utils.ServiceUtils;
using static Draderel.Licence.Lic;
using Timer = System.Timers.Timer;
using Task = System.Threading.Tasks.Task;

namespace WawiService
{
    // ReSharper disable once InconsistentNaming
    public class WawiService : ServiceBase
    {
        /// <summary>
        /// Static list of the five executors that DoWork creates; DoWork clears it before creating
        /// new ones, so a second run in the same process does not keep the old executors listed.
        /// </summary>
        private static readonly List<TaskExecutor> executors = new List<TaskExecutor>();
        /// <summary>
        /// Guards the timers list. AddTimer adds to it under this lock, and DoWork and OnStop walk
        /// it under the same lock, so a timer added from a generator thread cannot change the list
        /// while it is being stopped and disposed.
        /// </summary>
        private static volatile object timerLocker = new object();
        /// <summary>
        /// Serialises the category counter in GenerateThreadGetChanges, which several shop threads
        /// increment at the same time.
        /// </summary>
        private static volatile object locker = new object();
        /// <summary>
        /// Set by OnStop and by the restart timer, and reset to false by OnStart; ForEachShop and
        /// several timer callbacks read it to stop starting new work.
        /// </summary>
        private volatile bool stop;
        /// <summary>
        /// Set only by the restart timer just before it calls OnStop; when it is true, OnStop ends
        /// by starting the restart batch.
        /// </summary>
        private volatile bool awaitingRestart;
        /// <summary>
        /// Intervals and switches read from parameters.json, built once in the constructor; every
        /// AddTimer interval and the SlaveCore switch come from here.
        /// </summary>
        private volatile CoreParameter coreParameter;
        /// <summary>
        /// Written only by the licence timer and false until its first successful check, so the
        /// deletion, quick, untracked and change timers queue nothing before a licence has been
        /// confirmed active.
        /// </summary>
        private volatile bool licenceActive;
        /// <summary>
        /// Each of these thread fields holds a short-lived thread that only registers its timer and
        /// may start one immediate run; DoWork and OnStop join it for up to 15 seconds and then
        /// abort it.
        /// </summary>
        private volatile Thread threadLicenceCheck;
        private volatile Thread threadGetDeletions;
        private volatile Thread threadGetQuick;
        private volatile Thread threadGetUntracked;
        private volatile Thread threadGetChanges;
        private volatile Thread threadCloseDuplicateApplications;
        private volatile Thread threadRestartApplication;
        private volatile Thread threadCollectPortalId;
        private volatile ApplicationSettings applicationSettings;
        /// <summary>
        /// One executor per kind of detection, each created in DoWork with a second argument of 1;
        /// each Generate... timer queues its tasks into its own executor.
        /// </summary>
        private TaskExecutor executorDetectDeletedArtikel;
        private TaskExecutor executorDetectChangeCache;
        private TaskExecutor executorDetectKategorieChangeCache;
        private TaskExecutor executorDetectQuickChangeCache;
        private TaskExecutor executorDetectUntrackedArtikel;
        /// <summary>
        /// Static so that Main can set it before any service instance exists; DoWork refreshes it
        /// from applicationSettings, and GenerateThreadGetDeletions reads it to decide whether a
        /// deletion timer is registered at all.
        /// </summary>
        private static bool useShopInsteadOfTrigger;
        /// <summary>
        /// Loaded at the start of DoWork and read there for CheckForDuplicateApplications. It is
        /// separate from applicationSettings, which DoWork loads later and which the untracked
        /// timer reads.
        /// </summary>
        private volatile ApplicationSettings appSettings;

        /// <summary>
        /// Both early database reads are best-effort and swallow their failures, so the service
        /// still starts when the unicorn or licence database cannot be reached. The handler
        /// registered next covers exceptions that no other code catches, on any thread, for the
        /// life of the process.
        /// </summary>
        public static void Main()
        {
            // Captured by the unhandled-exception handler below, which reloads it when it needs
            // settings. If this first load fails it stays null until then.
            ApplicationSettings appSettings = null;
            try
            {
                DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                {
                    appSettings = SettingsConnector.LoadSettings(unicorn);
                    useShopInsteadOfTrigger = appSettings.UseShopInsteadOfTrigger;
                }, new UnicornLogin());
            }
            catch
            {
                // ignored
            }

            try
            {
                DatabaseConnector.DoWith(delegate (DatabaseConnector licence)
                {
                    // GetEMail is called twice, once as the guard and once for the value. Without
                    // an email address the crash-reporter identity stays unset.
                    if (TextUtils.HasContent(GetEMail(licence)))
                    {
                        Raygun.EMail = GetEMail(licence);
                        Raygun.Identifier = GetLicence(licence);
                        Raygun.FullName = $"{GetFirma(licence)} ({GetInhaber(licence)}), KdNr: {GetKdNr(licence)}";
                    }
                }, new LicenceLogin());
            }
            catch
            {
                // ignored
            }

            // Branches on the exception type. Socket errors are sorted by pinging, thread aborts
            // and interrupts are reset and dropped, a missing file sends a warning mail and ends
            // the process, and an InvalidOperationException about enumeration turns off image
            // sorting. Only the final branch logs at the highest level and calls Raygun.Send, so
            // an InvalidOperationException whose message lacks "enumeration" is neither logged nor
            // reported.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                // This is an exact type comparison, so a subclass of SocketException does not take
                // this branch and falls through to the checks below.
                if (args.ExceptionObject.GetType() == typeof(SocketException))
                {
                    // Up to four pings, each with a 500 ms timeout, decide which warning is
                    // written. A success on the first, second or third ping logs "Server was
                    // unreachable" with the address taken from the message. After three failures
                    // only a failed fourth ping logs the no-internet warning, so a success on the
                    // fourth try logs nothing. Example: fail, fail, success reaches the else under
                    // the second check and logs server unreachable.
                    var status = IPStatus.Unknown;

                    try
                    {
                        var ping = new Ping();
                        var pingReply = ping.Send("google.de", 500);
                        if (pingReply != null)
                        {
                            status = pingReply.Status;
                        }
                    }
                    catch
                    {
                        //
                    }

                    if (status == IPStatus.Success)
                    {
                        var serverUnreachableInfo = "unknown";

                        try
                        {
                            var socketException = args.ExceptionObject as SocketException;
                            if (socketException != null)
                                serverUnreachableInfo = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                        }
                        catch
                        {
                            //
                        }

                        Warning("WawiService", "Server was unreachable: " + serverUnreachableInfo);
                    }
                    else
                    {
                        // Reached only after the first ping failed; this is the second attempt.
                        try
                        {
                            var ping = new Ping();
                            var pingReply = ping.Send("google.de", 500);
                            if (pingReply != null)
                            {
                                status = pingReply.Status;
                            }
                        }
                        catch
                        {
                            //
                        }

                        if (status != IPStatus.Success)
                        {
                            try
                            {
                                var ping = new Ping();
                                var pingReply = ping.Send("google.de", 500);
                                if (pingReply != null)
                                {
                                    status = pingReply.Status;
                                }
                            }
                            catch
                            {
                                //
                            }

                            // The first three pings failed, so the result of a fourth decides
                            // whether the no-internet warning is written.
                            if (status != IPStatus.Success)
                            {
                                try
                                {
                                    var ping = new Ping();
                                    var pingReply = ping.Send("google.de", 500);
                                    if (pingReply != null)
                                    {
                                        status = pingReply.Status;
                                    }
                                }
                                catch
                                {
                                    //
                                }

                                if (status != IPStatus.Success)
                                    Warning("WawiService", "No connection to the Internet is currently available.");
                            }
                            else
                            {
                                var serverUnreachableInfo = "unknown";

                                try
                                {
                                    var socketException = args.ExceptionObject as SocketException;
                                    if (socketException != null)
                                        serverUnreachableInfo = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                                }
                                catch
                                {
                                    //
                                }

                                Warning("WawiService", "Server was unreachable: " + serverUnreachableInfo);
                            }
                        }
                        else
                        {
                            var serverUnreachableInfo = "unknown";

                            try
                            {
                                var socketException = args.ExceptionObject as SocketException;
                                if (socketException != null)
                                    serverUnreachableInfo = Regex.Replace(socketException.Message, @"[^-?\d+\.\:]", string.Empty);
                            }
                            catch
                            {
                                //
                            }

                            Warning("WawiService", "Server was unreachable: " + serverUnreachableInfo);
                        }
                    }

                    // A socket error returns here, so it never reaches the reporting branch at the
                    // end and is never sent to Raygun.
                    return;
                }

                // The stop and restart paths call Abort on the worker threads; aborts and
                // interrupts that arrive here are reset and dropped without logging or reporting.
                if (args.ExceptionObject is ThreadAbortException ||
                    args.ExceptionObject is ThreadInterruptedException)
                {
                    Thread.ResetAbort();
                    return;
                }

                // A missing file is treated as a broken installation. The handler warns, mails the
                // addresses in MailWarningMail with manual repair steps, and ends the process with
                // exit code 0 whether or not the mail was sent.
                if (args.ExceptionObject is FileNotFoundException)
                {
                    Warning("Some files are missing, please update unicorn 2 manually: updates.example/manuellupdaten");

                    // Settings are reloaded because the copy captured in Main may be null or
                    // stale. If this load fails and Main's copy is null, the mail is skipped but
                    // the exit below still runs.
                    try
                    {
                        DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                        {
                            appSettings = SettingsConnector.LoadSettings(unicorn);
                        }, new UnicornLogin());
                    }
                    catch
                    {
                        //
                    }

                    if (appSettings != null)
                    {
                        try
                        {
                            // The German text asks the reader to stop both services, exclude the
                            // program directory from virus scanning, update manually and then
                            // restart the machine. The directory is filled in from
                            // UnicornEnvironment.LocalPath.
                            string mailText = string.Empty;
                            var mailTextBuilder = new StringBuilder();
                            mailTextBuilder.AppendLine(string.Format("Sehr geehrter Anwender, sehr geehrte Anwenderin,"));
                            mailTextBuilder.AppendLine(string.Format(""));
                            mailTextBuilder.AppendLine(string.Format("unicorn 2 hat festgestellt, dass Programmdateien fehlen oder blockiert wurden, bzw. in Quarantäne verschoben wurden."));
                            mailTextBuilder.AppendLine(string.Format("Um einen reibungslosen Abgleich mit den angebundenen Marktplätzen sicherstellen zu können, führen Sie bitte folgende"));
                            mailTextBuilder.AppendLine(string.Format("Anleitung auf dem PC / Server aus, wo unicorn 2 installiert ist / ausgeführt wird:"));
                            mailTextBuilder.AppendLine(string.Format(""));
                            mailTextBuilder.AppendLine(string.Format("1. Halten Sie beide unicorn 2 Dienste an und schließen Sie die etwaige offene unicorn 2 Konfigurationsoberfläche"));
                            mailTextBuilder.AppendLine(string.Format("2. Fügen Sie das komplette unicorn 2 Programmverzeichnis als Ausnahme in Ihren AntiViren - Programmen hinzu"));
                            mailTextBuilder.AppendLine(string.Format("   ({0})", UnicornEnvironment.LocalPath));
                            mailTextBuilder.AppendLine(string.Format("3. Updaten Sie unicorn 2 nach folgender Anleitung: http://updates.example/manuellupdaten"));
                            mailTextBuilder.AppendLine(string.Format(""));
                            mailTextBuilder.AppendLine(string.Format("Abschließend starten Sie den betroffenen PC / Server einmal neu, danach sollten die Abgleiche wieder wie gewohnt ausgeführt werden."));
                            mailTextBuilder.AppendLine(string.Format(""));
                            mailTextBuilder.AppendLine(string.Format("Mit freundlichen Grüßen"));
                            mailTextBuilder.AppendLine(string.Format("und den besten Wünschen,"));
                            mailTextBuilder.AppendLine(string.Format(""));
                            mailTextBuilder.AppendLine(string.Format("Ihr Support-Team"));
                            mailText = mailTextBuilder.ToString();

                            // MailWarningMail may hold several addresses separated by ';'. When a
                            // ';' is present, only the pieces that contain '@' are kept, each
                            // trimmed; otherwise the whole value is used untrimmed. Example: two
                            // addresses followed by a trailing ';' give two recipients, and the
                            // empty piece after the last ';' is dropped. A null MailWarningMail
                            // throws here, and the catch skips the mail.
                            var mails = new List<string>();
                            if (appSettings.MailWarningMail.Contains(";"))
                            {
                                foreach (string mail in appSettings.MailWarningMail.Split(';'))
                                {
                                    if (mail.Contains("@"))
                                        mails.Add(mail.Replace(";", string.Empty).Trim());
                                }
                            }
                            else
                                mails.Add(appSettings.MailWarningMail);

                            // The mail is sent synchronously. Any failure, including a refused
                            // login, is swallowed so that the process exit below still happens.
                            new Mailer()
                            {
                                from = "noreply@mail.example",
                                to = mails,
                                subject = "unicorn 2 - bitte manuell updaten!",
                                textHtml = string.Empty,
                                textPlain = mailText,
                                server = "smtp.mail.example",
                                port = 587,
                                login = "<SMTP_LOGIN>",
                                pass = "<SMTP_PASSWORD>"
                            }.Send();
                        }
                        catch
                        {
                            //
                        }
                    }

                    // The process ends with exit code 0 even though an error led here.
                    ExitEnvironment(0);
                    return;
                }

                // Only an InvalidOperationException whose lower-cased message contains
                // "enumeration" is acted on. In that case SortImages is set to false and saved
                // under the "Core" key. The failed cast is wrapped in DoCatched so ioe simply
                // stays null.
                if (args.ExceptionObject is InvalidOperationException)
                {
                    InvalidOperationException ioe = null;
                    DoCatched(() => ioe = args.ExceptionObject as InvalidOperationException);

                    try
                    {
                        if (ioe != null && ioe.Message.ToLower().Contains("enumeration"))
                        {
                            DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                            {
                                appSettings = SettingsConnector.LoadSettings(unicorn);
                                if (appSettings != null)
                                {
                                    appSettings.SortImages = false;
                                    SettingsConnector.SaveSettings(unicorn, "Core", appSettings, true);
                                }
                            }, new UnicornLogin());
                        }
                    }
                    catch
                    {
                        //
                    }
                }
                else
                {
                    // Every remaining exception type is logged and sent to Raygun, using the
                    // identity filled in at startup when that succeeded.
                    Wtf("WawiService", "Unhandled Exception");
                    Wtf(args.ExceptionObject as Exception);

                    Raygun.Send(args.ExceptionObject as Exception);
                }
            };
            Method();

            try
            {
                Info("Running wawi service");
                // Run blocks while the service is hosted. Database and other exceptions that
                // escape it are logged and rethrown, so the process ends with the failure.
                Run(new WawiService());
            }
            catch (DatabaseException esql)
            {
                Error(esql);
                throw;
            }
            catch (Exception excp)
            {
                Wtf(excp);
                throw;
            }
        }

        //#########################################################################################################

        private volatile List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Reads parameters.json from the directory of the executing assembly. An empty location, a
        /// missing file, or a read or parse error all leave coreParameterFile null, and
        /// CoreParameter is then built from null.
        /// </summary>
        public WawiService()
        {
            Method();

            Info("Creating wawi service");

            ServiceName = "draderelwawi";

            CoreParameterFile coreParameterFile = null;
            try
            {
                var exePath = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(exePath))
                {
                    var directory = Path.GetDirectoryName(exePath);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        // The path is built from the assembly's own directory, not the current
                        // working directory.
                        var path = Path.Combine(directory, "parameters.json");

                        if (File.Exists(path))
                        {
                            var reader = new StreamReader(path);
                            coreParameterFile = Newtonsoft.Json.JsonConvert.DeserializeObject<CoreParameterFile>(reader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Warning("Could not load parameter file: {0}", e.Message);
                Warning(e);
            }

            // Runs whether or not parsing succeeded, so coreParameter is set once the constructor
            // returns.
            coreParameter = new CoreParameter(coreParameterFile);

            Info("Created wawi service");
        }

        /// <summary>
        /// If the GUI is already running, the process exits with code 5 before any work starts.
        /// Otherwise a background watcher checks again after 60 seconds, and DoWork starts on its
        /// own thread so that OnStart returns quickly to the service controller.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Method(args.Select(s => (object)s).ToArray());

            Info("Starting wawi service");

            stop = false;

            if (IsGuiRunning())
            {
                Warning("Cant start service while GUI is running, close GUI first.");
                Environment.Exit(5);
            }

            try
            {
                // The watcher is a background thread, so it does not keep the process alive. It
                // checks once and calls OnStop if the GUI has appeared by then.
                new Thread(() =>
                {
                    Thread.CurrentThread.IsBackground = true;
                    // dont call some minutes after service is started
                    Thread.Sleep(60000);

                    if (IsGuiRunning())
                    {
                        Info("GUI is running, stop wawi service now");
                        OnStop();
                    }
                }).Start();
            }
            catch
            {
                //
            }

            // These catch clauses only see failures in creating or starting the thread. An
            // exception thrown inside DoWork goes to the unhandled-exception handler registered in
            // Main.
            try
            {
                new Thread(() =>
                {
                    DoWork(this);
                }).Start();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (DatabaseException esql)
            {
                Error(esql);
                throw;
            }
            catch (Exception e)
            {
                Wtf(e);
                throw;
            }
        }

        /// <summary>
        /// Builds the whole runtime from scratch each time it runs, in this order: load
        /// appSettings, stop and dispose old timers, join and abort old threads, clear the
        /// executors, load applicationSettings and apply proxy and HTTP limits, create and start
        /// five executors, start the licence thread, pause two seconds, then start the remaining
        /// generator threads. Starting the licence thread first and the others at least two seconds
        /// later gives the licence check's immediate run a head start in setting licenceActive.
        /// </summary>
        private static void DoWork(WawiService service)
        {
            try
            {
                // A failure here is logged and the method continues. appSettings then keeps its
                // earlier value, and if that is null the duplicate-process check below is switched
                // on.
                DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                {
                    try
                    {
                        DoCatched(() => service.appSettings = SettingsConnector.LoadSettings(unicorn));
                    }
                    catch (DatabaseException excp)
                    {
                        Error(excp);
                    }
                    catch (Exception excp)
                    {
                        Wtf(excp);
                    }
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException)
            {
                Error("No registry data found");
            }
            catch (DatabaseException excp)
            {
                Error("Could not read shops");
                Error(excp);
            }
            catch (Exception excp)
            {
                Error("Error on adding task to TaskExecutor");
                Error(excp);
            }

            // Each timer is stopped, closed and disposed inside its own DoCatched, so one failing
            // timer does not leave the others running. The list is then emptied before AddTimer
            // fills it again.
            if (service.timers != null)
            {
                try
                {
                    lock (timerLocker)
                    {
                        foreach (var timer in service.timers)
                        {
                            DoCatched(() => timer.Stop());
                            DoCatched(() => timer.Close());
                            DoCatched(() => timer.Dispose());
                        }

                        DoCatched(() => service.timers.Clear());
                    }
                }
                catch
                {
                    // ignored
                }
            }

            // Each generator thread gets up to 15 seconds before it is aborted. These threads end
            // right after registering their timer, so the join normally returns at once. The field
            // is set to null so that the matching Generate... call below creates a new thread.
            if (service.threadCloseDuplicateApplications != null)
            {
                try
                {
                    service.threadCloseDuplicateApplications.Join(15000);
                    service.threadCloseDuplicateApplications.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadCloseDuplicateApplications = null);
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
                    //
                }

                DoCatched(() => service.threadLicenceCheck = null);
            }

            if (service.threadGetDeletions != null)
            {
                try
                {
                    service.threadGetDeletions.Join(15000);
                    service.threadGetDeletions.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadGetDeletions = null);
            }


            if (service.threadGetQuick != null)
            {
                try
                {
                    service.threadGetQuick.Join(15000);
                    service.threadGetQuick.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadGetQuick = null);
            }

            if (service.threadGetUntracked != null)
            {
                try
                {
                    service.threadGetUntracked.Join(15000);
                    service.threadGetUntracked.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadGetUntracked = null);
            }

            if (service.threadGetChanges != null)
            {
                try
                {
                    service.threadGetChanges.Join(15000);
                    service.threadGetChanges.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadGetChanges = null);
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
                    //
                }

                DoCatched(() => service.threadRestartApplication = null);
            }

            if (service.threadCollectPortalId != null)
            {
                try
                {
                    service.threadCollectPortalId.Join(15000);
                    service.threadCollectPortalId.Abort();
                }
                catch (ThreadAbortException)
                {
                    Thread.ResetAbort();
                }
                catch
                {
                    //
                }

                DoCatched(() => service.threadCollectPortalId = null);
            }

            // The executor references and the static list are cleared before new executors are
            // created further down, so timers registered in this run queue only into the new set.
            service.executorDetectDeletedArtikel = null;
            service.executorDetectChangeCache = null;
            service.executorDetectKategorieChangeCache = null;
            service.executorDetectQuickChangeCache = null;
            service.executorDetectUntrackedArtikel = null;

            executors.Clear();

            try
            {
                // A second settings load, into applicationSettings. It also refreshes
                // useShopInsteadOfTrigger and sets proxy and HTTP limits through static ProxyUtils
                // and ApiRequest members, which affect the whole process. Each ApiRequest
                // assignment sits in its own DoCatched, so a Timeout that Convert.ToInt32 cannot
                // parse does not stop the other three from being set.
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    service.applicationSettings = SettingsConnector.LoadSettings(unicorn);
                    useShopInsteadOfTrigger = service.applicationSettings.UseShopInsteadOfTrigger;

                    try
                    {
                        // A failing proxy assignment is ignored, and the proxy log line is then
                        // skipped.
                        ProxyUtils.DefaultProxy = service.applicationSettings.Proxy;
                        if (ProxyUtils.Host != null)
                        {
                            Info("Using proxy {0}:{1}", ProxyUtils.Host, ProxyUtils.Port);
                        }
                    }
                    catch (Exception)
                    {
                        //
                    }

                    DoCatched(() => ApiRequest.Timeout = Convert.ToInt32(service.applicationSettings.Timeout));
                    DoCatched(() => ApiRequest.ParallelConnectionLimit = Convert.ToInt32(service.applicationSettings.ParallelConnection));
                    DoCatched(() => ApiRequest.UseNagleAlgorithm = service.applicationSettings.UseNagleAlgorithm);
                    DoCatched(() => ApiRequest.Expect100Continue = service.applicationSettings.Expect100Continue);
                });
            }
            catch (KeyNotFoundException)
            {
                // A missing registry entry or a database error here is logged, and startup
                // continues: the executors and threads below are still created.
                Error("No registry data found");
            }
            catch (DatabaseException excp)
            {
                Error("Could not read upspeed setting / could not set modulos");
                Error(excp);
            }

            // Every executor is added to the static list and started before any generator thread
            // exists, so the tasks queued by the timers' immediate first runs have a running
            // executor.
            service.executorDetectDeletedArtikel = new TaskExecutor("ExecutorDetectDeletedArtikel", 1);
            executors.Add(service.executorDetectDeletedArtikel);
            service.executorDetectDeletedArtikel.StartUp();

            service.executorDetectChangeCache = new TaskExecutor("ExecutorDetectChangeCache", 1);
            executors.Add(service.executorDetectChangeCache);
            service.executorDetectChangeCache.StartUp();

            service.executorDetectQuickChangeCache = new TaskExecutor("ExecutorDetectQuickChangeCache", 1);
            executors.Add(service.executorDetectQuickChangeCache);
            service.executorDetectQuickChangeCache.StartUp();

            service.executorDetectKategorieChangeCache = new TaskExecutor("ExecutorDetectKategorieChangeCache", 1);
            executors.Add(service.executorDetectKategorieChangeCache);
            service.executorDetectKategorieChangeCache.StartUp();

            service.executorDetectUntrackedArtikel = new TaskExecutor("ExecutorDetectUntrackedArtikel", 1);
            executors.Add(service.executorDetectUntrackedArtikel);
            service.executorDetectUntrackedArtikel.StartUp();

            // The Generate... methods leave the field null when creating the thread fails, so the
            // null check skips that thread and logs no start message.
            service.GenerateThreadLicenceCheck();
            if (service.threadLicenceCheck != null)
            {
                Info("Starting thread licence check");
                service.threadLicenceCheck.Start();
            }

            // sleep two seconds, so if core was started, its iniializing periphery-modules
            Thread.Sleep(2000);

            // Duplicate-process cleanup runs when CheckForDuplicateApplications is set, and also
            // when appSettings could not be loaded at all.
            if (service.appSettings == null || service.appSettings.CheckForDuplicateApplications)
            {
                service.GenerateThreadCloseDuplicateApplications();
                if (service.threadCloseDuplicateApplications != null)
                {
                    Info("Starting close duplicate applications");
                    service.threadCloseDuplicateApplications.Start();
                }
            }

            service.GenerateThreadGetDeletions();
            if (service.threadGetDeletions != null)
            {
                Info("Starting thread wawi get deletions");
                service.threadGetDeletions.Start();
            }

            service.GenerateThreadGetQuick();
            if (service.threadGetQuick != null)
            {
                Info("Starting thread get quick");
                service.threadGetQuick.Start();
            }

            service.GenerateThreadGetUntracked();
            if (service.threadGetUntracked != null)
            {
                Info("Starting thread get untracked");
                service.threadGetUntracked.Start();
            }

            service.GenerateThreadGetChanges();
            if (service.threadGetChanges != null)
            {
                Info("Starting thread get changes");
                service.threadGetChanges.Start();
            }

            // The restart timer is registered without an immediate run, so the first restart comes
            // only after a full ServicesRestartIntervall.
            service.GenerateThreadRestartApplication();
            if (service.threadRestartApplication != null)
            {
                Info("Starting thread restart application");
                service.threadRestartApplication.Start();
            }

            // The portal collection thread is started last; its timer fires right away, but the
            // callback only does work inside the night window.
            service.GenerateThreadCollectPortalId();
            if (service.threadCollectPortalId != null)
            {
                Info("Starting thread collect portal id");
                service.threadCollectPortalId.Start();
            }
        }

        //#########################################################################################################

        protected override void OnStop()
        {
            // Sets stop first so that ForEachShop and the callbacks that test the flag start no
            // new work. It then stops and disposes the timers and joins and aborts each worker
            // thread, each join waiting up to 15 seconds. Besides the service controller, the GUI
            // watcher, the licence timer on failure and the restart timer also call this method;
            // in the restart case awaitingRestart is set and the restart batch is started at the
            // end.
            Info("Stopping wawi service");
            Method();

            DoCatched(() => stop = true);

            try
            {
                Info("Stopping timers");
                // The loop runs under timerLocker, so a generator thread cannot add a timer while
                // the list is being walked.
                if (timers != null)
                {
                    lock (timerLocker)
                    {
                        foreach (var timer in timers)
                        {
                            DoCatched(() => timer.Stop());
                            DoCatched(() => timer.Close());
                            DoCatched(() => timer.Dispose());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Warning(e);
            }

            try
            {
                threadLicenceCheck?.Join(15000);
                threadLicenceCheck?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            try
            {
                threadCloseDuplicateApplications?.Join(15000);
                threadCloseDuplicateApplications?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }


            try
            {
                threadGetDeletions?.Join(15000);
                threadGetDeletions?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            try
            {
                threadGetQuick?.Join(15000);
                threadGetQuick?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            try
            {
                threadGetUntracked?.Join(15000);
                threadGetUntracked?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            try
            {
                threadGetChanges?.Join(15000);
                threadGetChanges?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            try
            {
                threadRestartApplication?.Join(15000);
                threadRestartApplication?.Abort();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {
                //
            }

            Info("Stopped wawi service");

            // Only a stop set off by the restart timer gets here. The batch at
            // RestartWawiServicePath is created by CreateRestartWawiServiceBatch when it is
            // missing, and is then started as a separate process.
            if (awaitingRestart)
                try
                {
                    Info($"Restart wawi service ({InstanceName})...");

                    if (!File.Exists(RestartWawiServicePath))
                    {
                        DoCatched(CreateRestartWawiServiceBatch);
                    }

                    // A failure to create or start the batch is swallowed, and the service then
                    // stays stopped.
                    var p = new Process();
                    p.StartInfo = new ProcessStartInfo()
                    {
                        CreateNoWindow = false,
                        FileName = RestartWawiServicePath,
                        LoadUserProfile = false,
                        UseShellExecute = false,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Verb = "runas"
                    };
                    p.Start();
                }
                catch (Exception)
                {
                    //
                }
        }

        //#########################################################################################################

        public void TestStart()
        {
            // TestStart and TestStop are public and run OnStart and OnStop outside the service
            // controller; TestStart passes an empty argument array.
            OnStart(new string[0]);
        }

        public void TestStop()
        {
            OnStop();
        }

        //#########################################################################################################

        private void AddTimer(int intervall, Action action, bool executeNow = false)
        {
            // Registers a repeating timer that runs action every intervall milliseconds on a
            // thread-pool thread. An intervall of zero or less registers nothing and also skips
            // the immediate run. With executeNow the action also runs once right away on a new
            // thread, so the first run does not wait a full interval. The timer keeps ticking
            // whether or not the previous call has finished, so a slow action can overlap with its
            // next tick.
            if (intervall > 0)
            {
                var timer = new Timer(intervall)
                {
                    AutoReset = true
                };
                timer.Elapsed += (sender, args) => { action.Invoke(); };

                if (timers == null)
                {
                    timers = new List<Timer>();
                }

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

        //#########################################################################################################

        private void GenerateThreadLicenceCheck()
        {
            try
            {
                // Registers the licence timer at coreParameter.LizenzIntervall with an immediate
                // run. Each run opens the unicorn and licence databases one inside the other,
                // reads the first ULicence row and updates licenceActive. A missing row, an error
                // while reading or decrypting it, or a failed connection clears the flag and shuts
                // the service down. A row whose decrypted Active value is not "Y" only clears the
                // flag, so detection pauses until a later run finds the licence active again.
                threadLicenceCheck = new Thread(() =>
                {
                    Info("Started thread licence check");
                    AddTimer(coreParameter.LizenzIntervall, () =>
                    {
                        if (stop)
                        {
                            threadLicenceCheck.Abort();
                        }

                        try
                        {
                            DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                            {
                                DatabaseConnector.DoWith(delegate (DatabaseConnector licence)
                                {
                                    try
                                    {
                                        try
                                        {
                                            // ExecuteFirst yields null when no licence row exists;
                                            // that case is handled as manipulation and leads to
                                            // shutdown.
                                            var u = licence.Select<ULicence>().ExecuteFirst();
                                            if (u == null)
                                            {
                                                licenceActive = false;
                                                Error("Licence was manipulated, initiate shutdown.");

                                                // The same shutdown sequence is repeated in each
                                                // failure branch below. It reloads settings, clears
                                                // CoreAllowedToRun and OtherServicesAllowedToRun,
                                                // sets LastRessourcesCheck, saves under the
                                                // "ProcessUtils" key and calls OnStop. Saving is
                                                // best-effort, and OnStop runs even if saving fails.
                                                try
                                                {
                                                    DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                                    {
                                                        var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                        if (appSettings != null)
                                                        {
                                                            appSettings.CoreAllowedToRun = false;
                                                            appSettings.OtherServicesAllowedToRun = false;
                                                            appSettings.LastRessourcesCheck = DateTime.Now;

                                                            DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                                        }
                                                    });
                                                }
                                                catch
                                                {
                                                    //
                                                }

                                                OnStop();
                                            }
                                            else if (!Crypter.Decrypt(u.Active).Equals("Y"))
                                            {
                                                // An inactive licence is logged prominently but does
                                                // not stop the service; clearing licenceActive is
                                                // enough to hold back the detection timers.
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
                                            // Any exception from the select or from decrypting
                                            // Active lands here and is treated like a missing
                                            // licence row.
                                            licenceActive = false;
                                            Error(excp);
                                            Error("Licence was manipulated, initiate shutdown.");

                                            try
                                            {
                                                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                                {
                                                    var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                    if (appSettings != null)
                                                    {
                                                        appSettings.CoreAllowedToRun = false;
                                                        appSettings.OtherServicesAllowedToRun = false;
                                                        appSettings.LastRessourcesCheck = DateTime.Now;

                                                        DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                                    }
                                                });
                                            }
                                            catch
                                            {
                                                //
                                            }

                                            OnStop();
                                        }
                                    }
                                    catch (DatabaseException excp)
                                    {
                                        licenceActive = false;

                                        Error("Could not validate licence, initiate shutdown.");
                                        Error(excp);

                                        try
                                        {
                                            DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                            {
                                                var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                if (appSettings != null)
                                                {
                                                    appSettings.CoreAllowedToRun = false;
                                                    appSettings.OtherServicesAllowedToRun = false;
                                                    appSettings.LastRessourcesCheck = DateTime.Now;

                                                    DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                                }
                                            });
                                        }
                                        catch
                                        {
                                            //
                                        }

                                        OnStop();
                                    }
                                    catch (Exception excp)
                                    {
                                        licenceActive = false;
                                        Error("Could not validate licence, initiate shutdown.");
                                        Wtf(excp);

                                        try
                                        {
                                            DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                            {
                                                var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                                if (appSettings != null)
                                                {
                                                    appSettings.CoreAllowedToRun = false;
                                                    appSettings.OtherServicesAllowedToRun = false;
                                                    appSettings.LastRessourcesCheck = DateTime.Now;

                                                    DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                                }
                                            });
                                        }
                                        catch
                                        {
                                            //
                                        }

                                        OnStop();
                                    }
                                }, new LicenceLogin());
                            }, new UnicornLogin());
                        }
                        catch (ThreadAbortException)
                        {
                            // An abort that arrives during a check is reset, and that run ends
                            // without changing licenceActive.
                            Thread.ResetAbort();
                        }
                        catch (DatabaseException excp)
                        {
                            // A failure to open either database is treated like an invalid
                            // licence. This stop does not set awaitingRestart, so no restart batch
                            // is started and the service stays stopped.
                            licenceActive = false;
                            Error("Could not connect to unicorn/licence database, initiate shutdown.");
                            Error(excp);

                            try
                            {
                                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                {
                                    var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (appSettings != null)
                                    {
                                        appSettings.CoreAllowedToRun = false;
                                        appSettings.OtherServicesAllowedToRun = false;
                                        appSettings.LastRessourcesCheck = DateTime.Now;

                                        DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                    }
                                });
                            }
                            catch
                            {
                                //
                            }

                            OnStop();
                        }
                        catch (Exception excp)
                        {
                            licenceActive = false;
                            Wtf("Could not connect to unicorn/licence database, initiate shutdown.");
                            Wtf(excp);

                            try
                            {
                                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicornIntern)
                                {
                                    var appSettings = SettingsConnector.LoadSettings(unicornIntern);
                                    if (appSettings != null)
                                    {
                                        appSettings.CoreAllowedToRun = false;
                                        appSettings.OtherServicesAllowedToRun = false;
                                        appSettings.LastRessourcesCheck = DateTime.Now;

                                        DoCatched(() => SettingsConnector.SaveSettings(unicornIntern, "ProcessUtils", appSettings, true));
                                    }
                                });
                            }
                            catch
                            {
                                //
                            }

                            OnStop();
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

        //#########################################################################################################

        private void GenerateThreadCloseDuplicateApplications()
        {
            try
            {
                // Duplicate cleanup runs every five minutes and once right away. Each run first
                // sleeps a random 1 to 119 seconds, because Random.Next leaves out its upper bound
                // of 120, and then calls KillProcesses for "WawiService", passing the current
                // process id in the id list. Because of the random delay, instances started at the
                // same moment do not run the check together.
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
                            // The sleep holds a thread-pool thread for up to 119 seconds per run.
                            Thread.Sleep(new Random().Next(1, 120) * 1000);
                            try
                            {
                                var currentProcess = Process.GetCurrentProcess();
                                // Only a positive process id is passed on; otherwise KillProcesses
                                // is not called in that run.
                                if (currentProcess.Id > 0)
                                    KillProcesses("WawiService", new List<int>() { currentProcess.Id });
                            }
                            catch
                            {
                                //
                            }
                        }
                        catch (Exception e)
                        {
                            Warning(e);
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate close duplicate applications thread");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadGetDeletions()
        {
            try
            {
                // A deletion timer is registered only when useShopInsteadOfTrigger is true at the
                // moment this thread runs. Otherwise the thread ends without a timer, and no
                // deletion tasks are queued until DoWork runs again with the flag set.
                threadGetDeletions = new Thread(() =>
                {
                    Info("Started thread get deletions");
                    if (useShopInsteadOfTrigger)
                    {
                        AddTimer(coreParameter.DetectDeletionsIntervall, () =>
                        {
                            if (stop)
                            {
                                threadGetDeletions.Abort();
                            }

                            // The callback runs once per dispatched shop, each on its own thread
                            // from ForEachShop. It requires an active licence and a shop that is
                            // active and syncs articles.
                            ForEachShop("Artikel", (unicorn, shop, shopSettings) =>
                            {
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                                {
                                    // Deletion detection needs the quick time spans to be in
                                    // range; the quick and change timers accept quick or lazy
                                    // spans, and the untracked timer accepts only lazy spans.
                                    if (!shopSettings.QuickTimeSpans.IsInRange())
                                    {
                                        Verbose("Detect deleted articles was suppressed for shop {0}, because of runtime settings", shop.Name);
                                        return;
                                    }

                                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                    {
                                        ReleaseVerbose($"Detect deleted articles was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                        return;
                                    }

                                    // Deletion and untracked tasks are queued together with the
                                    // unicorn connector, while the quick and change tasks are
                                    // queued without one.
                                    executorDetectDeletedArtikel.AddTask(unicorn,
                                        new TaskDetectDeletions());
                                }
                            });
                        }, true);
                    }
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread get deletions");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadGetQuick()
        {
            try
            {
                // Quick detection uses DetectCacheIntervall, the same interval as the change
                // timer, but queues TaskDetectChangeCache(true, false) into its own executor, so
                // quick runs do not wait behind full change runs.
                threadGetQuick = new Thread(() =>
                {
                    Info("Started thread get quick");
                    AddTimer(coreParameter.DetectCacheIntervall, () =>
                    {
                        if (stop)
                        {
                            threadGetQuick.Abort();
                        }

                        ForEachShop("Artikel", (unicorn, shop, shopSettings) =>
                        {
                            if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                            {
                                // Skipped only when both the quick and the lazy time spans are out
                                // of range.
                                if (!shopSettings.QuickTimeSpans.IsInRange()
                                    && !shopSettings.LazyTimeSpans.IsInRange())
                                {
                                    Verbose("Detect quick changed articles was suppressed for shop {0}, because of runtime settings", shop.Name);
                                    return;
                                }

                                if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                {
                                    ReleaseVerbose($"Detect quick changed articles was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                    return;
                                }

                                executorDetectQuickChangeCache.AddTask(new TaskDetectChangeCache(true, false));
                            }
                        });
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread get quick");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadGetUntracked()
        {
            try
            {
                threadGetUntracked = new Thread(() =>
                {
                    Info("Started thread get untracked");
                    // On a slave core this thread ends without registering a timer, so no
                    // untracked detection runs at all.
                    if (!this.coreParameter.SlaveCore)
                    {
                        AddTimer(coreParameter.DetectUntrackedIntervall, () =>
                        {
                            if (stop)
                            {
                                threadGetUntracked.Abort();
                            }

                            ForEachShop("Artikel", (unicorn, shop, shopSettings) =>
                            {
                                if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                                {
                                    // Only the lazy time spans allow this work.
                                    if (!shopSettings.LazyTimeSpans.IsInRange())
                                    {
                                        Verbose("Detect untracked articles was suppressed for shop {0}, because of runtime settings", shop.Name);
                                        return;
                                    }

                                    if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                    {
                                        ReleaseVerbose($"Detect untracked articles was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                        return;
                                    }

                                    Info("Started get untracked for shop: {0}", shop);

                                    // With UseShopInsteadOfTrigger set, one task with the
                                    // arguments (1, 10) is queued. Otherwise ten tasks are queued
                                    // with a first argument of 0 through 9 and a second of 10, all
                                    // into the same executor.
                                    if (this.applicationSettings.UseShopInsteadOfTrigger)
                                    {
                                        executorDetectUntrackedArtikel.AddTask(unicorn,
                                            new TaskDetectUntrackedArtikel(1, 10, this.applicationSettings.UseShopInsteadOfTrigger));
                                    }
                                    else
                                    {
                                        for (var i = 0; i < 10; i++)
                                        {
                                            executorDetectUntrackedArtikel.AddTask(unicorn,
                                                new TaskDetectUntrackedArtikel(i, 10, this.applicationSettings.UseShopInsteadOfTrigger));
                                        }
                                    }
                                }
                            });
                        }, true);
                    }
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread get untracked");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadRestartApplication()
        {
            try
            {
                // Scheduled self-restart: after each ServicesRestartIntervall, unless a stop is
                // already under way, the callback sets stop and awaitingRestart and then calls
                // OnStop. Setting stop before OnStop keeps the other timers from queuing work
                // while the threads are joined. The catch keeps a failure inside OnStop from
                // escaping into the timer.
                threadRestartApplication = new Thread(() =>
                {
                    Info("Started thread restart application");
                    AddTimer(coreParameter.ServicesRestartIntervall, () =>
                    {
                        if (stop)
                        {
                            return;
                        }

                        try
                        {
                            Info("Automatically restart service in max. 60 seconds");

                            // awaitingRestart must be set before OnStop runs, because OnStop
                            // checks it at its end to decide whether to start the restart batch.
                            stop = true;
                            awaitingRestart = true;

                            OnStop();
                        }
                        catch
                        {
                            //
                        }
                    }, false);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread restart application");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadGetChanges()
        {
            try
            {
                threadGetChanges = new Thread(() =>
                {
                    Info("Started thread get changes");
                    // The counter is captured by the timer callback and shared by every shop
                    // thread across all ticks, so it counts dispatched shops, not ticks. The test
                    // reads the value before the increment: values 0 to 9 queue a normal change
                    // task, and value 10 queues a category task and resets the counter to 0.
                    // Example with one qualifying shop: ticks 1 to 10 queue
                    // TaskDetectChangeCache(false, false), and tick 11 queues
                    // TaskDetectChangeCache(false, true).
                    var detectionsSinceLastKategorieCheck = 0;
                    AddTimer(coreParameter.DetectCacheIntervall, () =>
                    {
                        if (stop)
                        {
                            threadGetChanges.Abort();
                        }

                        ForEachShop("Artikel", (unicorn, shop, shopSettings) =>
                        {
                            if (licenceActive && shopSettings.ShopAktiv && shopSettings.SyncArtikel)
                            {
                                if (!shopSettings.QuickTimeSpans.IsInRange() &&
                                    !shopSettings.LazyTimeSpans.IsInRange())
                                {
                                    Verbose("Detect changed articles was suppressed for shop {0}, because of runtime settings", shop.Name);
                                    return;
                                }

                                if (shopSettings.ShopSuppressUntil > DateTime.Now)
                                {
                                    ReleaseVerbose($"Detect changed articles was suppressed for shop {shop.Name}, because of shopSuppressUntil-Setting till {shopSettings.ShopSuppressUntil}");
                                    return;
                                }

                                // The lock is needed because ForEachShop runs this callback on a
                                // separate thread for each shop, and the read, increment and reset
                                // must not interleave.
                                lock (locker)
                                {
                                    if (detectionsSinceLastKategorieCheck++ >= 10)
                                    {
                                        executorDetectKategorieChangeCache.AddTask(new TaskDetectChangeCache(false, true));
                                        detectionsSinceLastKategorieCheck = 0;
                                    }
                                    else
                                    {
                                        executorDetectChangeCache.AddTask(new TaskDetectChangeCache(false, false));
                                    }
                                }
                            }
                        });
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread get changes");
                Warning(e);
            }
        }

        //#########################################################################################################

        private void GenerateThreadCollectPortalId()
        {
            try
            {
                threadCollectPortalId = new Thread(() =>
                {
                    Info("Started thread collect portal id");
                    // Fires at EANPortalUploadIntervall and once right away, but only calls
                    // Collect inside the night window. Any failure from Collect is swallowed so
                    // the timer keeps firing.
                    AddTimer(coreParameter.EANPortalUploadIntervall, () =>
                    {
                        // Both ends of the window are strict: after 21:00:00 and before 23:59:59,
                        // or after 00:00:00 and before 05:00:00. Example: 22:30 and 03:15 run
                        // Collect, while 12:00, exactly 21:00:00, exactly 05:00:00 and the final
                        // second before midnight do not.
                        var timeOfDayEveningStart = new TimeSpan(21, 0, 0);
                        var timeOfDayEveningEnd = new TimeSpan(23, 59, 59);
                        var timeOfDayMorningStart = new TimeSpan(00, 0, 0);
                        var timeOfDayMorningEnd = new TimeSpan(05, 0, 0);
                        var now = DateTime.Now.TimeOfDay;
                        if ((now > timeOfDayEveningStart && now < timeOfDayEveningEnd) ||
                            (now > timeOfDayMorningStart && now < timeOfDayMorningEnd))
                        {
                            if (stop)
                            {
                                return;
                            }

                            try
                            {
                                Collect();
                            }
                            catch
                            {
                                //
                            }
                        }
                    }, true);
                });
            }
            catch (Exception e)
            {
                Warning("Could not generate thread collect portal id");
                Warning(e);
            }
        }

        /// <summary>
        /// Starts three independent tasks and returns without waiting. Two of them gather portal
        /// ids into UPortalNeu rows, and Upload sends rows that are not yet synced. Because the
        /// three run at the same time, rows gathered in one run may only be uploaded by a later
        /// one.
        /// </summary>
        public static void Collect()
        {
            new Task(CollectPortalFromUnicorn).Start();
            new Task(CollectPortalFromWawi).Start();
            new Task(Upload).Start();
        }

        /// <summary>
        /// Copies portal ids already stored on unicorn articles into UPortalNeu, tagged with the
        /// marketplace of the article's shop. It takes only articles whose Origin is the type name
        /// of Artikel, that are not yet marked PortalIdSync, and whose BarcodeEAN and PortalId are
        /// both non-empty. After a successful insert the article is marked PortalIdSync so that
        /// later runs skip it.
        /// </summary>
        private static void CollectPortalFromUnicorn()
        {
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var shopsFound = UShop.GetShopBases(unicorn);
                    var idToMarketplace = new Dictionary<long, string>();
                    foreach (var shopBase in shopsFound)
                    {
                        idToMarketplace[shopBase.Id] = shopBase.Marketplace.ToString();
                    }

                    // Without a shop no marketplace can be assigned, so nothing is copied.
                    if (idToMarketplace.Count == 0)
                        return;

                    // Rows come back ordered by DetectCreated, oldest first; lists of more than
                    // two rows are then shuffled below, so the order of inserts changes from run
                    // to run.
                    var uArtikelOfJtl = unicorn.Select<UArtikel>()
                        .Where(UArtikel.Columns.Origin, "=", typeof(Artikel).Name)
                        .Where(UArtikel.Columns.PortalIdSync, false)
                        .WhereRaw(UArtikel.Columns.BarcodeEAN, "IS NOT NULL")
                        .WhereRaw(UArtikel.Columns.BarcodeEAN, "!= ''")
                        .WhereRaw(UArtikel.Columns.PortalId, "IS NOT NULL")
                        .WhereRaw(UArtikel.Columns.PortalId, "!= ''")
                        .OrderBy(UArtikel.Columns.DetectCreated)
                        .Execute();

                    if (uArtikelOfJtl != null && uArtikelOfJtl.Count > 2)
                    {
                        uArtikelOfJtl.Shuffle();
                    }

                    foreach (var portal in uArtikelOfJtl ?? new List<UArtikel>())
                    {
                        try
                        {
                            // Ean and PortalId are trimmed before the insert. A ShopId that is
                            // missing from idToMarketplace throws KeyNotFoundException, which the
                            // catch logs as a warning, and that article stays unsynced for the
                            // next run.
                            unicorn.Insert(new UPortalNeu()
                            {
                                Ean = portal.Ean.Trim(),
                                PortalId = portal.PortalId.Trim(),
                                Sync = false,
                                Marketplace = idToMarketplace[portal.ShopId]
                            });

                            portal.PortalIdSync = true;
                            unicorn.Update(portal).Execute();
                        }
                        catch (Exception e)
                        {
                            // An inner exception whose message contains "doppelt" is treated as a
                            // duplicate, and the article is marked synced anyway so that it is not
                            // tried again.
                            if (e.InnerException != null &&
                                e.InnerException.Message.Contains("doppelt"))
                            {
                                try
                                {
                                    portal.PortalIdSync = true;
                                    unicorn.Update(portal).Execute();
                                }
                                catch (Exception ex)
                                {
                                    Warning(ex);
                                }

                                continue;
                            }

                            Warning(e);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Warning(e);
            }
        }

        /// <summary>
        /// Reads every JTLAccess through GetAllJtlAccesses(unicorn, false) and starts two tasks for
        /// each access, one per view reader. The loop does not wait for them, and each task opens
        /// its own connections.
        /// </summary>
        private static void CollectPortalFromWawi()
        {
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var jtlAccesses = UShop.GetAllJtlAccesses(unicorn, false);
                    foreach (var jtlAccess in jtlAccesses)
                    {
                        try
                        {
                            // A failure to start the tasks for one access is logged, and the loop
                            // goes on to the next access.
                            new Task(() => CollectEbayFromWawi(jtlAccess)).Start();
                            new Task(() => CollectAmazonFromWawi(jtlAccess)).Start();
                        }
                        catch (Exception e)
                        {
                            Warning(e);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Warning(e);
            }
        }

        /// <summary>
        /// Reads VEbayPortalId rows from one access's wawi database and inserts up to two
        /// UPortalNeu rows per view row, one for each non-empty PortalId1 and PortalId2, with the
        /// row's Marketplace. Duplicate inserts are skipped silently, and other failures are logged
        /// as warnings while the loop continues.
        /// </summary>
        private static void CollectEbayFromWawi(JTLAccess jtlAccess)
        {
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    // ReSharper disable once AccessToModifiedClosure
                    DatabaseConnector.DoWith(delegate (DatabaseConnector wawi)
                    {
                        // A null result from Execute inserts nothing.
                        var certifcates = wawi.Select<VEbayPortalId>().Execute();
                        if (certifcates != null)
                        {
                            foreach (var ebayPortalId in certifcates)
                            {
                                if (TextUtils.HasContent(ebayPortalId.PortalId1))
                                {
                                    try
                                    {
                                        unicorn.Insert(new UPortalNeu()
                                        {
                                            Ean = ebayPortalId.Ean.Trim(),
                                            PortalId = ebayPortalId.PortalId1.Trim(),
                                            Sync = false,
                                            Marketplace = ebayPortalId.Marketplace
                                        });
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.InnerException != null && e.InnerException.Message.Contains("doppelt"))
                                            continue;

                                        Warning(e);
                                    }
                                }

                                if (TextUtils.HasContent(ebayPortalId.PortalId2))
                                {
                                    try
                                    {
                                        unicorn.Insert(new UPortalNeu()
                                        {
                                            Ean = ebayPortalId.Ean.Trim(),
                                            PortalId = ebayPortalId.PortalId2.Trim(),
                                            Sync = false,
                                            Marketplace = ebayPortalId.Marketplace
                                        });
                                    }
                                    catch (Exception excp)
                                    {
                                        if (excp.InnerException != null && excp.InnerException.Message.Contains("doppelt"))
                                            continue;

                                        Warning(excp);
                                    }
                                }
                            }
                        }
                    }, jtlAccess);
                });
            }
            catch (Exception e)
            {
                Warning(e);
            }
        }

        /// <summary>
        /// Works like CollectEbayFromWawi, reading VAmazonPortalId instead and inserting at most
        /// one row per view row, from PortalId1.
        /// </summary>
        private static void CollectAmazonFromWawi(JTLAccess jtlAccess)
        {
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    // ReSharper disable once AccessToModifiedClosure
                    DatabaseConnector.DoWith(delegate (DatabaseConnector wawi)
                    {
                        var certifcates = wawi.Select<VAmazonPortalId>().Execute();
                        if (certifcates != null)
                        {
                            foreach (var amazonPortalId in certifcates)
                            {
                                if (TextUtils.HasContent(amazonPortalId.PortalId1))
                                {
                                    try
                                    {
                                        unicorn.Insert(new UPortalNeu()
                                        {
                                            Ean = amazonPortalId.Ean.Trim(),
                                            PortalId = amazonPortalId.PortalId1.Trim(),
                                            Sync = false,
                                            Marketplace = amazonPortalId.Marketplace
                                        });
                                    }
                                    catch (Exception e)
                                    {
                                        if (e.InnerException != null && e.InnerException.Message.Contains("doppelt"))
                                            continue;

                                        Warning(e);
                                    }
                                }
                            }
                        }
                    }, jtlAccess);
                });
            }
            catch (Exception e)
            {
                Warning(e);
            }
        }

        /// <summary>
        /// Sends up to 1000 UPortalNeu rows that are not yet synced, and nothing at all without a
        /// licence key. The rows are shuffled and cut with Split(5), the chunks are shuffled again,
        /// and each chunk goes to PortalUploadTask.Sync with the licence key, followed by a 500 ms
        /// pause. On success every row of that chunk is marked Sync so later runs skip it. On
        /// failure only a warning is logged, and the rows stay unsynced for a later run.
        /// </summary>
        public static void Upload()
        {
            try
            {
                // The key is read best-effort; if reading fails it stays empty, and the check
                // below ends the upload with a warning.
                var licenceKey = string.Empty;
                try
                {
                    DatabaseConnector.DoWith(delegate (DatabaseConnector licence)
                    {
                        // ReSharper disable once AccessToModifiedClosure
                        licenceKey = GetLicence(licence);
                    }, new LicenceLogin());
                }
                catch
                {
                    //
                }

                if (!TextUtils.HasContent(licenceKey))
                {
                    Warning("Cant get licencekey");
                    return;
                }

                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var portals = unicorn.Select<UPortalNeu>()
                        .Top(1000)
                        .Where(UPortalNeu.Columns.Sync, false)
                        .Execute();

                    // Shuffling before cutting spreads the rows of one Top(1000) read across the
                    // chunks in a different order each run.
                    portals.Shuffle();
                    var chunks = portals.Split(5);
                    chunks.Shuffle();
                    if (chunks != null)
                    {
                        foreach (var chunk in chunks)
                        {
                            var portalUploadBatchEntities = new List<PortalUploadBatchEntity>();
                            foreach (var uPortalNeu in chunk)
                            {
                                try
                                {
                                    portalUploadBatchEntities.Add(new PortalUploadBatchEntity()
                                    {
                                        ean = uPortalNeu.Ean,
                                        marketplace = uPortalNeu.Marketplace,
                                        portalkategorie = uPortalNeu.PortalId
                                    });
                                }
                                catch (Exception e)
                                {
                                    Warning(e);
                                }
                            }

                            if (portalUploadBatchEntities.Count > 0)
                            {
                                // The success callback updates the rows of the chunk one by one on
                                // the same unicorn connector.
                                PortalUploadTask.Sync(portalUploadBatchEntities, licenceKey,
                                    delegate (string success)
                                    {
                                        foreach (var uPortalNeu in chunk)
                                        {
                                            uPortalNeu.Sync = true;
                                            unicorn
                                                .Update(uPortalNeu)
                                                .Execute();
                                        }
                                    },
                                    delegate (Exception error)
                                    {
                                        Warning("Error on uploading portal id to database");
                                    }
                                );
                            }

                            // The pause follows every chunk, including chunks that produced no
                            // entries.
                            Thread.Sleep(500);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Warning(e);
            }
        }

        /// <summary>
        /// Shared dispatcher for the detection timers. It loads all shops, then in a first pass
        /// loads each shop's settings, skips shops whose database instance is shutting down,
        /// records the settings, and keeps shops that are active and not suppressed. A second pass
        /// checks stop and the shutdown state again just before dispatch, then runs onShop for each
        /// kept shop on a new thread with the shared unicorn connector and that shop's settings.
        /// The type argument is used only in log messages, and DoCatched catches exceptions from
        /// onShop on its own thread.
        /// </summary>
        private void ForEachShop(string type, Action<DatabaseConnector, UShop, ShopSettings> onShop)
        {
            if (stop)
            {
                Verbose("Wawi service awaiting stop, aborted {0} Task", type);
                return;
            }

            Verbose("{0} Timer elapsed", type);

            try
            {
                DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                {
                    try
                    {
                        var shops = unicorn.Select<UShop>().Execute();
                        Info("{0} Shops found", shops.Count);

                        // skip all disabled shops
                        var activeShops = new List<UShop>();
                        var shopSettings = new Dictionary<UShop, ShopSettings>();

                        // Both passes check stop for each shop, so a stop during loading ends the
                        // first loop early, and the second pass then breaks before it dispatches
                        // anything.
                        foreach (var shop in shops)
                        {
                            if (stop)
                            {
                                Verbose("Wawi service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            var settings = SettingsConnector.LoadSettings(unicorn, shop);

                            // skip if database is in shutting down, prevent state corruption when using attach/detach database
                            try
                            {
                                // If reading the shutdown state throws, the shop is not skipped:
                                // the exception is logged as a warning and the shop goes on to the
                                // active check.
                                if (GetDatabaseShutdown(settings.JtlAccess.Instance))
                                {
                                    Verbose("Skip shop {0}, database was shutting down", shop.Name);
                                    continue;
                                }
                            }
                            catch (Exception exception)
                            {
                                Warning(exception);
                            }

                            // Settings are stored before the active test, so the second pass can
                            // look them up. Get is called with a new ShopSettings as its fallback
                            // value.
                            shopSettings[shop] = settings;

                            // Inactive or suppressed shops are logged at Info level and are never
                            // passed to onShop.
                            if (!settings.ShopAktiv || settings.ShopSuppressUntil > DateTime.Now)
                            {
                                Info("{0} is not active", shop);
                                continue;
                            }

                            activeShops.Add(shop);
                        }

                        foreach (var shop in activeShops)
                        {
                            Verbose("Adding Tasks for {0}", shop);
                            if (stop)
                            {
                                Verbose("Wawi service awaiting stop, aborted {0} Task", type);
                                break;
                            }

                            // skip if database is in shutting down, prevent state corruption when using attach/detach database
                            try
                            {
                                // The shutdown state is read again right before dispatch, because
                                // it can change between the two passes.
                                if (GetDatabaseShutdown(shopSettings.Get(shop, new ShopSettings()).JtlAccess.Instance))
                                {
                                    Verbose("Skip shop {0}, database was shutting down", shop.Name);
                                    continue;
                                }
                            }
                            catch (Exception exception)
                            {
                                Warning(exception);
                            }

                            // Each shop gets its own thread, started and not joined, so a slow
                            // shop does not hold up the others.
                            new Thread(() =>
                            {
                                DoCatched(() => onShop(unicorn, shop, shopSettings.Get(shop, new ShopSettings())));
                            }).Start();
                        }
                    }
                    catch (DatabaseException excp)
                    {
                        Error(excp);
                    }
                    catch (Exception excp)
                    {
                        Wtf(excp);
                    }
                }, new UnicornLogin());
            }
            catch (KeyNotFoundException)
            {
                Error("No registry data found");
            }
            catch (DatabaseException excp)
            {
                Error("Could not read shops");
                Error(excp);
            }
            catch (Exception excp)
            {
                Error("Error on adding task to TaskExecutor");
                Error(excp);
            }
        }

        /// <summary>
        /// Records exitCode on the service before ending the process, so the service controller can
        /// read it from ExitCode.
        /// </summary>
        public static void ExitEnvironment(WawiService wawiService, int exitCode = 0)
        {
            wawiService.ExitCode = exitCode;
            ExitEnvironment(exitCode);
        }

        /// <summary>
        /// Ends the process at once with Environment.Exit; the unhandled-exception handler calls it
        /// after sending the missing-file mail.
        /// </summary>
        public static void ExitEnvironment(int exitCode = 0)
        {
            Environment.Exit(exitCode);
        }

        /// <summary>
        /// FailFast ends the process at once without running finally blocks or finalizers, and
        /// writes exitMessage to the event log.
        /// </summary>
        public static void ExitEnvironment(string exitMessage)
        {
            Environment.FailFast(exitMessage);
        }
    }
}
