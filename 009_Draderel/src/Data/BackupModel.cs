/*
 * Exposes backup and restore to callers by routing each operation through the base Model's Execute
 * or BeginExecute on a UnicornLogin-based connection. The actual work is delegated to Manager.
 */
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.BackupManager;

namespace Draderel.Data
{
    public class BackupModel : Model
    {
        public BackupModel() : base(new UnicornLogin())
        {
        }

        /// <summary>
        /// The connector passed into the lambda is ignored here. The listing uses only the explicit
        /// FTP credentials given as parameters.
        /// </summary>
        public List<string> GetFtpFiles(string server, string user, string pass, long port, bool usePassiv)
        {
            return Execute(unicorn => { return Manager.GetList(server, user, pass, port, usePassiv); });
        }

        public List<string> FtpFiles => Execute((DatabaseConnector unicorn) => Manager.GetList(unicorn));

        public void RestoreFile(string zipFile)
        {
            BeginExecute(() => Manager.Restore(zipFile));
        }
        public void RestoreFtp(string zipFile)
        {
            BeginExecute(unicorn => Manager.RestoreDownload(unicorn, zipFile));
        }

        public void Backup(string path = null)
        {
            BeginExecute(unicorn => Manager.Backup(unicorn, path));
        }
    }
}
