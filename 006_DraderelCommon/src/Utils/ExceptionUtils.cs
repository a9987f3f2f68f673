/*
 * Runs a caller's action inside a try/catch so a failure is logged instead of ending the caller.
 * Each public DoCatched overload only turns its second argument into flags for the private Run.
 * Run calls the action and passes any exception to Write for the chosen level. It can also echo
 * the exception to the console or a message box and rethrow it, and it runs the finally action, if
 * given, last. The nested helper class builds text and recovery steps for unhandled-exception
 * handlers.
 */
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Runs an action and handles any exception by logging it at the given level. The parts name
    /// the flag and the level differently (showMessageBox, throwException, silent, lg, level, ...);
    /// each name has its own overload, told apart by a distinct parameter type, and all end in Run.
    /// </summary>
    public static class ExceptionUtils
    {
        /// <summary>
        /// A true showMessageBox also shows the exception message in an error box after logging;
        /// this overload never rethrows.
        /// </summary>
        public static void DoCatched(Action action, bool showMessageBox = false, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, showMessageBox, logLevel);

        /// <summary>
        /// finallyAction runs after the action whether it failed or not.
        /// </summary>
        public static void DoCatched(Action action, Action finallyAction, bool silent = false, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, finallyAction, false, silent ? Log.LogLevel.Off : logLevel);

        /// <summary>
        /// Only true rethrows, after logging; false and null swallow the exception.
        /// </summary>
        public static void DoCatched(Action action, bool? throwException, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, logLevel, throwException == true);

        /// <summary>
        /// true.Equals(object) holds only for a boxed bool true, so only that value turns logging
        /// off; any other object, such as the string "true", keeps logLevel.
        /// </summary>
        public static void DoCatched(Action action, object silent, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, true.Equals(silent) ? Log.LogLevel.Off : logLevel);

        /// <summary>
        /// The wholeMethod value is not read; this logs at logLevel and swallows.
        /// </summary>
        public static void DoCatched(Action action, IComparable wholeMethod, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, logLevel);

        /// <summary>
        /// Rethrows only when mustCatch is a boxed false; true or any other value swallows.
        /// </summary>
        public static void DoCatched(Action action, IConvertible mustCatch, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, logLevel, false.Equals(mustCatch));

        /// <summary>
        /// The reverse of silent: only a boxed true logs at logLevel, anything else turns logging
        /// off.
        /// </summary>
        public static void DoCatched(Action action, IEquatable<bool> writeToLog, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, true.Equals(writeToLog) ? logLevel : Log.LogLevel.Off);

        /// <summary>
        /// Same rule as writeToLog, applied to paramLogLevel.
        /// </summary>
        public static void DoCatched(Action action, IComparable<bool> useExceptionHandler, Log.LogLevel paramLogLevel = Log.LogLevel.Warning) => Run(action, null, false, true.Equals(useExceptionHandler) ? paramLogLevel : Log.LogLevel.Off);

        /// <summary>
        /// A boxed true also prints the whole exception, stack trace included, to the console.
        /// </summary>
        public static void DoCatched(Action action, ValueType writeToConsole, Log.LogLevel logLevel = Log.LogLevel.Warning) => Run(action, null, false, logLevel, false, true.Equals(writeToConsole));

        /// <summary>
        /// True logs at Warning; false and null log at Verbose.
        /// </summary>
        public static void DoCatched(Action action, bool? warnOnUnexpected) => Run(action, null, false, warnOnUnexpected == true ? Log.LogLevel.Warning : Log.LogLevel.Verbose);

        public static void DoCatched(Action action, Log.LogLevel level) => Run(action, null, false, level);

        public static void DoCatched(Action action, Log.LogLevel? lg) => Run(action, null, false, lg ?? Log.LogLevel.Warning);

        /// <summary>
        /// The cast to Log.LogLevel runs before Run is entered, so an exception it throws reaches
        /// the caller and the action never runs.
        /// </summary>
        public static void DoCatched(Action action, Enum log) => Run(action, null, false, (Log.LogLevel)log);

        public static void DoCatched(Action action, IFormattable logLevelOnException) => Run(action, null, false, (Log.LogLevel)logLevelOnException);

        public static void DoCatched(Action action, IConvertible cMBLog) => Run(action, null, false, (Log.LogLevel)cMBLog);

        /// <summary>
        /// On failure the order is log, console, message box, rethrow. The finally block then runs
        /// finallyAction on success and on a rethrow alike, and an exception from finallyAction
        /// itself is not caught.
        /// </summary>
        private static void Run(Action action, Action finallyAction, bool showMessageBox, Log.LogLevel level, bool rethrow = false, bool console = false)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Write(e, level);
                if (console)
                {
                    Console.WriteLine(e);
                }

                if (showMessageBox)
                {
                    // A separate try because showing the box fails where there is no desktop, and
                    // that must not skip the rethrow.
                    try
                    {
                        MessageBox.Show(e.Message, "unicorn 2", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch
                    {
                        // no desktop to show it on
                    }
                }

                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                finallyAction?.Invoke();
            }
        }

        private static void Write(Exception e, Log.LogLevel level)
        {
            // There is no default case: Off, and any level not listed, writes nothing, which is
            // how the silent overloads suppress logging.
            switch (level)
            {
                case Log.LogLevel.Transaction:
                case Log.LogLevel.Verbose:
                    Log.ReleaseVerbose(e);
                    break;
                // Update and Info receive the text from ToString; the other calls receive the
                // exception itself.
                case Log.LogLevel.Update:
                    Log.Update(e.ToString());
                    break;
                case Log.LogLevel.Info:
                    Log.Info(e.ToString());
                    break;
                case Log.LogLevel.Warning:
                    Log.Warning(e);
                    break;
                case Log.LogLevel.Error:
                case Log.LogLevel.Always:
                    Log.Error(e);
                    break;
                case Log.LogLevel.Exception:
                    Log.Exception(e);
                    break;
                case Log.LogLevel.Wtf:
                    Log.Wtf(e);
                    break;
            }
        }

        /// <summary>
        /// Helpers for the unhandled-exception handlers of the applications.
        /// </summary>
        public static class UnhandledExceptionHelper
        {
            /// <summary>
            /// Pings a public host up to maxTries times (timeout 200 ms more per try) and tells an
            /// unreachable server from a lost internet connection.
            /// </summary>
            public static string TryPingGoogle(SocketException sex, int maxTries = 4)
            {
                // With maxTries of zero or less the loop never runs, status stays Unknown and the
                // no-connection text is returned.
                var status = IPStatus.Unknown;
                int tries = 1;
                for (; tries <= maxTries; tries++)
                {
                    try
                    {
                        // Timeouts grow per try: with the default of 4 they are 200, 400, 600 and
                        // 800 ms. A null reply or a throw counts as Unknown.
                        status = new Ping().Send("google.de", tries * 200)?.Status ?? IPStatus.Unknown;
                    }
                    catch
                    {
                        status = IPStatus.Unknown;
                    }

                    if (status == IPStatus.Success)
                    {
                        break;
                    }
                }

                if (status != IPStatus.Success)
                {
                    return $"No connection to the Internet is currently available (ping failed {maxTries} times): {sex?.Message}";
                }

                var ip = Regex.Replace(sex?.Message ?? string.Empty, "[^-?\\d+\\.\\:]", string.Empty);
                return $"Server was unreachable: IP >{ip}< SocketError >{sex?.SocketErrorCode}< (ping ok on try {tries})";
            }

            /// <summary>
            /// Reloads the application settings from the database and saves them back, which
            /// rewrites a broken settings cache; true when that worked.
            /// </summary>
            public static bool TryReSaveBadSettings(InvalidOperationException e, string user)
            {
                try
                {
                    // The triggering exception is logged first, so it appears even when the repair
                    // fails.
                    Log.Warning(e);
                    DatabaseConnector.DoWithUnicorn(unicorn =>
                    {
                        var settings = new Settings.ApplicationSettings();
                        settings.SetData(UEinstellungen.GetMappings(unicorn, true));
                        SettingsConnector.SaveSettings(unicorn, user, settings, true);
                    });
                    return true;
                }
                catch (Exception ex)
                {
                    // Any failure of the reload or save is logged and reported as false, never
                    // thrown.
                    Log.Warning(ex);
                    return false;
                }
            }
        }
    }
}
