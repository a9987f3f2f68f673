/*
 * Downloads one file from the configured FTP backup server into a local temporary path on a
 * BackgroundWorker, showing the file size and a percentage bar while it runs. The constructor
 * wires the worker events, builds the UI and starts the download straight away. The worker first
 * asks the server for the file size, then streams the file to disk in 1 KB chunks and reports each
 * whole-percent step. The Cancel button, closing the form or the worker's completion all close the
 * form with Success set; Success is true only after a run that finishes without error,
 * cancellation or the failure flag.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Data;
using Draderel.Forms.Templates;
using Draderel.Utils;

namespace Draderel.Forms
{
    using static Draderel.Data.DataModel;
    public partial class FormBackupFTPDownload : FormPopupTemplate
    {
        private readonly string ftpFileName;
        private readonly string tempFileName;
        /// <summary>
        /// Read by the caller after the form closes; only finishedDownload sets it to true.
        /// </summary>
        public bool Success;
        private readonly ApplicationSettings settings;
        private readonly BackgroundWorker downloadWorker;
        /// <summary>
        /// Set by the worker's catch block, which swallows the exception, so RunWorkerCompleted
        /// would otherwise see e.Error as null.
        /// </summary>
        private bool downloadFailed;

        public FormBackupFTPDownload(string ftpFileName, string tempFileName)
        {
            this.ftpFileName = ftpFileName;
            this.tempFileName = tempFileName;

            downloadWorker = new BackgroundWorker();
            downloadWorker.WorkerReportsProgress = true;
            downloadWorker.WorkerSupportsCancellation = true;
            downloadWorker.DoWork += downloadWorker_Start;
            downloadWorker.ProgressChanged += downloadWorker_ProgressChanged;
            downloadWorker.RunWorkerCompleted += downloadWorker_Finished;
            // If initialization throws, a message is shown and Close is attempted, but the
            // constructor still goes on to set the label and start the download.
            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception exc)
            {
                Log.Warning(exc);
                ExceptionUtils.DoCatched(() => MessageBoxUnicorn.Show(LanguageModel.GetText("txtProblemOnFormInitialize")));
                ExceptionUtils.DoCatched(Close);
            }

            // Set after InitializeLanguage, which resets this label to the unknown text.
            lblFileName.Text = Path.GetFileNameWithoutExtension(ftpFileName);
            // Assigned before startDownload because the worker reads the FTP address, credentials,
            // port and passive flag from it.
            settings = UnicornModel.ApplicationSettings;
            startDownload();
        }

        private void InitializeLanguage()
        {
            btnCancel.Text = LanguageModel.GetText("txtCancel");
            lblDownload.Text = LanguageModel.GetText("txtDownload");
            lblFileName.Text = LanguageModel.GetText("txtUnknown");
            lblFileSize.Text = LanguageModel.GetText("txtUnknown");
            Text = LanguageModel.GetText("txtDownloadFTPBackup");
        }

        /// <summary>
        /// If a run is already active this only requests cancellation rather than starting a second
        /// run; the argument passed is not read by downloadWorker_Start.
        /// </summary>
        private void startDownload()
        {
            if (downloadWorker.IsBusy)
            {
                downloadWorker.CancelAsync();
                return;
            }
            downloadWorker.RunWorkerAsync(pbDownload.EditValue);
        }

        private void finishedDownload()
        {
            Success = true;
            this.Close();
        }

        /// <summary>
        /// Called from the worker thread, so it re-enters itself on the UI thread through Invoke;
        /// any Invoke exception is ignored.
        /// </summary>
        private void setMaximumSize(long FileSize)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new Action<long>(setMaximumSize), new object[] { FileSize });
                }
                catch
                {
                }
                return;
            }

            // Integer division truncates at each step, e.g. 5,500,000 bytes gives 5371 kB and then
            // 5 MB; files under 1 MB show 0 MB.
            long kB = FileSize / 1024;
            long mB = kB / 1024;
            lblFileSize.Text = string.Format("{0} MB", mB);
        }

        private void downloadWorker_Start(object sender, DoWorkEventArgs e)
        {
            if (downloadWorker.CancellationPending) return;

            var pathName = Path.GetDirectoryName(tempFileName);
            if (pathName == null) return;
            if (!Directory.Exists(pathName))
            {
                Directory.CreateDirectory(pathName);
            }

            try
            {
                // The GetFileSize response carries the remote size in ContentLength, which becomes
                // the 100% reference for progress.
                FtpWebRequest request = Ftp.CreateRequest(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv, ftpFileName, WebRequestMethods.Ftp.GetFileSize, "");
                request.KeepAlive = true;
                long length;

                using (WebResponse response = request.GetResponse())
                {
                    length = response.ContentLength;
                }
                setMaximumSize(length);
                long length2 = 0;

                FtpWebRequest request2 = Ftp.CreateRequest(settings.FtpBackupUrl, settings.FtpBackupUser, settings.FtpBackupPass, settings.FtpBackupPort, settings.FtpBackupUsePassiv, ftpFileName, WebRequestMethods.Ftp.DownloadFile, "");
                // KeepAlive is off for the transfer so the connection is closed once the response
                // is disposed.
                request2.KeepAlive = false;
                using (var stream = request2.GetResponse().GetResponseStream())
                {
                    if (stream == null) return;
                    var buffer = new byte[1024];
                    int oldpos = 0;
                    using (Stream destination = new FileStream(tempFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int readCount;
                        // Reads up to 1024 bytes per pass until Read returns 0 at the end of the
                        // stream.
                        while ((readCount = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            if (downloadWorker.CancellationPending)
                            {
                                // Marks the result as cancelled so downloadWorker_Finished reports
                                // failure.
                                e.Cancel = true;
                                return;
                            }
                            if (readCount == 0)
                            {
                                downloadWorker.ReportProgress(100);
                            }
                            else
                            {
                                destination.Write(buffer, 0, readCount);
                                // Progress only advances while the running total stays within the
                                // reported size; extra bytes are still written. A size of 0 never
                                // passes this test, which keeps the division below from dividing
                                // by zero.
                                if (readCount + length2 <= length)
                                {
                                    length2 += readCount;
                                    // E.g. size 10,000 and 3072 bytes so far gives 30.72, reported
                                    // as 30 only if it exceeds the last reported percent, so each
                                    // whole percent is sent once.
                                    double pos = (100 * (double)length2 / length);
                                    if ((int)pos > oldpos)
                                    {
                                        oldpos = (int)pos;
                                        downloadWorker.ReportProgress((int)pos);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Flags the run as failed for downloadWorker_Finished, since the exception does
                // not reach e.Error.
                downloadFailed = true;
                MessageBoxUnicorn.Show(LanguageModel.GetText("txtFtpDownloadFehler") + "\r\n{0}", exc.Message);
                Success = false;
                this.Close();
            }
        }

        private void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbDownload.EditValue = e.ProgressPercentage;
            pbDownload.Refresh();
        }

        private void downloadWorker_Finished(object sender, RunWorkerCompletedEventArgs e)
        {
            // Any of the three failure signals closes the form with Success false.
            if (downloadFailed || e.Error != null || e.Cancelled)
            {
                Success = false;
                this.Close();
                return;
            }
            finishedDownload();
        }

        private void FormBackupFTPDownload_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing does not wait for the worker; cancellation takes effect at its next
            // per-chunk check.
            if (downloadWorker.IsBusy)
            {
                downloadWorker.CancelAsync();
                Success = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (downloadWorker.IsBusy)
            {
                downloadWorker.CancelAsync();
            }
            Success = false;
            this.Close();
        }
    }
}
