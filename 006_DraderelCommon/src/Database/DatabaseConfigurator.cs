/*
 * Runs administrative SQL Server commands over one SqlConnection that Connect opens. These
 * commands create a database from a Database description, create a login with its user and
 * permissions, and back up or restore a database and its log in the folder of master's data file.
 * Each operation is wrapped in detector.Enter and Leave, and the detector is left before any
 * exception is thrown. Connect must succeed first, because Execute and ExecuteAs send their text
 * on that connection. Identifiers are bracket-quoted by QuoteName and string values are escaped by
 * QuoteLiteral before they are formatted into the statement constants.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Utils;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Common.Database
{
    public class DatabaseConfigurator : IDisposable
    {
        /// <summary>
        /// Entered and left around each public operation. Execute and ExecuteAs enter it again
        /// while an outer operation such as CreateDatabase, CreateUser or GetDataPath already holds
        /// it.
        /// </summary>
        private readonly ConcurrentAccessDetector detector = new ConcurrentAccessDetector();

        /// <summary>
        /// Starts as an unopened connection, so Connected stays false until Connect replaces it
        /// with an opened one.
        /// </summary>
        private SqlConnection connection = new SqlConnection();

        /// <summary>
        /// Format slots: {0} is the escaped name checked against existing server logins, {1} the
        /// bracket-quoted login name and {2} the escaped password. The IF NOT EXISTS guard lets the
        /// call be repeated without failing when the login already exists.
        /// </summary>
        private const string CreateUserLoginQuery =
            " IF NOT EXISTS (SELECT name FROM master.sys.server_principals WHERE name = '{0}') " +
            "BEGIN CREATE LOGIN {1} WITH PASSWORD = '{2}', " +
            "DEFAULT_DATABASE = DRADEREL, DEFAULT_LANGUAGE = English, CHECK_EXPIRATION = OFF, CHECK_POLICY = ON END";

        /// <summary>
        /// USE switches the connection to database {1}, and SQL Server keeps that context on the
        /// connection after the batch, so the grants sent next by CreateUser apply in that
        /// database. {0} is the escaped lookup name and {2} is the quoted user and login name.
        /// </summary>
        private const string CreateUserQuery =
            " USE {1}; IF NOT EXISTS (SELECT name FROM sys.database_principals WHERE name = '{0}') " +
            "BEGIN CREATE USER {2} FOR LOGIN {2} END";

        private const string GrandUserPermissionsQuery =
            " GRANT CREATE TABLE TO {0}; GRANT CREATE TABLE TO {0}; " +
            "GRANT DELETE TO {0}; GRANT EXECUTE TO {0}; GRANT INSERT TO {0}; GRANT SELECT TO {0}; GRANT UPDATE TO {0};";

        /// <summary>
        /// Takes the physical path of the master database's primary data file and cuts it just
        /// before master.mdf, which gives the folder, with its trailing separator, that backups and
        /// restores use. The search runs on the lowercased path, so the name matches in any case.
        /// </summary>
        private const string DataPathQuery =
            "SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) " +
            "FROM master.sys.master_files WHERE database_id = 1 AND file_id = 1";

        /// <summary>
        /// Wraps an identifier in brackets and doubles any closing bracket, so a]b becomes [a]]b]
        /// and null becomes [].
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside quotes, so it's becomes it''s; the
        /// caller adds the surrounding quotes.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Logs the target with each password character replaced by an asterisk, then connects with
        /// a 9-second timeout.
        /// </summary>
        public void Connect(ILogin login)
        {
            Log.Verbose("Connecting to {0}@{1} as {2}/{3} ",
                login.Database, login.Instance,
                login.User, Regex.Replace(login.Password, ".", "*"));

            Connect(login, 9);
        }

        /// <summary>
        /// Checks all four login fields and reports every empty one at once. The builder's length
        /// is saved after the header, so any line added later makes it longer and triggers the
        /// throw. An already open connection makes the call throw Already connected instead. A
        /// failed Open is rethrown as ConnectException, and its message lists the connection
        /// settings with the password masked.
        /// </summary>
        public void Connect(ILogin login, int timeout)
        {
            detector.Enter();

            if (!Connected)
            {
                var stringBuilder = new System.Text.StringBuilder();
                stringBuilder.AppendLine("Invalid login data:");
                var loginMessageLength = stringBuilder.Length;

                if (!TextUtils.HasContent(login.Instance, false))
                    stringBuilder.AppendLine("Instance name must not be empty!");
                if (!TextUtils.HasContent(login.Database, false))
                    stringBuilder.AppendLine("Database name must not be empty!");
                if (!TextUtils.HasContent(login.User, false))
                    stringBuilder.AppendLine("User name must not be empty!");
                if (!TextUtils.HasContent(login.Password, false))
                    stringBuilder.AppendLine("Password must not be empty!");

                if (stringBuilder.Length > loginMessageLength)
                    throw detector.Leave(new ConnectException(stringBuilder.ToString(), null));

                var connectionString = new SqlConnectionStringBuilder
                {
                    UserID = login.User, Password = login.Password, DataSource = login.Instance,
                    IntegratedSecurity = false, InitialCatalog = login.Database, ConnectTimeout = timeout
                }.ConnectionString;

                connection = new SqlConnection(connectionString);
                try
                {
                    connection.Open();
                }
                catch (SqlException e)
                {
                    throw detector.Leave(new ConnectException(
                        string.Format(
                            "user id={0};password={1};server={2};Trusted_Connection=no;database={3};connection timeout={4}" +
                            "",
                            login.User, Regex.Replace(login.Password, ".", "*"), login.Instance,
                            login.Database, timeout),
                        e));
                }

                detector.Leave();
                return;
            }

            throw detector.Leave(new Exception("Already connected"));
        }

        /// <summary>
        /// Only the Open state counts, so a broken connection reads as not connected and Connect
        /// will build a new one.
        /// </summary>
        public bool Connected => connection.State == System.Data.ConnectionState.Open;

        /// <summary>
        /// A SqlException from Close is ignored, so a failing close still reaches Leave.
        /// </summary>
        public void Disconnect()
        {
            detector.Enter();

            try
            {
                connection.Close();
            }
            catch (SqlException)
            {
            }

            detector.Leave();
        }

        /// <summary>
        /// Sends the text produced by Database.ToString without changing it.
        /// </summary>
        public void CreateDatabase(Database database)
        {
            detector.Enter();

            Execute(database.ToString());

            detector.Leave();
        }

        public void CreateUser(ILogin login)
        {
            CreateUser(login.User, login.Password, login.Database);
        }

        /// <summary>
        /// Runs three statements in order: the server login, then the database user, then the
        /// grants, which need both to exist. The USE in the second statement leaves this connection
        /// in that database for the statements that follow.
        /// </summary>
        public void CreateUser(string user, string password, string database)
        {
            detector.Enter();

            Execute(string.Format(CreateUserLoginQuery, QuoteLiteral(user), QuoteName(user), QuoteLiteral(password)));
            Execute(string.Format(CreateUserQuery, QuoteLiteral(user), QuoteName(database), QuoteName(user)));
            Execute(string.Format(GrandUserPermissionsQuery, QuoteName(user)));

            detector.Leave();
        }

        /// <summary>
        /// Returns null when the query result is not a string, such as a database null.
        /// </summary>
        public string GetDataPath()
        {
            detector.Enter();

            return detector.Leave(ExecuteAs<string>(DataPathQuery));
        }

        /// <summary>
        /// Gets the backup file name and extension.
        /// </summary>
        /// <param name="login">Login to get database name from, which is included in file name.</param>
        /// <param name="useTimestamp">Generate from actual system data model name. Default is false.</param>
        /// <returns>Either demo_model.bak or demo_model[timestamp].bak</returns>
        public string GetBackupFileName(ILogin login, bool useTimestamp = false)
        {
            // The timestamp follows the database name directly and uses local time to the second:
            // database Shop gives Shop, then yy-MM-dd_HH-mm-ss, then .bak. Two calls within the
            // same second produce the same name.
            if (!useTimestamp)
                return login.Database + ".bak";

            return login.Database + DateTime.Now.ToString("yy-MM-dd_HH-mm-ss") + ".bak";
        }

        /// <summary>
        /// Gets the backup file name and extension.
        /// </summary>
        /// <param name="login">Login to get database name from, which is included in file name.</param>
        /// <param name="useTimestamp">Generate from actual system data model name. Default is false.</param>
        /// <returns>Either demo_model.trn or demo_model[timestamp].trn</returns>
        public string GetBackupLogFileName(ILogin login, bool useTimestamp = false)
        {
            // Uses the same naming as GetBackupFileName with the .trn extension used for log
            // backups.
            if (!useTimestamp)
                return login.Database + ".trn";

            return login.Database + DateTime.Now.ToString("yy-MM-dd_HH-mm-ss") + ".trn";
        }

        /// <summary>
        /// Gives the path that the parameterless Backup and Restore use: the untimestamped name in
        /// the data folder.
        /// </summary>
        public string GetBackupFilePath(ILogin login)
        {
            return Path.Combine(GetDataPath(), GetBackupFileName(login));
        }

        public string Backup(ILogin login)
        {
            var path = Path.Combine(GetDataPath(), GetBackupFileName(login));
            return Backup(login, path);
        }

        /// <summary>
        /// Creates backup of database.
        /// </summary>
        /// <param name="login">Login to get database name from, which is included in file name.</param>
        /// <param name="useTimestamp">Generate from actual system data model name. Default is false.</param>
        /// <param name="deleteOldBackups">If true, older backup files will be deleted. Default is false.</param>
        public string Backup(ILogin login, bool useTimestamp, bool deleteOldBackups = false)
        {
            // Any exception, from the backup or from the cleanup, is logged as a warning, and an
            // empty string is returned instead of the path.
            try
            {
                var fileName = GetBackupFileName(login, useTimestamp);
                var dataFolderPath = GetDataPath();
                var bakFilePath = Path.Combine(dataFolderPath, fileName);

                var output = this.Backup(login, bakFilePath);

                // Cleanup runs only for timestamped backups, so a fixed-name backup never deletes
                // files.
                if (useTimestamp && deleteOldBackups)
                {
                    DirectoryUtils.GrandFullAccessToEveryone(GetDataPath());

                    var bakFiles = Directory.GetFiles(GetDataPath(), "*.bak").Select(filePath => Path.GetFileName(filePath)).ToArray();
                    foreach (var file in bakFiles)
                    {
                        // Deletes only files named exactly as the database name plus a
                        // yy-MM-dd_HH-mm-ss stamp and .bak, ignoring case, and never the file just
                        // written; a plain Shop.bak does not match. A failed delete is only
                        // logged, so the remaining files are still tried.
                        if (Regex.IsMatch(file, "^" + Regex.Escape(login.Database) + @"\d{2}-\d{2}-\d{2}_\d{2}-\d{2}-\d{2}\.bak$", RegexOptions.IgnoreCase) && (!file.Equals(fileName)))
                        {
                            ExceptionUtils.DoCatched(() => { File.Delete(Path.Combine(dataFolderPath, file)); }, lg: Log.LogLevel.Warning);
                        }
                    }
                }

                return output;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return String.Empty;
        }

        /// <summary>
        /// Creates backup of database log. Used to reduce database size.
        /// </summary>
        /// <param name="login">Login to get database name from, which is included in file name.</param>
        /// <param name="useTimestamp">Generate from actual system data model name. Default is false.</param>
        /// <param name="deleteOldBackups">If true, older backup files will be deleted. Default is false.</param>
        public string BackupLog(ILogin login, bool useTimestamp, bool deleteOldBackups = false)
        {
            // Mirrors the timestamped Backup for the transaction log, with the same error
            // handling, but matches and deletes old .trn files instead of .bak files.
            try
            {
                var fileName = GetBackupLogFileName(login, useTimestamp);
                var dataFolderPath = GetDataPath();
                var bakFilePath = Path.Combine(dataFolderPath, fileName);

                var output = this.BackupLog(login, bakFilePath);

                if (useTimestamp && deleteOldBackups)
                {
                    DirectoryUtils.GrandFullAccessToEveryone(GetDataPath());

                    var bakFiles = Directory.GetFiles(GetDataPath(), "*.trn").Select(filePath => Path.GetFileName(filePath)).ToArray();
                    foreach (var file in bakFiles)
                    {
                        if (Regex.IsMatch(file, "^" + Regex.Escape(login.Database) + @"\d{2}-\d{2}-\d{2}_\d{2}-\d{2}-\d{2}\.trn$", RegexOptions.IgnoreCase) && (!file.Equals(fileName)))
                        {
                            ExceptionUtils.DoCatched(() => { File.Delete(Path.Combine(dataFolderPath, file)); }, lg: Log.LogLevel.Warning);
                        }
                    }
                }

                return output;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return String.Empty;
        }

        public string Backup(ILogin login, string path)
        {
            // Allows an hour for the command. Without INIT, SQL Server appends a new backup set
            // when the file already exists.
            Execute(String.Format("BACKUP DATABASE {0} TO DISK='{1}'",
                QuoteName(login.Database), QuoteLiteral(path)), 3600);
            return path;
        }

        /// <summary>
        /// </summary>
        /// <param name="login"></param>
        /// <param name="path"></param>
        /// <returns>.trn file path</returns>
        public string BackupLog(ILogin login, string path)
        {
            Execute(String.Format("BACKUP LOG {0} TO DISK='{1}'",
                QuoteName(login.Database), QuoteLiteral(path)), 3600);
            return path;
        }

        /// <summary>
        /// Restores from the fixed-name .bak in the data folder, which is the file the
        /// parameterless Backup writes.
        /// </summary>
        public void Restore(ILogin login)
        {
            var path = Path.Combine(GetDataPath(), GetBackupFileName(login));
            Restore(login, path);
        }

        public void Restore(ILogin login, string path)
        {
            string filePath;

            // A path that names an existing file is used as given. Any other path is treated as a
            // folder, so a folder path plus database Shop becomes that folder's Shop.bak.
            if (File.Exists(path))
                filePath = path;
            else
                filePath = Path.Combine(path, GetBackupFileName(login));

            Execute(String.Format("RESTORE DATABASE {0} FROM DISK='{1}'",
                QuoteName(login.Database), QuoteLiteral(filePath)), 3600);
        }

        /// <summary>
        /// Execute sql commands on internal SQL Server connection.
        /// </summary>
        /// <param name="query">The sql script.</param>
        public void Execute(string query, int commandTimeout = -1)
        {
            // A negative commandTimeout keeps SqlCommand's default of 30 seconds, and 0 means no
            // limit.
            detector.Enter();

            var command = new SqlCommand(query, connection);
            if (commandTimeout >= 0) command.CommandTimeout = commandTimeout;
            command.ExecuteNonQuery();
            ExceptionUtils.DoCatched(() => { command.Dispose(); }, lg: Log.LogLevel.Warning);
            ExceptionUtils.DoCatched(() => { command = null; }, lg: Log.LogLevel.Warning);

            detector.Leave();
        }

        /// <summary>
        /// Returns the first column of the first row. The as cast gives null when that value is not
        /// a T, which includes the case where no row comes back.
        /// </summary>
        public T ExecuteAs<T>(string query) where T : class
        {
            detector.Enter();
            return detector.Leave(new SqlCommand(query, connection).ExecuteScalar() as T);
        }

        /// <summary>
        /// Close failures are ignored and the field is set to null, so a second Dispose does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (connection != null)
            {
                try
                {
                    connection.Close();
                }
                catch
                {
                }

                connection.Dispose();
                connection = null;
            }
        }
    }
}
