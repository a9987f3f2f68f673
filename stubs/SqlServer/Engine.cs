// Stand-in for SQL Server for local runs and tests; it is NOT SQL Server (see Tds.cs for its limits).
// T-SQL statements are rewritten token by token (string literals untouched) and run on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	class Tok
	{
		public char K; public string T;
		public Tok(char k, string t) { K = k; T = t; }
		public bool Is(params string[] w) => K == 'w' && w.Any(x => x.Equals(T, StringComparison.OrdinalIgnoreCase));
		public bool P(string s) => K == 'p' && T == s;
		public bool Name => K == 'w' || K == 'b' || K == 'd';
		public string Bare => K == 'b' || K == 'd' ? T.Substring(1, T.Length - 2) : K == 's' ? T.Substring(1, T.Length - 2).Replace("''", "'") : T;
		public override string ToString() => T;
	}

	static class Engine
	{
		public static Encoding Ansi;
		public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
		const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";
		public const string Version = "Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64) (SQL Server stand-in on SQLite " + "for local runs and tests)";
		static readonly HashSet<string> Schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{ "dbo", "Kunde", "Artikel", "Auslieferung", "Verkauf", "Rechnung", "Versand", "Lieferschein", "Einkauf", "Lager", "Kasse", "Fulfillment", "Amazon", "Ebay", "Shop", "Report", "Global", "Pos" };
		static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
			{ "NOLOCK", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "READUNCOMMITTED", "READCOMMITTED", "TABLOCK", "TABLOCKX", "XLOCK", "PAGLOCK", "SERIALIZABLE",
			  "PAD_INDEX", "FILLFACTOR", "STATISTICS_NORECOMPUTE", "IGNORE_DUP_KEY", "ALLOW_ROW_LOCKS", "ALLOW_PAGE_LOCKS", "DATA_COMPRESSION", "ONLINE", "SORT_IN_TEMPDB", "DROP_EXISTING", "OPTIMIZE_FOR_SEQUENTIAL_KEY", "INDEX" };

		public static void Init()
		{
			try { Ansi = Encoding.GetEncoding(1252); } catch { Ansi = Encoding.GetEncoding(28591); }
			foreach (var t in typeof(Engine).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(SqliteFunction)))) SqliteFunction.RegisterFunction(t);
		}

		// ---------- lexer ----------
		public static List<Tok> Lex(string s)
		{
			var r = new List<Tok>();
			int i = 0, n = s.Length;
			while (i < n)
			{
				char c = s[i];
				int st = i;
				if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; r.Add(new Tok(' ', s.Substring(st, i - st))); }
				else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; r.Add(new Tok(' ', "\n")); }
				else if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; r.Add(new Tok(' ', " ")); }
				else if (c == '\'' || (c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'')
				{
					if (c != '\'') st = ++i;
					for (i++; i < n; i++) if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i++; else break; }
					i = Math.Min(i + 1, n);
					r.Add(new Tok('s', s.Substring(st, i - st)));
				}
				else if (c == '[' || c == '"')
				{
					char close = c == '[' ? ']' : '"';
					for (i++; i < n; i++) if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) i++; else break; }
					i = Math.Min(i + 1, n);
					r.Add(new Tok(c == '[' ? 'b' : 'd', s.Substring(st, i - st)));
				}
				else if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))
				{
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
					r.Add(new Tok('n', s.Substring(st, i - st)));
				}
				else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
				{
					while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
					r.Add(new Tok('w', s.Substring(st, i - st)));
				}
				else
				{
					string two = i + 1 < n ? s.Substring(i, 2) : "";
					i += two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "||" || two == "!<" || two == "!>" ? 2 : 1;
					r.Add(new Tok('p', s.Substring(st, i - st)));
				}
			}
			return r;
		}

		public static string Text(IEnumerable<Tok> t) => string.Concat(t.Select(x => x.T));
		public static List<Tok> Trim(List<Tok> t) => t.SkipWhile(x => x.K == ' ').Reverse().SkipWhile(x => x.K == ' ' || x.P(";")).Reverse().ToList();

		/// <summary>Splits a batch on ';' and GO lines outside parentheses and BEGIN..END/CASE..END blocks.</summary>
		public static List<List<Tok>> Split(List<Tok> t)
		{
			var res = new List<List<Tok>>();
			var cur = new List<Tok>();
			int depth = 0, block = 0;
			for (int i = 0; i < t.Count; i++)
			{
				var x = t[i];
				if (x.P("(")) depth++;
				else if (x.P(")")) depth--;
				else if (x.Is("BEGIN") && !NextWord(t, i).Is("TRAN", "TRANSACTION", "DISTRIBUTED")) block++;
				else if (x.Is("CASE")) block++;
				else if (x.Is("END")) block--;
				// GO ends a statement in this stub as if it were T-SQL. SQL Server itself does not
				// know GO, which its client tools use to split batches, and reports a syntax error
				// if GO reaches it.
				bool go = x.Is("GO") && (i == 0 || t[i - 1].T.Contains("\n")) && (i + 1 >= t.Count || t[i + 1].T.Contains("\n"));
				var first = cur.FirstOrDefault(c => c.K != ' ');
				bool lineStart = first != null && i > 0 && t[i - 1].T.Contains("\n") && !first.Is("IF", "ELSE")
					&& (x.Is("SET", "USE", "PRINT", "GRANT", "DECLARE") && !(x.Is("SET") && first.Is("UPDATE"))
						|| first.Is("SET", "USE", "PRINT", "GRANT", "DROP", "TRUNCATE", "EXEC", "EXECUTE") && x.Is("SELECT", "INSERT", "UPDATE", "DELETE", "EXEC", "EXECUTE", "IF", "CREATE", "ALTER", "DROP", "TRUNCATE", "WITH", "BEGIN", "COMMIT", "ROLLBACK"));
				if ((x.P(";") || go || lineStart) && depth == 0 && block <= 0)
				{
					if (Trim(cur).Count > 0) res.Add(Trim(cur));
					cur = new List<Tok>();
					if (!lineStart) continue;
				}
				cur.Add(x);
			}
			if (Trim(cur).Count > 0) res.Add(Trim(cur));
			return res;
		}

		public static Tok NextWord(List<Tok> t, int i)
		{
			for (i++; i < t.Count; i++) if (t[i].K != ' ') return t[i];
			return new Tok(' ', "");
		}

		public static int Next(List<Tok> t, int i)
		{
			for (i++; i < t.Count; i++) if (t[i].K != ' ') return i;
			return t.Count;
		}

		/// <summary>Index of the ')' closing the '(' at open.</summary>
		public static int Close(List<Tok> t, int open)
		{
			int d = 0;
			for (int i = open; i < t.Count; i++)
			{
				if (t[i].P("(")) d++;
				else if (t[i].P(")") && --d == 0) return i;
			}
			return t.Count - 1;
		}

		/// <summary>Argument ranges [from, to) of the call whose '(' is at open.</summary>
		public static List<List<Tok>> Args(List<Tok> t, int open, out int close)
		{
			close = Close(t, open);
			var res = new List<List<Tok>> { new List<Tok>() };
			int d = 0;
			for (int i = open + 1; i < close; i++)
			{
				if (t[i].P("(")) d++;
				else if (t[i].P(")")) d--;
				if (t[i].P(",") && d == 0) res.Add(new List<Tok>());
				else res[res.Count - 1].Add(t[i]);
			}
			return res;
		}

		/// <summary>(SELECT expr FROM ... FOR XML PATH('')) joins the rows' values into one text: group_concat over the subquery.</summary>
		static bool XmlPathConcat(List<Tok> t, int open, Session s, StringBuilder sb, out int close)
		{
			close = Close(t, open);
			int from = -1, d = 0;
			for (int k = Next(t, open) + 1; k < close; k++)
			{
				if (t[k].P("(")) d++;
				else if (t[k].P(")")) d--;
				else if (d == 0 && from < 0 && t[k].Is("FROM")) from = k;
				else if (d == 0 && from > 0 && t[k].Is("FOR") && NextWord(t, k).Is("XML"))
				{
					int select = Next(t, open);
					sb.Append("(SELECT group_concat(v, '') FROM (SELECT ").Append(Rewrite(t.GetRange(select + 1, from - select - 1), s))
						.Append(" AS v ").Append(Rewrite(t.GetRange(from, k - from), s)).Append("))");
					return true;
				}
			}
			return false;
		}

		// ---------- T-SQL -> SQLite ----------
		public static string Rewrite(List<Tok> t, Session s, bool ddl = false)
		{
			var sb = new StringBuilder();
			var limits = new Stack<string>();
			limits.Push(null);
			for (int i = 0; i < t.Count; i++)
			{
				var x = t[i];
				int j = Next(t, i);
				var nx = j < t.Count ? t[j] : new Tok(' ', "");
				// Lock and index hints are dropped, so NOLOCK, UPDLOCK, HOLDLOCK and the like
				// change nothing in this stub, whereas SQL Server honours them.
				if (x.Is("WITH") && nx.P("(") && Hints.Contains(NextWord(t, j).T)) { i = Close(t, j); continue; }
				if (x.P("(") && NextWord(t, i).Is("NOLOCK")) { i = Close(t, i); continue; }
				// Database prefixes and the listed schema prefixes are dropped, so dbo.T, Kunde.T
				// and otherdb.dbo.T all name the one table T of the open SQLite file, where SQL
				// Server keeps them apart. Names under sys and INFORMATION_SCHEMA become the
				// catalogue views sys_X and INFORMATION_SCHEMA_X.
				if (x.Name && nx.P(".") && j + 1 < t.Count)
				{
					int k = Next(t, j);
					if (k < t.Count && t[k].P(".")) { i = k; continue; }
					int k2 = k < t.Count ? Next(t, k) : t.Count;
					if (k < t.Count && t[k].Name && k2 < t.Count && t[k2].P(".") && NextWord(t, k2).Name && !x.Bare.Equals("sys", StringComparison.OrdinalIgnoreCase)) { i = j; continue; }
					if (x.Bare.Equals("sys", StringComparison.OrdinalIgnoreCase) || x.Bare.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
					{
						sb.Append(x.Bare).Append('_').Append(t[k].Bare);
						i = k;
						continue;
					}
					if (Schemas.Contains(x.Bare) && k < t.Count && t[k].Name) { i = j; continue; }
				}
				if (x.Is("TOP") && (nx.K == 'n' || nx.P("(")))
				{
					string lim = nx.K == 'n' ? nx.T : Rewrite(t.GetRange(j + 1, Close(t, j) - j - 1), s);
					i = nx.K == 'n' ? j : Close(t, j);
					// TOP n PERCENT sets no limit at all, so every row comes back, where SQL
					// Server returns only that share of the rows.
					if (NextWord(t, i).Is("PERCENT")) { i = Next(t, i); lim = null; }
					limits.Pop(); limits.Push(lim);
					continue;
				}
				if (x.Is("OFFSET") && NextWord(t, j).Is("ROW", "ROWS"))
				{
					int k = Next(t, Next(t, j));
					string fetch = "-1";
					if (k < t.Count && t[k].Is("FETCH") && Next(t, Next(t, k)) < t.Count)
					{
						int m = Next(t, Next(t, k));
						fetch = t[m].T;
						k = Next(t, Next(t, Next(t, m)));
					}
					sb.Append("LIMIT ").Append(fetch).Append(" OFFSET ").Append(nx.T).Append(' ');
					i = k - 1;
					continue;
				}
				if (x.P("(") && NextWord(t, i).Is("SELECT") && XmlPathConcat(t, i, s, sb, out int end)) { i = end; continue; }
				if (x.P("(")) { limits.Push(null); sb.Append('('); continue; }
				if (x.P(")"))
				{
					string lim = limits.Count > 1 ? limits.Pop() : null;
					if (lim != null) sb.Append(" LIMIT ").Append(lim);
					sb.Append(')');
					continue;
				}
				if (x.K == 'w' && nx.P("("))
				{
					string f = x.T.ToUpperInvariant();
					if (f == "GETDATE" || f == "SYSDATETIME" || f == "GETUTCDATE" || f == "SCOPE_IDENTITY")
					{
						sb.Append(f == "GETUTCDATE" ? "(strftime('%Y-%m-%d %H:%M:%f','now'))" : f == "SCOPE_IDENTITY" ? "last_insert_rowid()" : Now);
						i = Close(t, j);
						continue;
					}
					// LEN maps to length, which counts trailing spaces that SQL Server's LEN
					// leaves out: 'ab  ' gives 4 here and 2 there.
					var map = f == "ISNULL" ? "ifnull" : f == "LEN" ? "length" : f == "SUBSTRING" ? "substr" : f == "COUNT_BIG" ? "count" : null;
					if (map != null) { sb.Append(map); continue; }
					if (f == "STUFF" || f == "CHARINDEX" || f == "DATEADD" || f == "DATEDIFF" || f == "CONVERT" || f == "CAST" || f == "LEFT" || f == "RIGHT")
					{
						var a = Args(t, j, out int close).Select(g => Rewrite(g, s, ddl).Trim()).ToList();
						string unit = a[0].Trim('[', ']', '\'').ToLowerInvariant();
						switch (f)
						{
							case "CHARINDEX": sb.Append(a.Count == 2 ? $"instr({a[1]}, {a[0]})" : $"(instr(substr({a[1]}, {a[2]}), {a[0]}) + ({a[2]}) - 1)"); break;
							case "STUFF": sb.Append($"(substr({a[0]}, 1, ({a[1]}) - 1) || {a[3]} || substr({a[0]}, ({a[1]}) + ({a[2]})))"); break;
							case "LEFT": sb.Append($"substr({a[0]}, 1, {a[1]})"); break;
							case "RIGHT": sb.Append($"substr({a[0]}, -({a[1]}))"); break;
							case "DATEADD": sb.Append(DateAdd(unit, a[1], a[2])); break;
							case "DATEDIFF": sb.Append(DateDiff(unit, a[1], a[2])); break;
							case "CONVERT": sb.Append(Cast(a[1], a[0])); break;
							case "CAST":
								var m = Regex.Match(a[0], @"^(.*)\s+AS\s+(.+)$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
								sb.Append(m.Success ? Cast(m.Groups[1].Value, m.Groups[2].Value) : "CAST(" + a[0] + ")");
								break;
						}
						i = close;
						continue;
					}
				}
				if (x.Is("VARCHAR", "NVARCHAR", "VARBINARY") && nx.P("(") && NextWord(t, j).Is("MAX"))
				{
					sb.Append(x.Is("VARBINARY") ? "BLOB" : "TEXT");
					i = Close(t, j);
					if (ddl) sb.Append(" COLLATE NOCASE");
					continue;
				}
				if (ddl && x.Is("VARCHAR", "NVARCHAR", "CHAR", "NCHAR", "TEXT", "NTEXT", "SYSNAME"))
				{
					sb.Append(x.T);
					if (nx.P("(")) { sb.Append(Text(t.GetRange(i + 1, Close(t, j) - i))); i = Close(t, j); }
					sb.Append(" COLLATE NOCASE");
					continue;
				}
				if (x.Is("INCLUDE") && nx.P("(")) { i = Close(t, j); continue; }
				if (x.Is("CLUSTERED", "NONCLUSTERED")) continue;
				if (x.Is("ON", "TEXTIMAGE_ON") && (nx.Is("PRIMARY") || nx.K == 'b' && nx.Bare.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))) { i = j; continue; }
				if (x.K == 'w' && x.T.StartsWith("@@"))
				{
					string v = x.T.ToUpperInvariant();
					// @@ROWCOUNT becomes changes(), which counts only the rows written by the last
					// INSERT, UPDATE or DELETE, not the rows a SELECT returned as in SQL Server.
					// @@ERROR is always 0, @@TRANCOUNT is at most 1 however deeply transactions
					// nest, and @@VERSION and @@SERVERNAME are fixed texts.
					sb.Append(v == "@@VERSION" ? "'" + Version + "'" : v == "@@IDENTITY" ? "last_insert_rowid()" : v == "@@ROWCOUNT" ? "changes()"
						: v == "@@TRANCOUNT" ? (s != null && s.InTx ? "1" : "0") : v == "@@SPID" ? (s?.Spid ?? 0).ToString() : v == "@@SERVERNAME" ? "'STANDIN'" : v == "@@ERROR" ? "0" : x.T);
					continue;
				}
				// '+' becomes string concatenation only next to a string literal. Between two
				// columns or variables it stays '+', which SQLite treats as numeric addition, so
				// two text values 'a' and 'b' give 0 instead of SQL Server's 'ab'.
				if (x.P("+") && (PrevTok(t, i).K == 's' || nx.K == 's')) { sb.Append("||"); continue; }
				sb.Append(x.T);
			}
			if (limits.Count > 0 && limits.Peek() != null) sb.Append(" LIMIT ").Append(limits.Peek());
			return sb.ToString();
		}

		static Tok PrevTok(List<Tok> t, int i)
		{
			for (i--; i >= 0; i--) if (t[i].K != ' ') return t[i];
			return new Tok(' ', "");
		}

		static string DateAdd(string unit, string n, string d)
		{
			string u = unit == "day" || unit == "dd" || unit == "d" || unit == "dayofyear" || unit == "dy" || unit == "y" || unit == "weekday" || unit == "dw" ? "days"
				: unit == "hour" || unit == "hh" ? "hours" : unit == "minute" || unit == "mi" || unit == "n" ? "minutes" : unit == "second" || unit == "ss" || unit == "s" ? "seconds"
				: unit == "month" || unit == "mm" || unit == "m" ? "months" : unit == "year" || unit == "yy" || unit == "yyyy" ? "years" : null;
			string amount = u != null ? $"({n})" : unit == "week" || unit == "wk" || unit == "ww" ? $"(({n})*7)" : unit == "quarter" || unit == "qq" || unit == "q" ? $"(({n})*3)" : $"(({n})/1000.0)";
			u = u ?? (unit.StartsWith("w") ? "days" : unit.StartsWith("q") ? "months" : "seconds");
			return $"strftime('%Y-%m-%d %H:%M:%f', {d}, {amount}||' {u}')";
		}

		static string DateDiff(string unit, string a, string b)
		{
			switch (unit)
			{
				case "year": case "yy": case "yyyy": return $"(CAST(strftime('%Y',{b}) AS INTEGER)-CAST(strftime('%Y',{a}) AS INTEGER))";
				case "month": case "mm": case "m": return $"((CAST(strftime('%Y',{b}) AS INTEGER)-CAST(strftime('%Y',{a}) AS INTEGER))*12+CAST(strftime('%m',{b}) AS INTEGER)-CAST(strftime('%m',{a}) AS INTEGER))";
				case "hour": case "hh": return $"CAST(round((julianday(strftime('%Y-%m-%d %H:00',{b}))-julianday(strftime('%Y-%m-%d %H:00',{a})))*24) AS INTEGER)";
				case "minute": case "mi": case "n": return $"CAST(round((julianday(strftime('%Y-%m-%d %H:%M',{b}))-julianday(strftime('%Y-%m-%d %H:%M',{a})))*1440) AS INTEGER)";
				case "second": case "ss": case "s": return $"CAST(round((julianday({b})-julianday({a}))*86400) AS INTEGER)";
				// Any other unit, including week, quarter and millisecond, counts whole days,
				// unlike SQL Server, which counts boundaries of the given unit.
				default: return $"CAST(julianday(date({b}))-julianday(date({a})) AS INTEGER)";
			}
		}

		static string Cast(string e, string type)
		{
			string ty = type.Trim().ToUpperInvariant();
			if (ty.StartsWith("DATETIME") || ty == "SMALLDATETIME") return $"strftime('%Y-%m-%d %H:%M:%f', {e})";
			if (ty == "DATE") return $"strftime('%Y-%m-%d 00:00:00.000', {e})";
			if (ty == "BIT" || ty.Contains("INT")) return $"CAST({e} AS INTEGER)";
			if (ty.Contains("CHAR") || ty == "TEXT" || ty == "SYSNAME" || ty == "UNIQUEIDENTIFIER") return $"CAST({e} AS TEXT)";
			if (ty.Contains("BINARY")) return $"CAST({e} AS BLOB)";
			if (ty.StartsWith("FLOAT") || ty == "REAL") return $"CAST({e} AS REAL)";
			// DECIMAL, NUMERIC and MONEY casts become NUMERIC affinity, which keeps no declared
			// scale. CAST(1.005 AS DECIMAL(10,2)) therefore stays 1.005 instead of being rounded
			// to two places as in SQL Server.
			return $"CAST({e} AS NUMERIC)";
		}

		/// <summary>CREATE TABLE: IDENTITY columns become INTEGER PRIMARY KEY AUTOINCREMENT where the key allows it.</summary>
		public static string CreateTable(string sql)
		{
			var o = RegexOptions.IgnoreCase;
			var id = Regex.Match(sql, @"(\[[^\]]+\]|""[^""]+""|\w+)\s+\w+(\s*\(\s*\d+\s*(,\s*\d+\s*)?\))?((?:\s+(?:PRIMARY\s+KEY|NOT\s+NULL|NULL))*)\s+IDENTITY\b\s*(\(\s*-?\d+\s*,\s*-?\d+\s*\))?", o);
			if (!id.Success) return sql;
			string col = id.Groups[1].Value.Trim('[', ']', '"');
			var pk = Regex.Match(sql, @",?\s*(CONSTRAINT\s+(\[[^\]]+\]|\w+)\s+)?PRIMARY\s+KEY\s*\(([^)]*)\)", o);
			if (pk.Success)
			{
				var cols = pk.Groups[3].Value.Split(',').Select(c => Regex.Replace(c, @"\s+(ASC|DESC)\s*$", "", o).Trim().Trim('[', ']', '"')).ToList();
				// When the primary key is not this column alone, IDENTITY is simply removed, so
				// the column gets no generated values at all, unlike SQL Server.
				if (cols.Count != 1 || !cols[0].Equals(col, StringComparison.OrdinalIgnoreCase))
					return sql.Replace(id.Value, Regex.Replace(id.Value, @"\s+IDENTITY\b\s*(\([^)]*\))?", "", o));
				sql = sql.Remove(pk.Index, pk.Length);
			}
			// The IDENTITY seed and increment are dropped. AUTOINCREMENT numbers from one above
			// the largest key used, so IDENTITY(1000,1) on an empty table starts at 1 and a step
			// other than 1 is lost. Only the first IDENTITY column found is handled.
			sql = sql.Replace(id.Value, id.Groups[1].Value + " INTEGER PRIMARY KEY AUTOINCREMENT" + Regex.Replace(id.Groups[4].Value, @"\s+PRIMARY\s+KEY", "", o));
			return Regex.Replace(sql, @"(INTEGER PRIMARY KEY AUTOINCREMENT(\s+(NOT\s+)?NULL)*)\s+PRIMARY\s+KEY", "$1", o);
		}

		// ---------- values ----------
		public static DateTime? ParseDate(string s)
		{
			string[] f = { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF" };
			if (DateTime.TryParseExact(s.Trim(), f, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d)) return d;
			return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : (DateTime?)null;
		}

		/// <summary>A parameter value as SQLite keeps it.</summary>
		public static object ToDb(object v)
		{
			switch (v)
			{
				case null: return DBNull.Value;
				case DateTime d: return d.ToString(DateFormat, CultureInfo.InvariantCulture);
				case bool b: return b ? 1L : 0L;
				// decimal values are stored as double, so digits beyond double precision are lost,
				// which SQL Server's decimal keeps.
				case decimal m: return (double)m;
				case float f: return (double)f;
				case int i: return (long)i;
				case short sh: return (long)sh;
				case byte by: return (long)by;
				case Guid g: return g.ToString();
				default: return v;
			}
		}

		/// <summary>Converts a SQLite value to the CLR type of the TDS type; null when it does not convert.</summary>
		public static object Convert(object v, TypeInfo t)
		{
			var ci = CultureInfo.InvariantCulture;
			try
			{
				switch (t.Kind)
				{
					case 'i':
						if (v is string si) return long.TryParse(si, NumberStyles.Integer, ci, out var l) ? l : double.TryParse(si, NumberStyles.Float, ci, out var dd) ? (object)(long)dd : null;
						if (v is DateTime || v is byte[]) return null;
						return System.Convert.ToInt64(v, ci);
					case 'b':
						if (v is string sb) return sb == "1" || sb.Equals("true", StringComparison.OrdinalIgnoreCase) || sb == "Y";
						if (v is DateTime || v is byte[]) return null;
						return System.Convert.ToDouble(v, ci) != 0;
					case 'f':
						if (v is string sf) return double.TryParse(sf, NumberStyles.Float, ci, out var df) ? (object)df : null;
						if (v is DateTime || v is byte[]) return null;
						return System.Convert.ToDouble(v, ci);
					case 'm':
						if (v is string sm) return decimal.TryParse(sm, NumberStyles.Float, ci, out var dm) ? (object)dm : null;
						if (v is DateTime || v is byte[]) return null;
						return System.Convert.ToDecimal(v, ci);
					case 'd':
						if (v is DateTime) return v;
						return v is string sd ? ParseDate(sd) : null;
					case 'x':
						return v is byte[] ? v : v is string sx ? Encoding.UTF8.GetBytes(sx) : null;
					default:
						switch (v)
						{
							case string s: return s;
							case DateTime d: return d.ToString(DateFormat, ci);
							case byte[] b: return Encoding.UTF8.GetString(b);
							case bool bo: return bo ? "1" : "0";
							case double dv: return dv.ToString("R", ci);
							default: return System.Convert.ToString(v, ci);
						}
				}
			}
			catch
			{
				return null;
			}
		}

		/// <summary>TDS type for a SQLite declared column type; null when there is none.</summary>
		public static TypeInfo FromDecl(string decl)
		{
			if (string.IsNullOrWhiteSpace(decl)) return null;
			string d = decl.ToUpperInvariant();
			if (d.Contains("BIGINT")) return TypeInfo.Int(8);
			if (d.Contains("TINYINT")) return TypeInfo.Int(1);
			if (d.Contains("SMALLINT")) return TypeInfo.Int(2);
			if (d.Contains("INT")) return TypeInfo.Int(4);
			if (d.StartsWith("BIT") || d.StartsWith("BOOL")) return TypeInfo.Bit;
			if (d.Contains("MONEY")) return TypeInfo.Dec(4);
			if (d.StartsWith("DEC") || d.StartsWith("NUMERIC"))
			{
				var m = Regex.Match(d, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
				return TypeInfo.Dec(m.Success ? byte.Parse(m.Groups[1].Value) : (byte)0);
			}
			if (d.Contains("FLOAT") || d.Contains("REAL") || d.Contains("DOUBLE")) return TypeInfo.Float;
			if (d.Contains("DATE") || d.Contains("TIME")) return TypeInfo.Date;
			if (d.Contains("BINARY") || d.Contains("BLOB") || d.Contains("IMAGE")) return TypeInfo.VarBinary;
			if (d.Contains("CHAR") || d.Contains("TEXT") || d.Contains("XML") || d.Contains("CLOB") || d.Contains("UNIQUEIDENTIFIER") || d.Contains("SYSNAME")) return TypeInfo.NVarChar;
			return null;
		}

		/// <summary>Column type from the declared type, widened or inferred from the values read.</summary>
		public static TypeInfo ColumnType(string decl, IEnumerable<object> values)
		{
			var t = FromDecl(decl);
			var vals = values.Where(v => v != null && !(v is DBNull)).ToList();
			if (t != null && t.Kind == 'i')
			{
				long min = 0, max = 0;
				foreach (var v in vals) if (Convert(v, t) is long l) { min = Math.Min(min, l); max = Math.Max(max, l); }
				int len = t.Len;
				if (len < 8 && (min < int.MinValue || max > int.MaxValue)) len = 8;
				else if (len < 4 && (min < short.MinValue || max > short.MaxValue)) len = 4;
				else if (len == 1 && (min < 0 || max > 255)) len = 2;
				return TypeInfo.Int(len);
			}
			if (t != null) return t;
			if (vals.Count == 0) return TypeInfo.NVarChar;
			if (vals.All(v => v is long || v is int || v is short || v is byte))
				return vals.All(v => System.Convert.ToInt64(v) >= int.MinValue && System.Convert.ToInt64(v) <= int.MaxValue) ? TypeInfo.Int(4) : TypeInfo.Int(8);
			if (vals.All(v => v is long || v is int || v is double || v is float)) return TypeInfo.Float;
			if (vals.All(v => v is decimal)) return TypeInfo.Dec(4);
			if (vals.All(v => v is DateTime || v is string d && Regex.IsMatch(d, @"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}$"))) return TypeInfo.Date;
			if (vals.All(v => v is bool)) return TypeInfo.Bit;
			if (vals.All(v => v is byte[])) return TypeInfo.VarBinary;
			return TypeInfo.NVarChar;
		}

		/// <summary>SQL Server number and text for a SQLite error.</summary>
		public static (int, string) MapError(Exception e, string db)
		{
			string m = e.Message;
			Match g;
			if ((g = Regex.Match(m, @"no such table: (?:\w+\.)?(\S+)")).Success) return (208, $"Invalid object name '{g.Groups[1].Value}'.");
			if ((g = Regex.Match(m, @"no such (trigger|view|index): (\S+)")).Success) return (3701, $"Cannot drop the {g.Groups[1].Value} '{g.Groups[2].Value}', because it does not exist or you do not have permission.");
			if ((g = Regex.Match(m, @"no such column: (?:\w+\.)?(\S+)")).Success) return (207, $"Invalid column name '{g.Groups[1].Value}'.");
			// Every unique-key failure is reported as 2627 on a constraint named PK_ plus the
			// table, even one from a unique index. SQL Server reports a unique index failure as
			// 2601 under the index's own name.
			if ((g = Regex.Match(m, @"UNIQUE constraint failed: (\w+)\.")).Success || (g = Regex.Match(m, @"(?:column|columns) .* (?:is|are) not unique|PRIMARY KEY must be unique")).Success)
			{
				string t = g.Groups.Count > 1 ? g.Groups[1].Value : "";
				return (2627, $"Violation of PRIMARY KEY constraint 'PK_{t}'. Cannot insert duplicate key in object 'dbo.{t}'.");
			}
			if ((g = Regex.Match(m, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success || (g = Regex.Match(m, @"(\w+)\.(\w+) may not be NULL")).Success)
				return (515, $"Cannot insert the value NULL into column '{g.Groups[2].Value}', table '{db}.dbo.{g.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
			if ((g = Regex.Match(m, @"near ""([^""]*)"": syntax error")).Success) return (102, $"Incorrect syntax near '{g.Groups[1].Value}'.");
			if ((g = Regex.Match(m, @"(?:table|view|index) (\S+) already exists")).Success) return (2714, $"There is already an object named '{g.Groups[1].Value}' in the database.");
			if ((g = Regex.Match(m, @"duplicate column name: (\S+)")).Success) return (2705, $"Column names in each table must be unique. Column name '{g.Groups[1].Value}' is specified more than once.");
			if ((g = Regex.Match(m, @"no such function: (\S+)")).Success) return (195, $"'{g.Groups[1].Value}' is not a recognized built-in function name.");
			if (m.Contains("Insufficient parameters")) return (137, "Must declare the scalar variable. " + m);
			if (m.Contains("locked") || m.Contains("busy")) return (1222, "Lock request time out period exceeded. " + m);
			return (50000, m.Replace("SQLite error", "").Trim());
		}
	}

	// ---------- functions SQLite lacks ----------
	[SqliteFunction(Name = "OBJECT_ID", Arguments = -1, FuncType = FunctionType.Scalar)]
	class FnObjectId : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			// OBJECT_ID returns the object's name, or null, instead of SQL Server's integer object
			// id, and a second argument giving the object type is ignored.
			string n = System.Convert.ToString(a[0]).Split('.').Last().Trim('[', ']', '"');
			return Session.Current?.ObjectExists(n) == true ? n : null;
		}
	}

	[SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
	class FnNewId : SqliteFunction { public override object Invoke(object[] a) => Guid.NewGuid().ToString().ToUpperInvariant(); }

	[SqliteFunction(Name = "DB_NAME", Arguments = -1, FuncType = FunctionType.Scalar)]
	class FnDbName : SqliteFunction { public override object Invoke(object[] a) => Session.Current?.Db; }

	[SqliteFunction(Name = "SUSER_SNAME", Arguments = -1, FuncType = FunctionType.Scalar)]
	class FnUser : SqliteFunction { public override object Invoke(object[] a) => Session.Current?.User; }

	[SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
	class FnYear : SqliteFunction { public override object Invoke(object[] a) => a[0] is string s ? (object)(long?)Engine.ParseDate(s)?.Year : null; }

	[SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
	class FnMonth : SqliteFunction { public override object Invoke(object[] a) => a[0] is string s ? (object)(long?)Engine.ParseDate(s)?.Month : null; }

	[SqliteFunction(Name = "DAY", Arguments = 1, FuncType = FunctionType.Scalar)]
	class FnDay : SqliteFunction { public override object Invoke(object[] a) => a[0] is string s ? (object)(long?)Engine.ParseDate(s)?.Day : null; }

	[SqliteFunction(Name = "CONCAT", Arguments = -1, FuncType = FunctionType.Scalar)]
	class FnConcat : SqliteFunction
	{
		public override object Invoke(object[] a) => string.Concat(a.Select(x => x is DBNull || x == null ? "" : Engine.Convert(x, TypeInfo.NVarChar)));
	}

	[SqliteFunction(Name = "HASHBYTES", Arguments = 2, FuncType = FunctionType.Scalar)]
	class FnHash : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (a[1] is DBNull) return null;
			// Text is always hashed as UTF-16 bytes. SQL Server does this only for nvarchar and
			// hashes varchar in its single-byte code page, so hashes of varchar text differ.
			var data = a[1] as byte[] ?? Encoding.Unicode.GetBytes(System.Convert.ToString(a[1], CultureInfo.InvariantCulture));
			string alg = System.Convert.ToString(a[0]).ToUpperInvariant();
			// Any algorithm name other than MD5, SHA1 and SHA2_512 hashes with SHA-256, including
			// SHA, MD2 and MD4, which SQL Server runs as their own algorithms.
			HashAlgorithm h = alg == "MD5" ? MD5.Create() : alg == "SHA1" ? SHA1.Create() : alg == "SHA2_512" ? SHA512.Create() : (HashAlgorithm)SHA256.Create();
			return h.ComputeHash(data);
		}
	}
}
