// Stand-in for SQL Server for local runs and tests; it is NOT SQL Server (see Tds.cs for its limits).
// Statement interpreter: IF [NOT] EXISTS/ELSE, BEGIN..END, EXEC('...'), EXEC proc, USE, DDL mapping, no-ops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	class ProcException : Exception
	{
		public int Number;
		public ProcException(int number, string message) : base(message) { Number = number; }
	}

	partial class Session
	{
		[ThreadStatic] public static Session Current;
		public SqliteConnection Conn;
		public string Db = "master", User;
		public bool InTx => txId != 0;
		static readonly HashSet<string> Seeded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static readonly string[] StmtWords = { "SELECT", "INSERT", "UPDATE", "DELETE", "BEGIN", "EXEC", "EXECUTE", "ALTER", "CREATE", "DROP", "SET", "PRINT",
			"RETURN", "DECLARE", "TRUNCATE", "USE", "GRANT", "RAISERROR", "IF", "WHILE" };

		/// <summary>
		/// Every character other than a letter, digit, '_', '-', '.' or space becomes '_', so names
		/// such as a/b and a_b open the same file, where SQL Server would keep two databases.
		/// </summary>
		public static string FilePath(string name) => Path.Combine(Program.DataDir, Regex.Replace(name, @"[^\w\-. ]", "_") + ".sqlite");

		/// <summary>Opens (and creates) the SQLite file of a database; Wawi databases get the seed once per run.</summary>
		public string OpenDb(string name)
		{
			Current = this;
			var conn = new SqliteConnection("Data Source=" + FilePath(name) + ";Version=3;Journal Mode=Wal;Default Timeout=30");
			try
			{
				conn.Open();
			}
			catch (SqliteException e)
			{
				conn.Dispose();
				return $"Cannot open database \"{name}\" requested by the login. {e.Message}";
			}
			CloseDb();
			Conn = conn;
			Db = name;
			Exec1("PRAGMA busy_timeout=30000");
			lock (Seeded)
			{
				if (Program.Wawi.Contains(name) && Seeded.Add(name) && File.Exists(Program.SeedFile))
				{
					foreach (var st in string.Join("\n", File.ReadAllLines(Program.SeedFile).Where(l => !l.TrimStart().StartsWith("--"))).Split(';').Select(x => x.Trim()).Where(x => x.Length > 0))
					{
						string e = Exec1(st);
						if (e != null) Console.Error.WriteLine("seed " + name + ": " + e);
					}
				}
			}
			string procs = string.Join(",", Procs.All.Keys.Select(k => "('" + k + "')"));
			string dbs = string.Join(",", Directory.GetFiles(Program.DataDir, "*.sqlite").Select(Path.GetFileNameWithoutExtension).Union(Program.Wawi, StringComparer.OrdinalIgnoreCase).Select((n, i) => "('" + n.Replace("'", "''") + "'," + (i + 1) + ")"));
			string logins = string.Join(",", Program.Logins.Keys.Select(k => "('" + k.Replace("'", "''") + "','S')"));
			string cols = "FROM main.sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type IN ('table','view')";
			foreach (var sql in new[]
			{
				"CREATE TEMP TABLE standin_procs(name TEXT COLLATE NOCASE)", "INSERT INTO standin_procs VALUES " + procs,
				"CREATE TEMP TABLE standin_databases(name TEXT COLLATE NOCASE, database_id INTEGER)", dbs.Length > 0 ? "INSERT INTO standin_databases VALUES " + dbs : null,
				"CREATE TEMP TABLE standin_logins(name TEXT COLLATE NOCASE, type TEXT)", "INSERT INTO standin_logins VALUES " + logins,
				"CREATE TEMP VIEW sysobjects AS SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS id, xtype, xtype AS type, 1 AS uid, NULL AS parent_obj FROM (SELECT name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype FROM main.sqlite_master WHERE type IN ('table','view','trigger') AND name NOT LIKE 'sqlite%' UNION ALL SELECT name, 'P' FROM temp.standin_procs)",
				"CREATE TEMP VIEW sys_objects AS SELECT name, id AS object_id, xtype AS type, CASE xtype WHEN 'U' THEN 'USER_TABLE' WHEN 'V' THEN 'VIEW' WHEN 'P' THEN 'SQL_STORED_PROCEDURE' ELSE 'SQL_TRIGGER' END AS type_desc, 1 AS schema_id FROM sysobjects",
				"CREATE TEMP VIEW sys_tables AS SELECT * FROM sys_objects WHERE type = 'U'",
				"CREATE TEMP VIEW sys_views AS SELECT * FROM sys_objects WHERE type = 'V'",
				"CREATE TEMP VIEW sys_procedures AS SELECT * FROM sys_objects WHERE type = 'P'",
				"CREATE TEMP VIEW sys_triggers AS SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS object_id, tbl_name COLLATE NOCASE AS parent_id, 0 AS is_disabled FROM main.sqlite_master WHERE type = 'trigger'",
				"CREATE TEMP VIEW syscolumns AS SELECT p.name COLLATE NOCASE AS name, m.name COLLATE NOCASE AS id, p.type AS xtype, p.cid + 1 AS colid " + cols,
				"CREATE TEMP VIEW sys_columns AS SELECT p.name COLLATE NOCASE AS name, m.name COLLATE NOCASE AS object_id, p.cid + 1 AS column_id, 1 - p.\"notnull\" AS is_nullable " + cols,
				"CREATE TEMP VIEW INFORMATION_SCHEMA_TABLES AS SELECT '" + name.Replace("'", "''") + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, name COLLATE NOCASE AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM main.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%'",
				"CREATE TEMP VIEW INFORMATION_SCHEMA_COLUMNS AS SELECT '" + name.Replace("'", "''") + "' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, p.dflt_value AS COLUMN_DEFAULT, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, lower(trim(CASE instr(p.type, '(') WHEN 0 THEN p.type ELSE substr(p.type, 1, instr(p.type, '(') - 1) END)) AS DATA_TYPE, CASE WHEN instr(p.type, '(') > 0 THEN CAST(substr(p.type, instr(p.type, '(') + 1) AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH " + cols,
				"CREATE TEMP VIEW sys_databases AS SELECT name, database_id FROM temp.standin_databases",
				"CREATE TEMP VIEW sysdatabases AS SELECT name, database_id AS dbid FROM temp.standin_databases",
				"CREATE TEMP VIEW sys_server_principals AS SELECT name, type FROM temp.standin_logins",
				"CREATE TEMP VIEW sys_database_principals AS SELECT name, type FROM temp.standin_logins",
				"CREATE TEMP VIEW syslogins AS SELECT name, name AS loginname FROM temp.standin_logins",
			})
			{
				if (sql != null && Exec1(sql) is string e) Console.Error.WriteLine("catalogue: " + e);
			}
			return null;
		}

		public void CloseDb()
		{
			Conn?.Dispose();
			Conn = null;
		}

		public bool ObjectExists(string name) => Query("SELECT 1 FROM sqlite_master WHERE name = @p0 COLLATE NOCASE UNION SELECT 1 FROM sqlite_temp_master WHERE name = @p0 COLLATE NOCASE", name).Count > 0
			|| Procs.All.ContainsKey(name);

		// ---------- small helpers for handlers ----------
		static object Cell(SqliteDataReader rd, int i)
		{
			try { return rd.GetValue(i); }
			catch
			{
				try { return rd.GetString(i); } catch { return DBNull.Value; }
			}
		}

		SqliteCommand Command(string sql, IEnumerable<KeyValuePair<string, object>> prms)
		{
			var cmd = Conn.CreateCommand();
			cmd.CommandText = sql;
			foreach (var p in prms)
				if (sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0) cmd.Parameters.Add(new SqliteParameter(p.Key, Engine.ToDb(p.Value)));
			return cmd;
		}

		static IEnumerable<KeyValuePair<string, object>> Positional(object[] args) => args.Select((a, i) => new KeyValuePair<string, object>("@p" + i, a)).Reverse();

		public List<object[]> Query(string sql, params object[] args)
		{
			var rows = new List<object[]>();
			using (var cmd = Command(sql, Positional(args)))
			using (var rd = cmd.ExecuteReader())
			{
				while (rd.Read())
				{
					var r = new object[rd.FieldCount];
					for (int i = 0; i < r.Length; i++) r[i] = Cell(rd, i);
					rows.Add(r);
				}
			}
			return rows;
		}

		public object Scalar(string sql, params object[] args)
		{
			var r = Query(sql, args);
			return r.Count > 0 && !(r[0][0] is DBNull) ? r[0][0] : null;
		}

		public int NonQuery(string sql, params object[] args)
		{
			using (var cmd = Command(sql, Positional(args))) return cmd.ExecuteNonQuery();
		}

		public string Exec1(string sql)
		{
			try { NonQuery(sql); return null; }
			catch (Exception e) { return e.Message; }
		}

		/// <summary>Columns of a table (name, declared type, pk position); 208 when it does not exist.</summary>
		public List<(string name, string type, int pk)> Columns(string table)
		{
			var r = Query("SELECT name, type, pk FROM pragma_table_info(@p0)", table).Select(x => ((string)x[0], x[1] as string ?? "", System.Convert.ToInt32(x[2]))).ToList();
			if (r.Count == 0) throw new ProcException(208, $"Invalid object name '{table}'.");
			return r;
		}

		// ---------- statements ----------
		void Execute(string text, Dictionary<string, object> prms, bool rpc)
		{
			Current = this;
			bool ok = RunText(text, prms, rpc ? 0xFF : 0xFD);
			W.Done(rpc ? 0xFE : 0xFD, ok ? 0 : 2, 0);
		}

		bool RunText(string text, Dictionary<string, object> prms, int done) => RunList(Engine.Split(Engine.Lex(text)), prms, done);

		bool RunList(List<List<Tok>> list, Dictionary<string, object> prms, int done)
		{
			foreach (var st in list) if (!RunStmt(st, prms, done)) return false;
			return true;
		}

		bool Error(int number, string msg, int done)
		{
			W.Message(true, number, msg, 16);
			W.Done(done, 0x03, 0);
			return false;
		}

		bool NoOp(int done)
		{
			W.Done(done, 0x01, 0);
			return true;
		}

		bool Ok(string err, int done) => err == null ? NoOp(done) : Error(50000, err, done);

		bool Unsupported(string what, int done) => Error(102, $"Incorrect syntax near '{what}'. The SQL Server stand-in does not run {what} statements.", done);

		/// <summary>Runs one rewritten statement on SQLite and writes its result set or row count.</summary>
		bool RunSql(string sql, Dictionary<string, object> prms, int done)
		{
			try
			{
				using (var cmd = Command(sql, prms))
				using (var rd = cmd.ExecuteReader())
				{
					if (rd.FieldCount == 0)
					{
						bool dml = Regex.IsMatch(sql, @"^\s*(INSERT|UPDATE|DELETE|REPLACE)\b", RegexOptions.IgnoreCase);
						int n = rd.RecordsAffected;
						W.Done(done, dml ? 0x11 : 0x01, dml ? Math.Max(n, 0) : 0, dml ? 0xC3 : 0xC1);
						return true;
					}
					var rows = new List<object[]>();
					while (rd.Read())
					{
						var r = new object[rd.FieldCount];
						for (int i = 0; i < r.Length; i++) r[i] = Cell(rd, i);
						rows.Add(r);
					}
					var cols = new List<Column>();
					for (int i = 0; i < rd.FieldCount; i++)
					{
						string decl = null;
						try { decl = rd.GetDataTypeName(i); } catch { }
						cols.Add(new Column { Name = rd.GetName(i), Type = Engine.ColumnType(decl, rows.Select(r => r[i])) });
					}
					W.ColMetadata(cols);
					foreach (var r in rows)
					{
						W.U8(0xD1);
						for (int i = 0; i < cols.Count; i++) W.Value(cols[i].Type, r[i]);
					}
					W.Done(done, 0x11, rows.Count);
					return true;
				}
			}
			catch (Exception e) when (e is SqliteException || e is ProcException || e is InvalidOperationException || e is ArgumentException)
			{
				var (n, m) = e is ProcException pe ? (pe.Number, pe.Message) : Engine.MapError(e, Db);
				return Error(n, m, done);
			}
		}

		bool Run(List<Tok> t, Dictionary<string, object> prms, int done, bool ddl = false) => RunSql(Engine.Rewrite(t, this, ddl), prms, done);

		/// <summary>Name at token index i (schema or database prefixes dropped); i moves past it.</summary>
		static string ObjName(List<Tok> t, ref int i)
		{
			string name = t[i].Bare;
			while (Engine.NextWord(t, i).P("."))
			{
				i = Engine.Next(t, Engine.Next(t, i));
				if (i < t.Count && t[i].P(".")) i = Engine.Next(t, i);
				if (i >= t.Count) break;
				name = t[i].Bare;
			}
			return name;
		}

		bool RunStmt(List<Tok> t, Dictionary<string, object> prms, int done)
		{
			if (t.Count == 0) return true;
			int i1 = Engine.Next(t, 0), i2 = Engine.Next(t, i1);
			string w0 = t[0].T.ToUpperInvariant(), w1 = i1 < t.Count ? t[i1].T.ToUpperInvariant() : "", w2 = i2 < t.Count ? t[i2].T.ToUpperInvariant() : "";
			switch (w0)
			{
				case "IF": return RunIf(t, prms, done);
				case "BEGIN":
					if (w1 == "TRAN" || w1 == "TRANSACTION" || w1 == "DISTRIBUTED") return Ok(Begin(), done);
					if (w1 == "TRY") return Unsupported("BEGIN TRY", done);
					int end = t.FindLastIndex(x => x.Is("END"));
					return RunList(Engine.Split(t.GetRange(1, Math.Max(0, end - 1))), prms, done);
				case "COMMIT": return Ok(Commit(), done);
				case "ROLLBACK": return Ok(Rollback(), done);
				// These statements are accepted and do nothing. SET options change no behaviour,
				// PRINT sends no message, and RETURN does not end the batch, so the statements
				// after it still run, unlike SQL Server.
				case "SAVE": case "SET": case "GRANT": case "DENY": case "REVOKE": case "DBCC": case "CHECKPOINT": case "PRINT": case "RETURN": case "ENABLE": case "DISABLE":
					return NoOp(done);
				case "USE":
					string old = Db, err = OpenDb(t[i1].Bare);
					if (err != null) return Error(911, err, done);
					W.EnvChange(1, Db, old);
					return NoOp(done);
				case "TRUNCATE":
					// TRUNCATE becomes DELETE, which leaves an AUTOINCREMENT counter where it is,
					// so new identity values continue after the old ones. SQL Server's TRUNCATE
					// resets the identity to its seed.
					return RunSql("DELETE FROM " + Engine.Rewrite(t.Skip(i2).ToList(), this), prms, done);
				case "EXEC": case "EXECUTE": return RunExec(t, i1, prms, done);
				case "BACKUP":
					if (w1 != "DATABASE") return Unsupported("BACKUP " + w1, done);
					return Backup(t[i2].Bare, Disk(t, prms), done);
				case "RESTORE":
					if (w1 != "DATABASE" && w1 != "VERIFYONLY") return Unsupported("RESTORE " + w1, done);
					return Restore(w1 == "DATABASE" ? t[i2].Bare : null, Disk(t, prms), done);
				case "CREATE":
					switch (w1)
					{
						case "DATABASE":
							string dbName = t[i2].Bare;
							if (File.Exists(FilePath(dbName))) return Error(1801, $"Database '{dbName}' already exists. Choose a different database name.", done);
							using (var c = new SqliteConnection("Data Source=" + FilePath(dbName) + ";Version=3;Journal Mode=Wal")) c.Open();
							return NoOp(done);
						case "TABLE": return RunSql(Engine.CreateTable(Engine.Rewrite(t, this, true)), prms, done);
						// CREATE LOGIN, USER, ROLE, SCHEMA, STATISTICS and FULLTEXT succeed
						// without creating anything.
						case "LOGIN": case "USER": case "ROLE": case "SCHEMA": case "STATISTICS": case "FULLTEXT": return NoOp(done);
						case "PROCEDURE": case "PROC": case "TRIGGER": case "FUNCTION": case "TYPE": case "SYNONYM": case "ASSEMBLY":
							return Unsupported("CREATE " + w1, done);
						default: return Run(t, prms, done);
					}
				case "ALTER":
					switch (w1)
					{
						case "TABLE": return AlterTable(t, i2, prms, done);
						case "VIEW":
							int vi = i2;
							string view = ObjName(t, ref vi);
							if (!RunSql("DROP VIEW IF EXISTS [" + view + "]", prms, done)) return false;
							return Run(new List<Tok> { new Tok('w', "CREATE") }.Concat(t.Skip(1)).ToList(), prms, done);
						case "PROCEDURE": case "PROC": case "TRIGGER": case "FUNCTION": return Unsupported("ALTER " + w1, done);
						// Any other ALTER, such as ALTER DATABASE, ALTER INDEX or ALTER LOGIN,
						// succeeds without changing anything.
						default: return NoOp(done);
					}
				case "DROP":
					switch (w1)
					{
						case "TABLE": case "VIEW": case "TRIGGER": return Run(t, prms, done);
						case "INDEX":
							int ii = i2;
							bool ifExists = t[ii].Is("IF");
							if (ifExists) ii = Engine.Next(t, Engine.Next(t, ii));
							return RunSql("DROP INDEX IF EXISTS [" + ObjName(t, ref ii) + "]", prms, done);
						// DROP DATABASE, DROP PROCEDURE, DROP LOGIN and every other DROP form not
						// handled above succeed and remove nothing, even for an object that does
						// not exist. SQL Server reports an error for a missing object unless IF
						// EXISTS is given.
						default: return NoOp(done);
					}
				case "DECLARE": case "WHILE": case "OPEN": case "FETCH": case "CLOSE": case "DEALLOCATE": case "RAISERROR": case "THROW":
				case "GOTO": case "WAITFOR": case "MERGE": case "BULK":
					return Unsupported(w0, done);
				default:
					if (t.Any(x => x.Is("CURSOR"))) return Unsupported("CURSOR", done);
					return Run(t, prms, done);
			}
		}

		/// <summary>The file of DISK = 'file' or DISK = @parameter.</summary>
		static string Disk(List<Tok> t, Dictionary<string, object> prms)
		{
			var disk = t.SkipWhile(x => !x.Is("DISK")).Skip(1).FirstOrDefault(x => x.K != ' ' && !x.P("="));
			return disk == null ? null : disk.K == 's' ? disk.Bare : prms.TryGetValue(disk.T, out var v) ? v as string : null;
		}

		/// <summary>BACKUP DATABASE name TO DISK = file: the database's SQLite file written whole to the file (VACUUM INTO), replacing it.</summary>
		bool Backup(string db, string file, int done)
		{
			if (!File.Exists(FilePath(db))) return Error(911, $"Database '{db}' does not exist. Make sure that the name is entered correctly.", done);
			try
			{
				// The backup file is replaced on every BACKUP, whereas SQL Server's default
				// (NOINIT) appends the backup set to an existing media file.
				File.Delete(file);
				using (var c = new SqliteConnection("Data Source=" + FilePath(db) + ";Version=3;Journal Mode=Wal;Default Timeout=30"))
				using (var cmd = c.CreateCommand())
				{
					c.Open();
					cmd.CommandText = "VACUUM INTO @p0";
					cmd.Parameters.Add(new SqliteParameter("@p0", file));
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception e) when (e is SqliteException || e is IOException || e is ArgumentException || e is UnauthorizedAccessException)
			{
				return Error(3201, $"Cannot open backup device '{file}'. {e.Message}", done);
			}
			return NoOp(done);
		}

		/// <summary>
		/// RESTORE VERIFYONLY FROM DISK = file (db null) checks that the file is such a SQLite copy; RESTORE DATABASE name FROM
		/// DISK = file [WITH REPLACE, ...] puts the copy's tables (with their rows), indexes, views and triggers in place of the
		/// database's own in one write transaction, so the connections other sessions keep open see the restored content.
		/// </summary>
		bool Restore(string db, string file, int done)
		{
			// Only the DISK value is read from the statement. WITH options such as MOVE, FILE or
			// REPLACE are not read.
			string what = db == null ? "VERIFY DATABASE" : "RESTORE DATABASE";
			if (!File.Exists(file)) return Error(3201, $"Cannot open backup device '{file}'. Operating system error 2(The system cannot find the file specified.).", done);
			try
			{
				using (var c = new SqliteConnection("Data Source=" + (db == null ? ":memory:" : FilePath(db)) + ";Version=3;Journal Mode=Wal;Default Timeout=30"))
				{
					c.Open();
					List<object[]> Rows(string sql, object p = null)
					{
						using (var cmd = c.CreateCommand())
						{
							cmd.CommandText = sql;
							if (p != null) cmd.Parameters.Add(new SqliteParameter("@p0", p));
							using (var rd = cmd.ExecuteReader())
							{
								var rows = new List<object[]>();
								while (rd.Read()) rows.Add(Enumerable.Range(0, rd.FieldCount).Select(rd.GetValue).ToArray());
								return rows;
							}
						}
					}
					Rows("ATTACH @p0 AS standin_backup", file);
					if (!"ok".Equals(Rows("PRAGMA standin_backup.quick_check")[0][0])) return Error(3013, what + " is terminating abnormally.", done);
					if (db == null) return NoOp(done);
					string Name(object name) => "\"" + ((string)name).Replace("\"", "\"\"") + "\"";
					using (var tx = c.BeginTransaction())
					{
						foreach (var o in Rows("SELECT type, name FROM main.sqlite_master WHERE type IN ('trigger', 'view', 'table') AND name NOT LIKE 'sqlite%' ORDER BY type = 'table'"))
							Rows("DROP " + o[0] + " " + Name(o[1]));
						foreach (var o in Rows("SELECT type, name, sql FROM standin_backup.sqlite_master WHERE sql IS NOT NULL AND name NOT LIKE 'sqlite%' ORDER BY type <> 'table', rowid"))
						{
							Rows((string)o[2]);
							if ((string)o[0] == "table") Rows("INSERT INTO main." + Name(o[1]) + " SELECT * FROM standin_backup." + Name(o[1]));
						}
						if (Rows("SELECT 1 FROM standin_backup.sqlite_master WHERE name = 'sqlite_sequence'").Count > 0)
						{
							Rows("DELETE FROM main.sqlite_sequence");
							Rows("INSERT INTO main.sqlite_sequence SELECT * FROM standin_backup.sqlite_sequence");
						}
						tx.Commit();
					}
				}
			}
			catch (SqliteException e)
			{
				return Error(3013, $"{what} is terminating abnormally. {e.Message}", done);
			}
			return NoOp(done);
		}

		bool AlterTable(List<Tok> t, int i, Dictionary<string, object> prms, int done)
		{
			string table = ObjName(t, ref i);
			int a = Engine.Next(t, i), b = Engine.Next(t, a);
			if (a >= t.Count) return NoOp(done);
			var op = t[a];
			var rest = t.Skip(b).ToList();
			if (op.Is("ADD") && !(b < t.Count && t[b].Is("CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK", "DEFAULT", "INDEX")))
			{
				foreach (var def in Engine.Args(new List<Tok> { new Tok('p', "(") }.Concat(rest).Concat(new[] { new Tok('p', ")") }).ToList(), 0, out _))
				{
					string d = Engine.Rewrite(Engine.Trim(def), this, true);
					// Without a DEFAULT, NOT NULL is stripped from an added column, so the column
					// accepts nulls. SQL Server keeps such a column NOT NULL and fails the ALTER
					// on a table that already has rows.
					if (!Regex.IsMatch(d, @"\bDEFAULT\b", RegexOptions.IgnoreCase)) d = Regex.Replace(d, @"\bNOT\s+NULL\b", "", RegexOptions.IgnoreCase);
					if (!RunSql("ALTER TABLE [" + table + "] ADD COLUMN " + d, prms, done)) return false;
				}
				return true;
			}
			if (op.Is("DROP") && !(b < t.Count && t[b].Is("CONSTRAINT", "INDEX")))
			{
				var cols = rest.Where(x => x.Name && !x.Is("COLUMN", "IF", "EXISTS")).ToList();
				foreach (var c in cols)
					if (!RunSql("ALTER TABLE [" + table + "] DROP COLUMN [" + c.Bare + "]", prms, done)) return false;
				return true;
			}
			// ALTER COLUMN, adding or dropping constraints and indexes, and every other ALTER
			// TABLE form succeed without changing the table.
			return NoOp(done);
		}

		/// <summary>IF cond stmt|BEGIN..END [ELSE stmt|BEGIN..END]: the condition is evaluated by SQLite.</summary>
		bool RunIf(List<Tok> t, Dictionary<string, object> prms, int done)
		{
			int j = Engine.Next(t, 0), depth = 0, start = j;
			for (; j < t.Count; j++)
			{
				if (t[j].P("(")) depth++;
				else if (t[j].P(")")) depth--;
				else if (depth == 0 && j > start && StmtWords.Any(w => t[j].Is(w))) break;
			}
			if (j >= t.Count) return Error(102, "Incorrect syntax near the end of the IF statement.", done);
			string cond = Engine.Rewrite(t.GetRange(start, j - start), this);
			bool yes;
			try
			{
				using (var cmd = Command("SELECT CASE WHEN " + cond + " THEN 1 ELSE 0 END", prms)) yes = System.Convert.ToInt64(cmd.ExecuteScalar()) == 1;
			}
			catch (Exception e) when (e is SqliteException || e is ProcException)
			{
				var (n, m) = Engine.MapError(e, Db);
				return Error(n, m, done);
			}
			int k = j, blk = 0;
			depth = 0;
			for (; k < t.Count; k++)
			{
				if (t[k].P("(")) depth++;
				else if (t[k].P(")")) depth--;
				else if (t[k].Is("BEGIN") && !Engine.NextWord(t, k).Is("TRAN", "TRANSACTION") || t[k].Is("CASE")) blk++;
				else if (t[k].Is("END")) blk--;
				else if (t[k].Is("ELSE") && depth == 0 && blk == 0) break;
			}
			var body = Engine.Trim(t.GetRange(j, k - j));
			var other = k < t.Count ? Engine.Trim(t.Skip(k + 1).ToList()) : new List<Tok>();
			var run = yes ? body : other;
			return run.Count == 0 ? NoOp(done) : RunStmt(run, prms, done);
		}

		/// <summary>EXEC('...' + ...) runs the text; EXEC name @a = value, ... calls a registered procedure.</summary>
		bool RunExec(List<Tok> t, int i, Dictionary<string, object> prms, int done)
		{
			if (i >= t.Count) return NoOp(done);
			if (t[i].P("("))
			{
				int close = Engine.Close(t, i);
				string text = "";
				foreach (var x in t.GetRange(i + 1, close - i - 1).Where(x => x.K != ' ' && !x.P("+")))
				{
					if (x.K == 's') text += x.Bare;
					else if (x.K == 'w' && x.T.StartsWith("@") && prms.TryGetValue(x.T, out var v)) text += v as string;
					else return Unsupported("EXEC(" + x.T + ")", done);
				}
				return RunText(text, prms, done);
			}
			// In EXEC @r = proc the target variable is skipped and never receives the return
			// status, as it would in SQL Server.
			if (t[i].T.StartsWith("@") && Engine.NextWord(t, i).P("=")) i = Engine.Next(t, Engine.Next(t, i));
			string name = ObjName(t, ref i);
			var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			var rest = t.Skip(i + 1).ToList();
			if (rest.Any(x => x.K != ' '))
			{
				int pos = 0;
				foreach (var raw in Engine.Args(new List<Tok> { new Tok('p', "(") }.Concat(rest).Concat(new[] { new Tok('p', ")") }).ToList(), 0, out _))
				{
					// OUTPUT markers are dropped, so output parameters get no values back from the
					// procedure.
					var a = raw.Where(x => x.K != ' ' && !x.Is("OUTPUT", "OUT")).ToList();
					string key = "#" + pos++;
					if (a.Count >= 2 && a[0].T.StartsWith("@") && a[1].P("=")) { key = a[0].T.TrimStart('@'); a = a.Skip(2).ToList(); }
					if (a.Count == 0 || a[0].Is("DEFAULT")) continue;
					object v;
					if (a.Count == 1 && a[0].K == 's') v = a[0].Bare;
					else if (a.Count == 1 && a[0].Is("NULL")) v = DBNull.Value;
					else if (a.Count == 1 && a[0].K == 'w' && a[0].T.StartsWith("@")) v = prms.TryGetValue(a[0].T, out var pv) ? pv : DBNull.Value;
					else if (a.Count <= 2 && a.Last().K == 'n')
					{
						string num = string.Concat(a.Select(x => x.T));
						v = long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? (object)l : double.Parse(num, CultureInfo.InvariantCulture);
					}
					else return Unsupported("EXEC " + name + " " + Engine.Text(raw).Trim(), done);
					args[key] = v;
				}
			}
			string lower = name.ToLowerInvariant();
			// These configuration procedures succeed without doing anything.
			if (lower == "sp_procoption" || lower.StartsWith("sp_add") || lower.StartsWith("sp_drop") || lower == "sp_grantdbaccess" || lower == "sp_changedbowner"
				|| lower == "sp_configure" || lower == "sp_dboption" || lower == "sp_defaultdb")
				return NoOp(done);
			if (lower == "sp_executesql")
			{
				var inner = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				foreach (var kv in args.Where(kv => !kv.Key.StartsWith("#"))) inner["@" + kv.Key] = kv.Value;
				// sp_executesql uses only its statement text and its named arguments. The
				// parameter declaration list, the second positional argument, is not read, so its
				// parameter types are never applied.
				return RunText(args.TryGetValue("#0", out var stmt) ? stmt as string ?? "" : "", inner, done);
			}
			var result = RunProc(name, args);
			if (result == null) { W.Done(done, 0x03, 0); return false; }
			return NoOp(done);
		}

		/// <summary>Runs a registered procedure; writes the ERROR token and returns null when it fails.</summary>
		public int? RunProc(string name, Dictionary<string, object> args)
		{
			string key = name.Split('.').Last().Trim('[', ']');
			// Procedures are handlers in Procs.All, looked up by name with schema prefixes cut
			// off. CREATE PROCEDURE is refused, so T-SQL procedures cannot be added the way SQL
			// Server allows.
			if (!Procs.All.TryGetValue(key, out var handler))
			{
				W.Message(true, 2812, $"Could not find stored procedure '{name}'.", 16);
				return null;
			}
			Current = this;
			try
			{
				return handler(this, args);
			}
			catch (Exception e) when (e is SqliteException || e is ProcException || e is InvalidCastException || e is FormatException)
			{
				var (n, m) = e is ProcException pe ? (pe.Number, pe.Message) : Engine.MapError(e, Db);
				W.Message(true, n, m, 16, 1, key);
				return null;
			}
		}
	}
}
