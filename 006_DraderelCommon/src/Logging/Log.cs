/*
 * Builds the process-wide logging pipeline once, in the static constructor of Log, and exposes
 * static level methods that forward to a single Logger. Unless the entry assembly's name contains
 * "Installer", the constructor first reads LiveLogging and LogPath from the database settings. It
 * then builds a LoggerGroup and adds console, file, JSON text, Raygun and, outside the installer,
 * database providers in that order. It also hooks unhandled AppDomain exceptions and sends socket
 * errors to a connectivity check that pings an outside host before choosing which warning to log.
 */
namespace Draderel.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Interface;
    using Draderel.Common.Settings;
    using Draderel.Common.Utils;
    using Draderel.Utils;

    public static class Log
    {
        // ReSharper disable once InconsistentNaming
        private static readonly Logger MyLogger;

        private static readonly bool SettingsLoaded;

        /// <summary>
        /// The same LoggerGroup that MyLogger is built on, so its provider list decides where every
        /// message goes.
        /// </summary>
        public static LogProvider Provider { get; private set; }

        static Log()
        {
            string entryAssemblyLocation;
            LoggerGroup loggerGroup;

            // For installer runs, both the settings query and the DatabaseProvider are skipped.
            bool isInstaller = false;
            try
            {
                var entryAssembly = System.Reflection.Assembly.GetEntryAssembly();
                if (entryAssembly != null)
                {
                    if (entryAssembly.GetName().Name.Contains("Installer"))
                    {
                        isInstaller = true;
                    }

                    entryAssemblyLocation = entryAssembly.Location;
                }
                else
                {
                    // These placeholders flow into the log file name below, so the file is still
                    // created when the entry assembly is unavailable.
                    entryAssemblyLocation = "wtf_GetEntryAssembly_returned_null";
                }
            }
            catch
            {
                entryAssemblyLocation = "wtf_GetEntryAssembly_failed";
            }

            bool liveLogging = false;
            // Defaults used when settings cannot be loaded: no live logging and the machine-wide
            // application data folder.
            string logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (!SettingsLoaded)
            {
                if (!isInstaller)
                {
                    try
                    {
                        // A failure here, or null settings, leaves the defaults above in place.
                        // Exceptions are swallowed because MyLogger does not exist yet.
                        DatabaseConnector.DoWithUnicorn(unicorn =>
                                                            {
                                                                ApplicationSettings settings =
                                                                    Common.Database.Unicorn.
                                                                        SettingsConnector
                                                                        .
                                                                        LoadSettings(
                                                                            unicorn);
                                                                if (settings != null)
                                                                {
                                                                    liveLogging = settings.LiveLogging;
                                                                    logPath = settings.LogPath;
                                                                }
                                                            });
                    }
                    catch
                    {
                        // could not load Settings, sad panda
                    }
                }

                SettingsLoaded = true;
            }

            loggerGroup = new LoggerGroup();
            Provider = loggerGroup;

            // Created before any provider is added, so an error raised while adding a provider
            // goes only to those already in the group. For example, a failing FileProvider
            // constructor is reported through the ConsoleProvider alone.
            MyLogger = new Logger(loggerGroup, null, liveLogging);

            try
            {
                loggerGroup.Providers.Add(new ConsoleProvider());
            }
            catch (Exception e)
            {
                MyLogger.Error("Could not add ConsoleProvider: {0}", e);
            }

            try
            {
                // The path is the log folder, then two fixed vendor and product folders, then the
                // instance name or local folder. The file name holds the entry assembly name and
                // the start time to a ten-thousandth of a second, so each process start gets its
                // own file.
                string filePath =
                    Path.Combine(
                        logPath,
                        "telmevik software",
                        "unicorn 2",
                        UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder),
                        $"Filelog-{Path.GetFileNameWithoutExtension(entryAssemblyLocation)}-{DateTime.Now:yyyy.MM.dd-HH.mm.ss.ffff}.log");
                loggerGroup.Providers.Add(new FileProvider(filePath));
            }
            catch (Exception e)
            {
                MyLogger.Error("Could not add FileProvider: {0}", e);
            }

            try
            {
                loggerGroup.Providers.Add(new JsonTxtProvider());
            }
            catch (Exception e)
            {
                MyLogger.Error("Could not add SqLiteProvider: {0}", e);
            }

            try
            {
                loggerGroup.Providers.Add(new RaygunProvider());
            }
            catch (Exception e)
            {
                MyLogger.Error("Could not add RaygunProvider: {0}", e);
            }

            if (!isInstaller)
            {
                try
                {
                    loggerGroup.Providers.Add(new DatabaseProvider());
                }
                catch (Exception e)
                {
                    MyLogger.Error("Could not add DatabaseProvider: {0}", e);
                }
            }

            // Removing the handler before adding it keeps it from being attached twice.
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        // ReSharper disable once InconsistentNaming
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ue)
        {
            // Socket errors go only to the connectivity check and are neither sent to Raygun nor
            // logged as errors. Other exceptions go to Raygun and then to the Error level. A
            // payload that is not an Exception is logged at Wtf through its string form.
            Exception thrownException = ue.ExceptionObject as Exception;
            if (thrownException != null)
            {
                SocketException sex = thrownException as SocketException;
                if (sex != null)
                {
                    HandleSocketException(sex);
                    return;
                }

                Raygun.Send(thrownException);
                MyLogger.Error(thrownException);
                MyLogger.Error("Unhandled Exception in AppDomain");
            }
            else
            {
                MyLogger.Error("Unhandled Exception in AppDomain");
                MyLogger.Wtf(ue.ToString());
            }
        }

        /// <summary>
        /// Pings an outside host up to four times, with timeouts of 200, 400, 600 and 800 ms, and
        /// stops at the first success. It then logs a Warning naming the unreachable server, or one
        /// saying there is no internet connection. Any exception from Ping counts as a failed try.
        /// </summary>
        private static void HandleSocketException(SocketException sex)
        {
            if (sex == null)
            {
                throw new ArgumentException();
            }

            var replyResult = IPStatus.Unknown;
            int maxTries = 4;
            int tries = 1;
            // On success the break skips the increment, so tries holds the number of the attempt
            // that worked. After four failures it ends at 5, which is why the failure message
            // reports maxTries instead.
            while (tries <= maxTries)
            {
                replyResult = IPStatus.Unknown;
                try
                {
                    Ping ping = new Ping();
                    PingReply pingReply = ping.Send("google.de", tries * 200);
                    if (pingReply != null)
                    {
                        replyResult = pingReply.Status;
                    }
                }
                catch
                {
                    //Ignore exceptions from Ping, we handle and react to socket status manually
                }

                if (replyResult == IPStatus.Success)
                {
                    break;
                }

                tries++;
            }

            if (replyResult == IPStatus.Success)
            {
                var ipOfUnreachable = "unknown";
                SocketError? socketErrorCode = null;
                try
                {
                    // Removes everything except digits, dots, colons and the characters - ? +. An
                    // address with its port in the message survives, but any other digits in the
                    // text are kept too.
                    ipOfUnreachable = Regex.Replace(sex.Message, "[^-?\\d+\\.\\:]", string.Empty);
                    socketErrorCode = sex.SocketErrorCode;
                }
                catch
                {
                    //Swallow Exception on accessing SocketException properties
                }

                string msg = "Server was unreachable: IP >" + ipOfUnreachable + "<";
                if (socketErrorCode.HasValue)
                {
                    msg += string.Format(" SocketError >{0}<", socketErrorCode.Value);
                }

                // Reported as a Warning under the "Common" category, since the cause was outside
                // the process.
                MyLogger.Warning("Common", msg);
                MyLogger.Verbose($"We could ping google on try {tries}");
            }
            else
            {
                string msg = "No connection to the Internet is currently available.";
                MyLogger.Warning("Common", msg);
                MyLogger.Verbose($"We could not ping google, we tried {maxTries} times");
            }
        }

        /// <summary>
        /// Logs the name and build time of each loaded assembly whose name contains none of
        /// Microsoft, System, mscorlib or vshost, between two marker lines. Assemblies whose name
        /// or version cannot be read are skipped without a message.
        /// </summary>
        public static void LogAssemblies()
        {
            Info("-----Loaded Assemblies-----");
            foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    System.Reflection.AssemblyName name = asm.GetName();
                    string assemblyName = name.Name;
                    if (assemblyName.Contains("Microsoft"))
                    {
                        continue;
                    }

                    if (assemblyName.Contains("System"))
                    {
                        continue;
                    }

                    if (assemblyName.Contains("mscorlib"))
                    {
                        continue;
                    }

                    if (assemblyName.Contains("vshost"))
                    {
                        continue;
                    }

                    Version version = name.Version;
                    // Reads the version as a build stamp: Build days plus Revision times two
                    // seconds after the fixed base date, the scheme of wildcard 1.0.* versions.
                    // Example: Build 1, Revision 1800 gives one day and one hour past the base.
                    DateTime time = new DateTime(2000, 01, 01).Add(
                        new TimeSpan(
                            TimeSpan.TicksPerDay * version.Build +
                            TimeSpan.TicksPerSecond * 2 * version.Revision));

                    Info("{0} build on {1:yyyy.MM.dd-HH.mm.ss}", assemblyName, time);
                }
                catch
                {
                    // Catch exceptions for module that didn't chose to be asambly :)
                }
            }

            Info("-----Loaded Assemblies-----");
        }

        public static void Identity(string app) => MyLogger?.Identity(app);

        public static void Method(params object[] args)
        {
        }

        public static void Transaction(string message, params object[] args)
        {
        }

        public static void Verbose(Exception e)
        {
        }

        public static void Verbose(string message, params object[] args)
        {
        }

        public static void ReleaseVerbose(Exception e) => MyLogger?.Verbose(e);

        public static void ReleaseVerbose(string message, params object[] args) => MyLogger?.VerboseArray(message, args);

        public static void Update(string message, params object[] args) => MyLogger?.UpdateArray(message, args);

        public static void Info(string message, params object[] args) => MyLogger?.InfoArray(message, args);

        /// <summary>
        /// The Warning and Error overloads drop ThreadInterruptedException, which an interrupted
        /// waiting thread throws; the Exception and Wtf overloads pass it on.
        /// </summary>
        public static void Warning(Exception e)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Warning(e);
        }

        public static void Warning(Exception e, Marketplaces marketplace, long shopId, string shopName)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Warning(e, (int)marketplace, (int)shopId, shopName);
        }

        /// <summary>
        /// A null shop is logged with Marketplaces.All, shop id 0 and an empty name; the long id is
        /// narrowed to int.
        /// </summary>
        public static void Warning(Exception e, UShop shop)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Warning(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0L), shop?.Name ?? string.Empty);
        }

        public static void Warning(string message, params object[] args) => MyLogger?.WarningArray(message, args);

        public static void Warning(string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => MyLogger?.WarningArray(message, args, (int)marketplace, (int)shopId, shopName);

        public static void Warning(string message, UShop shop, params object[] args) => MyLogger?.WarningArray(message, args, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        public static void Error(Exception e)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Error(e);
        }

        public static void Error(Exception e, Marketplaces marketplace, long shopId, string shopName)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Error(e, (int)marketplace, (int)shopId, shopName);
        }

        public static void Error(Exception e, UShop shop)
        {
            if (e is ThreadInterruptedException)
            {
                return;
            }

            MyLogger?.Error(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0L), shop?.Name ?? string.Empty);
        }

        public static void Error(string message, params object[] args) => MyLogger?.ErrorArray(message, args);

        public static void Error(
            string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => MyLogger?.ErrorArray(message, args, (int)marketplace, (int)shopId, shopName);

        public static void Error(string message, UShop shop, params object[] args) => MyLogger?.ErrorArray(message, args, (int) (shop?.Marketplace ?? Marketplaces.All), (int) (shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        public static void Exception(Exception e) => MyLogger?.Exception(e);

        public static void Exception(Exception e, Marketplaces marketplace, long shopId, string shopName) => MyLogger?.Exception(e, (int)marketplace, (int)shopId, shopName);

        public static void Exception(Exception e, UShop shop) => MyLogger?.Exception(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        public static void Exception(string message, params object[] args) => MyLogger?.ExceptionArray(message, args);

        public static void Exception(
            string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => MyLogger?.ExceptionArray(message, args, (int)marketplace, (int)shopId, shopName);

        public static void Exception(string message, UShop shop, params object[] args) => MyLogger?.ExceptionArray(message, args, (int) (shop?.Marketplace ?? Marketplaces.All), (int) (shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        public static void Wtf(Exception e) => MyLogger?.Wtf(e);

        public static void Wtf(Exception e, Marketplaces marketplace, long shopId, string shopName) => MyLogger?.Wtf(e, (int)marketplace, (int)shopId, shopName);

        public static void Wtf(Exception e, UShop shop) => MyLogger?.Wtf(e, (int)(shop?.Marketplace ?? Marketplaces.All), (int)(shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        public static void Wtf(string message, params object[] args) => MyLogger?.WtfArray(message, args);

        public static void Wtf(
            string message, Marketplaces marketplace, long shopId, string shopName, params object[] args) => MyLogger?.WtfArray(message, args, (int)marketplace, (int)shopId, shopName);

        public static void Wtf(string message, UShop shop, params object[] args) => MyLogger?.WtfArray(message, args, (int) (shop?.Marketplace ?? Marketplaces.All), (int) (shop?.Id ?? 0L), shop?.Name ?? string.Empty);

        /// <summary>
        /// Numeric order matters because providers filter with &gt;=. FileProvider takes Exception
        /// (6) and up and DatabaseProvider takes Warning (4) and up, so each alias filters exactly
        /// like the level it equals.
        /// </summary>
        public enum LogLevel
        {
            Transaction = 0,
            Verbose = 1,
            Update = 2,
            Info = 3,
            Warning = 4,
            Error = 5,
            Exception = 6,
            Wtf = 7,

            // Names the other parts pass to ExceptionUtils.DoCatched; each maps onto the scale above.
            Debug = Verbose,
            DEBUG = Verbose,
            Release = Info,
            Normal = Info,
            INFO = Info,
            CORE = Info,
            WARNING = Warning,
            HARDWARN = Warning,
            ERROR = Error,
            BUG = Error,
            ReleaseError = Error,
            ExceptionOnly = Exception,
            Critical = Wtf,
            Fatal = Wtf,
            Always = 8,
            Off = 9,
            None = Off
        }

        /// <summary>
        /// Runs its providers in list order on each message. A provider that throws is skipped so
        /// the rest still run, and a null return stops the remaining ones. The last return value is
        /// the group's result.
        /// </summary>
        public class LoggerGroup : LogProvider
        {
            /// <summary>
            /// The order of this list is the order in which providers see each message, as filled
            /// by the static constructor of Log.
            /// </summary>
            private readonly List<LogProvider> providerList = new List<LogProvider>();

            public List<LogProvider> Providers => providerList;

            public LoggerGroup()
                : base(false)
            {
            }

            /// <inheritdoc />
            protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
            {
                LogMessage currentMessage = message;
                foreach (LogProvider provider in providerList)
                {
                    if (currentMessage == null)
                    {
                        break;
                    }

                    try
                    {
                        currentMessage = provider.Handle(message, writeLive);
                    }
                    catch
                    {
                        // dodge exception
                    }
                }

                return currentMessage;
            }
        }
    }
}
