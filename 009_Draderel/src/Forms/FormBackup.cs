/*
 * Runs the backup window, where the user sets up automatic backups, makes a manual backup now, or
 * restores one from a local zip file or from an FTP server. The constructor builds the controls,
 * fills them from the application settings and, when FTP is the chosen target, starts a
 * BackgroundWorker that lists the FTP backups into the grid. Save and LoadFTPBackups write edited
 * values back into the same settings object and persist it through DataModel.UnicornModel.Save.
 * The local and FTP radio checks are kept opposite by two handlers, each unhooking the other while
 * it flips its partner. A restore first records a source in restoreLocation and restorePath;
 * btnRestore_Click then validates or downloads the file, starts the restore process and exits the
 * application.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;
using Draderel.BackupManager;

namespace Draderel.Forms;

public class FormBackup : FormPopupTemplate
{
    /// <summary>
    /// Used only to list the backup files on the FTP server for the grid.
    /// </summary>
    private BackupModel model;
    /// <summary>
    /// Settings object read from DataModel.UnicornModel.ApplicationSettings; AskDirectoryForLocal,
    /// Save and LoadFTPBackups change it directly before it is saved.
    /// </summary>
    private ApplicationSettings settings;

    /// <summary>
    /// Maps each interval to its localized text for the interval lookup, whose value member is Key,
    /// so the lookup's EditValue is the enum value itself. The texts are looked up once per form,
    /// when field initializers run before the constructor body.
    /// </summary>
    private readonly IReadOnlyDictionary<ApplicationSettings.AutoBackupIntervals, string> backupIntervall = new ReadOnlyDictionary<ApplicationSettings.AutoBackupIntervals, string>(new Dictionary<ApplicationSettings.AutoBackupIntervals, string>
    {
        {
            ApplicationSettings.AutoBackupIntervals.All3Hours,
            LanguageModel.GetText("txtAlle3Stunden")
        },
        {
            ApplicationSettings.AutoBackupIntervals.All12Hours,
            LanguageModel.GetText("txtAlle12Stunden")
        },
        {
            ApplicationSettings.AutoBackupIntervals.EveryDay,
            LanguageModel.GetText("txtTäglich")
        },
        {
            ApplicationSettings.AutoBackupIntervals.All2Days,
            LanguageModel.GetText("txt2Tage")
        },
        {
            ApplicationSettings.AutoBackupIntervals.All4Days,
            LanguageModel.GetText("txt4Tage")
        },
        {
            ApplicationSettings.AutoBackupIntervals.Weekly,
            LanguageModel.GetText("txtWöchentlich")
        }
    });

    /// <summary>
    /// Source of the pending restore: set to Local by AskRestoreLocalPath or to FTP by a grid
    /// button click; btnRestore_Click refuses to continue while it is Unbekannt.
    /// </summary>
    private RestoreLocation restoreLocation;
    /// <summary>
    /// For Local this is the chosen file's full path, for FTP the file name from the grid, which
    /// btnRestore_Click replaces with the downloaded temp path.
    /// </summary>
    private string restorePath = string.Empty;

    /// <summary>
    /// Lists FTP backups in the background; it is created in Initialize, not in
    /// InitializeComponent, and supports cancellation.
    /// </summary>
    private BackgroundWorker ftpBackupLoader;
    /// <summary>
    /// Set when a new listing is asked for while one is still running; ftpBackupLoader_Finish then
    /// starts another run instead of finishing. FormBackup_FormClosing clears it so no run starts
    /// after closing.
    /// </summary>
    private bool ftpReloadPending;

    /// <summary>
    /// Designer container, disposed in Dispose when it is not null.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private SimpleButton btnSave;
    private SimpleButton btnClose;
    private GroupControl grpCreateBackup;
    private GroupControl grpRestoreBackup;
    private GroupControl grpCreateAutomatic;
    private LookUpEdit cbeIntervall;
    private Label lblBackupIntervall2;
    private Label lblBackupIntervall;
    private CheckEdit cheAutomatic;
    private GroupControl grpCreateManuell;
    private GroupControl grpSourceFTP;
    private GroupControl grpSourceLocal;
    private GroupControl grpCreateFTP;
    private Label lblFTPPass;
    private Label lblFTPUser;
    private TextEdit txeFTPUser;
    private TextEdit txeFTPPort;
    private Label lblFTPServer;
    private TextEdit txeFTPServer;
    private GroupControl grpCreateLocal;
    private SimpleButton btnCreateLocalPath;
    private TextEdit txeCreateLocalPath;
    private Label lblCreateLocalPath;
    private TextEdit txeFTPPass;
    private Label lblFTPPort;
    private SimpleButton btnCheckFTP;
    private PictureEdit picCreateFTPWait;
    private PictureEdit picCreateFTPFail;
    private PictureEdit picCreateFTPSuccess;
    private SimpleButton btnCreateNow;
    private PictureEdit picCreate;
    private PictureEdit picRestore;
    private SimpleButton btnRestore;
    private Label lblRestore;
    private TextEdit txeRestoreLocalPath;
    private Label lblRestoreLocalPath;
    private DataGridView dgvFTPBackups;
    private DataGridViewTextBoxColumn Column1;
    private DataGridViewButtonColumn Column2;
    private SimpleButton btnRestoreLocalPath;
    private CheckEdit cheCreateFTP;
    private CheckEdit cheCreateLocal;
    private ComboBoxEdit cbeFTPPassiv;
    private Label lblFTPPassiv;
    private MarqueeProgressBarControl pbFTPBackups;
    private SplashScreenManager splashScreenManager1;

    /// <summary>
    /// If the designer setup or the localization throws, the error is logged, a message is shown
    /// and Close is attempted; the model, the settings and Initialize still run after the catch.
    /// </summary>
    public FormBackup()
    {
        try
        {
            this.InitializeComponent();
            this.InitializeLanguage();
        }
        catch (Exception e)
        {
            Log.Warning(e);
            ExceptionUtils.DoCatched(delegate
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize"));
            });

            ExceptionUtils.DoCatched(Close);
        }

        // These lines sit outside the try, so Initialize runs even when the setup above failed.
        this.model = new BackupModel();
        this.settings = DataModel.UnicornModel.ApplicationSettings;
        this.Initialize();
    }

    /// <summary>
    /// Reapplies the localized texts that InitializeComponent has already set, and rebuilds the
    /// passive choice list as yes then no. Index 0 meaning yes is what Initialize and Save rely on.
    /// </summary>
    private void InitializeLanguage()
    {
        this.btnSave.Text = LanguageModel.GetText("txtSave");
        this.btnClose.Text = LanguageModel.GetText("txtClose");
        this.grpCreateBackup.Text = LanguageModel.GetText("txtCreateBackup");
        this.grpCreateAutomatic.Text = LanguageModel.GetText("txtAutomatic");
        this.cbeFTPPassiv.EditValue = LanguageModel.GetText("txtYes");
        this.lblFTPPassiv.Text = LanguageModel.GetText("txtPassiv") + ":";
        this.cheCreateFTP.Properties.Caption = LanguageModel.GetText("txtUploadBackupViaFTP");
        this.btnCheckFTP.Text = LanguageModel.GetText("txtCheckConnection");
        this.lblFTPPort.Text = LanguageModel.GetText("txtPort") + ":";
        this.lblFTPPass.Text = LanguageModel.GetText("txtPass") + ":";
        this.lblFTPUser.Text = LanguageModel.GetText("txtUser") + ":";
        this.lblFTPServer.Text = LanguageModel.GetText("txtServer") + ":";
        this.btnCreateLocalPath.Text = LanguageModel.GetText("txtChoose");
        this.lblCreateLocalPath.Text = LanguageModel.GetText("txtSavePath") + ":";
        this.lblBackupIntervall2.Text = LanguageModel.GetText("txtCreateBackupAutomatic2");
        this.lblBackupIntervall.Text = LanguageModel.GetText("txtCreateBackupAutomatic1");

        this.cheAutomatic.Properties.Caption = LanguageModel.GetText("txtUseAutomaticBackup");
        this.grpCreateManuell.Text = LanguageModel.GetText("txtManually");
        this.btnCreateNow.Text = LanguageModel.GetText("txtCreateBackupNowManually");
        this.grpRestoreBackup.Text = LanguageModel.GetText("txtRestoreBackup");
        this.lblRestore.Text = LanguageModel.GetText("txtBackupRestore");
        this.btnRestore.Text = LanguageModel.GetText("txtRestoreBackup");
        // Cleared first because InitializeComponent already added the same pair; without it the
        // list would hold four entries.
        this.cbeFTPPassiv.Properties.Items.Clear();
        this.cbeFTPPassiv.Properties.Items.AddRange(new object[2]
        {
            LanguageModel.GetText("txtYes"),
            LanguageModel.GetText("txtNo")
        });
    }

    /// <summary>
    /// Binds the interval lookup, copies the stored settings into the controls, creates the FTP
    /// worker and, for an FTP target, starts listing FTP backups.
    /// </summary>
    private void Initialize()
    {
        // A BindingSource over the dictionary exposes KeyValuePair items, so "Key" and "Value"
        // below name their properties.
        this.cbeIntervall.Properties.DataSource = new BindingSource(backupIntervall, null);
        this.cbeIntervall.Properties.ValueMember = "Key";
        this.cbeIntervall.Properties.DisplayMember = "Value";
        this.cbeIntervall.Properties.PopulateColumns();
        this.cbeIntervall.Properties.ShowHeader = false;
        // Hides the enum column so the popup shows only the text. PopulateColumns must run first,
        // since it creates the columns indexed here.
        this.cbeIntervall.Properties.Columns[this.cbeIntervall.Properties.ValueMember].Visible = false;
        try
        {
            // A failure to apply the stored interval is only written to the console, and the
            // editor keeps whatever value it had.
            this.cbeIntervall.EditValue = this.settings.AutoBackupInterval;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
        // DoWork runs on a thread-pool thread; RunWorkerCompleted is raised on the UI thread that
        // called RunWorkerAsync.
        this.ftpBackupLoader = new BackgroundWorker();
        this.ftpBackupLoader.WorkerSupportsCancellation = true;
        this.ftpBackupLoader.DoWork += this.ftpBackupLoader_Load;
        this.ftpBackupLoader.RunWorkerCompleted += this.ftpBackupLoader_Finish;

        this.dgvFTPBackups.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.Orange;

        // Setting Checked raises cheAutomatic_CheckedChanged, which enables or disables the
        // interval lookup and both target groups to match.
        this.cheAutomatic.Checked = settings.AutoBackupAktiv;
        // The local radio starts checked from the designer. For an FTP target the assignment of
        // false here is undone by cheCreateLocal_CheckedChanged, which forces the box back on; the
        // next line then checks FTP, and the FTP handler clears the local box while the local
        // handler is unhooked.
        this.cheCreateLocal.Checked = settings.AutoBackupLocation == ApplicationSettings.AutoBackupLocations.Lokal;
        this.cheCreateFTP.Checked = settings.AutoBackupLocation == ApplicationSettings.AutoBackupLocations.FTP;
        this.txeCreateLocalPath.Text = settings.AutoBackupPath;
        this.txeFTPServer.Text = settings.FtpBackupUrl;
        this.txeFTPUser.Text = settings.FtpBackupUser;
        this.txeFTPPass.Text = settings.FtpBackupPass;
        // The port is stored as a long and shown as text; the designer default is "21".
        this.txeFTPPort.Text = settings.FtpBackupPort.ToString();
        // Index 0 is yes and 1 is no, matching the item order set in InitializeLanguage.
        this.cbeFTPPassiv.SelectedIndex = settings.FtpBackupUsePassiv ? 0 : 1;
        // Text is set from the txtJa and txtNein entries. CheckFTPConnection, LoadFTPBackups and
        // the worker read the passive flag by comparing Text with the txtYes entry.
        this.cbeFTPPassiv.Text = settings.FtpBackupUsePassiv ? LanguageModel.GetText("txtJa") : LanguageModel.GetText("txtNein");

        // LoadFTPBackups also writes the FTP fields back into the settings and saves them.
        if (this.cheCreateFTP.Checked)
        {
            LoadFTPBackups();
        }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        this.Save();
    }

    private void btnClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Fields are validated and copied only while automatic backup is checked. Otherwise only
    /// AutoBackupAktiv is cleared and the settings are saved as they were loaded, apart from
    /// AutoBackupPath, which AskDirectoryForLocal may already have set.
    /// </summary>
    private void Save()
    {
        if (cheAutomatic.Checked)
        {
            // A local target needs a non-empty path to an existing directory. Otherwise a message
            // is shown and Save returns, so nothing is persisted and the form stays open.
            if (cheCreateLocal.Checked)
            {
                string text = txeCreateLocalPath.Text;
                if (text.HasContent() && Directory.Exists(text))
                {
                    settings.AutoBackupAktiv = cheAutomatic.Checked;
                    // The unboxing cast needs EditValue to hold an AutoBackupIntervals value; a
                    // null EditValue makes it throw.
                    settings.AutoBackupInterval = (ApplicationSettings.AutoBackupIntervals)cbeIntervall.EditValue;
                    settings.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.Lokal;
                    settings.AutoBackupPath = text;
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupPfadNichtGefunden"));
                    return;
                }
            }

            // This branch runs the live connection check, which shows the wait form and its own
            // error message. Only after that succeeds are the fields copied.
            if (cheCreateFTP.Checked)
            {
                if (CheckFTPConnection())
                {
                    settings.AutoBackupAktiv = cheAutomatic.Checked;
                    settings.AutoBackupInterval = (ApplicationSettings.AutoBackupIntervals)cbeIntervall.EditValue;
                    settings.AutoBackupLocation = ApplicationSettings.AutoBackupLocations.FTP;
                    settings.FtpBackupUrl = txeFTPServer.Text;
                    // Convert.ToInt64 throws on non-numeric port text, for example "2l".
                    settings.FtpBackupPort = Convert.ToInt64(txeFTPPort.Text);
                    // Index 0 is the yes entry, so the passive flag follows the selected position,
                    // not the displayed text.
                    settings.FtpBackupUsePassiv = cbeFTPPassiv.SelectedIndex == 0;
                    settings.FtpBackupUser = txeFTPUser.Text;
                    settings.FtpBackupPass = txeFTPPass.Text;
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtEinstellungenNichtGespeichert"));
                    return;
                }
            }
        }
        else
        {
            // Only the flag is cleared; interval, location, path and FTP details are saved as they
            // stand.
            settings.AutoBackupAktiv = false;
        }

        DataModel.UnicornModel.Save(settings);

        MessageBoxUnicorn.Show(LanguageModel.GetText("txtEinstellungenGespeichert"));

        Close();
    }

    /// <summary>
    /// Needs administrator rights, then asks for a target folder that starts at
    /// UnicornEnvironment.BackupFolder, creates it if it is missing and runs the backup on the UI
    /// thread behind a wait form.
    /// </summary>
    private void btnCreateNow_Click(object sender, EventArgs e)
    {
        if (!AdminUtils.IsAdministrator())
        {
            // The notice text is a fixed literal, not a LanguageModel entry.
            MessageBoxUnicornWithAlert.Show(true, "Um ein Backup zu erstellen,\r\nmüssen Sie die unicorn 2 Konfigurationsoberfläche\r\nmit Administratorberechtigungen öffnen!");
            return;
        }
        
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
        folderBrowserDialog.Description = LanguageModel.GetText("txtBackupZielOrdner");
        folderBrowserDialog.SelectedPath = UnicornEnvironment.BackupFolder;
        folderBrowserDialog.ShowNewFolderButton = true;

        if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK && folderBrowserDialog.SelectedPath != null)
        {
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupStartet"));
            // A failure to show the wait form is only logged verbosely, so the backup still runs.
            try
            {
                SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
                SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
                SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtBackupWirdErstellt"));
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
            if (!Directory.Exists(folderBrowserDialog.SelectedPath))
            {
                Directory.CreateDirectory(folderBrowserDialog.SelectedPath);
            }
            // Manager.Backup blocks until it is done; the string it returns is appended to the
            // success message.
            string text = Manager.Backup(folderBrowserDialog.SelectedPath);
            ExceptionUtils.DoCatched(delegate
            {
                SplashScreenManager.CloseForm(false);
            });
            // The wait form is closed first, then the window repaints and pauses for 750 ms before
            // the success message appears.
            this.Refresh();
            System.Threading.Thread.Sleep(750);
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupErfolgreich") + text);
        }
    }

    /// <summary>
    /// The interval choice and both target groups are usable only while automatic backup is
    /// checked.
    /// </summary>
    private void cheAutomatic_CheckedChanged(object sender, EventArgs e)
    {
        cbeIntervall.Enabled = cheAutomatic.Checked;
        grpCreateLocal.Enabled = cheAutomatic.Checked;
        grpCreateFTP.Enabled = cheAutomatic.Checked;
    }

	/// <summary>
	/// Acts as half of a radio pair: unchecking the local box directly is refused and it is set
	/// back to checked, so the only way to leave local is to check FTP. When checked, it enables
	/// the path controls, disables the FTP controls and clears the FTP radio.
	/// </summary>
	private void cheCreateLocal_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.cheCreateLocal.Checked)
		{
			// Unhooked so that setting Checked back to true does not re-enter this handler.
			this.cheCreateLocal.CheckedChanged -= this.cheCreateLocal_CheckedChanged;
			this.cheCreateLocal.Checked = true;
			this.cheCreateLocal.CheckedChanged += this.cheCreateLocal_CheckedChanged;
			return;
		}
		this.txeCreateLocalPath.Enabled = this.cheCreateLocal.Checked;
		this.btnCreateLocalPath.Enabled = this.cheCreateLocal.Checked;
		this.txeFTPServer.Enabled = !this.cheCreateLocal.Checked;
		this.txeFTPPort.Enabled = !this.cheCreateLocal.Checked;
		this.txeFTPUser.Enabled = !this.cheCreateLocal.Checked;
		this.txeFTPPass.Enabled = !this.cheCreateLocal.Checked;
		this.cbeFTPPassiv.Enabled = !this.cheCreateLocal.Checked;
		this.btnCheckFTP.Enabled = !this.cheCreateLocal.Checked;
		this.grpSourceFTP.Enabled = !this.cheCreateLocal.Checked;
		// Unhooked so that clearing the FTP radio does not run its refuse-to-uncheck branch, which
		// would set it back on.
		this.cheCreateFTP.CheckedChanged -= this.cheCreateFTP_CheckedChanged;
		this.cheCreateFTP.Checked = !this.cheCreateLocal.Checked;
		this.cheCreateFTP.CheckedChanged += this.cheCreateFTP_CheckedChanged;
	}

	/// <summary>
	/// Mirror of cheCreateLocal_CheckedChanged for the FTP radio: unchecking it directly is
	/// refused, and checking it turns on the FTP fields and the FTP source group and clears the
	/// local radio.
	/// </summary>
	private void cheCreateFTP_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.cheCreateFTP.Checked)
		{
			this.cheCreateFTP.CheckedChanged -= this.cheCreateFTP_CheckedChanged;
			this.cheCreateFTP.Checked = true;
			this.cheCreateFTP.CheckedChanged += this.cheCreateFTP_CheckedChanged;
			return;
		}
		this.txeFTPServer.Enabled = this.cheCreateFTP.Checked;
		this.txeFTPPort.Enabled = this.cheCreateFTP.Checked;
		this.txeFTPUser.Enabled = this.cheCreateFTP.Checked;
		this.txeFTPPass.Enabled = this.cheCreateFTP.Checked;
		this.cbeFTPPassiv.Enabled = this.cheCreateFTP.Checked;
		this.btnCheckFTP.Enabled = this.cheCreateFTP.Checked;
		this.txeCreateLocalPath.Enabled = !this.cheCreateFTP.Checked;
		this.btnCreateLocalPath.Enabled = !this.cheCreateFTP.Checked;
		this.grpSourceFTP.Enabled = this.cheCreateFTP.Checked;
		this.cheCreateLocal.CheckedChanged -= this.cheCreateLocal_CheckedChanged;
		this.cheCreateLocal.Checked = !this.cheCreateFTP.Checked;
		this.cheCreateLocal.CheckedChanged += this.cheCreateLocal_CheckedChanged;
		// Runs after the button was enabled above, so the check button ends up disabled again when
		// any FTP field is empty.
		this.CheckFilled();
	}

    private void btnCreateLocalPath_Click(object sender, EventArgs e)
    {
        AskDirectoryForLocal();
    }

    private void txeCreateLocalPath_Click(object sender, EventArgs e)
    {
        AskDirectoryForLocal();
    }

    /// <summary>
    /// Opened by the button and by a click in the path box; the dialog starts at the application's
    /// startup folder.
    /// </summary>
    private void AskDirectoryForLocal()
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
        folderBrowserDialog.Description = LanguageModel.GetText("txtBackupZielOrdner");
        folderBrowserDialog.SelectedPath = Application.StartupPath;
        folderBrowserDialog.ShowNewFolderButton = true;
        if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK && folderBrowserDialog.SelectedPath != null)
        {
            txeCreateLocalPath.Text = folderBrowserDialog.SelectedPath;
            // The path goes into the settings here, before Save's existence check has run.
            settings.AutoBackupPath = folderBrowserDialog.SelectedPath;
        }
    }

    /// <summary>
    /// Enables the connection check only when server, port, user and password all have content; the
    /// port is not checked for being numeric here.
    /// </summary>
    private void CheckFilled()
    {
        this.btnCheckFTP.Enabled = TextUtils.HasContent(this.txeFTPServer.Text) && TextUtils.HasContent(this.txeFTPPort.Text) && TextUtils.HasContent(this.txeFTPUser.Text) && TextUtils.HasContent(this.txeFTPPass.Text);
    }

    /// <summary>
    /// EditValueChanging fires before the new value is applied, so Text still holds the old value;
    /// the TextChanged handler below repeats the check with the new text.
    /// </summary>
    private void txeFTP_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
    {
        this.CheckFilled();
    }

    private void txeFTP_TextChanged(object sender, EventArgs e)
    {
        this.CheckFilled();
    }

    /// <summary>
    /// A successful check also saves the FTP fields and refreshes the backup list through
    /// LoadFTPBackups.
    /// </summary>
    private void btnCheckFTP_Click(object sender, EventArgs e)
    {
        bool flag = this.CheckFTPConnection();
        if (flag)
        {
            this.LoadFTPBackups();
        }
    }

    /// <summary>
    /// Closes the wait form and swaps the wait icon for either the success or the failure icon.
    /// </summary>
    private void ChangeFTPControls(bool success)
    {
        ExceptionUtils.DoCatched(delegate
        {
            SplashScreenManager.CloseForm(false);
        });

        this.picCreateFTPWait.Visible = false;
        this.picCreateFTPSuccess.Visible = success;
        this.picCreateFTPFail.Visible = !success;
    }

    /// <summary>
    /// Shows a wait form, then tries the connection with the current field values. Success means
    /// Ftp.CheckConnection returned without throwing; each failure is turned into a localized
    /// message and false. Save and btnCheckFTP_Click both rely on the returned value.
    /// </summary>
    private bool CheckFTPConnection()
    {
        try
        {
            SplashScreenManager.ShowForm(null, typeof(FormWait), true, true, true);
            SplashScreenManager.Default.SetWaitFormCaption(LanguageModel.GetText("txtBitteWarten"));
            SplashScreenManager.Default.SetWaitFormDescription(LanguageModel.GetText("txtFtpDatenPrüfen"));
        }
        catch (Exception ex)
        {
            Log.Verbose(ex);
        }

        try
        {
            // The port conversion is inside the try, so non-numeric text such as "ftp" raises a
            // FormatException that the general catch reports as no connection.
            Ftp.CheckConnection(this.txeFTPServer.Text, this.txeFTPUser.Text, this.txeFTPPass.Text, Convert.ToInt64(this.txeFTPPort.Text), this.cbeFTPPassiv.Text.Equals(LanguageModel.GetText("txtYes")));
            // One-second pause after a successful check, before the wait form closes.
            System.Threading.Thread.Sleep(1000);
            this.ChangeFTPControls(true);
            return true;
        }
        catch (WebException ex2)
        {
            // Called before the switch so the wait form is closed before any message box opens.
            this.ChangeFTPControls(false);
            switch (ex2.Status)
            {
                case WebExceptionStatus.ProtocolError:
                case WebExceptionStatus.ServerProtocolViolation:
                    {
                        if (ex2.Response != null)
                        {
                            // For the listed codes the enum name is used as the language key, so
                            // NotLoggedIn looks up the text "NotLoggedIn"; other codes fall back
                            // to defaultFtpError.
                            switch (((FtpWebResponse)ex2.Response).StatusCode)
                            {
                                case FtpStatusCode.ActionNotTakenInsufficientSpace:
                                case FtpStatusCode.ArgumentSyntaxError:
                                case FtpStatusCode.BadCommandSequence:
                                case FtpStatusCode.NotLoggedIn:
                                case FtpStatusCode.CantOpenData:
                                case FtpStatusCode.AccountNeeded:
                                case FtpStatusCode.ClosingData:
                                case FtpStatusCode.ActionNotTakenFileUnavailable:
                                case FtpStatusCode.ActionAbortedLocalProcessingError:
                                case FtpStatusCode.ActionAbortedUnknownPageType:
                                case FtpStatusCode.ActionNotTakenFilenameNotAllowed:
                                case FtpStatusCode.ActionNotTakenFileUnavailableOrBusy:
                                case FtpStatusCode.NeedLoginAccount:
                                case FtpStatusCode.ClosingControl:
                                case FtpStatusCode.ServiceTemporarilyNotAvailable:
                                case FtpStatusCode.ServiceNotAvailable:
                                    MessageBoxUnicorn.Show(LanguageModel.GetText(((FtpWebResponse)ex2.Response).StatusCode.ToString()));
                                    break;
                                default:
                                    MessageBoxUnicorn.Show(LanguageModel.GetText("defaultFtpError"));
                                    break;
                            }
                        }
                        else
                        {
                            MessageBoxUnicorn.Show(LanguageModel.GetText("defaultFtpError"));
                        }
                        break;
                    }
                case WebExceptionStatus.NameResolutionFailure:
                case WebExceptionStatus.ReceiveFailure:
                case WebExceptionStatus.SendFailure:
                case WebExceptionStatus.PipelineFailure:
                case WebExceptionStatus.ConnectionClosed:
                case WebExceptionStatus.TrustFailure:
                case WebExceptionStatus.SecureChannelFailure:
                case WebExceptionStatus.KeepAliveFailure:
                case WebExceptionStatus.Timeout:
                case WebExceptionStatus.ProxyNameResolutionFailure:
                case WebExceptionStatus.RequestProhibitedByCachePolicy:
                case WebExceptionStatus.RequestProhibitedByProxy:
                    // Same pattern for transport failures: a Timeout status looks up the text
                    // "Timeout".
                    MessageBoxUnicorn.Show(LanguageModel.GetText(ex2.Status.ToString()));
                    break;
                default:
                    MessageBoxUnicorn.Show(LanguageModel.GetText("defaultFtpError"));
                    break;
            }
            return false;
        }
        catch (Exception e)
        {
            this.ChangeFTPControls(false);
            // The exception message is passed as the argument for the {0} placeholder appended to
            // the localized text.
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtFtpKeineVerbindung") + "\r\n{0}", e.Message);
            return false;
        }
    }

    /// <summary>
    /// Lets the user pick one existing zip file, starting in UnicornEnvironment.BackupFolder. On OK
    /// it makes the local file the restore source, clears and disables the FTP list, and enables
    /// the restore button.
    /// </summary>
    private void AskRestoreLocalPath()
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.CheckFileExists = true;
        openFileDialog.CheckPathExists = true;
        openFileDialog.DefaultExt = "zip";
        openFileDialog.DereferenceLinks = true;
        openFileDialog.Filter = "unicorn 2 Backup | *.zip;";
        openFileDialog.InitialDirectory = UnicornEnvironment.BackupFolder;
        openFileDialog.Multiselect = false;
        openFileDialog.Title = LanguageModel.GetText("txtZipAuswählen");
        if (openFileDialog.ShowDialog(this) == DialogResult.OK && openFileDialog.FileName != null)
        {
            txeRestoreLocalPath.Text = openFileDialog.FileName;
            restoreLocation = RestoreLocation.Local;
            restorePath = openFileDialog.FileName;
            dgvFTPBackups.ClearSelection();
            dgvFTPBackups.Enabled = false;
            grpSourceFTP.Enabled = false;
            btnRestore.Enabled = true;
        }
    }

    private void btnRestoreLocalPath_Click(object sender, EventArgs e)
    {
        AskRestoreLocalPath();
    }

    private void txeRestoreLocalPath_Click(object sender, EventArgs e)
    {
        AskRestoreLocalPath();
    }

    /// <summary>
    /// Copies the FTP fields into the settings and saves them before listing, so the connection
    /// details are stored even if Save is never clicked. A non-numeric port makes the conversion
    /// below throw before any listing starts.
    /// </summary>
    private void LoadFTPBackups()
    {
        settings.FtpBackupUrl = txeFTPServer.Text;
        settings.FtpBackupPort = Convert.ToInt64(txeFTPPort.Text);
        settings.FtpBackupUsePassiv = cbeFTPPassiv.Text.Equals(LanguageModel.GetText("txtYes"));
        settings.FtpBackupUser = txeFTPUser.Text;
        settings.FtpBackupPass = txeFTPPass.Text;

        DataModel.UnicornModel.Save(settings);

        // A running load is asked to cancel, and the new load starts once it has finished.
        // Rows from both loads can end up in the grid.
        if (ftpBackupLoader.IsBusy)
        {
            ftpBackupLoader.CancelAsync();
            ftpReloadPending = true;
            // Keeps the marquee running while the cancelled run finishes and the queued run
            // follows.
            pbFTPBackups.Properties.Stopped = false;
            return;
        }
        ftpBackupLoader.RunWorkerAsync();

        pbFTPBackups.Properties.Stopped = false;
    }

    /// <summary>
    /// Runs on the worker thread. Cancellation is checked before fetching and after each inserted
    /// row; a cancelled run simply stops adding rows and does not set e.Cancel.
    /// </summary>
    private void ftpBackupLoader_Load(object sender, DoWorkEventArgs e)
    {
        if (ftpBackupLoader.CancellationPending)
        {
            return;
        }
        // The fetch reads the control texts directly from this worker thread.
        IEnumerable<string> ftpFiles = this.model.GetFtpFiles(txeFTPServer.Text, txeFTPUser.Text, txeFTPPass.Text, Convert.ToInt64(txeFTPPort.Text), cbeFTPPassiv.Text.Equals(LanguageModel.GetText("txtYes")));
        foreach (string item in ftpFiles)
        {
            this.ftpBackupLoader_Insert(item);
            if (ftpBackupLoader.CancellationPending)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Adds one row to the grid, re-invoking itself on the UI thread when called from the worker.
    /// Any exception from Invoke is swallowed and that row is dropped.
    /// </summary>
    private void ftpBackupLoader_Insert(string file)
    {
        if (base.InvokeRequired)
        {
            try
            {
                this.Invoke(new Action<string>(this.ftpBackupLoader_Insert), file);
                return;
            }
            catch
            {
                return;
            }
        }

        // Column 0 holds the file name; column 1 is the button column whose text is the localized
        // choose label.
        this.dgvFTPBackups.Rows.Add(file, LanguageModel.GetText("txtAuswählen"));
    }

    /// <summary>
    /// Runs on the UI thread. A queued reload restarts the worker and leaves the marquee running;
    /// otherwise the marquee stops and the rows are sorted by file name in descending string order,
    /// so "b.zip" comes before "a.zip".
    /// </summary>
    private void ftpBackupLoader_Finish(object sender, RunWorkerCompletedEventArgs e)
    {
        if (ftpReloadPending)
        {
            ftpReloadPending = false;
            ftpBackupLoader.RunWorkerAsync();
            return;
        }
        pbFTPBackups.Properties.Stopped = true;
        dgvFTPBackups.Sort(dgvFTPBackups.Columns[0], ListSortDirection.Descending);
        dgvFTPBackups.ClearSelection();
    }

    /// <summary>
    /// Clears the queued reload first, so that the completion of a cancelled run does not start a
    /// new one after closing.
    /// </summary>
    private void FormBackup_FormClosing(object sender, FormClosingEventArgs e)
    {
        ftpReloadPending = false;
        if (ftpBackupLoader.IsBusy)
        {
            ftpBackupLoader.CancelAsync();
        }
    }

    /// <summary>
    /// Only a click in the button column picks an FTP backup. It records the file name from column
    /// 0, empties the local path box and disables the local source group.
    /// </summary>
    private void dgvFTPBackups_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex == 1)
        {
            restoreLocation = RestoreLocation.FTP;
            restorePath = dgvFTPBackups.Rows[e.RowIndex].Cells[0].Value.ToString();
            txeRestoreLocalPath.Text = string.Empty;
            grpSourceLocal.Enabled = false;
            btnRestore.Enabled = true;
        }
    }

    /// <summary>
    /// A local file is validated in place. An FTP file is first downloaded into the temp folder and
    /// the downloaded copy validated. The restore process then starts and the application exits.
    /// </summary>
    private void btnRestore_Click(object sender, EventArgs e)
    {
        if (restoreLocation == RestoreLocation.Unbekannt)
        {
            MessageBoxUnicorn.Show(LanguageModel.GetText("txtKeinBackup"));
        }
        else
        {
            // Manager.CheckFile decides whether the chosen zip counts as a valid backup.
            if (restoreLocation == RestoreLocation.Local && !CheckBackup(restorePath))
            {
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupDateiUngültig"));
                return;
            }

            if (restoreLocation == RestoreLocation.FTP)
            {
                // The download keeps the FTP file name inside UnicornEnvironment.TempDirPath.
                string text = Path.Combine(UnicornEnvironment.TempDirPath, restorePath);
                if (this.DownloadBackup(restorePath, text))
                {
                    if (!this.CheckBackup(text))
                    {
                        MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupDateiUngültig"));
                        return;
                    }
                }
                else
                {
                    MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupDownloadCancel"));
                    return;
                }
                // From here on restorePath holds the local temp copy that is handed to the restore
                // process.
                restorePath = text;
            }

            MessageBoxUnicorn.Show(LanguageModel.GetText("txtBackupWirdGestartet"));
            BackupManager.Manager.StartRestoreProcess(restorePath);
            // The whole application exits right after the restore process is started.
            System.Windows.Forms.Application.Exit();
        }
    }

    /// <summary>
    /// Shows the download dialog modally and reads its Success flag only after the dialog has
    /// closed.
    /// </summary>
    private bool DownloadBackup(string ftpFileName, string localFileName)
    {
        FormBackupFTPDownload formBackupFTPDownload = new FormBackupFTPDownload(ftpFileName, localFileName);
        formBackupFTPDownload.ShowDialog();
        return formBackupFTPDownload.Success;
    }

    private bool CheckBackup(string fileName)
    {
        return Manager.CheckFile(fileName);
    }

    /// <summary>
    /// Disposes the designer container and then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The local radio starts checked, the FTP fields, the check button, the
    /// interval lookup, both target groups, the FTP source group and the restore button start
    /// disabled, and the port starts at "21".
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBackup));
        this.btnSave = new SimpleButton();
        this.btnClose = new SimpleButton();
        this.grpCreateBackup = new GroupControl();
        this.grpCreateAutomatic = new GroupControl();
        this.grpCreateFTP = new GroupControl();
        this.cbeFTPPassiv = new ComboBoxEdit();
        this.lblFTPPassiv = new Label();
        this.cheCreateFTP = new CheckEdit();
        this.picCreateFTPWait = new PictureEdit();
        this.picCreateFTPFail = new PictureEdit();
        this.picCreateFTPSuccess = new PictureEdit();
        this.btnCheckFTP = new SimpleButton();
        this.txeFTPPass = new TextEdit();
        this.lblFTPPort = new Label();
        this.lblFTPPass = new Label();
        this.lblFTPUser = new Label();
        this.txeFTPUser = new TextEdit();
        this.txeFTPPort = new TextEdit();
        this.lblFTPServer = new Label();
        this.txeFTPServer = new TextEdit();
        this.grpCreateLocal = new GroupControl();
        this.cheCreateLocal = new CheckEdit();
        this.btnCreateLocalPath = new SimpleButton();
        this.txeCreateLocalPath = new TextEdit();
        this.lblCreateLocalPath = new Label();
        this.cbeIntervall = new LookUpEdit();
        this.lblBackupIntervall2 = new Label();
        this.lblBackupIntervall = new Label();
        this.cheAutomatic = new CheckEdit();
        this.grpCreateManuell = new GroupControl();
        this.btnCreateNow = new SimpleButton();
        this.picCreate = new PictureEdit();
        this.grpRestoreBackup = new GroupControl();
        this.lblRestore = new Label();
        this.picRestore = new PictureEdit();
        this.btnRestore = new SimpleButton();
        this.grpSourceFTP = new GroupControl();
        this.pbFTPBackups = new MarqueeProgressBarControl();
        this.dgvFTPBackups = new DataGridView();
        this.Column1 = new DataGridViewTextBoxColumn();
        this.Column2 = new DataGridViewButtonColumn();
        this.grpSourceLocal = new GroupControl();
        this.btnRestoreLocalPath = new SimpleButton();
        this.txeRestoreLocalPath = new TextEdit();
        this.lblRestoreLocalPath = new Label();
        this.splashScreenManager1 = new SplashScreenManager(this, typeof(FormWait), true, true);
        ((ISupportInitialize)this.grpCreateBackup).BeginInit();
        this.grpCreateBackup.SuspendLayout();
        ((ISupportInitialize)this.grpCreateAutomatic).BeginInit();
        this.grpCreateAutomatic.SuspendLayout();
        ((ISupportInitialize)this.grpCreateFTP).BeginInit();
        this.grpCreateFTP.SuspendLayout();
        ((ISupportInitialize)this.cbeFTPPassiv.Properties).BeginInit();
        ((ISupportInitialize)this.cheCreateFTP.Properties).BeginInit();
        ((ISupportInitialize)this.picCreateFTPWait.Properties).BeginInit();
        ((ISupportInitialize)this.picCreateFTPFail.Properties).BeginInit();
        ((ISupportInitialize)this.picCreateFTPSuccess.Properties).BeginInit();
        ((ISupportInitialize)this.txeFTPPass.Properties).BeginInit();
        ((ISupportInitialize)this.txeFTPUser.Properties).BeginInit();
        ((ISupportInitialize)this.txeFTPPort.Properties).BeginInit();
        ((ISupportInitialize)this.txeFTPServer.Properties).BeginInit();
        ((ISupportInitialize)this.grpCreateLocal).BeginInit();
        this.grpCreateLocal.SuspendLayout();
        ((ISupportInitialize)this.cheCreateLocal.Properties).BeginInit();
        ((ISupportInitialize)this.txeCreateLocalPath.Properties).BeginInit();
        ((ISupportInitialize)this.cbeIntervall.Properties).BeginInit();
        ((ISupportInitialize)this.cheAutomatic.Properties).BeginInit();
        ((ISupportInitialize)this.grpCreateManuell).BeginInit();
        this.grpCreateManuell.SuspendLayout();
        ((ISupportInitialize)this.picCreate.Properties).BeginInit();
        ((ISupportInitialize)this.grpRestoreBackup).BeginInit();
        this.grpRestoreBackup.SuspendLayout();
        ((ISupportInitialize)this.picRestore.Properties).BeginInit();
        ((ISupportInitialize)this.grpSourceFTP).BeginInit();
        this.grpSourceFTP.SuspendLayout();
        ((ISupportInitialize)this.pbFTPBackups.Properties).BeginInit();
        ((ISupportInitialize)this.dgvFTPBackups).BeginInit();
        ((ISupportInitialize)this.grpSourceLocal).BeginInit();
        this.grpSourceLocal.SuspendLayout();
        ((ISupportInitialize)this.txeRestoreLocalPath.Properties).BeginInit();
        this.SuspendLayout();
        // btnSave
        this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnSave.Location = new System.Drawing.Point(742, 497);
        this.btnSave.Name = "btnSave";
        this.btnSave.Size = new System.Drawing.Size(75, 23);
        this.btnSave.TabIndex = 6;
        this.btnSave.Text = LanguageModel.GetText("txtSave");
        this.btnSave.Click += this.btnSave_Click;
        // btnClose
        this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnClose.Location = new System.Drawing.Point(834, 497);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 23);
        this.btnClose.TabIndex = 2;
        this.btnClose.Text = LanguageModel.GetText("txtClose");
        this.btnClose.Click += this.btnClose_Click;
        // grpCreateBackup
        this.grpCreateBackup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.grpCreateBackup.Controls.Add(this.grpCreateAutomatic);
        this.grpCreateBackup.Controls.Add(this.grpCreateManuell);
        this.grpCreateBackup.Location = new System.Drawing.Point(12, 12);
        this.grpCreateBackup.Name = "grpCreateBackup";
        this.grpCreateBackup.Size = new System.Drawing.Size(441, 466);
        this.grpCreateBackup.TabIndex = 7;
        this.grpCreateBackup.Text = LanguageModel.GetText("txtCreateBackup");
        // grpCreateAutomatic
        this.grpCreateAutomatic.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.grpCreateAutomatic.Controls.Add(this.grpCreateFTP);
        this.grpCreateAutomatic.Controls.Add(this.grpCreateLocal);
        this.grpCreateAutomatic.Controls.Add(this.cbeIntervall);
        this.grpCreateAutomatic.Controls.Add(this.lblBackupIntervall2);
        this.grpCreateAutomatic.Controls.Add(this.lblBackupIntervall);
        this.grpCreateAutomatic.Controls.Add(this.cheAutomatic);
        this.grpCreateAutomatic.Location = new System.Drawing.Point(6, 98);
        this.grpCreateAutomatic.Name = "grpCreateAutomatic";
        this.grpCreateAutomatic.Size = new System.Drawing.Size(430, 363);
        this.grpCreateAutomatic.TabIndex = 1;
        this.grpCreateAutomatic.Text = LanguageModel.GetText("txtAutomatic");
        // grpCreateFTP
        this.grpCreateFTP.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.grpCreateFTP.Controls.Add(this.cbeFTPPassiv);
        this.grpCreateFTP.Controls.Add(this.lblFTPPassiv);
        this.grpCreateFTP.Controls.Add(this.cheCreateFTP);
        this.grpCreateFTP.Controls.Add(this.picCreateFTPWait);
        this.grpCreateFTP.Controls.Add(this.picCreateFTPFail);
        this.grpCreateFTP.Controls.Add(this.picCreateFTPSuccess);
        this.grpCreateFTP.Controls.Add(this.btnCheckFTP);
        this.grpCreateFTP.Controls.Add(this.txeFTPPass);
        this.grpCreateFTP.Controls.Add(this.lblFTPPort);
        this.grpCreateFTP.Controls.Add(this.lblFTPPass);
        this.grpCreateFTP.Controls.Add(this.lblFTPUser);
        this.grpCreateFTP.Controls.Add(this.txeFTPUser);
        this.grpCreateFTP.Controls.Add(this.txeFTPPort);
        this.grpCreateFTP.Controls.Add(this.lblFTPServer);
        this.grpCreateFTP.Controls.Add(this.txeFTPServer);
        this.grpCreateFTP.Enabled = false;
        this.grpCreateFTP.Location = new System.Drawing.Point(5, 167);
        this.grpCreateFTP.Name = "grpCreateFTP";
        this.grpCreateFTP.ShowCaption = false;
        this.grpCreateFTP.Size = new System.Drawing.Size(420, 191);
        this.grpCreateFTP.TabIndex = 5;
        this.grpCreateFTP.Text = "groupControl1";
        // cbeFTPPassiv
        this.cbeFTPPassiv.EditValue = LanguageModel.GetText("txtYes");
        this.cbeFTPPassiv.Enabled = false;
        this.cbeFTPPassiv.Location = new System.Drawing.Point(221, 66);
        this.cbeFTPPassiv.Name = "cbeFTPPassiv";
        this.cbeFTPPassiv.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
        this.cbeFTPPassiv.Properties.Items.AddRange(new object[] { LanguageModel.GetText("txtYes"), LanguageModel.GetText("txtNo") });
        this.cbeFTPPassiv.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        this.cbeFTPPassiv.Size = new System.Drawing.Size(84, 20);
        this.cbeFTPPassiv.TabIndex = 21;
        // lblFTPPassiv
        this.lblFTPPassiv.AutoSize = true;
        this.lblFTPPassiv.Location = new System.Drawing.Point(174, 69);
        this.lblFTPPassiv.Name = "lblFTPPassiv";
        this.lblFTPPassiv.Size = new System.Drawing.Size(41, 13);
        this.lblFTPPassiv.TabIndex = 20;
        this.lblFTPPassiv.Text = LanguageModel.GetText("txtPassiv") + ":";
        // cheCreateFTP
        this.cheCreateFTP.Location = new System.Drawing.Point(6, 5);
        this.cheCreateFTP.Name = "cheCreateFTP";
        this.cheCreateFTP.Properties.Caption = LanguageModel.GetText("txtUploadBackupViaFTP");
        this.cheCreateFTP.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        this.cheCreateFTP.Size = new System.Drawing.Size(299, 19);
        this.cheCreateFTP.TabIndex = 19;
        this.cheCreateFTP.CheckedChanged += this.cheCreateFTP_CheckedChanged;
        // picCreateFTPWait
        this.picCreateFTPWait.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.picCreateFTPWait.EditValue = global::Draderel.Properties.Resources.wait;
        this.picCreateFTPWait.Location = new System.Drawing.Point(275, 152);
        this.picCreateFTPWait.Name = "picCreateFTPWait";
        this.picCreateFTPWait.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picCreateFTPWait.Properties.Appearance.Options.UseBackColor = true;
        this.picCreateFTPWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picCreateFTPWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
        this.picCreateFTPWait.Size = new System.Drawing.Size(30, 30);
        this.picCreateFTPWait.TabIndex = 18;
        this.picCreateFTPWait.Visible = false;
        // picCreateFTPFail
        this.picCreateFTPFail.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.picCreateFTPFail.EditValue = resources.GetObject("picCreateFTPFail.EditValue");
        this.picCreateFTPFail.Location = new System.Drawing.Point(275, 152);
        this.picCreateFTPFail.Name = "picCreateFTPFail";
        this.picCreateFTPFail.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picCreateFTPFail.Properties.Appearance.Options.UseBackColor = true;
        this.picCreateFTPFail.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picCreateFTPFail.Size = new System.Drawing.Size(30, 30);
        this.picCreateFTPFail.TabIndex = 17;
        this.picCreateFTPFail.Visible = false;
        // picCreateFTPSuccess
        this.picCreateFTPSuccess.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.picCreateFTPSuccess.EditValue = resources.GetObject("picCreateFTPSuccess.EditValue");
        this.picCreateFTPSuccess.Location = new System.Drawing.Point(275, 152);
        this.picCreateFTPSuccess.Name = "picCreateFTPSuccess";
        this.picCreateFTPSuccess.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picCreateFTPSuccess.Properties.Appearance.Options.UseBackColor = true;
        this.picCreateFTPSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picCreateFTPSuccess.Size = new System.Drawing.Size(30, 30);
        this.picCreateFTPSuccess.TabIndex = 16;
        this.picCreateFTPSuccess.Visible = false;
        // btnCheckFTP
        this.btnCheckFTP.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnCheckFTP.Enabled = false;
        this.btnCheckFTP.Location = new System.Drawing.Point(311, 155);
        this.btnCheckFTP.Name = "btnCheckFTP";
        this.btnCheckFTP.Size = new System.Drawing.Size(103, 23);
        this.btnCheckFTP.TabIndex = 15;
        this.btnCheckFTP.Text = LanguageModel.GetText("txtCheckConnection");
        this.btnCheckFTP.Click += this.btnCheckFTP_Click;
        // txeFTPPass
        this.txeFTPPass.Enabled = false;
        this.txeFTPPass.Location = new System.Drawing.Point(77, 118);
        this.txeFTPPass.Name = "txeFTPPass";
        this.txeFTPPass.Properties.UseSystemPasswordChar = true;
        this.txeFTPPass.Size = new System.Drawing.Size(228, 20);
        this.txeFTPPass.TabIndex = 14;
        this.txeFTPPass.EditValueChanging += this.txeFTP_EditValueChanging;
        this.txeFTPPass.TextChanged += this.txeFTP_TextChanged;
        // lblFTPPort
        this.lblFTPPort.AutoSize = true;
        this.lblFTPPort.Location = new System.Drawing.Point(5, 69);
        this.lblFTPPort.Name = "lblFTPPort";
        this.lblFTPPort.Size = new System.Drawing.Size(31, 13);
        this.lblFTPPort.TabIndex = 13;
        this.lblFTPPort.Text = LanguageModel.GetText("txtPort") + ":";
        // lblFTPPass
        this.lblFTPPass.AutoSize = true;
        this.lblFTPPass.Location = new System.Drawing.Point(5, 121);
        this.lblFTPPass.Name = "lblFTPPass";
        this.lblFTPPass.Size = new System.Drawing.Size(55, 13);
        this.lblFTPPass.TabIndex = 12;
        this.lblFTPPass.Text = LanguageModel.GetText("txtPass") + ":";
        // lblFTPUser
        this.lblFTPUser.AutoSize = true;
        this.lblFTPUser.Location = new System.Drawing.Point(4, 95);
        this.lblFTPUser.Name = "lblFTPUser";
        this.lblFTPUser.Size = new System.Drawing.Size(54, 13);
        this.lblFTPUser.TabIndex = 11;
        this.lblFTPUser.Text = LanguageModel.GetText("txtUser") + ":";
        // txeFTPUser
        this.txeFTPUser.Enabled = false;
        this.txeFTPUser.Location = new System.Drawing.Point(77, 92);
        this.txeFTPUser.Name = "txeFTPUser";
        this.txeFTPUser.Size = new System.Drawing.Size(228, 20);
        this.txeFTPUser.TabIndex = 10;
        this.txeFTPUser.EditValueChanging += this.txeFTP_EditValueChanging;
        this.txeFTPUser.TextChanged += this.txeFTP_TextChanged;
        // txeFTPPort
        this.txeFTPPort.EditValue = "21";
        this.txeFTPPort.Enabled = false;
        this.txeFTPPort.Location = new System.Drawing.Point(77, 66);
        this.txeFTPPort.Name = "txeFTPPort";
        this.txeFTPPort.Properties.Appearance.Options.UseTextOptions = true;
        this.txeFTPPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.txeFTPPort.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
        this.txeFTPPort.Size = new System.Drawing.Size(44, 20);
        this.txeFTPPort.TabIndex = 9;
        this.txeFTPPort.EditValueChanging += this.txeFTP_EditValueChanging;
        this.txeFTPPort.TextChanged += this.txeFTP_TextChanged;
        // lblFTPServer
        this.lblFTPServer.AutoSize = true;
        this.lblFTPServer.Location = new System.Drawing.Point(5, 43);
        this.lblFTPServer.Name = "lblFTPServer";
        this.lblFTPServer.Size = new System.Drawing.Size(43, 13);
        this.lblFTPServer.TabIndex = 8;
        this.lblFTPServer.Text = LanguageModel.GetText("txtServer") + ":";
        // txeFTPServer
        this.txeFTPServer.Enabled = false;
        this.txeFTPServer.Location = new System.Drawing.Point(77, 40);
        this.txeFTPServer.Name = "txeFTPServer";
        this.txeFTPServer.Size = new System.Drawing.Size(228, 20);
        this.txeFTPServer.TabIndex = 6;
        this.txeFTPServer.EditValueChanging += this.txeFTP_EditValueChanging;
        this.txeFTPServer.TextChanged += this.txeFTP_TextChanged;
        // grpCreateLocal
        this.grpCreateLocal.Controls.Add(this.cheCreateLocal);
        this.grpCreateLocal.Controls.Add(this.btnCreateLocalPath);
        this.grpCreateLocal.Controls.Add(this.txeCreateLocalPath);
        this.grpCreateLocal.Controls.Add(this.lblCreateLocalPath);
        this.grpCreateLocal.Enabled = false;
        this.grpCreateLocal.Location = new System.Drawing.Point(5, 92);
        this.grpCreateLocal.Name = "grpCreateLocal";
        this.grpCreateLocal.ShowCaption = false;
        this.grpCreateLocal.Size = new System.Drawing.Size(420, 69);
        this.grpCreateLocal.TabIndex = 4;
        this.grpCreateLocal.Text = "groupControl1";
        // cheCreateLocal
        this.cheCreateLocal.EditValue = true;
        this.cheCreateLocal.Location = new System.Drawing.Point(6, 5);
        this.cheCreateLocal.Name = "cheCreateLocal";
        this.cheCreateLocal.Properties.Caption = "Backups lokal speichern";
        this.cheCreateLocal.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
        this.cheCreateLocal.Size = new System.Drawing.Size(299, 19);
        this.cheCreateLocal.TabIndex = 9;
        this.cheCreateLocal.CheckedChanged += this.cheCreateLocal_CheckedChanged;
        // btnCreateLocalPath
        this.btnCreateLocalPath.Location = new System.Drawing.Point(311, 31);
        this.btnCreateLocalPath.Name = "btnCreateLocalPath";
        this.btnCreateLocalPath.Size = new System.Drawing.Size(103, 23);
        this.btnCreateLocalPath.TabIndex = 7;
        this.btnCreateLocalPath.Text = LanguageModel.GetText("txtChoose");
        this.btnCreateLocalPath.Click += this.btnCreateLocalPath_Click;
        // txeCreateLocalPath
        this.txeCreateLocalPath.Location = new System.Drawing.Point(77, 33);
        this.txeCreateLocalPath.Name = "txeCreateLocalPath";
        this.txeCreateLocalPath.Size = new System.Drawing.Size(228, 20);
        this.txeCreateLocalPath.TabIndex = 6;
        this.txeCreateLocalPath.Click += this.txeCreateLocalPath_Click;
        // lblCreateLocalPath
        this.lblCreateLocalPath.AutoSize = true;
        this.lblCreateLocalPath.Location = new System.Drawing.Point(5, 36);
        this.lblCreateLocalPath.Name = "lblCreateLocalPath";
        this.lblCreateLocalPath.Size = new System.Drawing.Size(66, 13);
        this.lblCreateLocalPath.TabIndex = 5;
        this.lblCreateLocalPath.Text = LanguageModel.GetText("txtSavePath") + ":";
        // cbeIntervall
        this.cbeIntervall.Enabled = false;
        this.cbeIntervall.Location = new System.Drawing.Point(113, 55);
        this.cbeIntervall.Name = "cbeIntervall";
        this.cbeIntervall.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
        this.cbeIntervall.Properties.NullText = "";
        this.cbeIntervall.Properties.PopupSizeable = false;
        this.cbeIntervall.Size = new System.Drawing.Size(197, 20);
        this.cbeIntervall.TabIndex = 3;
        // lblBackupIntervall2
        this.lblBackupIntervall2.AutoSize = true;
        this.lblBackupIntervall2.Location = new System.Drawing.Point(316, 58);
        this.lblBackupIntervall2.Name = "lblBackupIntervall2";
        this.lblBackupIntervall2.Size = new System.Drawing.Size(52, 13);
        this.lblBackupIntervall2.TabIndex = 2;
        this.lblBackupIntervall2.Text = LanguageModel.GetText("txtCreateBackupAutomatic2");
        // lblBackupIntervall
        this.lblBackupIntervall.AutoSize = true;
        this.lblBackupIntervall.Location = new System.Drawing.Point(5, 58);
        this.lblBackupIntervall.Name = "lblBackupIntervall";
        this.lblBackupIntervall.Size = new System.Drawing.Size(102, 13);
        this.lblBackupIntervall.TabIndex = 1;
        this.lblBackupIntervall.Text = LanguageModel.GetText("txtCreateBackupAutomatic1");
        // cheAutomatic
        this.cheAutomatic.Location = new System.Drawing.Point(5, 24);
        this.cheAutomatic.Name = "cheAutomatic";
        this.cheAutomatic.Properties.Caption = LanguageModel.GetText("txtUseAutomaticBackup");
        this.cheAutomatic.Size = new System.Drawing.Size(182, 19);
        this.cheAutomatic.TabIndex = 0;
        this.cheAutomatic.CheckedChanged += this.cheAutomatic_CheckedChanged;
        // grpCreateManuell
        this.grpCreateManuell.Controls.Add(this.btnCreateNow);
        this.grpCreateManuell.Controls.Add(this.picCreate);
        this.grpCreateManuell.Location = new System.Drawing.Point(5, 26);
        this.grpCreateManuell.Name = "grpCreateManuell";
        this.grpCreateManuell.Size = new System.Drawing.Size(430, 66);
        this.grpCreateManuell.TabIndex = 0;
        this.grpCreateManuell.Text = LanguageModel.GetText("txtManually");
        // btnCreateNow
        this.btnCreateNow.Location = new System.Drawing.Point(83, 24);
        this.btnCreateNow.Name = "btnCreateNow";
        this.btnCreateNow.Size = new System.Drawing.Size(228, 32);
        this.btnCreateNow.TabIndex = 1;
        this.btnCreateNow.Text = LanguageModel.GetText("txtCreateBackupNowManually");
        this.btnCreateNow.Click += this.btnCreateNow_Click;
        // picCreate
        this.picCreate.EditValue = resources.GetObject("picCreate.EditValue");
        this.picCreate.Location = new System.Drawing.Point(13, 24);
        this.picCreate.Name = "picCreate";
        this.picCreate.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picCreate.Properties.Appearance.Options.UseBackColor = true;
        this.picCreate.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picCreate.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
        this.picCreate.Size = new System.Drawing.Size(32, 32);
        this.picCreate.TabIndex = 0;
        // grpRestoreBackup
        this.grpRestoreBackup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.grpRestoreBackup.Controls.Add(this.lblRestore);
        this.grpRestoreBackup.Controls.Add(this.picRestore);
        this.grpRestoreBackup.Controls.Add(this.btnRestore);
        this.grpRestoreBackup.Controls.Add(this.grpSourceFTP);
        this.grpRestoreBackup.Controls.Add(this.grpSourceLocal);
        this.grpRestoreBackup.Location = new System.Drawing.Point(469, 12);
        this.grpRestoreBackup.Name = "grpRestoreBackup";
        this.grpRestoreBackup.Size = new System.Drawing.Size(441, 466);
        this.grpRestoreBackup.TabIndex = 8;
        this.grpRestoreBackup.Text = LanguageModel.GetText("txtRestoreBackup");
        // lblRestore
        this.lblRestore.AutoSize = true;
        this.lblRestore.Location = new System.Drawing.Point(69, 27);
        this.lblRestore.Name = "lblRestore";
        this.lblRestore.Size = new System.Drawing.Size(349, 65);
        this.lblRestore.TabIndex = 3;
        this.lblRestore.Text = LanguageModel.GetText("txtBackupRestore");
        // picRestore
        this.picRestore.EditValue = resources.GetObject("picRestore.EditValue");
        this.picRestore.Location = new System.Drawing.Point(13, 50);
        this.picRestore.Name = "picRestore";
        this.picRestore.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.picRestore.Properties.Appearance.Options.UseBackColor = true;
        this.picRestore.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        this.picRestore.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
        this.picRestore.Size = new System.Drawing.Size(32, 32);
        this.picRestore.TabIndex = 1;
        // btnRestore
        this.btnRestore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnRestore.Enabled = false;
        this.btnRestore.Location = new System.Drawing.Point(333, 429);
        this.btnRestore.Name = "btnRestore";
        this.btnRestore.Size = new System.Drawing.Size(103, 23);
        this.btnRestore.TabIndex = 2;
        this.btnRestore.Text = LanguageModel.GetText("txtRestoreBackup");
        this.btnRestore.Click += this.btnRestore_Click;
        // grpSourceFTP
        this.grpSourceFTP.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.grpSourceFTP.Controls.Add(this.pbFTPBackups);
        this.grpSourceFTP.Controls.Add(this.dgvFTPBackups);
        this.grpSourceFTP.Enabled = false;
        this.grpSourceFTP.Location = new System.Drawing.Point(6, 179);
        this.grpSourceFTP.Name = "grpSourceFTP";
        this.grpSourceFTP.Size = new System.Drawing.Size(430, 237);
        this.grpSourceFTP.TabIndex = 2;
        this.grpSourceFTP.Text = LanguageModel.GetText("txtFTPBackup");
        // pbFTPBackups
        this.pbFTPBackups.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.pbFTPBackups.EditValue = 0;
        this.pbFTPBackups.Location = new System.Drawing.Point(8, 24);
        this.pbFTPBackups.Name = "pbFTPBackups";
        this.pbFTPBackups.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
        this.pbFTPBackups.Properties.EndColor = System.Drawing.Color.Orange;
        this.pbFTPBackups.Properties.Stopped = true;
        this.pbFTPBackups.Size = new System.Drawing.Size(417, 18);
        this.pbFTPBackups.TabIndex = 1;
        // dgvFTPBackups
        this.dgvFTPBackups.AllowUserToAddRows = false;
        this.dgvFTPBackups.AllowUserToDeleteRows = false;
        this.dgvFTPBackups.AllowUserToResizeColumns = false;
        this.dgvFTPBackups.AllowUserToResizeRows = false;
        this.dgvFTPBackups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.dgvFTPBackups.BackgroundColor = System.Drawing.SystemColors.Window;
        this.dgvFTPBackups.BorderStyle = BorderStyle.None;
        this.dgvFTPBackups.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
        this.dgvFTPBackups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvFTPBackups.ColumnHeadersVisible = false;
        this.dgvFTPBackups.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2 });
        this.dgvFTPBackups.Location = new System.Drawing.Point(8, 47);
        this.dgvFTPBackups.Name = "dgvFTPBackups";
        this.dgvFTPBackups.RowHeadersVisible = false;
        this.dgvFTPBackups.ScrollBars = ScrollBars.Vertical;
        this.dgvFTPBackups.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dgvFTPBackups.Size = new System.Drawing.Size(417, 182);
        this.dgvFTPBackups.TabIndex = 0;
        this.dgvFTPBackups.CellContentClick += this.dgvFTPBackups_CellContentClick;
        // Column1
        this.Column1.HeaderText = "Column1";
        this.Column1.Name = "Column1";
        this.Column1.ReadOnly = true;
        this.Column1.Resizable = DataGridViewTriState.False;
        this.Column1.Width = 300;
        // Column2
        this.Column2.HeaderText = "Column2";
        this.Column2.Name = "Column2";
        this.Column2.Resizable = DataGridViewTriState.False;
        // grpSourceLocal
        this.grpSourceLocal.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.grpSourceLocal.Controls.Add(this.btnRestoreLocalPath);
        this.grpSourceLocal.Controls.Add(this.txeRestoreLocalPath);
        this.grpSourceLocal.Controls.Add(this.lblRestoreLocalPath);
        this.grpSourceLocal.Location = new System.Drawing.Point(6, 109);
        this.grpSourceLocal.Name = "grpSourceLocal";
        this.grpSourceLocal.Size = new System.Drawing.Size(430, 66);
        this.grpSourceLocal.TabIndex = 1;
        this.grpSourceLocal.Text = LanguageModel.GetText("txtLocalBackup");
        // btnRestoreLocalPath
        this.btnRestoreLocalPath.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.btnRestoreLocalPath.Location = new System.Drawing.Point(322, 27);
        this.btnRestoreLocalPath.Name = "btnRestoreLocalPath";
        this.btnRestoreLocalPath.Size = new System.Drawing.Size(103, 23);
        this.btnRestoreLocalPath.TabIndex = 8;
        this.btnRestoreLocalPath.Text = LanguageModel.GetText("txtChoose");
        this.btnRestoreLocalPath.Click += this.btnRestoreLocalPath_Click;
        // txeRestoreLocalPath
        this.txeRestoreLocalPath.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.txeRestoreLocalPath.Location = new System.Drawing.Point(77, 29);
        this.txeRestoreLocalPath.Name = "txeRestoreLocalPath";
        this.txeRestoreLocalPath.Size = new System.Drawing.Size(239, 20);
        this.txeRestoreLocalPath.TabIndex = 7;
        this.txeRestoreLocalPath.Click += this.txeRestoreLocalPath_Click;
        // lblRestoreLocalPath
        this.lblRestoreLocalPath.AutoSize = true;
        this.lblRestoreLocalPath.Location = new System.Drawing.Point(5, 32);
        this.lblRestoreLocalPath.Name = "lblRestoreLocalPath";
        this.lblRestoreLocalPath.Size = new System.Drawing.Size(66, 13);
        this.lblRestoreLocalPath.TabIndex = 6;
        this.lblRestoreLocalPath.Text = LanguageModel.GetText("txtSavePath") + ":";
        // FormBackup
        this.Appearance.BackColor = System.Drawing.SystemColors.Window;
        this.Appearance.Options.UseBackColor = true;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(923, 532);
        this.Controls.Add(this.grpRestoreBackup);
        this.Controls.Add(this.grpCreateBackup);
        this.Controls.Add(this.btnClose);
        this.Controls.Add(this.btnSave);
        this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        this.LookAndFeel.SkinName = "Visual Studio 2013 Dark";
        this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
        this.MinimumSize = new System.Drawing.Size(939, 570);
        this.Name = "FormBackup";
        this.Text = LanguageModel.GetText("txtBackupManager");
        this.FormClosing += this.FormBackup_FormClosing;
        ((ISupportInitialize)this.grpCreateBackup).EndInit();
        this.grpCreateBackup.ResumeLayout(false);
        ((ISupportInitialize)this.grpCreateAutomatic).EndInit();
        this.grpCreateAutomatic.ResumeLayout(false);
        this.grpCreateAutomatic.PerformLayout();
        ((ISupportInitialize)this.grpCreateFTP).EndInit();
        this.grpCreateFTP.ResumeLayout(false);
        this.grpCreateFTP.PerformLayout();
        ((ISupportInitialize)this.cbeFTPPassiv.Properties).EndInit();
        ((ISupportInitialize)this.cheCreateFTP.Properties).EndInit();
        ((ISupportInitialize)this.picCreateFTPWait.Properties).EndInit();
        ((ISupportInitialize)this.picCreateFTPFail.Properties).EndInit();
        ((ISupportInitialize)this.picCreateFTPSuccess.Properties).EndInit();
        ((ISupportInitialize)this.txeFTPPass.Properties).EndInit();
        ((ISupportInitialize)this.txeFTPUser.Properties).EndInit();
        ((ISupportInitialize)this.txeFTPPort.Properties).EndInit();
        ((ISupportInitialize)this.txeFTPServer.Properties).EndInit();
        ((ISupportInitialize)this.grpCreateLocal).EndInit();
        this.grpCreateLocal.ResumeLayout(false);
        this.grpCreateLocal.PerformLayout();
        ((ISupportInitialize)this.cheCreateLocal.Properties).EndInit();
        ((ISupportInitialize)this.txeCreateLocalPath.Properties).EndInit();
        ((ISupportInitialize)this.cbeIntervall.Properties).EndInit();
        ((ISupportInitialize)this.cheAutomatic.Properties).EndInit();
        ((ISupportInitialize)this.grpCreateManuell).EndInit();
        this.grpCreateManuell.ResumeLayout(false);
        ((ISupportInitialize)this.picCreate.Properties).EndInit();
        ((ISupportInitialize)this.grpRestoreBackup).EndInit();
        this.grpRestoreBackup.ResumeLayout(false);
        this.grpRestoreBackup.PerformLayout();
        ((ISupportInitialize)this.picRestore.Properties).EndInit();
        ((ISupportInitialize)this.grpSourceFTP).EndInit();
        this.grpSourceFTP.ResumeLayout(false);
        ((ISupportInitialize)this.pbFTPBackups.Properties).EndInit();
        ((ISupportInitialize)this.dgvFTPBackups).EndInit();
        ((ISupportInitialize)this.grpSourceLocal).EndInit();
        this.grpSourceLocal.ResumeLayout(false);
        this.grpSourceLocal.PerformLayout();
        ((ISupportInitialize)this.txeRestoreLocalPath.Properties).EndInit();
        this.ResumeLayout(false);
    }
}
