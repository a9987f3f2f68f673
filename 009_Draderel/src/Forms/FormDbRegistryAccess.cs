/*
 * Collects a database host and SA password, checks them on a background worker with a trivial
 * query against the DRADEREL database, and on success stores login, licence and installation data
 * for the current instance. The click handler copies the inputs into static fields, disables the
 * inputs, shows a wait form and starts the worker. DoWork sets a static flag from the query
 * outcome, and the completion handler reads that flag to either save and close or re-enable the
 * inputs. The static fields are the only channel from the UI to the worker, so they must be filled
 * before RunWorkerAsync.
 */
using DevExpress.XtraSplashScreen;
using System;
using System.ComponentModel;

namespace Draderel.Forms
{
    public partial class FormDbRegistryAccess : Templates.FormPopupTemplate
    {
        #region Constructor

        public FormDbRegistryAccess()
        {
            // Assigned before the try so that the event subscriptions at the end of the
            // constructor still work when initialization throws and the form is closed.
            worker = new BackgroundWorker();

            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception excp)
            {
                Common.Logging.Log.Warning(excp);

                Common.Utils.ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(Data.LanguageModel.GetText("txtProblemOnFormInitialize")));
                // Each call is wrapped on its own, so a failing message box does not stop the
                // close.
                Common.Utils.ExceptionUtils.DoCatched(Close);
            }

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        #endregion

        #region Members

        private readonly BackgroundWorker worker;
        /// <summary>
        /// Static, so the values are shared by every instance of this form and persist between
        /// openings.
        /// </summary>
        private static string tempHost = string.Empty;
        private static string tempPass = string.Empty;
        private static bool hostingChecked;

        #endregion

        #region Initializing

        private void InitializeLanguage()
        {
            Text = Data.LanguageModel.GetText("txtDbCredentials");
            lblHead.Text = Data.LanguageModel.GetText("txtDbCredentials");
            lblInfo.Text = Data.LanguageModel.GetText("txtInsertDbCredentials");
            lblHost.Text = Data.LanguageModel.GetText("txtHost") + ":";
            lblSaPass.Text = Data.LanguageModel.GetText("txtSaPass") + ":";
            btnSave.Text = Data.LanguageModel.GetText("txtSave");
        }

        #endregion

        #region Event Handling

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The worker and SafeCredentialsToRegistry read these fields, not the controls.
            tempHost = txeHost.Text;
            tempPass = txePass.Text;

