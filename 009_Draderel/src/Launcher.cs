/*
 * Starts the desktop client and guards its startup, then hands control to the main form. Main
 * checks the installed .NET Framework version, probes the database with short timeouts, loads
 * application settings and the UI language, and can run the initial-configuration wizard before
 * passing on to Program.Main2. Start, called with the main form, installs global exception
 * handlers, applies the skin, repairs settings, offers the wizard when initial configuration is
 * not done, and then requires a login before running the form. Both exception handlers end the
 * process on invalid-handle errors, on AbortLoadingException and whenever handling itself fails.
 */
using DevExpress.Skins;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using static Draderel.Common.Utils.ExceptionUtils;
using Draderel.Data;
using Draderel.Exceptions;
using Draderel.Forms;
using Draderel.Forms.Wizard;
using Draderel.Utils;

namespace Draderel
{
    using static Draderel.Data.DataModel;
    /// <summary>
    /// Holds only static state, so the exception handlers registered in Start stay attached for the
    /// whole process.
    /// </summary>
    public static class Launcher
    {
        /// <summary>
        /// Compared with Environment.UserDomainName in Start and StartWizard.
        /// </summary>
        private const string GoodDomain = "TELMEVIK-SOFTWARE";

        /// <summary>
        /// User names on GoodDomain that skip the login form in Start.
        /// </summary>
        private static readonly IReadOnlyList<string> GoodBoyz = new List<string>
        {
            "a.user",
            "b.user",
            "c.user",
            "d.user",
            "e.user"
        };

