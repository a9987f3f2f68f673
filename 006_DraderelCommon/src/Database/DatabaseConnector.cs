/*
 * Wraps one SQL Server connection and runs reads, writes and stored procedures over it, turning
 * table-mapped objects into parameterized SQL through action objects. Static DoWith helpers create
 * a connector, connect it with a login, pass it to a callback and dispose it afterwards. The
 * shop-based helpers first load shop settings through a connector built from a UnicornLogin, then
 * open a second connector with the login held in those settings. Builders such as Select, Update,
 * Delete and the aggregate and exists functions hand this class's Execute overloads to action
 * objects, which call back into them when run. Commands close the connection in finally blocks;
 * raw queries and procedures clear the DatabaseCache for this connector first, while action-based
 * calls go through DatabaseCache.DoWithCache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using static Draderel.Common.Logging.Log;
using Thread = System.Threading.Thread;

namespace Draderel.Common.Database
{
    public class DatabaseConnector : IDisposable
    {
        #region Fields

        const bool LOGCONNECTIONS = false;
        /// <summary>
        /// Stays null for a connector built with the parameterless constructor until Connect sets
        /// it; IsConnected, ToString and Dispose each handle the null case instead of throwing.
        /// </summary>
        DatabaseConnection connection;
        public int inUse;
        /// <summary>
        /// Last clock value written by the shared timer; it is null only until DateTimeNowCached is
        /// read for the first time.
        /// </summary>
        static Nullable<DateTime> dateTimeNowEverySecond { get; set; }
        /// <summary>
        /// Gives a timestamp that is at most about one second old, so stamping many rows in a read
        /// does not call DateTime.Now for each row. The first read stores the current time, starts
        /// a static one-second auto-resetting timer that keeps refreshing the backing value, and
        /// returns DateTime.Now directly. Later reads return the stored value, falling back to
        /// DateTime.Now only if it is still null.
        /// </summary>
        static DateTime DateTimeNowCached
        {
            get
            {
                if (dateTimeNowEverySecond == null)
                {
                    dateTimeNowEverySecond = DateTime.Now;
                    var timer = new System.Timers.Timer(1000)
                    {
                        AutoReset = true
                    };
                    timer.Elapsed += (sender, args) =>
                    {
                        dateTimeNowEverySecond = DateTime.Now;
                    };
                    timer.Start();
                    return DateTime.Now;
                }
                return dateTimeNowEverySecond ?? DateTime.Now;
            }
        }
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves the connection unset; Connect must be called before any query runs, as the DoWith
        /// helpers do.
        /// </summary>
        public DatabaseConnector()
        {
        }
        /// <summary>
        /// Connects right away with the given login, so the connector can be used without a
        /// separate Connect call.
        /// </summary>
        public DatabaseConnector(ILogin login)
        {
            Connect(login);
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Disposes the connection and close it.
        /// </summary>
        public void Dispose()
        {
            // Only the wrapped connection is released; a connector that never connected has
            // nothing to dispose and returns quietly.
            if (connection != null)
            {
                connection.Dispose();
            }
        }

        /// <summary>
        /// Builds a label of the form [instance].[database], lower-cased and with spaces removed.
        /// For example Instance "MyHost\SQL Express" and Database "Shop Data" give
        /// "[myhost\sqlexpress].[shopdata]". A missing part shows as null, a missing connection as
        /// "no connection", and any exception while building the text yields "unknown".
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (connection == null) return "no connection";
                return $"[{connection.Instance?.ToLower().Replace(" ", string.Empty) ?? "null"}].[{connection.Database?.ToLower().Replace(" ", string.Empty) ?? "null"}]";
            }
            catch (Exception)
            {
                return "unknown";
            }
        }
        /// <summary>
        /// Connects the specified login.
        /// </summary>
        /// <param name="login">The login.</param>
        public void Connect(ILogin login)
        {
            // Each call builds a new DatabaseConnection from the login and makes it the one every
            // later command of this connector uses.
            connection = new DatabaseConnection(login);
        }
        /// <summary>
        /// Gets a value indicating whether this instance is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            // Returns false both when Connect was never called and when the wrapper raises
            // IsNotConnectedException, so callers can test the state without catching.
            get
            {
                if (connection == null)
                {
                    return false;
                }
                try
                {
                    return connection.IsConnected;
                }
                catch (IsNotConnectedException)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Process-wide lock taken by Save so that its select-then-insert-or-update sequence does
        /// not interleave with another Save in this process, even on a different connector.
        /// </summary>
        private static object dbLocker = new object();
        /// <summary>
        /// Drops the first segment of a split instance string and rejoins the remaining ones with
        /// backslashes. For "HOST\INST", split into ["HOST", "INST"], the result is "INST"; a
        /// string without a backslash is returned unchanged.
        /// </summary>
        private static string GetInstance(string[] instanceSplit)
        {
            return GetInstance(1, instanceSplit);
        }
        /// <summary>
        /// Recursive join starting at position. Trace for ["A", "B", "C"] and position 1: length 3
        /// is not below 3, so it returns "B" plus a backslash plus the call for position 2, where 3
        /// is below 4 and "C" is returned, giving "B\C". An empty array gives an empty string.
        /// </summary>
        private static string GetInstance(int position, string[] instanceSplit)
        {
            if (instanceSplit.Length == 0)
                return string.Empty;

            if (instanceSplit.Length == 1)
                return instanceSplit[0];

            // With only one segment left from position onward, that segment ends the chain without
            // a trailing backslash.
            if (instanceSplit.Length < position + 2) // at least an instance name is needed
                return instanceSplit[position];

            // The post-increment reads the segment at the current position and passes position + 1
            // into the recursive call.
            return instanceSplit[position++] + "\\" + GetInstance(position, instanceSplit);
        }
        private static void StartServer(ILogin login)
        {
            if (login.Instance.HasContent())
            {
                var instance = GetInstance(login.Instance.Split('\\'));
                if (instance.Contains("JTL") && !instance.Contains("UN")) return;
                ServiceController serviceController = new ServiceController("MSSQL$" + instance);
                try
                {
                    if (serviceController.Status.Equals(ServiceControllerStatus.Stopped) | serviceController.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        try
                        {
                            Log.Info($"Starting {login.Instance} - Instance ...");
                            serviceController.Start();
                            serviceController.WaitForStatus(ServiceControllerStatus.Running);
                            Log.Info("The service is now " + serviceController.Status);
                            Thread.Sleep(3000);
                        }
                        catch (Exception e)
                        {
                            Log.Verbose("Error in starting the service: " + e.Message);
                        }
                    }
                }
                catch (InvalidOperationException e)
                {
                    Log.Verbose($"{login.Instance} not found.\r\n" + e.Message);
                }
            }
        }
        /// <summary>
        /// Runs function on a connector for the shop's own database. A first connector built from a
        /// UnicornLogin loads the shop settings, and the login held in those settings opens a
        /// second connector inside that scope. The shop connector is disposed when function
        /// returns, the settings connector right after it.
        /// </summary>
        public static void DoWithWawi(UShop shop, Action<DatabaseConnector> function)
        {
            DoWithUnicorn(unicorn =>
            {
                var settings = ShopSettings.Load(unicorn, shop);
                DoWith(function: function, login: settings.JtlAccess);
            });
        }
        /// <summary>
        /// Same nesting as the void form, passing the callback's result out through both DoWith
        /// layers.
        /// </summary>
        public static T DoWithWawi<T>(UShop shop, Func<DatabaseConnector, T> function)
        {
            return DoWithUnicorn(unicorn =>
            {
                var settings = ShopSettings.Load(unicorn, shop);
                return DoWith(function: function, login: settings.JtlAccess);
            });
        }
        /// <summary>
        /// Gives the callback both connectors, the shop connector first and the settings connector
        /// second, so it can work on both databases within the same scope.
        /// </summary>
        public static void DoWithWawi(UShop shop, Action<DatabaseConnector, DatabaseConnector> function)
        {
            DoWithUnicorn(function: unicorn =>
            {
                var settings = ShopSettings.Load(unicorn, shop);
                DoWith(wawi => function(wawi, unicorn), settings.JtlAccess);
            });
        }
        /// <summary>
        /// Reuses a connector the caller already holds to load the settings, so only the shop
        /// connector is created and disposed here; the passed connector stays open for the caller.
        /// </summary>
        public static void DoWithWawi(DatabaseConnector unicorn, UShop shop, Action<DatabaseConnector> function)
        {
            var settings = ShopSettings.Load(unicorn, shop);
            DoWith(function, settings.JtlAccess);
        }
        /// <summary>
        /// A null login falls back to a new UnicornLogin.
        /// </summary>
        public static void DoWithUnicorn(Action<DatabaseConnector> function, ILogin login) => DoWith(function, login ?? new UnicornLogin());

        public static void DoWithUnicorn(Action<DatabaseConnector> function)
        {
            DoWith(function, new UnicornLogin());
        }
        public static T DoWithUnicorn<T>(Func<DatabaseConnector, T> function)
        {
            return DoWith(function, new UnicornLogin());
        }
        /// <summary>
        /// A freshly built connector has no connection, so the IsConnected check always leads to
        /// Connect here. The using block disposes the connector even when function throws, and
        /// exceptions from Connect or function propagate to the caller.
        /// </summary>
        public static void DoWith(Action<DatabaseConnector> function, ILogin login)
        {
            using (var databaseConnector = new DatabaseConnector())
            {
                if (!databaseConnector.IsConnected)
                {
                    databaseConnector.Connect(login);
                }
                function(databaseConnector);
            }
        }
        /// <summary>
        /// Same steps as the void form, returning the callback's result after the connector is
        /// disposed.
        /// </summary>
        public static T DoWith<T>(Func<DatabaseConnector, T> function, ILogin login)
        {
            using (var databaseConnector = new DatabaseConnector())
            {
                if (!databaseConnector.IsConnected)
                {
                    databaseConnector.Connect(login);
                }
                return function(databaseConnector);
            }
        }
        /// <summary>
        /// Check the consistency of given types and their columns against this database.
        /// </summary>
        /// <param name="types">The types to check.</param>
        /// <returns>Result of tests grouped by type.</returns>
        public Dictionary<Type, List<string>> CheckConsistencyOf(params Type[] types)
        {
            // Reads the table and column list once and checks each given type against it; a type
            // that does not derive from TableObject raises ArgumentException.
            return CheckConsistency(GetTableInfos(), types);
        }
        /// <summary>
        /// Checks the consistency against this database.
        /// </summary>
        /// <returns>Result of tests grouped by type.</returns>
        public Dictionary<Type, List<string>> CheckConsistencyExcept(params Type[] excludedTypes)
        {
            // Stays empty if one of the caught exceptions occurs, so callers receive an empty
            // result rather than an exception in those cases.
            var result = new Dictionary<Type, List<string>>();
            try
            {
                // Takes the first loaded assembly whose full name contains "Common,"; First throws
                // InvalidOperationException when none matches, which the last catch reports.
                var assembly = AppDomain.CurrentDomain.GetAssemblies().First(a => a.FullName.Contains("Common,"));
                var excludedTypeNames = excludedTypes.Select(type => type.FullName).ToArray();
                // The filter is lazy; the ToArray call below forces it inside the try, so failures
                // in GetTypes or IsValid are still handled here.
                var types = assembly.GetTypes().Where(type => IsValid(type, excludedTypeNames));

                result = CheckConsistency(GetTableInfos(), types.ToArray());
            }
            catch (ReflectionTypeLoadException e)
            {
                Log.Error(e);
            }
            catch (TypeLoadException e)
            {
                Log.Error(e);
            }
            catch (InvalidOperationException e)
            {
                Log.Error("Could not check consistency because Common assembly was not found in current AppDomain");
                Log.Error(e);
            }
            return result;
        }
        /// <summary>
        /// Keeps TableObject subclasses whose full name is not in the excluded list. Any exception
        /// while testing a type is logged as a warning and that type is left out, so one broken
        /// type does not stop the check of the others.
        /// </summary>
        static bool IsValid(Type type, IEnumerable<string> excludedTypeNames)
        {
            try
            {
                return type.IsSubclassOf(typeof(TableObject)) && !excludedTypeNames.Contains(type.FullName);
            }
            catch (Exception e)
            {
                Log.Warning("Could not check consistency of {0}", type.FullName);
                Log.Warning(e.Message);
            }
            return false;
        }
        /// <summary>
        /// Gets the table infos?.
        /// </summary>
        /// <returns>list of infos.</returns>
        public List<string> GetTableInfos()
        {
            // Each entry has the form table!column; a column kId of table tOrder becomes
            // "tOrder!kId", the same key shape CheckConsistency builds for its lookups.
            var result = new List<string>();

            var sb = new StringBuilder();

            // Lists every column of user tables (xtype U) and views (xtype V) from the system
            // catalog views.
            sb.Append("SELECT dbo.sysobjects.name AS tablename, dbo.syscolumns.name AS columnname FROM dbo.syscolumns ");
            sb.Append("INNER JOIN dbo.sysobjects ON dbo.syscolumns.id = dbo.sysobjects.id WHERE (dbo.sysobjects.xtype = 'U' OR dbo.sysobjects.xtype = 'V')");

            using (var selectCommand = connection.CreateCommand(sb.ToString()))
            {
                try
                {
                    using (var dataReader = selectCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            var tableName = TextUtils.ToString<object>(dataReader["tablename"]);
                            var columnName = TextUtils.ToString<object>(dataReader["columnname"]);
                            result.Add(tableName + "!" + columnName);
                        }

                        return result;
                    }
                }
                catch (SqlException e)
                {
                    // The database check sees the raw SqlException before it is wrapped; the
                    // ReadException is built with the command that failed, and the same order is
                    // used after every command in this class.
                    ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                    throw new ReadException(e, selectCommand);
                }
                finally
                {
                    // Closing in finally releases the connection after success and failure alike,
                    // even though the result list was already returned from inside the try.
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Creates each non-abstract type through its parameterless constructor to read TableName
        /// and the column names, then records a "not found" message for every named column whose
        /// table!column key is missing. Types with no missing columns get no entry, so an empty
        /// dictionary means all checked columns exist. Abstract types are skipped but must still
        /// derive from TableObject, and a type without a parameterless constructor makes Activator
        /// throw.
        /// </summary>
        Dictionary<Type, List<string>> CheckConsistency(List<string> tableInfos, params Type[] types)
        {
            var result = new Dictionary<Type, List<string>>();

            foreach (var type in types)
            {
                if (type.IsSubclassOf(typeof(TableObject)) == false)
                {
                    throw new ArgumentException("Type " + type.Name + " is no subclass of TableObject");
                }

                if (!type.IsAbstract)
                {
                    var typeMessages = new List<string>();

                    var typeObject = (TableObject)Activator.CreateInstance(type);

                    for (var c = 0; c < typeObject.ColumnCount; c++)
                    {
                        var columnName = typeObject.GetColumnName(c);

                        // Columns with an empty name are not checked. The lookup is an exact,
                        // case-sensitive string match against the catalog list, so a type with
                        // TableName "tA" and column "cName" needs the entry "tA!cName".
                        if (columnName.HasContent() && tableInfos.Contains($"{typeObject.TableName}!{columnName}") == false)
                        {
                            typeMessages.Add($"Column \"{columnName}\" not found");
                        }
                    }

                    if (typeMessages.Count > 0)
                    {
                        result[type] = typeMessages;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Hands three Execute overloads of this class to the action, together with a new instance
        /// of From that names the table; AggregateAction chooses which overload to call for which
        /// result.
        /// </summary>
        public AggregateAction AggregateFunction<From>()
            where From : TableObject, new()
        {
            return new AggregateAction(Execute, Execute, Execute, new From());
        }
        public ShopSettings LoadSettings(UShop shop)
        {
            return SettingsConnector.LoadSettings(this, shop);
        }
        /// <summary>
        /// Runs a scalar query with an empty string as the fallback for a missing row or a NULL
        /// value; the cache is cleared on the way through Execute&lt;T&gt;(string, T).
        /// </summary>
        public string ExecuteWithReturnValueString(string query)
        {
            return Execute(query, string.Empty);
        }
        /// <summary>
        /// The default value goes to the action; its type, long here and double below, selects the
        /// numeric constructor of AggregateAction.
        /// </summary>
        public AggregateAction AggregateFunction<From>(long defaultValue)
            where From : TableObject, new()
        {
            return new AggregateAction(Execute, new From(), defaultValue);
        }
        public AggregateAction AggregateFunction(TableObject instance, long defaultValue)
        {
            return new AggregateAction(Execute, instance, defaultValue);
        }
        public AggregateAction AggregateFunction<From>(double defaultValue)
            where From : TableObject, new()
        {
            return new AggregateAction(Execute, new From(), defaultValue);
        }
        public AggregateAction AggregateFunction(TableObject instance, double defaultValue)
        {
            return new AggregateAction(Execute, instance, defaultValue);
        }
        /// <summary>
        /// Without a stated default, the exists check defaults to false.
        /// </summary>
        public ExistsAction ExistsFunction<From>()
            where From : TableObject, new()
        {
            return new ExistsAction(Execute, new From(), false);
        }
        public ExistsAction ExistsFunction(TableObject instance)
        {
            return new ExistsAction(Execute, instance, false);
        }
        public ExistsAction ExistsFunction<From>(bool defaultValue)
            where From : TableObject, new()
        {
            return new ExistsAction(Execute, new From(), defaultValue);
        }

        public ExistsAction ExistsFunction(TableObject instance, bool defaultValue)
        {
            return new ExistsAction(Execute, instance, defaultValue);
        }
        /// <summary>
        /// The action receives two of this class's Execute overloads as callbacks and runs its
        /// query through them when executed.
        /// </summary>
        public SelectAction<T> Select<T>()
            where T : TableObject, new()
        {
            return new SelectAction<T>(Execute, Execute);
        }
        #region Insert, Select, Update, Delete, Truncate

        /// <summary>
        /// The action's callback does nothing because the insert is run right here through
        /// ExecuteInsertInternal instead of being left to the action.
        /// </summary>
        public void Insert(TableObject table)
        {
            Action<ExecuteDatabaseAction> executeAct = action => { };
            var insert = new InsertAction(executeAct, table, table.AutoIncrement);
            ExecuteInsertInternal(insert);
        }
        /// <summary>
        /// Takes the same steps as Insert.
        /// </summary>
        public void InsertWithoutTransaction(TableObject table)
        {
            Action<ExecuteDatabaseAction> executeAct = action => { };
            var insert = new InsertAction(executeAct, table, table.AutoIncrement);
            ExecuteInsertInternal(insert);
        }
        /// <summary>
        /// Returns the update unexecuted; it runs only when the caller calls Execute on the
        /// returned action.
        /// </summary>
        public UpdateAction Update(TableObject table)
        {
            return new UpdateAction(Execute, table);
        }
        /// <summary>
        /// Writes by primary key: under dbLocker it selects the first row matching from and inserts
        /// it when none is found, otherwise it updates it. An object without a key is rejected
        /// before any query runs. The lock orders only callers in this process, not other processes
        /// writing to the same table.
        /// </summary>
        public void Save<From>(From from)
            where From : TableObject, new()
        {
            if (!from.HasId)
            {
                throw new ArgumentException("Tableobject must have a primary key!");
            }
            lock (dbLocker)
            {
                var exists = Select<From>().Where(from).ExecuteFirst();
                if (exists == null)
                {
                    var insert = new InsertAction(Execute, from, from.AutoIncrement);
                    ExecuteInsertInternal(insert);
                }
                else
                {
                    Update(from).Execute();
                }
            }
        }
        /// <summary>
        /// The generic form passes a new From instance and false, the instance form below passes
        /// the given object and true; the effect of that flag lies inside DeleteAction.
        /// </summary>
        public DeleteAction Delete<From>()
            where From : TableObject, new()
        {
            return new DeleteAction(Execute, new From(), false);
        }
        public DeleteAction Delete(TableObject table)
        {
            return new DeleteAction(Execute, table, true);
        }
        public TruncateAction Truncate<From>()
            where From : TableObject, new()
        {
            return new TruncateAction(Execute, new From());
        }
        public TruncateAction Truncate(TableObject table)
        {
            return new TruncateAction(Execute, table);
        }
        #endregion

        #region Execute

        /// <summary>
        /// Starts the procedure with no parameters, a callback that does nothing and an unused
        /// state object.
        /// </summary>
        public void ExecuteProcedureWithoutWaiting(string name)
        {
            ExecuteProcedureWithoutWaiting(name, new Dictionary<string, object>(), callback => { }, new object());
        }
        public void ExecuteProcedureWithoutWaiting(string name, Dictionary<string, object> parameters, AsyncCallback callback, object stateObject)
        {
            DatabaseCache.ClearCache(this);

            var paraNames = parameters.Keys.Select(key => "@" + key + "=@p" + key).ToArray();
            var paraPart = paraNames.Implode(", ");

            var sql = "EXECUTE " + name + " " + paraPart;

            try
            {
                using (var command = connection.CreateCommand(sql))
                {
                    foreach (var parameter in parameters)
                    {
                        // Null values are sent as DBNull because a parameter whose value is null
                        // counts as not supplied and makes the call fail.
                        command.Parameters.AddWithValue("@p" + parameter.Key, parameter.Value ?? DBNull.Value);
                    }

                    try
                    {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                        // The connection stays open while the procedure runs; it is closed once the
                        // command has ended, before the caller's callback is invoked.
                        command.BeginExecuteNonQuery(result =>
                        {
                            try
                            {
                                command.EndExecuteNonQuery(result);
                            }
                            catch (Exception e)
                            {
                                // For exceptions that are not SqlException the cast yields null,
                                // which is still passed on to the check; the connection is then
                                // closed, and the caller's callback runs whether or not the
                                // procedure succeeded.
                                ProcessUtils.CheckDatabaseException(e as SqlException, connection.Instance, connection.Database);
                            }
                            finally
                            {
                                connection.Close();
                            }
                            callback(result);
                        }, stateObject);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
                    }
                    catch (SqlException e)
                    {
                        connection.Close();
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    catch
                    {
                        // Only a call that could not be started closes the connection here.
                        connection.Close();
                        throw;
                    }
                }
            }
            catch (Exception)
            {
                // Procedure names containing "monitor", compared in lower case, never raise from
                // this method; every other failure propagates to the caller.
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }
        public void ExecuteProcedure(string name)
        {
            ExecuteProcedure(name, new Dictionary<string, object>());
        }
        public void ExecuteProcedure(string name, Dictionary<string, object> parameters)
        {
            // Clears this connector's cache before running, so cached reads are not served after
            // the procedure may have changed data.
            DatabaseCache.ClearCache(this);

            var paraNames = parameters.Keys.Select(key => "@" + key + "=@p" + key).ToArray();
            var paraPart = paraNames.Implode(", ");

            var sql = "EXECUTE " + name + " " + paraPart;

            try
            {
                using (var command = connection.CreateCommand(sql))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.AddWithValue("@p" + parameter.Key, parameter.Value ?? DBNull.Value);
                    }

                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }
        /// <summary>
        /// Returns the first column of the first result row, converted to T by Convert.ChangeType.
        /// A null result requested as a value type throws InvalidCastException, which is rethrown
        /// unless the name contains "monitor", in which case default(T) is returned.
        /// </summary>
        public T ExecuteProcedure<T>(string name, Dictionary<string, object> parameters)
        {
            DatabaseCache.ClearCache(this);

            var paraNames = parameters.Keys.Select(key => "@" + key + "=@p" + key).ToArray();
            var paraPart = paraNames.Implode(", ");

            var sql = "EXECUTE " + name + " " + paraPart;

            var result = default(T);

            try
            {
                using (var command = connection.CreateCommand(sql))
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.AddWithValue("@p" + parameter.Key, parameter.Value ?? DBNull.Value);
                    }

                    try
                    {
                        result = (T)Convert.ChangeType(command.ExecuteScalar(), typeof(T));
                        return result;
                    }
                    catch (SqlException e)
                    {
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return result;
                }
                throw;
            }
        }
        public void ExecuteProcedure(string name, List<Parameter> inputList, List<Parameter> outputList, int commandTimeout = 5)
        {
            DatabaseCache.ClearCache(this);

            try
            {
                using (var command = connection.CreateCommand(name))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = commandTimeout;

                    if (inputList != null)
                    {
                        foreach (var input in inputList)
                        {
                            try
                            {
                                var paramInput = new SqlParameter("@" + input.Name, input.Type);
                                // Null inputs are sent as DBNull so the parameter counts as
                                // supplied.
                                paramInput.Value = input.Value ?? DBNull.Value;
                                paramInput.Direction = ParameterDirection.Input;
                                // Table-valued inputs (Structured) receive their TypeName only
                                // when one is given; otherwise the type name stays unset.
                                if (input.Type == SqlDbType.Structured)
                                {
                                    if (!string.IsNullOrEmpty(input.TypeName))
                                    {
                                        paramInput.TypeName = input.TypeName;
                                    }
                                }

                                command.Parameters.Add(paramInput);
                            }
                            catch (Exception ex)
                            {
                                // A parameter that cannot be built is logged as a warning with its
                                // name, value and the procedure name, then the call stops with a
                                // ReadException before anything is executed.
                                ExceptionUtils.DoCatched(() => ReleaseVerbose($"Error on converting input parameter {input.Name}: {input.Value} for procedure {name}{Environment.NewLine}{Environment.NewLine}{ex.Message}"),
                                            showMessageBox: false,
                                            logLevel: LogLevel.Warning);
                                throw new ReadException(ex, command);
                            }
                        }
                    }

                    if (outputList != null)
                    {
                        foreach (var output in outputList)
                        {
                            try
                            {
                                var paramOutput = new SqlParameter("@" + output.Name, output.Type);
                                // Every output parameter gets size 255, which is the largest value
                                // a variable-length output can return through it.
                                paramOutput.Size = 255;
                                paramOutput.Direction = ParameterDirection.Output;

                                command.Parameters.Add(paramOutput);
                            }
                            catch (Exception ex)
                            {
                                ExceptionUtils.DoCatched(() => ReleaseVerbose($"Error on converting output parameter {output.Name}: {output.Value} for procedure {name}{Environment.NewLine}{Environment.NewLine}{ex.Message}"),
                                            showMessageBox: false,
                                            logLevel: LogLevel.Warning);
                                throw new ReadException(ex, command);
                            }
                        }
                    }

                    try
                    {
                        command.ExecuteNonQuery();

                        if (outputList != null)
                        {
                            // Each copy runs on its own, so one failing read is logged as a
                            // warning and the remaining outputs are still copied.
                            foreach (var output in outputList)
                            {
                                // ignore if output parameter is null
                                ExceptionUtils.DoCatched(
                                    action: () => output.Value = command.Parameters["@" + output.Name].Value,
                                    showMessageBox: false,
                                    logLevel: LogLevel.Warning);
                            }
                        }
                    }
                    catch (SqlException e)
                    {
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    catch (Exception ex)
                    {
                        // Failures other than SqlException log every input and output name and
                        // value as warnings before wrapping, to show which values the call was
                        // made with. A ReadException thrown by the SqlException handler above does
                        // not reach this handler.
                        if (inputList != null)
                        {
                            foreach (var input in inputList)
                            {
                                ExceptionUtils.DoCatched(() => ReleaseVerbose($"input parameter for procedure {name} was {input.Name}: {input.Value} "),
                                             showMessageBox: false,
                                             logLevel: LogLevel.Warning);
                            }
                        }
                        if (outputList != null)
                        {
                            foreach (var output in outputList)
                            {
                                ExceptionUtils.DoCatched(() => ReleaseVerbose($"output parameter for procedure {name} was {output.Name}: {output.Value} "),
                                             showMessageBox: false,
                                             logLevel: LogLevel.Warning);
                            }
                        }
                        throw new ReadException(ex, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }
        public void ExecuteProcedure(string name, List<Parameter> inputList, out int returnValue, int commandTimeout = 5)
        {
            DatabaseCache.ClearCache(this);

            returnValue = -1;

            try
            {
                using (var command = connection.CreateCommand(name))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandTimeout = commandTimeout;

                    if (inputList != null)
                    {
                        foreach (var input in inputList)
                        {
                            var paramInput = new SqlParameter("@" + input.Name, input.Type);
                            paramInput.Value = input.Value ?? DBNull.Value;
                            paramInput.Direction = ParameterDirection.Input;
                            if (input.Type == SqlDbType.Structured)
                            {
                                if (!string.IsNullOrEmpty(input.TypeName))
                                {
                                    paramInput.TypeName = input.TypeName;
                                }
                            }

                            command.Parameters.Add(paramInput);
                        }
                    }

                    // the return value
                    var paramOutput = new SqlParameter("@ReturnValue", SqlDbType.Int);
                    paramOutput.Direction = ParameterDirection.ReturnValue;

                    command.Parameters.Add(paramOutput);

                    try
                    {
                        command.ExecuteNonQuery();
                        returnValue = (int)(paramOutput.Value ?? -1);
                    }
                    catch (SqlException e)
                    {
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            catch (Exception)
            {
                if (name.ToLower().Contains("monitor"))
                {
                    return;
                }
                throw;
            }
        }
        /// <summary>
        /// Runs the procedure under procLocker and returns its scalar result in a list that holds
        /// at most one element. With useTransaction the call runs in a READ UNCOMMITTED transaction
        /// that is committed after success and rolled back on SqlException. The list is empty when
        /// an early failure is swallowed for a name containing "monitor".
        /// </summary>
        public List<object> ExecuteProcedureWithReturnValue(string name, bool useTransaction = true)
        {
            DatabaseCache.ClearCache(this);

            lock (procLocker)
            {
                var result = new List<object>();

                try
                {
                    using (var command = connection.CreateCommand(name))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        if (useTransaction)
                        {
                            // READ UNCOMMITTED lets the procedure's reads see changes other
                            // transactions have not committed yet.
                            command.Transaction = command.Connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                        }

                        try
                        {
                            result.Add(command.ExecuteScalar());

                            if (useTransaction)
                            {
                                command.Transaction.Commit();
                            }

                            return result;
                        }
                        catch (SqlException e)
                        {
                            if (useTransaction)
                            {
                                command.Transaction.Rollback();
                            }

                            ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                            throw new ReadException(e, command);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
                catch (Exception)
                {
                    if (name.ToLower().Contains("monitor"))
                    {
                        return result;
                    }
                    throw;
                }
            }
        }
        /// <summary>
        /// Scalar executor for action objects. DatabaseCache.DoWithCache decides whether the lambda
        /// runs; when it does, the action's SQL and values become a parameterized command, and the
        /// scalar is converted by GetValue, with defaultValue for a missing row or NULL.
        /// </summary>
        public T Execute<T>(DatabaseAction action, T defaultValue) where T : IConvertible
        {
            return DatabaseCache.DoWithCache(this, action, () =>
            {
                using (var command = CreatePreparedCommand(action))
                {
                    try
                    {
                        return GetValue(command.ExecuteScalar(), defaultValue);
                    }
                    catch (SqlException e)
                    {
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            });
        }

        /// <summary>
        /// Serializes ExecuteProcedureWithReturnValue across every connector in the process.
        /// </summary>
        private static readonly object procLocker = new object();
        /// <summary>
        /// Serializes the two select executors across every connector in the process, covering the
        /// reader loop and the close that follows it.
        /// </summary>
        private static readonly object executeLocker = new object();
        /// <summary>
        /// Routes the insert through the cache; ExecuteInsertInternal then wraps the same action in
        /// a cache call once more.
        /// </summary>
        private void Execute(InsertAction action)
        {
            DatabaseCache.DoWithCache(this, action, () => { ExecuteInsertInternal(action); });
        }
        /// <summary>
        /// table!column keys that a read found missing from its result set. SetValues skips these
        /// keys on every later read in the process; this class only adds to the list and never
        /// removes from it.
        /// </summary>
        private static readonly List<string> Ignore = new List<string>();
        private static readonly object ignoreLocker = new object();
        /// <summary>
        /// Inserts the action's table object. Tables with a key the database does not generate get
        /// the next free id first; PreInsert failures are logged and the insert goes on.
        /// Auto-increment inserts read the new id from the scalar result, or -1 when there is none.
        /// A non-auto-increment insert that fails with a message naming IDENTITY_INSERT and OFF is
        /// retried once with IDENTITY_INSERT switched on for the table.
        /// </summary>
        private void ExecuteInsertInternal(InsertAction action, bool retryWithIdentityInsert = false)
        {
            DatabaseCache.DoWithCache(this, action, () =>
            {
                if (action?.TableObject == null)
                {
                    return;
                }
                if (action.TableObject.HasId && !action.TableObject.AutoIncrement)
                {
                    // SelectNextFreeId runs on this connector before the command is built, so the
                    // new id is part of the bound column values.
                    action.TableObject.Id = action.TableObject.SelectNextFreeId(this);
                }

                // execute pre insert operation
                try
                {
                  action.TableObject.PreInsert(this);                    
                }
                catch (Exception e)
                {
                    Error(e);
                }

                // insertPerSet is true for auto-increment tables, which leaves the key column out
                // of the parameters so the database assigns it.
                using (var command = CreatePreparedCommand(action, insertPerSet: action.TableObject.AutoIncrement))
                {
                    try
                    {
                        if (action.TableObject.AutoIncrement)
                        {
                            action.TableObject.Id = GetValue(command.ExecuteScalar(), -1L);
                        }
                        else
                        {
                            if (retryWithIdentityInsert)
                            {
                                // Prefixing keeps the ON switch in the same batch as the insert
                                // itself.
                                command.CommandText = "SET IDENTITY_INSERT " + action.TableObject.TableName + " ON; " + command.CommandText;
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (SqlException e)
                    {
                        // The flag limits the retry to one level: the recursive call sees
                        // retryWithIdentityInsert true and ends in the database check and
                        // ReadException instead. Returning after the retry skips the outer
                        // ReadException, while the outer finally still closes the connection.
                        if (!retryWithIdentityInsert && e.FullMessage().Contains("IDENTITY_INSERT") && e.FullMessage().Contains("OFF"))
                        {
                            ExecuteInsertInternal(action, true);
                            return;
                        }
                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    catch(ThreadAbortException e)
                    {
                        Warning(e);
                        throw;
                    }
                    finally
                    {
                        // The connection is closed before the OFF statement, which Execute(string)
                        // runs on the same connection wrapper and closes again afterwards.
                        connection.Close();
                        if (retryWithIdentityInsert)
                        {
                            Execute("SET IDENTITY_INSERT " + action.TableObject.TableName + " OFF");
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Non-query executor for action objects. Actions without a table object are ignored,
        /// inserts are redirected to the insert path with its id handling, and every other action
        /// runs as one parameterized non-query.
        /// </summary>
        private void Execute(ExecuteDatabaseAction action)
        {
            if (action?.TableObject == null) return;

            DatabaseCache.DoWithCache(this, action, () =>
            {
                var insert = action as InsertAction;
                if (insert != null)
                {
                    Execute(insert);
                    return;
                }
                using (var command = CreatePreparedCommand(action, insertPerSet: action.TableObject.AutoIncrement))
                {
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (SqlException e)
                    {
                        Warning("SqlException in DatabaseConnector.Execute(ExecuteDatabaseAction action):");
                        Warning(e);
                        // When the server message contains the matched text, every parameter is
                        // also logged as a ", @name='value'" pair; a parameter @cName holding abc
                        // adds ", @cName='abc'".
                        if (e.Message.HasContent() && e.Message.Contains("abgeschnitten"))
                        {
                            string paraList = string.Empty;
                            foreach (SqlParameter para in command.Parameters)
                            {
                                paraList += $", {para.ParameterName}='{para.Value}'";
                            }
                            if (paraList.HasContent())
                                Warning(paraList);
                        }

                        ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                        throw new ReadException(e, command);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            });
        }

        /// <summary>
        /// Reads rows into new From instances, stopping after MaximumResultCount rows. ColumnNr
        /// chooses which columns are filled, and an empty array fills them all.
        /// </summary>
        private List<From> Execute<From>(SelectAction<From> action) where From : TableObject, new()
        {
            return DatabaseCache.DoWithCache(this, action, () =>
            {
                lock (executeLocker)
                {
                    var results = new List<From>();

                    using (var command = CreatePreparedCommand(action))
                    {
                        try
                        {
                            using (var dataReader = command.ExecuteReader())
                            {
                                var count = 0;

                                // Read comes before the count check, so one extra row is fetched
                                // before the loop ends: with a maximum of 2 and five rows, Read
                                // runs three times and two objects are added.
                                while (dataReader.Read() && count++ < action.MaximumResultCount)
                                {
                                    // TimeStamp records when the row was read, to within about a
                                    // second.
                                    var data = new From { TimeStamp = DateTimeNowCached };
                                    SetValues(data, dataReader, action.ColumnNr);

                                    results.Add(data);
                                }
                            }

                            return results;
                        }
                        catch (SqlException e)
                        {
                            ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                            throw new ReadException(e, command);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Maps rows the same way as the list form, but hands each object to onItem and stops as
        /// soon as onItem returns false; the row limit still applies. onItem runs while
        /// executeLocker is held and the reader is still open.
        /// </summary>
        private void Execute<From>(SelectAction<From> action, Func<From, bool> onItem, Func<Exception, bool> onError) where From : TableObject, new()
        {
            DatabaseCache.DoWithCache(this, action, () =>
            {
                lock (executeLocker)
                {
                    using (var command = CreatePreparedCommand(action))
                    {
                        try
                        {
                            using (var dataReader = command.ExecuteReader())
                            {
                                var success = true;
                                var count = 0;

                                while (success && dataReader.Read() && count++ < action.MaximumResultCount)
                                {
                                    var data = new From { TimeStamp = DateTimeNowCached };
                                    SetValues(data, dataReader, action.ColumnNr);

                                    success = onItem(data);
                                }
                            }
                            return;
                        }
                        catch (SqlException e)
                        {
                            ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                            throw new ReadException(e, command);
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Copies reader values into obj by column index, turning DBNull into null. Columns the
        /// reader lacks, or whose access throws IndexOutOfRangeException, are added to Ignore and
        /// skipped on every later read of that table column. With what = [0, 3] only obj[0] and
        /// obj[3] are filled, looked up by their column names. MarkLoaded is called at the end even
        /// when columns were skipped.
        /// </summary>
        static void SetValues(TableObject obj, SqlDataReader reader, int[] what)
        {
            string name;
            object value;

            if (what.Length == 0)
            {
                for (var c = 0; c < obj.ColumnCount; c++)
                {
                    name = obj.GetColumnName(c);
                    string tableColumnName = obj.TableName + "!" + name;
                    // The lock is needed because the static Ignore list is shared by reads on
                    // every thread and connector.
                    lock (ignoreLocker)
                    {
                        if (Ignore.Contains((tableColumnName)))
                        {
                            continue;
                        }
                    }
                    if (reader.HasColumn(name))
                    {
                        try
                        {
                            value = reader[name];
                            obj[c] = value is DBNull ? null : value;
                        }
                        catch (IndexOutOfRangeException)
                        {
                            lock (ignoreLocker)
                            {
                                Ignore.Add(tableColumnName);
                            }
                        }
                    }
                    else
                    {
                        lock (ignoreLocker)
                        {
                            Ignore.Add(tableColumnName);
                        }
                    }
                }
            }
            else
            {
                for (var c = 0; c < what.Length; c++)
                {
                    name = obj.GetColumnName(what[c]);
                    string tableColumnName = obj.TableName + "!" + name;
                    lock (ignoreLocker)
                    {
                        if (Ignore.Contains(tableColumnName))
                        {
                            continue;
                        }
                    }
                    if (reader.HasColumn(name))
                    {
                        try
                        {
                            value = reader[name];
                            obj[what[c]] = value is DBNull ? null : value;
                        }
                        catch (IndexOutOfRangeException)
                        {
                            lock (ignoreLocker)
                            {
                                Ignore.Add(tableColumnName);
                            }
                        }
                    }
                    else
                    {
                        lock (ignoreLocker)
                        {
                            Ignore.Add(tableColumnName);
                        }
                    }
                }
            }
            // Marks the object as loaded after the copy, whatever number of columns was filled.
            obj.MarkLoaded();
        }

        public void Execute(string query)
        {
            // The query text runs as given, without parameters; the cache is cleared first because
            // the statement may change data.
            DatabaseCache.ClearCache(this);

            using (var command = connection.CreateCommand(query))
            {
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (SqlException e)
                {
                    ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                    throw new ReadException(e, command);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Raw SQL with its values passed as parameters @p0, @p1, ...
        /// </summary>
        public int ExecuteWithParameters(string query, params object[] values)
        {
            // Binds values[i] to @p{i} after TableObject.Normalize, sending null as DBNull, and
            // returns the row count from ExecuteNonQuery. For a query using @p0 and @p1 with
            // values (5, null), @p0 is 5 and @p1 is DBNull.
            DatabaseCache.ClearCache(this);

            using (var command = connection.CreateCommand(query))
            {
                for (var i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, TableObject.Normalize(values[i]) ?? DBNull.Value);
                }
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqlException e)
                {
                    ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                    throw new ReadException(e, command);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Converts the scalar result through GetValue, so fallback is returned when the query
        /// yields no row or a NULL value.
        /// </summary>
        public T Execute<T>(string query, T fallback) where T : IConvertible
        {
            DatabaseCache.ClearCache(this);

            using (var command = connection.CreateCommand(query))
            {
                try
                {
                    return GetValue(command.ExecuteScalar(), fallback);
                }
                catch (SqlException e)
                {
                    ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                    throw new ReadException(e, command);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        /// <summary>
        /// Returns up to maxResults distinct remainders of the given column modulo mod, taken from
        /// rows of T's table for the shop, type, action and status whose suppression time is unset
        /// or already reached. Because of the GROUP BY, ids 7, 12 and 17 with mod 5 all give 2, and
        /// the list holds a single 2. Rows are read WITH (NOLOCK).
        /// </summary>
        public List<long> SelectModuloIds<T>(Enum column, long mod, string type, UShop shop, Interface.ActionValue action, Interface.StatusValue status, int maxResults = 10000)
            where T : TableObject, new()
        {
            var to = new T();
            var sqlString = $"SELECT TOP {maxResults} {to.GetColumnName(column)} % {mod} AS mod ";
            sqlString += $"FROM {to.TableName} WITH (NOLOCK) ";
            sqlString += $"WHERE kShopId = {shop.Id} AND cType = @type ";
            sqlString += $" AND cAction = '{action}' AND cStatus = '{status}' ";
            sqlString += $" AND (dSuppressUntil IS NULl OR dSuppressUntil <= GETDATE()) ";
            sqlString += $"GROUP BY {to.GetColumnName(column)} % {mod}";

            var list = new List<long>();

            using (var selectCommand = connection.CreateCommand(sqlString))
            {
                // A null type is sent as an empty string, so the filter compares against "" rather
                // than NULL.
                selectCommand.Parameters.AddWithValue("@type", type ?? string.Empty);
                try
                {
                    using (var dataReader = selectCommand.ExecuteReader())
                    {

                        while (dataReader.Read())
                        {
                            list.Add(Convert.ToInt64(dataReader[0]));
                        }
                    }
                    return list;
                }
                catch (SqlException e)
                {
                    ProcessUtils.CheckDatabaseException(e, connection.Instance, connection.Database);
                    throw new ReadException(e, selectCommand);
                }
                finally
                {
                    connection.Close();
                }
            }
        }
        #endregion Insert, Select, Update, Delete

        #region Util

        SqlCommand CreatePreparedCommand(ExecuteDatabaseAction action, bool insertPerSet, bool noLock = true)
        {
            var query = action.CreateSql(noLock);
            var command = connection.CreateCommand(query);

            foreach (var keyValue in action.Values)
            {
                command.Parameters.AddWithValue("@" + keyValue.Key, keyValue.Value ?? DBNull.Value);
            }

            for (var c = 0; c < action.TableObject.ColumnCount; c++)
            {
                if (action.TableObject.IsPk(c) && insertPerSet)
                {
                    continue;
                }

                // Null column values are sent as DBNull so each parameter counts as supplied.
                command.Parameters.AddWithValue("@c" + action.Instance.GetColumnName(c), action.TableObject[c] ?? DBNull.Value);
            }

            return command;
        }
        /// <summary>
        /// Binds only the action's values; used by the scalar and select executors, whose SQL needs
        /// no per-column parameters.
        /// </summary>
        SqlCommand CreatePreparedCommand(DatabaseAction action, bool noLock = true)
        {
            var query = action.CreateSql(noLock);
            var command = connection.CreateCommand(query);

            foreach (var keyValue in action.Values)
            {
                command.Parameters.AddWithValue("@" + keyValue.Key, keyValue.Value ?? DBNull.Value);
            }

            return command;
        }
        /// <summary>
        /// Returns fallbackValue for null or DBNull, otherwise converts with the current thread's
        /// culture. A decimal 3.7 requested as long becomes 4 because Convert rounds, and under a
        /// culture with a decimal comma the string "1,5" requested as double becomes 1.5. A value
        /// that is not IConvertible is cast directly and throws InvalidCastException if it is not a
        /// T.
        /// </summary>
        static T GetValue<T>(object obj, T fallbackValue) where T : IConvertible
        {
            if (obj == null || obj == DBNull.Value)
            {
                return fallbackValue;
            }
            if (obj is IConvertible iConvertible)
            {
                return (T)Convert.ChangeType(iConvertible, typeof(T), Thread.CurrentThread.CurrentCulture);
            }
            return (T)obj;
        }
        #endregion Util

        #endregion Methods
    }
}
