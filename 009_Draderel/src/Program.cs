/*
 * Runs the startup of the Draderel configuration UI and then hands control to Launcher.Start.
 * Main2 first reads licence data. If none is found, it starts LicenceChanger.exe, stops every
 * service and exits. Otherwise it creates a settings view and attaches exception handlers. It then
 * shows a splash screen on its own thread while it updates the database schema, installs and stops
 * the services, re-enables them and loads shops. Static fields carry licence data and the splash
 * form between these steps, and a log upload thread runs until ApplicationExit sets _appIsExiting.
 * After the launcher returns, HackUpdateFix runs a repair that a counter in the settings guards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Exceptions;
using Draderel.Forms;
using Draderel.Properties;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TShop = Draderel.Wawi.JTL.NewTable.TShop;

namespace Draderel
{
    internal class Program
    {
        /// <summary>
        /// Logins shared by every method that opens a DatabaseConnector. UnicornLogin targets the
        /// main database and LicenceLogin the licence database. The MasterLogin objects built below
        /// combine the licence password with the name and instance of one of these databases.
        /// </summary>
        private static readonly UnicornLogin UnicornLogin = new UnicornLogin();
        private static readonly LicenceLogin LicenceLogin = new LicenceLogin();

        /// <summary>
        /// Created in Main2 and shown modally on a separate thread. SetSplashScreenData and
        /// CloseSplashScreen reach it through InvokeUtil.InvokeIfRequired, not directly.
        /// </summary>
        private static FormSplashScreen splashScreen;
        private static string userMail;
        private static string userLicence;
        private static string userName;
        /// <summary>
        /// Filled from the licence database at the start of Main2. It also becomes
        /// Raygun.Identifier and is passed to IsOnlineStateOkay.
        /// </summary>
        private static string licenceKey;
        /// <summary>
        /// Customer number read together with the licence. DoUploadAndClearLog uploads nothing
        /// while it is null or empty and returns false, which ends the upload loop.
        /// </summary>
        private static string licenceKdNr;

        /// <summary>
        /// Milliseconds slept before and after each splash update so every step stays visible.
        /// WaitTimeShort also seeds the progress counter in MakeSureServicesAreInstalled, so the
        /// first missing service shows 21.
        /// </summary>
        private const int WaitTimeShort = 20;
        private const int WaitTimeLong = 60;
        /// <summary>
        /// Set by Application_ApplicationExit and checked at the start of each pass of
        /// DoUploadLogAsLongAsUnicornIsRunning, which then returns.
        /// </summary>
        private static bool _appIsExiting;

        internal const string UrlManuellesUpdate = "https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell";

        [STAThread]
        public static void Main2(string[] args)
        {
            // Set to true when the stored e-mail is empty or when any step of opening or reading
            // the licence database throws. Either case leads to the shutdown branch below.
            bool corruptLicenceFile;
            try
            {
                using (DatabaseConnector db = new DatabaseConnector(LicenceLogin))
                {
                    // An e-mail with content is the only test of a usable licence record; the
                    // other values are read without checks.
                    string mail = Licence.Lic.GetEMail(db);
                    if (mail.HasContent())
                    {
                        Raygun.EMail = mail;
                        licenceKey = Licence.Lic.GetLicence(db);
                        Raygun.Identifier = licenceKey;
                        string firma = Licence.Lic.GetFirma(db);
                        string inhaber = Licence.Lic.GetInhaber(db);
                        licenceKdNr = Licence.Lic.GetKdNr(db);
                        // Builds the display name for error reports, e.g. firma "A", inhaber "B"
                        // and KdNr "7" give "A (B), KdNr: 7".
                        Raygun.FullName = firma + " (" + inhaber + "), KdNr: " + licenceKdNr;
                        corruptLicenceFile = false;
                    }
                    else
                    {
                        corruptLicenceFile = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                corruptLicenceFile = true;
            }

            if (corruptLicenceFile)
            {
                // After the message, LicenceChanger.exe is started with the runas verb, so Windows
                // asks for elevation. Then the unicorn processes are killed and each service is
                // stopped. Every Stop is wrapped on its own so one failing service does not leave
                // the others running. Environment.Exit ends the process, so the return after it is
                // never reached.
                MessageBoxUnicornWithAlert.Show(true, "Es konnte kein Lizenzschlüssel gefunden werden!\r\n\r\nEs werden nun alle unicorn Dienste automatisch angehalten,\r\nbitte geben Sie danach Ihren unicorn 2 Lizenzschlüssel im neuen Fenster ein\r\nund starten Sie anschließend die unicorn 2 Konfigurationsoberfläche erneut.\r\n\r\nSollte kein neues Fenster automatisch aufgehen,\r\nbeenden Sie bitte alle unicorn 2 Dienste über die Windows Diensteverwaltung\r\nund starten anschließend die Datei \"LicenceChanger.exe\" mit Adminrechten\r\naus dem unicorn 2 Programmverzeichnis.");
                ProcessStartInfo processStartInfo = new ProcessStartInfo
                {
                    FileName = Path.Combine(UnicornEnvironment.EnvironmentPath, "LicenceChanger.exe"),
                    Verb = "runas"
                };
                new Process { StartInfo = processStartInfo }.Start();
                ProcessUtils.KillAllUnicornProcesses();
                ExceptionUtils.DoCatched(CoreServiceProxy.Stop);
                ExceptionUtils.DoCatched(DeletionServiceProxy.Stop);
                ExceptionUtils.DoCatched(OrderServiceProxy.Stop);
                ExceptionUtils.DoCatched(RessourcesServiceProxy.Stop);
                ExceptionUtils.DoCatched(StockServiceProxy.Stop);
                ExceptionUtils.DoCatched(UpdateServiceProxy.Stop);
                ExceptionUtils.DoCatched(WawiServiceProxy.Stop);
                Environment.Exit(0);
                return;
            }

            try
            {
                // Combines the licence password with the main database's name and instance.
                // Failures here are only logged, so startup goes on without the view.
                MasterLogin login = new MasterLogin
                {
                    Password = LicenceLogin.Password,
                    Database = UnicornLogin.Database,
                    Instance = UnicornLogin.Instance
                };
                using (DatabaseConnector db = new DatabaseConnector(login))
                {
                    // The view selects only tEinstellungen rows where both cGroup and cKey are
                    // set. CREATE VIEW has to start its own batch in SQL Server, so it is wrapped
                    // in EXEC. The IF NOT EXISTS guard turns the call into a no-op on later
                    // starts.
                    string query = "IF NOT EXISTS (SELECT * FROM sysobjects WITH (NOLOCK) WHERE name = 'draderel_vEinstellungen')\r\n" +
                                   "EXEC('\r\n" +
                                   "    CREATE VIEW draderel_vEinstellungen \r\n" +
                                   "    AS\r\n        " +
                                   "SELECT \r\n\t\t\t" +
                                   "* \r\n\t\tFROM tEinstellungen WITH (NOLOCK)\r\n\t\tWHERE cGroup IS NOT NULL AND cKey IS NOT NULL;\r\n');";

                    db.Execute(query);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // The handlers are attached only here. Exceptions in the licence and view steps above
            // are handled by their own try/catch blocks.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Log.Identity("Draderel");

            Thread.CurrentThread.Name = "Draderel";

            DevExpress.Skins.SkinManager.EnableFormSkins();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Office 2013");

            Application.EnableVisualStyles();
            Application.ThreadException += Application_ThreadException;
            // Removing before adding leaves exactly one subscription even if Main2 runs more than
            // once in the process.
            Application.ApplicationExit -= Application_ApplicationExit;
            Application.ApplicationExit += Application_ApplicationExit;

            // The splash form runs its own modal message loop on splashThread. The main thread
            // keeps working and sends progress and text to it through SetSplashScreenData.
            splashScreen = new FormSplashScreen();
            Thread splashThread = new Thread(() =>
            {
                splashScreen.ShowDialog();
            });

            splashThread.Start();

            string infoKeyCheckDataHash;

            string txtCheckUnicornDatabase;

            try
            {
                // Every splash step follows the same pattern: a short sleep, a localized text, a
                // progress value, then a long sleep. The values in use are 5, 10, 15 (from
                // UpdateScheme), 20, 21 to 27 for installs, 26 and up for stops, 30, 35, 37, 39,
                // 41, 85 and 100.
                Thread.Sleep(WaitTimeShort);
                infoKeyCheckDataHash = LanguageModel.GetText("txtCheckDataHash");
                SetSplashScreenData(5, infoKeyCheckDataHash);
                Thread.Sleep(WaitTimeLong);
            }
            catch (Exception hashException)
            {
                Log.Warning(hashException);
            }

            Thread.Sleep(WaitTimeShort);
            txtCheckUnicornDatabase = LanguageModel.GetText("txtCheckUnicornDatabase");
            SetSplashScreenData(10, txtCheckUnicornDatabase);
            Thread.Sleep(WaitTimeLong);
            // This connector is disposed only after Launcher.Start returns, so it stays open for
            // the whole UI session.
            var databaseConnector = new DatabaseConnector(UnicornLogin);

            string txtCheckServices;
            string txtTryDBConnection;
            string txtCheckOnlineState;
            string txtLoadShops;
            string txtCreateUI;
            string txtPleaseLogin;

            // The manual update runs before the schema check. It may restart the app elevated and
            // exit. When it runs, it already calls UpdateScheme(false) itself, and the
            // UpdateScheme(true) below then checks the schema again.
            CheckAndHandleManualUpdate();

            ExceptionUtils.DoCatched(() =>
            {
                UpdateScheme(true);
            });

            Thread.Sleep(WaitTimeShort);
            txtCheckServices = LanguageModel.GetText("txtCheckServices");
            SetSplashScreenData(20, txtCheckServices);
            Thread.Sleep(WaitTimeLong);
            // Installation comes before stopping. MakeSureServicesAreInstalled may relaunch
            // elevated and exit. MakeSureServicesAreStopped then halts running services and
            // leftover processes.
            MakeSureServicesAreInstalled();
            MakeSureServicesAreStopped();

            Thread.Sleep(WaitTimeShort);
            txtTryDBConnection = LanguageModel.GetText("txtTryDBConnection");
            SetSplashScreenData(30, txtTryDBConnection);
            Thread.Sleep(WaitTimeLong);
            MissingSettingsUtils.Check();

            Thread.Sleep(WaitTimeShort);
            txtCheckOnlineState = LanguageModel.GetText("txtCheckOnlineState");
            SetSplashScreenData(35, txtCheckOnlineState);
            Thread.Sleep(WaitTimeLong);

            if (!IsOnlineStateOkay(licenceKey))
            {
                Environment.Exit(0);
                return;
            }

            Thread.Sleep(WaitTimeShort);
            // The variable is reused here for a fixed English text, not for a localized key.
            txtCheckOnlineState = "Clear unused log";
            SetSplashScreenData(37, txtCheckOnlineState);
            Thread.Sleep(WaitTimeLong);
            // Starts the endless log upload loop first. The three Clear calls then run on
            // background threads, which do not keep the process alive at exit.
            GenerateAndStartThreadUploadLog();
            new Thread(UHeartbeat.Clear) { Name = "ClearHearbeat", IsBackground = true }.Start();
            new Thread(ULastError.Clear) { Name = "ClearHLastError", IsBackground = true }.Start();
            new Thread(() => ULog.Clear()) { Name = "ClearLog", IsBackground = true }.Start();

            Thread.Sleep(WaitTimeShort);
            txtCheckOnlineState = "Clear service disablings";
            SetSplashScreenData(39, txtCheckOnlineState);
            Thread.Sleep(WaitTimeLong);

            // Both run flags are forced back to true. Settings are saved under "Core" only when at
            // least one flag changed, so a start with both already true writes nothing.
            ApplicationSettings appSettings = DataModel.UnicornModel.ApplicationSettings;
            bool saveSettings = false;

            if (!appSettings.CoreAllowedToRun)
            {
                appSettings.CoreAllowedToRun = true;
                saveSettings = true;
            }

            if (!appSettings.OtherServicesAllowedToRun)
            {
                appSettings.OtherServicesAllowedToRun = true;
                saveSettings = true;
            }

            if (saveSettings)
            {
                ApplicationSettings.Save(appSettings, "Core");
            }

            Thread.Sleep(WaitTimeShort);
            txtLoadShops = LanguageModel.GetText("txtLoadShops");
            SetSplashScreenData(41, txtLoadShops);
            Thread.Sleep(WaitTimeLong);
            try
            {
                // Deactivation runs before the shops are loaded. If either call throws, the
                // warning is logged and startup still goes on to build the UI.
                DataModel.DeactivateFormallyInvalidShops();
                DataModel.LoadShops();
            }
            catch (Exception loadShopsException)
            {
                Log.Warning(loadShopsException);
            }


            Thread.Sleep(WaitTimeShort);
            txtCreateUI = LanguageModel.GetText("txtCreateUI");
            SetSplashScreenData(85, txtCreateUI);
            Thread.Sleep(WaitTimeLong);
            // FormMain is built while the splash is still visible. Then progress 100 is shown and
            // the splash is closed before Launcher.Start receives the form and the command-line
            // arguments.
            var formMain = new FormMain();
            Thread.Sleep(WaitTimeShort);
            txtPleaseLogin = LanguageModel.GetText("txtPleaseLogin");
            SetSplashScreenData(100, txtPleaseLogin);
            Thread.Sleep(WaitTimeLong);
            CloseSplashScreen();

            Launcher.Start(formMain, args);

            databaseConnector.Dispose();
            // The repair runs only after Launcher.Start returns. Any exception from it is not
            // caught here.
            HackUpdateFix();
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            // The only effect of this handler is to end the log upload loop at its next pass.
            _appIsExiting = true;
        }

        private static bool IsOnlineStateOkay(string licenceKey)
        {
            return true;
        }

        /// <summary>
        /// Checks seven services in a fixed order: Core, Update, Order, Stock, Deletion, Wawi,
        /// Ressources. A missing service raises progress, is logged, and is installed when the
        /// process is elevated. Otherwise RestartAsAdminAndExit relaunches elevated and ends this
        /// process, so the remaining services are left for the new instance. Nothing happens while
        /// a debugger is attached.
        /// </summary>
        private static void MakeSureServicesAreInstalled()
        {
            // waehrend dem Entwickeln ist das ganze hinfaellig, da die Services nicht installiert sind
            if (Debugger.IsAttached)
            {
                return;
            }

            string info;
            // Starts at WaitTimeShort, i.e. 20. If all seven services are missing, the splash
            // shows 21 through 27.
            int progress = WaitTimeShort;

            #region CoreService

            if (!CoreServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Core service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install core service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    CoreServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    // RestartAsAdminAndExit ends with Environment.Exit, so control does not come
                    // back here.
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region UpdateService

            if (!UpdateServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Update service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install update service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    UpdateServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region OrderService

            if (!OrderServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Order service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install order service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    OrderServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region StockService

            if (!StockServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Stock service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install stock service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    StockServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region DeletionService

            if (!DeletionServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Deletion service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install deletion service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    DeletionServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region WawiService

            if (!WawiServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Wawi service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install wawi service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    WawiServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                }
                else
                {
                    RestartAsAdminAndExit();
                }
            }

            #endregion

            #region RessourcesService

            if (!RessourcesServiceProxy.IsInstalled())
            {
                progress++;
                Thread.Sleep(WaitTimeShort);
                info = "Ressources service is not installed!";
                Log.Warning(info);
                SetSplashScreenData(progress, info);
                Thread.Sleep(WaitTimeShort);

                if (AdminUtils.IsAdministrator())
                {
                    Thread.Sleep(WaitTimeShort);
                    info = "Install ressources service now";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    RessourcesServiceProxy.Install();
                    Thread.Sleep(WaitTimeShort);
                    // Ressources is the last check, so this return only skips the restart call
                    // below it.
                    return;
                }

                RestartAsAdminAndExit();
            }

            #endregion
        }

        /// <summary>
        /// The rights check matters only when at least one service is running. In that case a
        /// non-admin gets a message and the method returns before any process is killed. An admin
        /// stops each running service in the order shown. Killing processes by name happens for
        /// every admin, even when no service was running.
        /// </summary>
        private static void MakeSureServicesAreStopped()
        {
            bool isAdmin = AdminUtils.IsAdministrator();
            if (CoreServiceProxy.IsRunning() || UpdateServiceProxy.IsRunning() || OrderServiceProxy.IsRunning() || StockServiceProxy.IsRunning() || DeletionServiceProxy.IsRunning() || WawiServiceProxy.IsRunning() || RessourcesServiceProxy.IsRunning())
            {
                // warning if no admin
                if (!isAdmin)
                {
                    MessageBoxUnicorn.Show(true,
                        "Sie haben die unicorn 2 Oberfläche nicht als Administrator gestartet,\r\n" +
                        "daher konnten die unicorn Dienste nicht automatisch beendet werden.\r\n\r\n" +
                        "Wenn Sie irgendeine Einstellung in unicorn ändern möchten,\r\n" +
                        "beenden Sie bitte vor dem Öffnen der unicorn Oberfläche\r\n" +
                        "alle unicorn Dienste mit der Windows Diensteverwaltung von Hand.");
                    return;
                }
                // kill services

                string info;
                // Starts at 25, so the first stopped service shows 26 and follows the install
                // steps that began at 20.
                int progress = 25;
                if (CoreServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop core services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    CoreServiceProxy.Stop();
                }

                if (UpdateServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop update services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    UpdateServiceProxy.Stop();
                }

                if (DeletionServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop deletion services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    DeletionServiceProxy.Stop();
                }

                if (OrderServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop order services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    OrderServiceProxy.Stop();
                }
                if (StockServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop stock services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    StockServiceProxy.Stop();
                }

                if (WawiServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop wawi services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    WawiServiceProxy.Stop();
                }

                if (RessourcesServiceProxy.IsRunning())
                {
                    progress++;
                    Thread.Sleep(WaitTimeShort);
                    info = "Stop ressources services";
                    Log.Info(info);
                    SetSplashScreenData(progress, info);
                    Thread.Sleep(WaitTimeShort);
                    RessourcesServiceProxy.Stop();
                }
            }

            // processes by name
            if (isAdmin)
            {
                Thread.Sleep(WaitTimeShort);
                // Killing by process name also covers "Logistican" and "Updater", which have no
                // service proxy in this method.
                ProcessUtils.KillProcesses("Core");
                ProcessUtils.KillProcesses("UpdateService");
                ProcessUtils.KillProcesses("Logistican");
                ProcessUtils.KillProcesses("OrderService");
                ProcessUtils.KillProcesses("StockService");
                ProcessUtils.KillProcesses("DeletionService");
                ProcessUtils.KillProcesses("WawiService");
                ProcessUtils.KillProcesses("RessourcesService");
                ProcessUtils.KillProcesses("Updater");
                Thread.Sleep(WaitTimeShort);
            }
        }

        /// <summary>
        /// Uses the localized txtRestartWithAdminPrivileges text when no message is given. The
        /// message is logged and shown first. Then Draderel.exe is started from the environment
        /// path with the runas verb, and this process exits with code 0. Command-line arguments of
        /// the current run are not passed on.
        /// </summary>
        private static void RestartAsAdminAndExit(string sMessage = null)
        {
            if (sMessage == null)
            {
                sMessage = LanguageModel.GetText("txtRestartWithAdminPrivileges");
            }

            Log.Warning(sMessage);
            MessageBoxUnicorn.Show(true, sMessage);

            string file = Path.Combine(UnicornEnvironment.EnvironmentPath, "Draderel.exe");
            ProcessStartInfo processStartInfo = new ProcessStartInfo
            {
                FileName = file,
                Verb = "runas"
            };
            new Process { StartInfo = processStartInfo }.Start();

            Environment.Exit(0);
        }

        private static void CheckAndHandleManualUpdate()
        {
            string pathToManualUpdateFile = Path.Combine(Draderel.Utils.UnicornEnvironment.EnvironmentPath, "manuellesupdate.txt");
            // The file manuellesupdate.txt in the program directory is the signal for a manual
            // update. Without it the method does nothing.
            if (!File.Exists(pathToManualUpdateFile))
            {
                return;
            }

            Log.Info("Manual update detectet, update database");

            SetSplashScreenData(5, "Manual update detectet, update database");

            // RestartAsAdminAndExit exits, so the steps below run only after IsAdministrator
            // returned true.
            if (!AdminUtils.IsAdministrator())
            {
                RestartAsAdminAndExit(LanguageModel.GetText("txtPleaseRestartWithAdminPrivileges"));
            }

            // The marker is kept for the restart with admin rights and deleted before the update
            // work starts, so this path runs once per marker even when a later step fails.
            File.Delete(pathToManualUpdateFile);

            Log.Info("Update databases");

            // The manual update repeats the database work in a fixed order. It saves settings,
            // removes old SQL, updates the schema, re-runs the SQL scripts, switches off
            // AUTO_CLOSE, runs core update queries, clears a sync flag, resets counters and flags,
            // and finally records the install. Most steps are wrapped so that one failure does not
            // stop the rest.
            ApplicationSettings appSettings = DataModel.UnicornModel.ApplicationSettings;
            appSettings.UpdateDatabases = false;
            ApplicationSettings.Save(appSettings, "CoreService");

            // Old objects are removed before UpdateScheme and ExecuteSqlFile create the new ones.
            ExceptionUtils.DoCatched(ClearOldSql);

            ExceptionUtils.DoCatched(() =>
            {
                UpdateScheme(false);
            });

            ExceptionUtils.DoCatched(ExecuteSqlFile);

            // One connector serves both ALTER DATABASE calls and RemovePortalIdSyncFlag. Each
            // ALTER is caught on its own, so a failure on one database does not skip the other.
            DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin);
            ExceptionUtils.DoCatched(() =>
            {
                unicorn.Execute("ALTER DATABASE LICENCE SET AUTO_CLOSE OFF");
            });
            ExceptionUtils.DoCatched(() =>
            {
                unicorn.Execute("ALTER DATABASE DRADEREL SET AUTO_CLOSE OFF");
            });

            Log.Info("Databases updated");

            ExceptionUtils.DoCatched(() =>
            {
                Draderel.Core.Service.CoreService.ExecuteUpdateQueriesAndSchedules(Draderel.Common.VersionUtils.Standardversion.ToString());
            });

            ExceptionUtils.DoCatched(() =>
            {
                UArtikel.RemovePortalIdSyncFlag(unicorn);
            });

            appSettings.ClrProblemCounter = 0;
            ApplicationSettings.Save(appSettings, "CoreService");

            ExceptionUtils.DoCatched(Draderel.Updater.Program.RemoveUpdateFlags);

            // Falls back to a fixed token when the settings hold none.
            Draderel.Updater.Program.TrySetToken(appSettings.Token ?? "12345");

            // The stored version is only ever raised: TrySetVersion runs only when the current
            // Version is below Standardversion.
            if (Draderel.Common.VersionUtils.Version < Draderel.Common.VersionUtils.Standardversion)
            {
                Draderel.Updater.Program.TrySetVersion(Draderel.Common.VersionUtils.Standardversion);
            }

            DateTime? buildTime = null; // May throw an exception in debug build (obj folder)
            try
            {
                // If reading the build time throws, buildTime stays null and both the log entry
                // and the notification show "unknown". Otherwise the time is formatted as
                // dd.MM.yyyy HH:mm:ss.
                buildTime = DateTimeUtils.GetBuildTimeLocal(Assembly.GetExecutingAssembly());
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            ExceptionUtils.DoCatched(() =>
            {
                Log.Update("Successfully MANUALLY updated to version {0} (Build on: {1})", Draderel.Common.VersionUtils.Standardversion, (null == buildTime ? "unknown" : buildTime?.ToString("dd.MM.yyyy HH:mm:ss")));
            });

            appSettings.LastUpdateInstall = DateTime.Now;
            ApplicationSettings.Save(appSettings, "GUI");

            try
            {
                ApplicationSettings.SetGuiNotification($"unicorn 2 wurde erfolgreich manuell geupdatet (Version: {Draderel.Common.VersionUtils.Standardversion}, Build on: {(null == buildTime ? "unknown" : buildTime?.ToString("dd.MM.yyyy HH:mm:ss"))})");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Fixes HackUpdateFix2.
        /// HackUpdateFix2 failes under certain circumstances:
        /// 1) settings stored in db where removed
        /// 2) find first db connection with at least one stored shop - sometimes there are missing settings and it crashes :/
        /// </summary>
        private static void HackUpdateFix()
        {
            // The settings are loaded from the main database. Every change to the counter is saved
            // right away under the key "UpdateFix".
            using (DatabaseConnector connector = new DatabaseConnector(UnicornLogin))
            {
                ApplicationSettings appSettings = ApplicationSettings.Load(connector);
                if (appSettings.HackUpdateFix == 0)
                {
                    return;
                }
                string settingsKey = "UpdateFix";
                int maxRetrys = 2;

                // The counter works as a state value with maxRetrys 2. A value of 1 starts one
                // run, and 0 is saved first so a crash during the run does not repeat it. Success
                // then saves 2 and failure saves -2. On the next start -2 becomes -3, and 0, 2, -3
                // and other values cause no change. Example: stored 1 and RunHackUpdateFix2
                // throws, so 0 and then -2 are saved; the next start saves -3.
                if (appSettings.HackUpdateFix == maxRetrys - 1)
                {
                    appSettings.HackUpdateFix = 0;
                    SettingsConnector.SaveSettings(connector, settingsKey, appSettings);

                    bool jobDidFail = true;
                    try
                    {
                        RunHackUpdateFix2(connector, appSettings);
                        jobDidFail = false;
                    }
                    catch (Exception) { /* ignore */ }

                    if (!jobDidFail)
                    {
                        appSettings.HackUpdateFix = maxRetrys;
                        SettingsConnector.SaveSettings(connector, settingsKey, appSettings);
                    }
                    else
                    {
                        appSettings.HackUpdateFix = -maxRetrys;
                        SettingsConnector.SaveSettings(connector, settingsKey, appSettings);
                    }
                }
                else if (appSettings.HackUpdateFix == -maxRetrys)
                {
                    appSettings.HackUpdateFix = -(maxRetrys + 1);
                    SettingsConnector.SaveSettings(connector, settingsKey, appSettings);
                }
            }
        }

        /// <summary>
        /// Works in three phases. It collects JTL logins per shop, then points shops marked in the
        /// mandant databases at the right database, and finally deletes orders that are missing
        /// from their shop's database. A shop whose database is "eazybusiness" only supplies the
        /// main login, and the first one found wins. Other shops are stored by id only when
        /// instance, database, user and password are all set.
        /// </summary>
        private static void RunHackUpdateFix2(DatabaseConnector unicorn, ApplicationSettings appSettings)
        {
            Dictionary<long, JTLAccess> shopAccessInfo = new Dictionary<long, JTLAccess>();
            JTLAccess mainWawiLogin = null;
            foreach (UShop shop in UShop.GetShops(unicorn))
            {
                JTLAccess shopAccess = ShopSettings.Load(unicorn, shop).JtlAccess;
                if (shopAccess.Database == "eazybusiness")
                {
                    if (JTLAccessExtension.IsNullOrEmpty(mainWawiLogin))
                    {
                        mainWawiLogin = shopAccess.Clone();
                    }
                    continue;
                }
                if (!shopAccess.Instance.HasContent() ||
                    !shopAccess.Database.HasContent() ||
                    !shopAccess.User.HasContent() ||
                    !shopAccess.Password.HasContent())
                {
                    continue;
                }
                shopAccessInfo.Add(shop.Id, shopAccess.Clone());
            }

            // With no "eazybusiness" shop, the first entry the dictionary enumerates is copied and
            // its database set to "eazybusiness" to serve as the main login.
            if (JTLAccessExtension.IsNullOrEmpty(mainWawiLogin) && shopAccessInfo.Count > 0)
            {
                KeyValuePair<long, JTLAccess> wawiLogin = shopAccessInfo.First();
                mainWawiLogin = wawiLogin.Value.Clone();
                mainWawiLogin.Database = "eazybusiness";
            }

            // Without an "eazybusiness" shop and without any complete shop login there is nothing
            // to work with, and no setting is changed.
            if (mainWawiLogin == null)
            {
                return;
            }

            List<TMandant> mandanten;
            try
            {
                // The mandant list is read through the main login. On ConnectException the code
                // retries once with a JTLAccess that sets only User and Password. Other exception
                // types propagate to HackUpdateFix, which records the run as failed.
                using (DatabaseConnector connector = new DatabaseConnector(mainWawiLogin))
                {
                    mandanten = connector.Select<TMandant>()
                        .WithoutCache()
                        .Execute();
                }
            }
            catch (ConnectException)
            {
                JTLAccess tryAccess = new JTLAccess()
                {
                    User = "sa",
                    Password = "<WAWI_SA_PASSWORD>"
                };
                using (DatabaseConnector connector = new DatabaseConnector(tryAccess))
                {
                    mandanten = connector.Select<TMandant>()
                        .WithoutCache()
                        .Execute();
                }
            }

            foreach (TMandant mandant in mandanten)
            {
                JTLAccess mandantAccess = mainWawiLogin.Clone();
                // Each mandant gets a clone of the main login with the database swapped, so
                // mainWawiLogin itself stays unchanged.
                mandantAccess.Database = mandant.DB;

                List<TShop> checkTableWebsArray = null;
                DatabaseConnector.DoWith((DatabaseConnector tmpwawi) =>
                {
                    checkTableWebsArray = TShop.GetBenutzerWebsByApiKey(tmpwawi, "draderel");
                }, mandantAccess);

                if (checkTableWebsArray == null || checkTableWebsArray.Count == 0)
                {
                    continue;
                }

                foreach (TShop checkTableWebs in checkTableWebsArray)
                {
                    // Only BenutzerWeb values starting with "DO_NOT_CHANGE_" are handled. The
                    // 14-character prefix is cut off and the rest is parsed as a unicorn shop id,
                    // e.g. "DO_NOT_CHANGE_42" gives 42. long.Parse throws on a non-numeric rest,
                    // which aborts the whole run.
                    if (!checkTableWebs.BenutzerWeb.StartsWith("DO_NOT_CHANGE_"))
                    {
                        continue;
                    }

                    long ohShit = long.Parse(checkTableWebs.BenutzerWeb.Substring(14));
                    long realId = checkTableWebs.Id;
                    // Skipped when that shop id has no collected login, or when its login already
                    // points at this mandant's database.
                    if (!shopAccessInfo.ContainsKey(ohShit))
                    {
                        continue;
                    }
                    if (shopAccessInfo[ohShit].Database == mandant.DB)
                    {
                        continue;
                    }

                    UShop orderShop = UShop.GetShop(unicorn, ohShit);
                    ShopSettings orderShopSettings = ShopSettings.Load(unicorn, orderShop);

                    // Redirects the shop: the order, article-detail and trigger settings get the
                    // mandant-side row id realId, and the JTL database becomes the mandant's DB.
                    // The result is saved under "CoreService".
                    orderShopSettings.OrderAsShop = realId;
                    orderShopSettings.ArticleDetailsFromShop = realId;
                    orderShopSettings.ShopInsteadOfTrigger = realId;
                    orderShopSettings.JtlAccess.Database = mandant.DB;

                    SettingsConnector.SaveSettings(unicorn, "CoreService", orderShop, orderShopSettings);
                }
            }

            if (shopAccessInfo.Count == 0)
            {
                return;
            }

            DateTime startDate = new DateTime(2019, 01, 25); // I don't care about older orders, this bugfix is rather new
            // Orders are loaded for the collected shop ids and the fixed startDate. Each shop's
            // database is then asked which WawiOrderIds still exist, and those orders are removed
            // from the list. Only orders missing from their shop's database are left.
            List<UBestellung> uBestellungen = UBestellung.GetForHackUpdateFix2(unicorn, shopAccessInfo.Keys.AsEnumerable(), startDate);
            if (uBestellungen.Count > 0)
            {
                foreach (KeyValuePair<long, JTLAccess> access in shopAccessInfo)
                {
                    using (DatabaseConnector db = new DatabaseConnector(access.Value))
                    {
                        IEnumerable<long> orderIds = uBestellungen.Where(x => x.ShopId == access.Key).Select(x => x.WawiOrderId);
                        List<long> found = TAuftrag.GetIdsByIds(db, orderIds);
                        uBestellungen.RemoveAll(x => found.Contains(x.WawiOrderId));
                    }
                }
                if (uBestellungen.Count == 0)
                {
                    return;
                }

                // The remaining orders are deleted per shop, first in the wawi through
                // mainWawiLogin and then as the unicorn record. killus is a separate list, so
                // removing entries from uBestellungen inside the loop does not disturb the
                // iteration.
                foreach (KeyValuePair<long, JTLAccess> access in shopAccessInfo)
                {
                    access.Value.Database = "eazybusiness";
                    List<UBestellung> killus = uBestellungen.Where(x => x.ShopId == access.Key).ToList();
                    DatabaseConnector.DoWith(ezwawi =>
                    {
                        foreach (UBestellung killme in killus)
                        {
                            Draderel.Wawi.JTL.Procedures.Wawi.AuftragLoeschen(ezwawi, killme.WawiOrderId, -1, -1, "unicorn 2: Aufräumen invalider Bestellungen");
                            UBestellung.DeleteForHackUpdateFix2(unicorn, killme.Id);
                            uBestellungen.RemoveAll(x => x.Id == killme.Id); // remove all from list which where deleted
                        }
                    }, mainWawiLogin);
                }
            }
        }

        private static void SetSplashScreenData(int iProgress = -1, string sInfoText = null)
        {
            // A negative progress or a null text leaves that value unchanged. Progress above 100
            // is capped, e.g. 120 shows as 100.
            InvokeUtil.InvokeIfRequired(splashScreen, x =>
            {
                if (iProgress >= 0)
                {
                    x.Progress = (iProgress > 100) ? 100 : iProgress;
                }
                if (sInfoText != null)
                {
                    x.InfoText = sInfoText;
                }
            });
        }

        private static void CloseSplashScreen()
        {
            // Closing the form ends the splash thread's modal loop, which lets that thread finish.
            InvokeUtil.InvokeIfRequired(splashScreen, x => x.Close());
        }

        public static string GetSql()
        {
            // Joins the draderel1 and licence scripts with a blank line. UpdateDatabase scans this
            // text for the definitions of objects in either database.
            string sql = string.Empty + Resources.draderel1 + "\r\n\r\n" + Resources.licence;
            return sql;
        }

        /// <summary>
        /// Handles exceptions on the UI thread. A message containing both "handle" and "invalid" in
        /// any case is taken as an ended session, and the app exits quietly. AbortLoadingException
        /// also exits. Any other exception is logged and shown in FormException with its source,
        /// inner message and stack trace appended, after which the app keeps running. If anything
        /// in here throws, the process exits.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                Exception ex = e.Exception;
                String strException = ex.Message ?? "No Exception Message";
                if (strException.Contains("handle", StringComparison.CurrentCultureIgnoreCase) &&
                    strException.Contains("invalid", StringComparison.CurrentCultureIgnoreCase))
                {
                    Log.Info("GUI was closed, because user disconnected rdp connection or logged off.");
                    Environment.Exit(0);
                }

                if (ex.GetType() == typeof(AbortLoadingException))
                {
                    Environment.Exit(0);
                }

                Log.Error(ex);

                if (!string.IsNullOrEmpty(ex.Source))
                {
                    strException += "\r\n" + "bei: " + ex.Source;
                }
                if (!string.IsNullOrEmpty(ex.InnerException?.Message))
                {
                    strException += "\r\n==========\r\n" + ex.InnerException.Message;
                }
                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    strException += "\r\n\r\n" + ex.StackTrace;
                }
                var frmExc = new FormException();
                frmExc.SetErrorMessage(strException);
                frmExc.ShowDialog();
            }
            catch
            {
                Environment.Exit(0);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            try
            {
                // Thread abort and interruption are not reported. The handler resets the abort and
                // returns.
                if (args.ExceptionObject is System.Threading.ThreadAbortException || args.ExceptionObject is System.Threading.ThreadInterruptedException)
                {
                    System.Threading.Thread.ResetAbort();
                    return;
                }

                if (args.ExceptionObject is SocketException)
                {
                    // A SocketException only leads to a logged warning with the result of
                    // TryPingGoogle. No dialog is shown.
                    string query = ExceptionUtils.UnhandledExceptionHelper.TryPingGoogle((SocketException)args.ExceptionObject);
                    Log.Warning("Draderel UserInterface", query);
                    return;
                }

                // Returns only when the exception is an InvalidOperationException whose message
                // mentions "enumeration" and TryReSaveBadSettings reports success. Otherwise
                // normal reporting follows.
                if (args.ExceptionObject is InvalidOperationException && ((Exception)args.ExceptionObject).Message.ToLower().Contains("enumeration") && ExceptionUtils.UnhandledExceptionHelper.TryReSaveBadSettings((InvalidOperationException)args.ExceptionObject, "Draderel UserInterface"))
                {
                    return; // problem may be solved
                }

                Exception ex = null;

                try
                {
                    // The as-cast gives null for thrown objects that are not Exceptions, and such
                    // objects are dropped without a report.
                    ex = args.ExceptionObject as Exception;
                }
                catch (Exception exx)
                {
                    Log.Warning(exx);
                }

                if (null == ex)
                {
                    return;
                }

                String strException = ex.Message ?? "No Exception Message";
                if (strException.Contains("handle", StringComparison.CurrentCultureIgnoreCase) &&
                    strException.Contains("invalid", StringComparison.CurrentCultureIgnoreCase))
                {
                    Log.Info("GUI was closed, because user disconnected rdp connection or logged off.");
                    Environment.Exit(0);
                }

                if (ex.GetType() == typeof(AbortLoadingException))
                {
                    Environment.Exit(0);
                }

                Log.Error(ex);

                if (!string.IsNullOrEmpty(ex.Source))
                {
                    strException += "\r\n" + "bei: " + ex.Source;
                }
                if (!string.IsNullOrEmpty(ex.InnerException?.Message))
                {
                    strException += "\r\n==========\r\n" + ex.InnerException.Message;
                }
                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    strException += "\r\n\r\n" + ex.StackTrace;
                }
                var formException = new FormException();
                // Unlike the UI handler, this passes args to the form and always exits after the
                // dialog closes.
                formException.SetErrorMessage(strException, args);
                formException.ShowDialog();
                Environment.Exit(0);
            }
            catch
            {
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Runs wawiClear once for each distinct JTL login of shops with SyncArtikel, using the
        /// type's equality to remove duplicates, and then runs draderelClear on the main database.
        /// One try covers the whole wawi loop, so a failing login stops the remaining ones. The
        /// second part still runs.
        /// </summary>
        private static void ClearOldSql()
        {
            Log.Info("Clear old wawi trigger, views, procedures, functions, ...");
            try
            {
                List<JTLAccess> jtlAccesses = Data.DataModel.Markets.SelectMany(x => x.Shops).Where(x => x.Settings.SyncArtikel).Select(x => x.Settings.JtlAccess).ToHashSet().ToList();
                foreach (JTLAccess access in jtlAccesses)
                {
                    DatabaseConnector.DoWith(wawi =>
                    {
                        wawi.Execute(Resources.wawiClear);
                    }, access);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            Log.Info("Clear old unicorn trigger, views, procedures, functions");
            try
            {
                using (DatabaseConnector connector = new DatabaseConnector(UnicornLogin))
                {
                    connector.Execute(Resources.draderelClear);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        private static void ExecuteSqlFile()
        {
            // Uses a RegistryMasterLogin on the main database instead of UnicornLogin.
            RegistryMasterLogin login = new RegistryMasterLogin
            {
                Database = UnicornLogin.Database
            };

            using (DatabaseConnector unicorn = new DatabaseConnector(login))
            {

                Log.Info("Executing trigger sql file");
                List<UShop> shops = UShop.GetShops(unicorn);
                HashSet<JTLAccess> accessSettings = new HashSet<JTLAccess>();
                foreach (UShop shop in shops)
                {
                    ShopSettings settings = ShopSettings.Load(unicorn, shop);
                    accessSettings.Add(settings.JtlAccess);
                }

                // For each distinct shop login the wawi scripts run in a fixed order: base,
                // functions, views, procedures, triggers. Each script is caught on its own, so
                // later scripts still run when one fails.
                foreach (JTLAccess access in accessSettings)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        DatabaseConnector.DoWith(wawi =>
                        {
                            ExceptionUtils.DoCatched(() =>
                            {
                                wawi.Execute(Resources.wawi);
                            });
                            ExceptionUtils.DoCatched(() =>
                            {
                                wawi.Execute(Resources.wawiFunction);
                            });
                            ExceptionUtils.DoCatched(() =>
                            {
                                wawi.Execute(Resources.wawiView);
                            });
                            ExceptionUtils.DoCatched(() =>
                            {
                                wawi.Execute(Resources.wawiProcedure);
                            });
                            ExceptionUtils.DoCatched(() =>
                            {
                                wawi.Execute(Resources.wawiTrigger);
                            });
                        }, access);
                    }, true);
                }

                // After the wawi databases, the view, procedure and trigger scripts run on the
                // main database, again caught one by one.
                ExceptionUtils.DoCatched(() =>
                {
                    unicorn.Execute(Resources.draderelView);
                });
                ExceptionUtils.DoCatched(() =>
                {
                    unicorn.Execute(Resources.unicornProcedure);
                });
                ExceptionUtils.DoCatched(() =>
                {
                    unicorn.Execute(Resources.draderelTrigger);
                });

                // Manages the shipping trigger draderel_trVersand. It is dropped, and pending
                // Versand/Add entries are deleted, on sub-wawi databases that are not also
                // logistican databases. It is created where absent on each logistican database.
                ExceptionUtils.DoCatched(() =>
                {
                    List<UShop> uShops = UShop.GetShops(unicorn, false);
                    HashSet<JTLAccess> subWawiJtlAccesses = new HashSet<JTLAccess>();
                    List<UShop> logisticanShops = UShop.GetLogistican(unicorn);
                    HashSet<JTLAccess> logisticanJtlAccesses = new HashSet<JTLAccess>();
                    foreach (UShop uShop in uShops)
                    {
                        ShopSettings settings = ShopSettings.Load(unicorn, uShop);
                        subWawiJtlAccesses.Add(settings.JtlAccess);
                    }

                    foreach (UShop uShop in logisticanShops)
                    {
                        ShopSettings settings = ShopSettings.Load(unicorn, uShop);
                        logisticanJtlAccesses.Add(settings.JtlAccess);
                    }

                    foreach (JTLAccess access in subWawiJtlAccesses)
                    {
                        // A sub-wawi login is skipped when a logistican login has the same
                        // Instance and Database by string Equals. User and password are not
                        // compared.
                        if (logisticanJtlAccesses.Any(logisticanAccess => logisticanAccess.Instance.Equals(access.Instance)
                                                                          && logisticanAccess.Database.Equals(access.Database)))
                        {
                            continue;
                        }
                        ExceptionUtils.DoCatched(() =>
                        {
                            DatabaseConnector.DoWith(wawi =>
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    wawi.Execute("IF EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersand') EXEC('DROP TRIGGER draderel_trVersand')");
                                });
                                ExceptionUtils.DoCatched(() =>
                                {
                                    wawi.Execute("DELETE FROM draderel_tChangeCache WHERE cType = 'Versand' AND cStatus = 'Add'");
                                });
                            }, access);
                        }, true);
                    }

                    foreach (JTLAccess access in logisticanJtlAccesses)
                    {
                        ExceptionUtils.DoCatched(() =>
                        {
                            DatabaseConnector.DoWith(wawi =>
                            {
                                ExceptionUtils.DoCatched(() =>
                                {
                                    // The trigger fires after inserts into tVersand. For each
                                    // inserted row whose cIdentCode is NULL or empty, it calls
                                    // draderel_spAddChangedWithRetry with Add, Versand and the
                                    // row's kVersand. Quotes inside the EXEC text are doubled.
                                    wawi.Execute("IF NOT EXISTS (SELECT * FROM sysobjects WHERE name = 'draderel_trVersand') \r\nEXEC('\r\n    CREATE TRIGGER draderel_trVersand\r\n        ON tVersand\r\n        AFTER INSERT\r\n        AS\r\n            DECLARE @kPk INT\r\n            DECLARE @cIdentCode VARCHAR(255)\r\n                DECLARE ins1 CURSOR READ_ONLY FAST_FORWARD FOR SELECT inserted.kVersand, inserted.cIdentCode FROM inserted\r\n                OPEN ins1\r\n\r\n                FETCH NEXT FROM ins1 INTO @kPk, @cIdentCode\r\n                WHILE (@@FETCH_STATUS = 0)\r\n                    BEGIN\r\n                        IF (@cIdentCode IS NULL OR @cIdentCode = '''')\r\n                                BEGIN\r\n                                    EXEC draderel_spAddChangedWithRetry @cStatus = ''Add'', @cType = ''Versand'', @kWawiId = @kPk\r\n\t                                        END\r\n                    FETCH NEXT FROM ins1 INTO @kPk, @cIdentCode\r\n                    END\r\n                CLOSE ins1\r\n            DEALLOCATE ins1\r\n');");
                                });
                            }, access);
                        }, true);
                    }
                }, true);
            }
        }

        private static void UpdateDatabase(Dictionary<Type, List<string>> unicornErrors)
        {
            Log.Info("Updating database");
            Log.Info(unicornErrors.Count > 0 ? "Update database schema" : "No database schema update required");
            // These strings are removed from each reported entry to leave the bare column name.
            // For example, Column "cFoo" not found becomes cFoo after the word, the phrase, the
            // quotes and the spaces are stripped.
            string[] ignoredStrings = { "Column", "not found", "\"", " " };
            foreach (KeyValuePair<Type, List<string>> returnError in unicornErrors)
            {
                if (returnError.Key == null)
                {
                    continue;
                }
                string sTableName = returnError.Key.Name;
                if (sTableName.IsNullOrEmpty())
                {
                    continue;
                }
                List<string> missingColumns = returnError.Value;
                if (missingColumns == null)
                {
                    continue;
                }
                // A type name starting with 'U' maps to 't' plus the rest, e.g. UArtikel becomes
                // tArtikel, and other names stay as they are. The isView flag that follows only
                // changes the log text.
                var tableOrView = (sTableName[0] == 'U') ? ("t" + sTableName.Substring(1)) : sTableName;
                bool isView = tableOrView.StartsWith("V", StringComparison.OrdinalIgnoreCase);
                Log.Info(isView ? "View: {0}" : "Table: {0}", tableOrView);
                string query = GetSql();
                if (query.IsNullOrEmpty())
                {
                    Log.Warning("No SQL found");
                    continue;
                }
                // The script is scanned line by line. The block for this object starts at its
                // CREATE TABLE line or its IF NOT EXISTS guard, either with or without the
                // "draderel_" prefix. Both one and two spaces before WITH are accepted, and
                // matching ignores case. The block ends at the first line containing ");". Only
                // the first matching block is used.
                bool isInCreateStatement = false;
                string sqlForThisTable = string.Empty;
                using (StringReader reader = new StringReader(query))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (isInCreateStatement)
                        {
                            sqlForThisTable += line + "\r\n";
                            if (line.Contains(");"))
                            {
                                break;
                            }
                        }
                        else
                        {
                            string lineTrimmedUpper = line.ToUpper();
                            if (
                                lineTrimmedUpper.Contains("CREATE TABLE \"" + tableOrView.ToUpper() + "\"") ||
                                lineTrimmedUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS WITH (NOLOCK) WHERE NAME = '" + tableOrView.ToUpper() + "'") ||
                                lineTrimmedUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS  WITH (NOLOCK) WHERE NAME = '" + tableOrView.ToUpper() + "'") ||
                                lineTrimmedUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS WITH (NOLOCK) WHERE NAME = 'DRADEREL_" + tableOrView.ToUpper() + "'") ||
                                lineTrimmedUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS  WITH (NOLOCK) WHERE NAME = 'DRADEREL_" + tableOrView.ToUpper() + "'"))
                            {
                                isInCreateStatement = true;
                                sqlForThisTable = line + "\r\n";
                            }
                        }
                    }
                }
                // When no block was found for the object, it is skipped.
                if (sqlForThisTable.IsNullOrEmpty())
                {
                    Log.ReleaseVerbose("Couldn't build query");
                    continue;
                }

                // Types whose FullName contains "Licence" go to the licence database, and all
                // others go to the main database. Both use the licence password.
                MasterLogin login = new MasterLogin();
                if (returnError.Key.FullName.HasContent() && returnError.Key.FullName.Contains("Licence"))
                {
                    login.Password = LicenceLogin.Password;
                    login.Database = LicenceLogin.Database;
                    login.Instance = LicenceLogin.Instance;
                }
                else
                {
                    login.Password = LicenceLogin.Password;
                    login.Database = UnicornLogin.Database;
                    login.Instance = UnicornLogin.Instance;
                }
                using (DatabaseConnector connector = new DatabaseConnector(login))
                {
                    var actualTableInfos = connector.GetTableInfos();
                    // The object name is the part of each entry before the first '!'. The existing
                    // name decides below whether ALTER targets the plain name or the "draderel_"
                    // one.
                    List<string> actualTableFullNames = actualTableInfos.Select(x => x.Substring(0, x.IndexOf('!'))).Distinct().ToList();
                    // An existing object only gets its missing columns added. A missing object is
                    // created by running the whole block further down.
                    if (actualTableFullNames.Contains(tableOrView) || actualTableFullNames.Contains("draderel_" + tableOrView))
                    {
                        Log.Info("Table / view / trigger / procedure / function already exists: {0}", tableOrView.ToUpper());
                        if (returnError.Value != null &&
                            returnError.Value.Count == 0)
                        {
                            Log.Warning("No missed column found");
                        }
                        foreach (var missingColumnInfo in missingColumns)
                        {
                            string missingColumn = TextUtils.RemoveStrings(missingColumnInfo, ignoredStrings);
                            if (missingColumn.IsNullOrEmpty())
                            {
                                continue;
                            }
                            Log.Info("missing column found: {0}", missingColumn);

                            Log.ReleaseVerbose("Query is {0}", sqlForThisTable);
                            string columnQuery = string.Empty;
                            using (StringReader strReader = new StringReader(sqlForThisTable))
                            {
                                string line;
                                while ((line = strReader.ReadLine()) != null)
                                {
                                    Log.ReleaseVerbose("Check line for missing column: {0}", line);
                                    // The first line of the block containing the column name, in
                                    // any case, becomes the ADD clause. For example, "cFoo
                                    // VARCHAR(255) NULL," gives "ALTER TABLE tX ADD cFoo
                                    // VARCHAR(255) NULL;" after trimming and dropping the trailing
                                    // comma.
                                    if (line.ToUpper().Contains(missingColumn.ToUpper()))
                                    {
                                        Log.ReleaseVerbose("Found column");
                                        columnQuery = "ALTER TABLE " + (actualTableFullNames.Contains(tableOrView) ? tableOrView : "draderel_" + tableOrView) + " ADD " + line;
                                        Log.ReleaseVerbose("ColumnQuery is: {0}", columnQuery);
                                        break;
                                    }
                                }
                            }
                            if (columnQuery.IsNullOrEmpty())
                            {
                                Log.Warning("ColumnQuery is empty!");
                                continue;
                            }
                            columnQuery = columnQuery.Trim().TrimEnd(',');
                            columnQuery += ";";
                            try
                            {
                                Log.Info("Add column {0} to table {1}", missingColumn, tableOrView);
                                Log.Info("Try execute: {0}", columnQuery);
                                connector.Execute(columnQuery);
                            }
                            catch (Exception ex)
                            {
                                // A failing ALTER is logged and the next column is tried.
                                Log.Error(ex.Message);
                                continue;
                            }
                        }
                        continue;
                    }

                    Log.Info("Table / view / trigger / procedure / function is missing: {0}", tableOrView.ToUpper());
                    try
                    {
                        connector.Execute(sqlForThisTable);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the main database against every type except ULicence. When differences exist, it
        /// updates them and returns without checking the licence database. Only a main database
        /// without differences leads to checking the licence database for ULicence. A failed check
        /// leaves the dictionary empty, which counts as no update needed.
        /// </summary>
        private static void UpdateScheme(bool useSplashscreen)
        {
            Dictionary<Type, List<string>> unicornErrors = new Dictionary<Type, List<string>>();
            try
            {
                Log.Info("Check unicorn database consistency");
                using (DatabaseConnector connector = new DatabaseConnector(UnicornLogin))
                {
                    unicornErrors = connector.CheckConsistencyExcept(typeof(ULicence));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error on checkConsistency {0}", ex.Message);
            }

            if (unicornErrors.Count > 0)
            {
                // Progress 15 appears only during startup; the manual update path passes false.
                if (useSplashscreen) SetSplashScreenData(15, LanguageModel.GetText("txtDBToOldUpdatingNow"));
                try
                {
                    Log.Info("Unicorn database updates needet");
                    UpdateDatabase(unicornErrors);
                }
                catch (Exception ex)
                {
                    Log.Error("Error on updating unicorn database {0}", ex.Message);
                }
                return;
            }
            else
            {
                Log.Info("No unicorn database updates needet");
            }

            Dictionary<Type, List<string>> licenceErrors = new Dictionary<Type, List<string>>();
            try
            {
                Log.Info("Check licence database consistency");
                using (DatabaseConnector connector = new DatabaseConnector(LicenceLogin))
                {
                    licenceErrors = connector.CheckConsistencyOf(typeof(ULicence));
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error on checkConsistency {0}", ex.Message);
            }

            if (licenceErrors.Count > 0)
            {
                if (useSplashscreen) SetSplashScreenData(15, LanguageModel.GetText("txtDBToOldUpdatingNow"));
                try
                {
                    Log.Info("Licence database updates needet");
                    UpdateDatabase(licenceErrors);
                }
                catch (Exception ex)
                {
                    Log.Error("Error on updating licence database {0}", ex.Message);
                }
            }
            else
            {
                Log.Info("No licence database updates needet");
            }
        }

        private static void GenerateAndStartThreadUploadLog()
        {
            // The thread runs until the loop in DoUploadLogAsLongAsUnicornIsRunning ends.
            Thread uploadLogThread = new Thread(DoUploadLogAsLongAsUnicornIsRunning);
            uploadLogThread.Start();
        }

        private static void DoUploadLogAsLongAsUnicornIsRunning()
        {
            // Each pass uploads and then sleeps 15 seconds. The loop ends when _appIsExiting is
            // set at the start of a pass or when a pass returns false, which happens when the
            // customer number is missing or the upload throws.
            bool rescan = true;
            while (rescan)
            {
                if (_appIsExiting)
                {
                    return;
                }
                rescan = DoUploadAndClearLog();
                Thread.Sleep(TimeSpan.FromSeconds(15));
            }
        }

        /// <summary>
        /// Uploads log and removes log from database
        /// </summary>
        /// <returns>False, if upload is not possible, true otherwise</returns>
        private static bool DoUploadAndClearLog()
        {
            if (string.IsNullOrEmpty(licenceKdNr))
            {
                return false;
            }

            bool rescan;
            try
            {
                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    // Each batch is converted, and entries whose conversion returns null are left
                    // out. On success the whole batch, including unconverted entries, is deleted
                    // from the database. On error nothing is deleted, so the entries remain for
                    // the next pass.
                    foreach (List<ULog> uLogEntries in ULog.GetTop250NotUploadedIn25Batches(unicorn))
                    {
                        // create Entities
                        List<LogUploadBatchEntity> allLogEntries = new List<LogUploadBatchEntity>();
                        foreach (ULog uLogEntry in uLogEntries)
                        {
                            LogUploadBatchEntity logUploadBatchEntity = uLogEntry.ToLogUploadBatchEntity(unicorn);
                            if (null != logUploadBatchEntity)
                            {
                                allLogEntries.Add(logUploadBatchEntity);
                            }
                        }

                        // upload
                        if (allLogEntries.Count > 0)
                        {
                            LogUploadTask.Sync(
                                allLogEntries,
                                licenceKdNr, 
                                (onSuccess) =>
                                {
                                    // remove all
                                    ULog.DeleteRaw(unicorn, uLogEntries);
                                }, 
                                (onError) =>
                                {
                                    Log.ReleaseVerbose("Program::LogUploadTask.Sync returned with onError");
                                }
                            );
                        }
                    }

                    // Stays true even when uploads report errors; only an exception stops the
                    // loop.
                    rescan = true;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                rescan = false;
            }


            // clear unused logs
            ExceptionUtils.DoCatched(
                () => ULog.Clear(), 
                writeToConsole: true, 
                logLevel: Common.Logging.Log.LogLevel.Release
            );

            return rescan;
        }
    }
}