            if (!worker.IsBusy)
            {
                // Inputs stay disabled until the worker completes; only the failure path
                // re-enables them, because success closes the form.
                btnSave.Enabled = false;
                txeHost.Enabled = false;
                txePass.Enabled = false;

                try
                {
                    SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                    SplashScreenManager.Default.SetWaitFormCaption(Data.LanguageModel.GetText("txtBitteWarten"));
                    SplashScreenManager.Default.SetWaitFormDescription(Data.LanguageModel.GetText("txtCheckCredentials"));
                }
                catch (Exception excp)
                {
                    // A wait form that fails to show is only logged, and the credential check
                    // still runs.
                    Common.Logging.Log.Verbose(excp);
                }

                worker.RunWorkerAsync();
            }
        }

        #endregion

        #region WorkerEvenHandling

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Common.Database.Unicorn.MasterLogin credentialLogin = new Common.Database.Unicorn.MasterLogin();
            credentialLogin.Password = tempPass;
            credentialLogin.Instance = tempHost;
            // The database name is fixed; only the instance and password come from the user.
            credentialLogin.Database = "DRADEREL";

            using (Common.Database.DatabaseConnector dbconn = new Common.Database.DatabaseConnector(credentialLogin))
            {
                try
                {
                    // The returned date is discarded; only whether the query throws matters.
                    dbconn.ExecuteWithReturnValueString("Select GetDate() as CurrentDate");
                    hostingChecked = true;
                }
                catch
                {
                    hostingChecked = false;
                }
            }
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error covers exceptions that escape DoWork, such as one from creating the
            // connector outside the try, while hostingChecked covers a failed query.
            if (e.Error == null && hostingChecked)
            {
                // Runs on the UI thread while the wait form is still shown, which is closed only
                // afterwards.
                SafeCredentialsToRegistry();

                Common.Utils.ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                MessageBoxUnicorn.Show(true, Data.LanguageModel.GetText("txtDbCredentialsAreCorrect"));
                Close();
            }
            else
            {
                Common.Utils.ExceptionUtils.DoCatched(() => SplashScreenManager.CloseForm(false));
                MessageBoxUnicorn.Show(true, Data.LanguageModel.GetText("txtDbCredentialsAreWrong"));

                btnSave.Enabled = true;
                txeHost.Enabled = true;
                txePass.Enabled = true;
            }
        }

        #endregion

        #region Safe Credential

        private void SafeCredentialsToRegistry()
        {
            string instanz = Common.UnicornInstance.InstanceName;

            Console.WriteLine("Writing logins to registry");
            Console.WriteLine("Host: {0}", tempHost);
            Console.WriteLine("User: {0}", "sa");
            // Each character is replaced by an asterisk, so a five-character password prints as
            // five asterisks.
            Console.WriteLine("Pass: {0}", System.Text.RegularExpressions.Regex.Replace(tempPass, ".", "*"));

            Console.WriteLine("Instanz: {0}", instanz);
            Console.WriteLine("Pfad: {0}", Utils.UnicornEnvironment.LocalPath);

            // Both login objects are built for the same instance and given the same password.
            Common.Database.Unicorn.UnicornLogin credentialLogin = new Common.Database.Unicorn.UnicornLogin(instanz, true);
            credentialLogin.User = "sa";
            credentialLogin.Password = tempPass;
            credentialLogin.Instance = tempHost;

            Common.Database.Licence.LicenceLogin licence = new Common.Database.Licence.LicenceLogin(instanz, true);
            licence.Password = tempPass;

            //Save InstallationPath
            Common.RegistryAccess.Get(instanz, true)["InstallationPath"] = Utils.UnicornEnvironment.LocalPath;

            Common.Database.DatabaseConnector dbconn = null;
            bool connect = false;

            // Only ConnectException is caught here; any other exception from creating the
            // connector leaves this method and the completion handler.
            try
            {
                dbconn = new Common.Database.DatabaseConnector(new Common.Database.Unicorn.UnicornLogin(instanz, true) { User = "sa", Password = tempPass, Instance = tempHost });
                connect = true;
            }
            catch (Common.Database.ConnectException ex)
            {
                Console.WriteLine("Error on connecting to unicorn database", ex);
            }

            if (connect)
            {
                Console.WriteLine("Successfully connected");

                string token = string.Empty;
                // Defaults used when loading settings fails: an empty token and the standard
                // version, which are then still passed to the uninstaller setup.
                Version version = Common.VersionUtils.Standardversion;

                //Save Token / Version
                try
                {
                    Common.Settings.ApplicationSettings set = Common.Database.Unicorn.SettingsConnector.LoadSettings(dbconn);

                    token = set.Token;
                    version = set.Version;

                    Common.RegistryAccess.Get(instanz, true)["Token"] = token;
                    // The same version string is stored under both Version and ApplicationVersion.
                    Common.RegistryAccess.Get(instanz, true)["Version"] = version.ToString();
                    Common.RegistryAccess.Get(instanz, true)["ApplicationVersion"] = version.ToString();

                }
                catch (Exception listExcp)
                {
                    Common.Logging.Log.Warning(listExcp);
                }

                // Runs whenever the connection succeeded, even if the settings failed to load; its
                // own failures are swallowed.
                Common.Utils.ExceptionUtils.DoCatched(() => Installer.Views.ucInstalltPage.CreateUninstaller(Utils.UnicornEnvironment.LocalPath, instanz, version, token));
            }
        }

        #endregion
    }
}
