using System;
using System.IO;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.BackupManager
{
    /// <summary>
    /// Backups of the unicorn database, written by the database server as a .bak file (by default
    /// into the program's backup folder).
    /// </summary>
    public static class Manager
    {
        public static string Backup(DatabaseConnector unicorn, string path = null)
        {
            var file = Path.Combine(path ?? UnicornEnvironment.BackupFolder, $"{UnicornLogin.DatabaseName}_{DateTime.Now:yyyyMMdd_HHmmss}.bak");
            unicorn.ExecuteWithParameters("BACKUP DATABASE [" + UnicornLogin.DatabaseName + "] TO DISK = @p0 WITH INIT", file);
            Log.Info("Backup of {0} written to {1}", UnicornLogin.DatabaseName, file);
            return file;
        }
    }
}
