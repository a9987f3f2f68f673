/*
 * Drives a dashboard panel with an embedded browser and an update status banner above it. The
 * constructor builds the controls, reads the customer number and licence key through a licence
 * database connection, and points the browser at a customer-center link built from them.
 * DocumentCompleted handlers then chain from that page to the documentation login and on to the
 * documentation page, each unhooking itself before the next one is hooked. Meanwhile a background
 * task compares the assembly build time with a timestamp read from a server file list, and it
 * changes the banner through InvokeIfRequired because it runs off the UI thread.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraGauges.Win.Gauges.Digital;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Database;
using Draderel.Common.Utils;
using Draderel.Data;
using Log = Draderel.Common.Logging.Log;
using Message = Draderel.Forms.MessageBoxUnicorn;

namespace Draderel.Controls
{
    internal class DashboardPanel : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance: after one re-login attempt anywhere in the
        /// process, no instance retries again.
        /// </summary>
        private static bool retryKdCenterLogin = true;

        private readonly string kdnr;
        private readonly string licKey;
        private readonly string kdCenterLink;

        /// <summary>
        /// Not const because SetUpdateNotification swaps it for the update article, so later
        /// fallback navigations in the browser handlers land there instead.
        /// </summary>
        private static string urlDoku = "https://portal.vendor.example/support/solutions";
        private static string urlNachEinloggen = "https://portal.vendor.example/support/home";
        private const string urlDokuLogin = "https://portal.vendor.example/support/login";
        private const string urlBuildDatum = "http://download.vendor.example/draderel/filelist.txt";
        private const string urlDokuUpdaten = "https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-";

        private IContainer components;
        private WebBrowser browserRSS;
        private SplashScreenManager splashScreenManager1;
        private DigitalBackgroundLayerComponent digitalBackgroundLayerComponent2;
        private Panel panelUpdate;
        private Label lblUpdate;
        private PictureBox picUpdate;
        private Button btnUpdate;

        internal DashboardPanel()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex2)
            {
                Log.Warning(ex2);
                ExceptionUtils.DoCatched(delegate
                {
                    Message.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
                }, false, Log.LogLevel.Error);
            }
            try
            {
                // A failure anywhere in this block only logs a warning, and the browser then stays
                // on a blank page.
                var databaseConnector = new DatabaseConnector(new Common.Database.Licence.LicenceLogin());

                kdnr = Draderel.Licence.Lic.GetKdNr(databaseConnector);
                licKey = Draderel.Licence.Lic.GetLicence(databaseConnector);

                kdCenterLink = "https://kundencenter.vendor.example/?kdnr=" + kdnr + "&licencekey=" + licKey;

                // Guards against InitializeComponent having thrown before the browser was created.
                if (browserRSS != null)
                {
                    // The handler is hooked before Navigate so that it sees the completion of this
                    // first page.
                    this.browserRSS.DocumentCompleted += browserCompletedKundencenterLogin;
                    this.browserRSS.Navigate(kdCenterLink);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // The banner starts in the up-to-date state and keeps it unless the background check
            // finds a newer build or fails.
            btnUpdate.Enabled = false;
            btnUpdate.Visible = false;
            panelUpdate.BackColor = Color.LimeGreen;
            picUpdate.Image       = Properties.Resources.MessageBoxUnicornInfo;
            lblUpdate.Text        = "Ihre unicorn 2 Version ist auf dem neuesten Stand!";

            // Runs on a thread-pool thread, which is why every banner update below goes through
            // InvokeIfRequired.
            Task.Factory.StartNew(this.CheckForUpdate);
        }

        /// <summary>
        /// Reads the file list from the server, takes the single line starting with the update
        /// archive name, strips that name and its semicolon, and reads the rest as Unix seconds. If
        /// any step yields nothing, or parsing throws, the yellow error banner is shown. For
        /// example, with a build at 10:00 and a server time of 12:30 the banner stays green,
        /// because 12:30 is not after 13:00; a server time of 13:30 turns it red.
        /// </summary>
        private void CheckForUpdate()
        {
            try
            {
                var buildDate = DateTimeUtils.GetBuildTimeLocal(Assembly.GetExecutingAssembly());
                // A build time more than ten years in the past is treated as unreadable and
                // reported as a failed check.
                if (buildDate < DateTime.Now.AddYears(-10))
                {
                    this.ErrorOnUpdateCheck();

                    return;
                }

                var filelist = string.Empty;

                using (WebClient wc = new WebClient())
                {
                    using (var stream = new MemoryStream(wc.DownloadData(urlBuildDatum)))
                    {
                        using (var sr = new StreamReader(stream))
                        {
                            filelist = sr.ReadToEnd();

                            sr.Close();
                        }
                    }
                }

                if (filelist.HasContent(false) == false)
                {
                    this.ErrorOnUpdateCheck();

                    return;
                }

                // SingleOrDefault throws if two lines match; the catch below then reports a failed
                // check.
                var latestUpdate = filelist.Split(new[] {"\n"}, StringSplitOptions.None).SingleOrDefault(l => l.StartsWith("latest_update.zip"));
                if ((latestUpdate.HasContent(false) == false) || (latestUpdate.Contains(";") == false))
                {
                    this.ErrorOnUpdateCheck();

                    return;
                }

                // The remainder must be an integer that fits in Int32, or Convert.ToInt32 throws
                // into the catch.
                var updateduedate = latestUpdate.Replace("latest_update.zip;", string.Empty);
                if (updateduedate.HasContent(false) == false)
                {
                    this.ErrorOnUpdateCheck();

                    return;
                }

                var serverLastBuild = Utils.TimeUtils.UnixToDateTime(Convert.ToInt32(updateduedate));
                // The three-hour margin keeps a server build stamped only slightly later than this
                // assembly from counting as a newer version.
                if (serverLastBuild > buildDate.AddHours(3))
                {
                    this.SetUpdateNotification(serverLastBuild);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                this.ErrorOnUpdateCheck();
            }
        }

        /// <summary>
        /// Switches the banner to yellow with an explanatory text; the icon and the hidden button
        /// are left as they are.
        /// </summary>
        private void ErrorOnUpdateCheck()
        {
            InvokeUtil.InvokeIfRequired(this.panelUpdate, () => this.panelUpdate.BackColor = Color.LightYellow);
            InvokeUtil.InvokeIfRequired(this.lblUpdate, () => { this.lblUpdate.Text = "Es konnte nicht automatisch geprüft werden, ob Ihre unicorn 2 Version aktuell ist!"; });
        }

        /// <summary>
        /// Shows the red banner with the alert icon and the server build time, then reveals the
        /// update button.
        /// </summary>
        private void SetUpdateNotification(DateTime updateDateTime)
        {
            InvokeUtil.InvokeIfRequired(this.panelUpdate, () => this.panelUpdate.BackColor             = Color.Red);
            InvokeUtil.InvokeIfRequired(this.picUpdate,   () => this.picUpdate.Image                   = Properties.Resources.FormExceptionAlert);
            InvokeUtil.InvokeIfRequired(this.lblUpdate,   () => { lblUpdate.Text                       = $@"Es gibt eine neuere unicorn 2 Version vom {updateDateTime:dd.MM.yyyy HH:mm:ss}"; });
            InvokeUtil.InvokeIfRequired(this.btnUpdate,   () =>
            {
                btnUpdate.Enabled = true;
                btnUpdate.Visible = true;
            });
            // Marshalled through the browser's thread, so the static field is written on the same
            // thread that runs the DocumentCompleted handlers reading it.
            InvokeUtil.InvokeIfRequired(this.browserRSS,  () => urlDoku                = urlDokuUpdaten);
        }

        /// <summary>
        /// Handles pages loaded from the customer-center link. If the page contains the checked
        /// phrase, the login did not take: the first time this happens in the process, the link is
        /// loaded again with this handler; after that, the browser goes straight to the
        /// documentation with no handler. Otherwise, once the page is fully loaded, this handler
        /// hands over to browserCompletedDoku and opens the documentation login.
        /// </summary>
        private void browserCompletedKundencenterLogin(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (this.browserRSS.DocumentText.Contains("eingeloggt sein"))
                {
                    this.browserRSS.DocumentCompleted -= this.browserCompletedKundencenterLogin;
                    if (retryKdCenterLogin)
                    {
                        retryKdCenterLogin = false;

                        this.browserRSS.DocumentCompleted += this.browserCompletedKundencenterLogin;
                        this.browserRSS.Navigate(this.kdCenterLink);

                        return;
                    }

                    this.browserRSS.Navigate(urlDoku);

                    return;
                }

                // DocumentCompleted can fire several times for one page, for example once per
                // frame, so the hand-over waits until the whole document reports Complete.
                if (this.browserRSS.ReadyState != WebBrowserReadyState.Complete)
                {
                    return;
                }

                this.browserRSS.DocumentCompleted -= this.browserCompletedKundencenterLogin;

                this.browserRSS.DocumentCompleted += this.browserCompletedDoku;
                this.browserRSS.Navigate(urlDokuLogin);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Same phrase check and retry as the customer-center handler, with a retry going back to
        /// that handler. Once the page is complete, the handler unhooks itself for good and
        /// navigates to the documentation, unless the browser is already on it or on the page
        /// reached after logging in.
        /// </summary>
        private void browserCompletedDoku(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                if (this.browserRSS.DocumentText.Contains("eingeloggt sein"))
                {
                    this.browserRSS.DocumentCompleted -= this.browserCompletedDoku;
                    if (retryKdCenterLogin)
                    {
                        retryKdCenterLogin = false;

                        this.browserRSS.DocumentCompleted += this.browserCompletedKundencenterLogin;
                        this.browserRSS.Navigate(this.kdCenterLink);

                        return;
                    }

                    this.browserRSS.Navigate(urlDoku);

                    return;
                }

                if (this.browserRSS.ReadyState != WebBrowserReadyState.Complete)
                {
                    return;
                }

                this.browserRSS.DocumentCompleted -= this.browserCompletedDoku;

                if (this.browserRSS.Url.Equals(new Uri(urlDoku)) == false &&
                    this.browserRSS.Url.Equals(new Uri(urlNachEinloggen)) == false)
                {
                    this.browserRSS.Navigate(urlDoku);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// If the updater executable exists in the environment path, it is started and this process
        /// is killed, with Environment.Exit(0) as the fallback when Kill throws. Otherwise the
        /// manual update article opens with the system's default handler.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            var exe = Path.Combine(Utils.UnicornEnvironment.EnvironmentPath, "Updaten.exe");
            if (File.Exists(exe))
            {
                Process.Start(exe);

                try
                {
                    Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    Environment.Exit(0);
                }

                return;
            }

            Process.Start("https://portal.vendor.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell");
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the Control and its child controls and optionally releases the managed
        ///     resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Any exception during disposal is swallowed, so closing the panel never throws.
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch {}
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.browserRSS = new System.Windows.Forms.WebBrowser();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(Draderel.Forms.FormWait), true, true, DevExpress.XtraSplashScreen.ParentType.WindowsForm);
            this.digitalBackgroundLayerComponent2 = new DevExpress.XtraGauges.Win.Gauges.Digital.DigitalBackgroundLayerComponent();
            this.panelUpdate = new System.Windows.Forms.Panel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.picUpdate = new System.Windows.Forms.PictureBox();
            this.lblUpdate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.digitalBackgroundLayerComponent2)).BeginInit();
            this.panelUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // browserRSS
            // 
            this.browserRSS.AllowWebBrowserDrop = false;
            this.browserRSS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browserRSS.IsWebBrowserContextMenuEnabled = false;
            this.browserRSS.Location = new System.Drawing.Point(3, 39);
            this.browserRSS.MinimumSize = new System.Drawing.Size(20, 20);
            this.browserRSS.Name = "browserRSS";
            this.browserRSS.ScriptErrorsSuppressed = true;
            this.browserRSS.Size = new System.Drawing.Size(794, 458);
            this.browserRSS.TabIndex = 2;
            // 
            // digitalBackgroundLayerComponent2
            // 
            this.digitalBackgroundLayerComponent2.AcceptOrder = -1000;
            this.digitalBackgroundLayerComponent2.BottomRight = new DevExpress.XtraGauges.Core.Base.PointF2D(259.8125F, 99.9625F);
            this.digitalBackgroundLayerComponent2.Name = "digitalBackgroundLayerComponent13";
            this.digitalBackgroundLayerComponent2.ShapeType = DevExpress.XtraGauges.Core.Model.DigitalBackgroundShapeSetType.NintyDegreeFlatCut;
            this.digitalBackgroundLayerComponent2.TopLeft = new DevExpress.XtraGauges.Core.Base.PointF2D(20F, 0F);
            this.digitalBackgroundLayerComponent2.ZOrder = 1000;
            // 
            // panelUpdate
            // 
            this.panelUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUpdate.BackColor = System.Drawing.Color.LimeGreen;
            this.panelUpdate.Controls.Add(this.btnUpdate);
            this.panelUpdate.Controls.Add(this.picUpdate);
            this.panelUpdate.Controls.Add(this.lblUpdate);
            this.panelUpdate.Location = new System.Drawing.Point(3, 0);
            this.panelUpdate.Name = "panelUpdate";
            this.panelUpdate.Size = new System.Drawing.Size(797, 35);
            this.panelUpdate.TabIndex = 3;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(525, 6);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(130, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Jetzt updaten!";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // picUpdate
            // 
            this.picUpdate.BackColor = System.Drawing.Color.Transparent;
            this.picUpdate.Image = Properties.Resources.MessageBoxUnicornInfo;
            this.picUpdate.Location = new System.Drawing.Point(2, 2);
            this.picUpdate.Name = "picUpdate";
            this.picUpdate.Size = new System.Drawing.Size(31, 31);
            this.picUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picUpdate.TabIndex = 4;
            this.picUpdate.TabStop = false;
            // 
            // lblUpdate
            // 
            this.lblUpdate.AutoSize = true;
            this.lblUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdate.Location = new System.Drawing.Point(50, 9);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(330, 16);
            this.lblUpdate.TabIndex = 0;
            this.lblUpdate.Text = "Ihre unicorn Version ist auf dem neusten Stand!";
            // 
            // DashboardPanel
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panelUpdate);
            this.Controls.Add(this.browserRSS);
            this.Name = "DashboardPanel";
            this.Size = new System.Drawing.Size(800, 500);
            ((System.ComponentModel.ISupportInitialize)(this.digitalBackgroundLayerComponent2)).EndInit();
            this.panelUpdate.ResumeLayout(false);
            this.panelUpdate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