        [STAThread]
        public static void Main(string[] args)
        {
            Common.Settings.ApplicationSettings settings;
            // If the installed framework is older than required, the user sees both versions, a
            // download page is opened and the process exits with code 0 before any database
            // access.
            var currentVersion = VersionUtils.GetNetFrameworkVersion();
            var requiredVersion = VersionUtils.RequiredNetFrameworkversion;
            if (currentVersion < requiredVersion)
            {
                var sb = new StringBuilder();
                sb.AppendLine("Ihre .NET Framework Version ist veraltet und reicht");
                sb.AppendLine("leider NICHT für den Betrieb von unicorn 2 aus.");
                sb.AppendLine(" ");
                sb.AppendLine($"Ihre .NET Framework Version: {currentVersion}");
                sb.AppendLine($"Die minimal benötigte Version: {requiredVersion}");
                sb.AppendLine(" ");
                sb.AppendLine("Sie können das .NET Framework wie folgt aktualisieren:");
                sb.AppendLine("http://shortlink.example/netframework");
                MessageBoxUnicornWithAlert.Show(true, sb.ToString());
                Process.Start("http://shortlink.example/netframework");
                Environment.Exit(0);
                return;
            }

            // OR-ing keeps the protocols already enabled and adds TLS 1.2 to them.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;

            try
            {
                // Connectivity probe: 5-unit connection and command timeouts make an unreachable
                // server fail fast instead of hanging startup.
                var login = new UnicornLogin();
                login.ConnectionTimeout =  5;
                login.CommandTimeout = 5;
                using (var connector = new DatabaseConnector(login))
                {
                    connector.Execute("SELECT @@version");
                }
            }
            catch (KeyNotFoundException)
            {
                // A KeyNotFoundException means the stored login data could not be read;
                // administrators get a form to set up the database registry access, other users
                // get a message, and either way the process exits.
                if (AdminUtils.IsAdministrator())
                {
                    var frm = new FormDbRegistryAccess();
                    frm.ShowDialog();
                }
                else
                {
                    MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtRegistryDbConnectionNotFound", null));
                }

                Environment.Exit(0);
                return;
            }
            catch (Exception exception)
            {
                // Connection failures are recognised only by text: if the message or the inner
                // message contains any of these words, ignoring case, the registry-access path
                // above is taken; every other exception is rethrown.
                var contents = new [] { "timeout", "gefunden", "zugegriffen", "offline", "wrong" };
                if ((exception.Message != null && exception.Message.ContainsAny(contents, StringComparison.OrdinalIgnoreCase)) || (exception.InnerException?.Message != null && exception.InnerException.Message.ContainsAny(contents, StringComparison.OrdinalIgnoreCase)))
                {
                    if (AdminUtils.IsAdministrator())
                    {
                        var frm = new FormDbRegistryAccess();
                        frm.ShowDialog();
                    }
                    else
                    {
                        MessageBoxUnicorn.Show(true, LanguageModel.GetText("txtRegistryDbConnectionNotFound", null));
                    }

                    Environment.Exit(0);
                    return;
                }

                throw;
            }

            try
            {
                // Settings are needed for the language below, so any failure to load them logs the
                // error and ends the process.
                settings = UnicornModel.ApplicationSettings;
            }
            catch (DatabaseException ex)
            {
                Log.Error(@"Could not connect to database");
                Log.Error(ex);
                Environment.Exit(0);
                return;
            }
            catch (Exception exUlasterrorSettingsLoadError)
            {
                Log.Error(@"Could not get application setting");
                Log.Error(exUlasterrorSettingsLoadError);
                Environment.Exit(0);
                return;
            }

            try {
                // A language that cannot be applied is logged as a warning and startup continues.
                LanguageModel.Change(settings.Language);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // The first argument is compared trimmed and lowercased, so " WizardInitialConfig "
            // also starts the wizard. StartWizard normally exits the process, so Program.Main2 is
            // reached afterwards only if the wizard form was already disposed.
            if (args.Length != 0 && args[0].ToLower().Trim().Equals("wizardinitialconfig"))
            {
                StartWizard();
            }

            // Redirecting to Program.cs
            Program.Main2(args);
        }

        /// <param name="fMain">The <see cref="FormMain"/> instance.</param>
        /// <param name="args">The args.</param>
        public static void Start(FormMain fMain, string[] args) {
            // Handlers are attached before skinning, settings and login so exceptions from those
            // steps reach them too.
            Log.Identity("UserInterface2");
            Application.ThreadException += Application_ThreadException;

            // Add the event handler for handling non-UI thread exceptions to the event. 
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            try
            {
                // Skin setup errors are only logged verbosely; the form then runs with default
                // styling.
                SkinManager.EnableFormSkins();
                UserLookAndFeel.Default.SetSkinStyle("Office 2013");
                Application.EnableVisualStyles();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            // Check for missing settings (repair enumerables)
            try
            {
                // Failures here are logged verbosely and startup continues.
                MissingSettingsUtils.Check();
            }
            catch (Exception e)
            {
                Log.Verbose(e);
            }

            // Stays null if loading fails, which makes the wizard check below fall back to
            // UnicornModel.ApplicationSettings.
            Common.Settings.ApplicationSettings settings = null;
            try
            {
                // The cache is refreshed first so LoadSettings reads current values.
                SettingsConnector.RefreshAppSettingsCache();

                DatabaseConnector.DoWith(unicorn =>
                {
                    settings = SettingsConnector.LoadSettings(unicorn);
                }, new UnicornLogin());
            }
            catch (DatabaseException ex)
            {
                Log.Error(@"Could not connect to database");
                Log.Error(ex);
            }
            catch (Exception exUlasterrorSettingsLoadError)
            {
                Log.Error(@"Could not get application setting");
                Log.Error(exUlasterrorSettingsLoadError);
            }

            try
            {
                // The wizard runs only when initial configuration is not done and the user
                // confirms with OK. If the fallback settings also throw, the exception is only
                // logged as a warning.
                if ((!(settings?.InitialConfigDone ?? UnicornModel.ApplicationSettings.InitialConfigDone))
                    && MessageBoxUnicornWithButtons.Show(true, LanguageModel.GetText("txtStartWizard", null), LanguageModel.GetText("txtContinueWithoutWizard", null), LanguageModel.GetText("txtConfigWizard", null), LanguageModel.GetText("txtAskStartInitialConfigWizard", null) + "\r\n") == DialogResult.OK)
                {
                    StartWizard();
                }
            }
            catch (Exception exUlasterrorSettingsLoadError)
            {
                Log.Warning(exUlasterrorSettingsLoadError);
            }

            // Users on GoodDomain whose name is in GoodBoyz run the main form at once, without a
            // login and without ChangeUserLevel.
            if (GoodDomain == Environment.UserDomainName)
            {
                if (GoodBoyz.Contains(Environment.UserName))
                {
                    Application.Run(fMain);
                    return;
                }
            }

            FormLogin frmLogin = new FormLogin();
            
            var isSupportUser = false;
            var userName = string.Empty;
            var pass = string.Empty;
            // Exactly two arguments are taken as user name and password; with any other count both
            // stay empty and the login dialog is shown.
            if (args.Length == 2)
            {
                userName = args[0].Trim();
                pass = args[1].Trim();
            }

            var accessGranted = false;
            // Supplied credentials prefill the login form only when both are non-empty and neither
            // equals its reserved value, ignoring case; otherwise they are ignored and the normal
            // dialog is used.
            if (userName.HasContent() && !userName.Equals("DraderelSupportUser", StringComparison.InvariantCultureIgnoreCase) && pass.HasContent() && !pass.Equals("dradereladmin", StringComparison.InvariantCultureIgnoreCase))
            {
                frmLogin.FillLogin(userName, pass);
                // If filling in the credentials did not already set DialogResult to OK, the dialog
                // is shown. Cancelling it calls Application.Exit, and accessGranted stays false so
                // no form is run.
                if (frmLogin.DialogResult != DialogResult.OK && frmLogin.ShowDialog() != DialogResult.OK)
                {
                    Application.Exit();
                }
                else
                {
                    isSupportUser = frmLogin.IsSupportUser;
                    accessGranted = true;
                }
            }
            else
            {
                // An Abort result means wrong credentials: an auto-closing message is shown and
                // the dialog reopens, giving three attempts in total. For example, Abort, Abort,
                // OK grants access, but a third Abort ends in Application.Exit.
                var result = frmLogin.ShowDialog();
                if (result == DialogResult.Abort)
                {
                    MessageBoxUnicornAutoclose.Show(2, true, LanguageModel.GetText("txtLoginCredentialsWrong", null));
                    result = frmLogin.ShowDialog();
                    if (result == DialogResult.Abort)
                    {
                        MessageBoxUnicornAutoclose.Show(2, true, LanguageModel.GetText("txtLoginCredentialsWrong", null));
                        result = frmLogin.ShowDialog();
                    }
                }

                if (result == DialogResult.OK)
                {
                    accessGranted = true;
                    isSupportUser = frmLogin.IsSupportUser;
                }
                else
                {
                    Application.Exit();
                }
            }

            // Both login paths meet here; only an OK result lets the user level be applied and the
            // main form run.
            if (accessGranted)
            {
                try
                {
                    //Aufrufen des Userlevels 
                    fMain.ChangeUserLevel(isSupportUser);
                    Application.Run(fMain);
                }
                catch (NullReferenceException) {
                    // If applying the user level or running the passed form throws
                    // NullReferenceException, a new FormMain is run instead, without
                    // ChangeUserLevel.
                    Application.Run(new FormMain());
                }
            }
        }

        /// <summary>
        /// Runs the configuration wizard and then ends the process with exit code 0, optionally
        /// after starting a new GUI process. It returns early only when the wizard form is already
        /// disposed after construction.
        /// </summary>
        private static void StartWizard()
        {
            try
            {
                // Repeated here because the wizard can run from Main before Start has applied the
                // skin.
                SkinManager.EnableFormSkins();
                UserLookAndFeel.Default.SetSkinStyle("Office 2013");
                Application.EnableVisualStyles();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            var wizardInitialConfig = new WizardInitialConfig();
            // A wizard form that is disposing or already disposed right after construction is not
            // shown; the user is asked to start as administrator instead.
            if (!(wizardInitialConfig.Disposing || wizardInitialConfig.IsDisposed))
            {
                wizardInitialConfig.ShowDialog();
            }
            else
            {
                // The follow-up restart hint appears only when the user does not press OK and the
                // machine is on GoodDomain.
                if (MessageBox.Show(@"Bitte als Admin Starten", "Admin", MessageBoxButtons.OKCancel) !=
                    DialogResult.OK && GoodDomain == Environment.UserDomainName)
                {
                    MessageBox.Show(@"Bitte starten Sie Unicorn als Administrator neu.");
                }

                return;
            }

            Log.Info("Wizard finished");
            Log.Info("Clearing ulasterror");
            // Clear ULastError if exists
            try
            {
                // Clears the stored last-error entries except the update ones. Each failure type
                // is only logged, so the GUI restart and exit below still happen.
                DatabaseConnector.DoWith(ULastError.DeleteAllButUpdate, new UnicornLogin());
            }
            catch (KeyNotFoundException exNotFoundException)
            {
                Log.Error("Could not read unicorn login data from registry");
                Log.Error(exNotFoundException);
            }
            catch (DatabaseException exDatabaseException)
            {
                Log.Error("Could not connect to database");
                Log.Error(exDatabaseException);
            }
            catch (Exception exUlasterrorSettingsLoadError)
            {
                Log.Error("Could not clear tLastError");
                Log.Error(exUlasterrorSettingsLoadError);
            }

            // startGUI is set by the wizard; when true, a new Draderel.exe is started from the
            // environment path before this process exits.
            if (wizardInitialConfig.startGUI)
            {
                Process.Start(Path.Combine(UnicornEnvironment.EnvironmentPath, "Draderel.exe"));
            }

            Environment.Exit(0);
        }

        /// <summary>  
        /// Handle errors from widows forms. 
        /// </summary>  
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                // UI-thread exceptions that are not fatal show a dialog and then the application
                // keeps running.
                var exception = e.Exception;
                var message = exception.Message ?? @"No Exception Message";
                // An exception message containing both "handle" and "invalid", ignoring case, is
                // treated as the session having ended, so the process exits quietly.
                if (message.Contains("handle", StringComparison.CurrentCultureIgnoreCase) && message.Contains("invalid", StringComparison.CurrentCultureIgnoreCase))
                {
                    Log.Info("GUI was closed, because user disconnected rdp connection or logged off.");
                    Environment.Exit(0);
                }

                // Exact type match, so subclasses of AbortLoadingException are not caught here.
                if (exception.GetType() == typeof(AbortLoadingException))
                {
                    Environment.Exit(0);
                }

                Log.Error(exception);
                // Appends source, inner message and stack trace to the text when present, each in
                // its own block.
                if (!string.IsNullOrEmpty(exception.Source))
                {
                    message += "\r\nbei: " + exception.Source;
                }

                if (!string.IsNullOrEmpty(exception.InnerException?.Message))
                {
                    message += "\r\n==========\r\n" + exception.InnerException.Message;
                }

                if (!string.IsNullOrEmpty(exception.StackTrace))
                {
                    message += "\r\n\r\n" + exception.StackTrace;
                }

                var frm = new FormException();
                frm.SetErrorMessage(message, null);
                frm.ShowDialog();
            }
            catch
            {
                // If handling itself fails, the process is ended rather than risk a second
                // unhandled error.
                Environment.Exit(0);
            }
        }

        /// <summary>  
        /// Handle errors from non-UI threads. 
        /// </summary>  
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                // Thread abort and interrupt are treated as expected and not reported.
                if (args.ExceptionObject is ThreadAbortException || args.ExceptionObject is ThreadInterruptedException)
                {
                    Thread.ResetAbort();
                    return;
                }

                if (args.ExceptionObject is SocketException socketException)
                {
                    // Socket errors are only logged, with the result of the helper's connectivity
                    // check using the value 4, and the process keeps running.
                    var pingResult = UnhandledExceptionHelper.TryPingGoogle(socketException, 4);
                    Log.Warning("Draderel UserInterface", pingResult);
                    return;
                }

                // An InvalidOperationException mentioning "enumeration" may come from bad stored
                // settings; if the helper re-saves them successfully, nothing is reported.
                if (args.ExceptionObject is InvalidOperationException opException && opException.Message.ToLower().Contains("enumeration"))
                {
                    if (UnhandledExceptionHelper.TryReSaveBadSettings(opException, "Draderel UserInterface"))
                    {
                        return;
                    }
                }

                Exception exception;
                try
                {
                    exception = args.ExceptionObject as Exception;
                }
                catch (Exception ex)
                {
                    exception = null;
                    Log.Warning(ex);
                }

                // A non-Exception object thrown by other code ends handling without a dialog.
                if (exception == null)
                {
                    return;
                }

                // From here on the handling matches Application_ThreadException, except that the
                // event args are passed to the dialog and the process exits afterwards.
                var message = exception.Message ?? @"No Exception Message";
                if (message.Contains("handle", StringComparison.CurrentCultureIgnoreCase) && message.Contains("invalid", StringComparison.CurrentCultureIgnoreCase))
                {
                    Log.Info("GUI was closed, because user disconnected rdp connection or logged off.");
                    Environment.Exit(0);
                }

                if (exception.GetType() == typeof(AbortLoadingException))
                {
                    Environment.Exit(0);
                }

                Log.Error(exception);

                if (!string.IsNullOrEmpty(exception.Source))
                {
                    message += "\r\nbei: " + exception.Source;
                }

                if (!string.IsNullOrEmpty(exception.InnerException?.Message))
                {
                    message += "\r\n==========\r\n" + exception.InnerException.Message;
                }

                if (!string.IsNullOrEmpty(exception.StackTrace))
                {
                    message += "\r\n\r\n" + exception.StackTrace;
                }

                var frm = new FormException();
                frm.SetErrorMessage(message, args);
                frm.ShowDialog();
                // Unlike UI-thread errors, this path always ends the process once the dialog
                // closes.
                Environment.Exit(0);
            }
            catch
            {
                Environment.Exit(0);
            }
        }
    }
}
