/*
 * Holds one SqlConnection for a checked ILogin and opens it on demand when a command is created.
 * GetConnectionString builds the connection string with pool sizes clamped by TryGetPool; the same
 * method, with the password masked, also supplies the text of ConnectException messages. Open
 * retries once after clearing the pool on InvalidOperationException, and once with a rebuilt
 * connection on handshake failures. A StateChange handler sends SET ARITHABORT ON whenever the
 * connection goes from Closed to Open, and IsConnected, CreateCommand, Close and Dispose all take
 * _locker.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Draderel.Utils;
using Draderel.Common.Logging;

namespace Draderel.Common.Database
{
    public class DatabaseConnection : IDisposable
    {
        public string Instance => _login.Instance;
        public string Database => _login.Database;

        /// <summary>
        /// Kept for the object's lifetime so that Open can rebuild the connection from it.
        /// </summary>
        private readonly ILogin _login;
        /// <summary>
        /// Monitor locks are reentrant, so Open calling IsConnected inside CreateCommand's lock
        /// does not block.
        /// </summary>
        private readonly object _locker = new object();

        private SqlConnection _connection;

        /// <summary>
        /// Bounds used by TryGetPool: the minimum pool size is kept within 5..20 and the maximum
        /// within 20..100.
        /// </summary>
        public const int MinPoolSizeLimitMinimum = 5;
        public const int MinPoolSizeLimitMaximum = 20;
        public const int MinPoolSizeLimitDefault = 5;

        public const int MaxPoolSizeLimitMinimum = 20;
        public const int MaxPoolSizeLimitMaximum = 100;
        public const int MaxPoolSizeLimitDefault = 100;

        public const bool UsePoolingDefault = true;
        public const bool UseMarsDefault = true;
        public const int ConnectionTimeoutDefault = 30;
        public const int CommandTimeoutDefault = 60;


        /// <summary>
        /// A null login throws at once. Otherwise every empty field is listed in a single
        /// ConnectException, found by comparing the builder's length with its length after the
        /// header. The connection is created but not opened.
        /// </summary>
        public DatabaseConnection(ILogin login)
        {
            this._login = login;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Invalid login data:");
            var loginMessageLength = stringBuilder.Length;

            if (this._login == null && _login == null)
            {
                stringBuilder.AppendLine("Login must not be null!");
                throw new ConnectException(stringBuilder.ToString(), null);
            }

            if (!TextUtils.HasContent(_login.Instance, true))
                stringBuilder.AppendLine("Instance name must not be empty!");
            if (!TextUtils.HasContent(_login.Database, true))
                stringBuilder.AppendLine("Database name must not be empty!");
            if (!TextUtils.HasContent(_login.User, true))
                stringBuilder.AppendLine("User name must not be empty!");
            if (!TextUtils.HasContent(_login.Password, true))
                stringBuilder.AppendLine("Password must not be empty!");

            if (stringBuilder.Length > loginMessageLength)
                throw new ConnectException(stringBuilder.ToString(), null);

            GenerateSqlConnection();
        }

        /// <summary>
        /// Builds the connection with the real password. A failure in construction is written to
        /// the console and a second attempt follows; if that attempt fails too, the object can be
        /// left without a connection and without the handler.
        /// </summary>
        private void GenerateSqlConnection()
        {
            if (_login == null)
            {
                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Invalid login data:");
                stringBuilder.AppendLine("Login must not be null!");
                throw new ConnectException(stringBuilder.ToString(), null);
            }
            var connectionString = GetConnectionString(_login, false);
            try
            {
                _connection = new SqlConnection(connectionString);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try
                {
                    this._connection.Dispose();
                    _connection = null;
                    _connection = new SqlConnection(connectionString);
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc);
                }
            }

            if (_connection != null)
            {
                // Runs on the connection that raised the event at every change from Closed to
                // Open, so opening again after Close applies the setting again, not only on the
                // first open.
                _connection.StateChange += delegate (object o, StateChangeEventArgs args)
                {
                    if (args.OriginalState == ConnectionState.Closed && args.CurrentState == ConnectionState.Open)
                    {
                        using (var command = ((SqlConnection)o).CreateCommand())
                        {
                            command.CommandType = CommandType.Text;
                            command.CommandText = "SET ARITHABORT ON;";
                            command.ExecuteNonQuery();
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Prüft ob Verbindung zur Datenbank besteht.
        /// </summary>
        /// <returns>True = Verbindung besteht.</returns>
        public bool IsConnected
        {
            // Connecting, Executing and Fetching count as connected along with Open, so Open does
            // not try to open a busy connection; Closed and Broken count as not connected.
            get
            {
                lock (_locker)
                {
                    if (_connection == null)
                        return false;

                    return _connection.State == ConnectionState.Open
                           || _connection.State == ConnectionState.Executing
                           || _connection.State == ConnectionState.Fetching
                           || _connection.State == ConnectionState.Connecting;
                }
            }
        }

        /// <summary>
        /// Opens the shared connection if needed and returns a command bound to it. Open failures
        /// come out as ConnectException.
        /// </summary>
        public SqlCommand CreateCommand(string sql)
        {
            lock (_locker)
            {
                Open();
                return new SqlCommand(sql, _connection);
            }
        }

        /// <summary>
        /// Clamps the login's pool sizes: min into 5..20 and max into 20..100, then raises max to
        /// at least min plus 5. Example: min 18 and max 20 pass the clamps unchanged, and since 20
        /// - 5 &lt; 18, max becomes 23. Min 3 and max 150 give 5 and 100. With pooling off it
        /// returns 5 and 100, and any exception also yields these values but returns false.
        /// </summary>
        public static bool TryGetPool(ILogin login, out int minPoolSize, out int maxPoolSize)
        {
            try
            {
                minPoolSize = MinPoolSizeLimitMinimum;
                maxPoolSize = MaxPoolSizeLimitMaximum;

                if (!login.Pooling)
                    return true;

                minPoolSize = login.MinPoolSize < MinPoolSizeLimitMinimum ? MinPoolSizeLimitMinimum : login.MinPoolSize;
                maxPoolSize = login.MaxPoolSize > MaxPoolSizeLimitMaximum ? MaxPoolSizeLimitMaximum : login.MaxPoolSize;

                minPoolSize = minPoolSize > MinPoolSizeLimitMaximum ? MinPoolSizeLimitMaximum : minPoolSize;
                maxPoolSize = maxPoolSize < MaxPoolSizeLimitMinimum ? MaxPoolSizeLimitMinimum : maxPoolSize;

                if (maxPoolSize < minPoolSize)
                    maxPoolSize = minPoolSize * 2;

                if ((maxPoolSize - MinPoolSizeLimitMinimum) < minPoolSize)
                    maxPoolSize = minPoolSize + MinPoolSizeLimitMinimum;

                return true;
            }
            catch
            {
                minPoolSize = MinPoolSizeLimitMinimum;
                maxPoolSize = MaxPoolSizeLimitMaximum;
                return false;
            }
        }

        /// <summary>
        /// With masked set, the password is replaced by one asterisk per character for use in error
        /// messages; GenerateSqlConnection passes false to get a usable string. Pool limits from
        /// TryGetPool are added only when pooling is on.
        /// </summary>
        private string GetConnectionString(ILogin login, bool masked = true)
        {
            var pooling = login.Pooling;
            var mars = login.Mars;

            int minPoolSize = MinPoolSizeLimitMinimum;
            int maxPoolSize = MaxPoolSizeLimitMaximum;

            if (pooling)
                TryGetPool(login, out minPoolSize, out maxPoolSize);

            var passwordMask = new string('*', login.Password.Length);

            try
            {
                SqlConnectionStringBuilder connectionStringBuilder = null;

                if (pooling)
                {
                    connectionStringBuilder = new SqlConnectionStringBuilder()
                    {
                        DataSource = login.Instance,
                        InitialCatalog = login.Database,
                        UserID = login.User,
                        Password = (masked ? passwordMask : login.Password),
                        IntegratedSecurity = false,
                        ConnectTimeout = login.ConnectionTimeout,
                        Pooling = true,
                        ApplicationName = "Draderel",
                        MultipleActiveResultSets = mars,
                        MinPoolSize = minPoolSize,
                        MaxPoolSize = maxPoolSize,
                    };
                }
                else
                {
                    connectionStringBuilder = new SqlConnectionStringBuilder()
                    {
                        DataSource = login.Instance,
                        InitialCatalog = login.Database,
                        UserID = login.User,
                        Password = (masked ? passwordMask : login.Password),
                        IntegratedSecurity = false,
                        ConnectTimeout = login.ConnectionTimeout,
                        Pooling = false,
                        ApplicationName = "Draderel",
                        MultipleActiveResultSets = mars,
                    };
                }
                var saveCString = connectionStringBuilder.ConnectionString;
                if (System.StringExtensions.HasContent(saveCString, false))
                    return saveCString;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            // Fallback for when the builder throws or yields an empty string; it writes the same
            // settings by hand.
            return ("user id='" + login.User.ConvertSonderzeichen() +
                    "';password='" + (masked ? passwordMask : login.Password.ConvertSonderzeichen()) +
                    "';server ='" + login.Instance.ConvertSonderzeichen() +
                    "';Trusted_Connection = no;database = '" + login.Database.ConvertSonderzeichen() + "';" +
                    $"connection timeout={login.ConnectionTimeout};" +
                    $"pooling ={(pooling ? "true" : "false")}" +
                    $";Application Name='Draderel'" +
                    $";MultipleActiveResultSets={(mars ? "true" : "false")}" +
                    (pooling ? $";Min Pool Size={minPoolSize};Max Pool Size={maxPoolSize};" : ";"));
        }

        /// <summary>
        /// With retryHard the current connection is disposed and set to null, so the check below
        /// rebuilds it through GenerateSqlConnection, which also attaches the ARITHABORT handler
        /// again.
        /// </summary>
        private void Open(bool retryHard = false)
        {
            try
            {
                if (retryHard)
                {
                    _connection.Dispose();
                    _connection = null;
                }
            }
            catch (Exception) { }

            try
            {
                if (!IsConnected)
                {
                    if (_login != null && (_connection == null || System.StringExtensions.IsNullOrEmpty(_connection.ConnectionString, false)))
                        GenerateSqlConnection();
                    _connection.Open();
                }
            }
            catch (InvalidOperationException)
            {
                // Clears the pool for this connection string and tries once more. Exceptions
                // thrown inside this handler are not caught by the general handler below, so the
                // handshake retry does not apply on this path.
                try
                {
                    SqlConnection.ClearPool(_connection);
                }
                catch (Exception) { }

                try
                {
                    _connection.Open();
                }
                catch (Exception exc)
                {
                    // Login failures, recognized by German-language server text or by
                    // connection-string errors, get a generic message instead of the masked
                    // connection string.
                    if (exc.Message.ToLower().Contains("fehler bei der anmeldung für den benutzer") || exc.Message.ToLower().Contains("initialization string") || exc.Message.ToLower().Contains("wurde nicht gefunden"))
                        throw new ConnectException("login credentials wrong or sql server offline", exc);
                    throw new ConnectException(GetConnectionString(_login), exc);
                }
            }
            catch (Exception exc)
            {
                if (exc.Message.ToLower().Contains("fehler bei der anmeldung für den benutzer") || exc.Message.ToLower().Contains("initialization string") || exc.Message.ToLower().Contains("wurde nicht gefunden"))
                    throw new ConnectException("login credentials wrong or sql server offline", exc);

                // A handshake failure gets one retry with a freshly built connection. The retry
                // passes retryHard, so a second handshake failure is thrown instead of recursing
                // again.
                if (!retryHard && exc.Message.ToLower().Contains("handshake"))
                {
                    Log.Warning("SQL got problems on establishing connection while handshake, caught this by retry establishing a connection. Although, this should never happen on properly working databases.");
                    Open(true);
                    return;
                }

                throw new ConnectException(GetConnectionString(_login), exc);
            }
        }

        /// <summary>
        /// Schließt Verbindung zur Datenbank fall nicht bereits geschlossen.
        /// </summary>
        public void Close()
        {
            // Errors are written to the console and not rethrown, and a closed connection can be
            // opened again by a later Open.
            lock (_locker)
            {
                try
                {
                    if (_connection != null)
                    {
                        if (_connection.State != ConnectionState.Closed)
                            _connection.Close();
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Closes the connection if needed, then disposes it; errors are written to the console and
        /// not rethrown.
        /// </summary>
        public void Dispose()
        {
            lock (_locker)
            {
                if (_connection != null)
                {
                    try
                    {
                        if (_connection.State != ConnectionState.Closed)
                            _connection.Close();
                        _connection.Dispose();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }
    }
}
