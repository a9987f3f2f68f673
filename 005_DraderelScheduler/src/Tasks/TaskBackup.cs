/*
 * Runs an automatic backup when the application settings allow it, then stamps the run time into
 * those settings and saves them. Any error during loading, backup or saving is logged and the task
 * still returns 0. A thread abort is reset, so the worker thread continues and the task also
 * returns 0.
 */
using System;
using Draderel.BackupManager;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Scheduler.Executor;
using Draderel.Common.Settings;

namespace Draderel.Scheduler.Tasks
{
    public class TaskBackup : Task
    {
        protected override int DoWork()
        {
            try
            {
                Log.Method();

                try
                {
                    DatabaseConnector.DoWith(unicorn =>
                    {
                        var appSettings = SettingsConnector.LoadSettings(unicorn);
                        if (appSettings.AutoBackupAktiv)
                            Manager.Backup(unicorn);
                        // Stamped even when AutoBackupAktiv is false, so the time marks each run
                        // of this task, not each backup made.
                        appSettings.LastAutoBackup = DateTime.Now;
                        SettingsConnector.SaveSettings(unicorn, "TaskBackup", appSettings, true);
                    }, new UnicornLogin());
                }
                catch (Exception e)
                {
                    Log.Error("Error during backup");
                    Log.Error(e);
                }

                return 0;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Cancels the pending abort so the thread is not torn down when the handler ends.
                System.Threading.Thread.ResetAbort();
                return 0;
            }
        }
    }
}
