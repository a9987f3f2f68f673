using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.BackupManager
{
    /// <summary>
    /// Backups of the unicorn database, written by the database server as a .bak file and packed
    /// into a .zip (by default into the program's backup folder).
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// Without a path this is the automatic backup: into AutoBackupPath, or for FTP into the backup folder and then uploaded.
        /// </summary>
        public static string Backup(DatabaseConnector unicorn, string path = null)
        {
            var s = path == null ? SettingsConnector.LoadSettings(unicorn) : null;
            var ftp = s?.AutoBackupLocation == ApplicationSettings.AutoBackupLocations.FTP;
            var name = $"{UnicornLogin.DatabaseName}_{DateTime.Now:yyyyMMdd_HHmmss}";
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name)).FullName;
            var file = Path.Combine(path ?? (!ftp && s.AutoBackupPath.HasContent() ? s.AutoBackupPath : UnicornEnvironment.BackupFolder), name + ".zip");
            unicorn.ExecuteWithParameters("BACKUP DATABASE [" + UnicornLogin.DatabaseName + "] TO DISK = @p0 WITH INIT", Path.Combine(folder, name + ".bak"));
            Zip.ZipIt(file, null, folder);
            Directory.Delete(folder, true);
            if (ftp)
                Ftp.Upload(s.FtpBackupUrl, s.FtpBackupUser, s.FtpBackupPass, s.FtpBackupPort, s.FtpBackupUsePassiv, file);
            Log.Info("Backup of {0} written to {1}", UnicornLogin.DatabaseName, file);
            return file;
        }

        public static string Backup(string path) => DatabaseConnector.DoWithUnicorn(unicorn => Backup(unicorn, path));

        public static List<string> GetList(string server, string user, string pass, long port, bool usePassiv) => Ftp.List(server, user, pass, port, usePassiv);

        /// <summary>
        /// The backup files on the FTP server named in the application settings.
        /// </summary>
        public static List<string> GetList(DatabaseConnector unicorn)
        {
            var s = SettingsConnector.LoadSettings(unicorn);
            return GetList(s.FtpBackupUrl, s.FtpBackupUser, s.FtpBackupPass, s.FtpBackupPort, s.FtpBackupUsePassiv);
        }

        /// <summary>
        /// Restores the unicorn database from a .bak file, or from the .bak inside a .zip; the server does it on the master database.
        /// </summary>
        public static void Restore(string file)
        {
            file = Bak(file);
            var master = new RegistryMasterLogin();
            DatabaseConnector.DoWith(db => db.ExecuteWithParameters("RESTORE DATABASE [" + UnicornLogin.DatabaseName + "] FROM DISK = @p0 WITH REPLACE", file), master);
            Log.Info("{0} restored from {1}", UnicornLogin.DatabaseName, file);
        }

        /// <summary>
        /// The .bak file itself, or the .bak inside a .zip, unpacked into the temp folder.
        /// </summary>
        private static string Bak(string file)
        {
            if (string.Equals(Path.GetExtension(file), ".zip", StringComparison.OrdinalIgnoreCase))
            {
                var folder = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file));
                Zip.ExtractZipFile(file, null, folder);
                file = Directory.GetFiles(folder, "*.bak", SearchOption.AllDirectories).First();
            }
            return file;
        }

        /// <summary>
        /// Downloads the file from the settings' FTP server into the backup folder and restores it.
        /// </summary>
        public static void RestoreDownload(DatabaseConnector unicorn, string file)
        {
            var s = SettingsConnector.LoadSettings(unicorn);
            var local = Path.Combine(UnicornEnvironment.BackupFolder, Path.GetFileName(file));
            using (var source = Ftp.Download(s.FtpBackupUrl, s.FtpBackupUser, s.FtpBackupPass, s.FtpBackupPort, s.FtpBackupUsePassiv, file))
            using (var target = File.Create(local))
                source.CopyTo(target);
            Restore(local);
        }

        /// <summary>
        /// True when the database server can read the backup file (of a .zip the .bak inside).
        /// </summary>
        public static bool CheckFile(string file)
        {
            try
            {
                DatabaseConnector.DoWith(db => db.ExecuteWithParameters("RESTORE VERIFYONLY FROM DISK = @p0", Bak(file)), new RegistryMasterLogin());
                return true;
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return false;
            }
        }

        /// <summary>
        /// Runs the restore on a foreground thread, so it finishes after the program's window has closed.
        /// </summary>
        public static void StartRestoreProcess(string file) => new System.Threading.Thread(() => Restore(file)) { Name = "Restore" }.Start();

        /// <summary>
        /// Unpacks an update rollup over the program folder on a foreground thread, after the program's window has closed.
        /// </summary>
        public static void StartRollupProcess(string zipFile) => new System.Threading.Thread(() => Zip.ExtractZipFile(zipFile, null, UnicornEnvironment.LocalPath)) { Name = "Rollup" }.Start();
    }
}
