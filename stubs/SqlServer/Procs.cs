// Stand-in for SQL Server for local runs and tests; it is NOT SQL Server (see Tds.cs for its limits).
// The stored procedures the program calls, as C# handlers over the seed tables (wawi-seed.sql). Parameters
// are matched to columns by name (kArtikel also fills tArtikel_kArtikel). Table-valued parameters carry no
// column names on the wire, so their columns are matched by position to the table's columns in seed order
// (key first when the row has as many columns as the table, otherwise the columns after the key).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
	static class Procs
	{
		public delegate int Handler(Session s, Dictionary<string, object> a);
		static readonly object KeyLock = new object();

		public static readonly Dictionary<string, Handler> All = new Dictionary<string, Handler>(StringComparer.OrdinalIgnoreCase)
		{
			["spGetAndUpdatePK"] = GetAndUpdatePk,
			["spGetNextNummer"] = GetNextNummer,
			["spBestellungAnlegen"] = (s, a) => { a["kBestellung"] = InsertFrom(s, "tBestellung", a); return 0; },
			["spBestellungAendern"] = (s, a) => UpdateFrom(s, "tBestellung", a, "kBestellung"),
			["spBestellungLoeschen"] = (s, a) =>
			{
				s.NonQuery("DELETE FROM tReserviert WHERE kBestellung = @p0", Arg(a, "kBestellung"));
				s.NonQuery("DELETE FROM tBestellpos WHERE tBestellung_kBestellung = @p0", Arg(a, "kBestellung"));
				s.NonQuery("DELETE FROM tBestellung WHERE kBestellung = @p0", Arg(a, "kBestellung"));
				return 0;
			},
			["spBestellungEckdatenAktualisieren"] = (s, a) =>
			{
				if (s.Scalar("SELECT 1 FROM tBestellung WHERE kBestellung = @p0", Arg(a, "kBestellung")) == null)
					throw new ProcException(50000, "Bestellung " + Arg(a, "kBestellung") + " nicht gefunden.");
				return 0;
			},
			["spBestellposAnlegen"] = (s, a) => { a["kBestellpos"] = InsertFrom(s, "tBestellpos", a); return 0; },
			["spBestellposAendern"] = (s, a) => UpdateFrom(s, "tBestellpos", a, "kBestellpos"),
			["spBestellposLoeschen"] = (s, a) =>
			{
				s.NonQuery("DELETE FROM tReserviert WHERE kKey = @p0", Arg(a, "kBestellpos"));
				s.NonQuery("DELETE FROM tBestellpos WHERE kBestellPos = @p0", Arg(a, "kBestellpos"));
				return 0;
			},
			["spAddAttribut"] = AddAttribut,
			["spReservierungenInitialisieren"] = Reservierungen,
			["draderel_spFinishMultiWithRetry"] = (s, a) => Finish(s, a, "tArtikelShop", "kArtikel"),
			["draderel_spFinishMultiKatWithRetry"] = (s, a) => Finish(s, a, "tKategorieShop", "kKategorie"),
			["spKundeInsert"] = (s, a) => TvpInsert(s, a, "tKunde"),
			["spKundeUpdate"] = (s, a) => TvpUpdate(s, a, "tKunde"),
			["spKundeDelete"] = (s, a) => TvpDelete(s, a, "tKunde"),
			["spAdresseInsert"] = (s, a) => TvpInsert(s, a, "tAdresse"),
			["spAdresseUpdate"] = (s, a) => TvpUpdate(s, a, "tAdresse"),
			["spAdresseDelete"] = (s, a) => TvpDelete(s, a, "tAdresse"),
			["draderel_spAddOrUpdateProductText"] = ProductText,
			["sp_updatestats"] = (s, a) => { s.NonQuery("ANALYZE"); return 0; },
		};

		static object Arg(Dictionary<string, object> a, string name) => a.TryGetValue(name, out var v) && v != null ? v : DBNull.Value;

		static bool Matches(string column, string arg) => column.Equals(arg, StringComparison.OrdinalIgnoreCase) || column.EndsWith("_" + arg, StringComparison.OrdinalIgnoreCase);

		static string KeyColumn(List<(string name, string type, int pk)> cols) => cols.Count(c => c.pk > 0) == 1 ? cols.First(c => c.pk > 0).name : null;

		/// <summary>Inserts the parameters that name a column; returns the new row's key.</summary>
		static long InsertFrom(Session s, string table, Dictionary<string, object> a)
		{
			var cols = s.Columns(table);
			string key = KeyColumn(cols);
			var names = new List<string>();
			var values = new List<object>();
			foreach (var c in cols.Where(c => c.name != key))
			{
				string arg = a.Keys.FirstOrDefault(k => Matches(c.name, k));
				if (arg == null) continue;
				names.Add("[" + c.name + "]");
				values.Add(Arg(a, arg));
			}
			s.NonQuery($"INSERT INTO [{table}] ({string.Join(", ", names)}) VALUES ({string.Join(", ", values.Select((v, i) => "@p" + i))})", values.ToArray());
			return Convert.ToInt64(s.Scalar("SELECT last_insert_rowid()"));
		}

		static int UpdateFrom(Session s, string table, Dictionary<string, object> a, string keyArg)
		{
			var cols = s.Columns(table);
			string key = KeyColumn(cols);
			var sets = new List<string>();
			var values = new List<object> { Arg(a, keyArg) };
			foreach (var c in cols.Where(c => c.name != key))
			{
				string arg = a.Keys.FirstOrDefault(k => Matches(c.name, k));
				if (arg == null) continue;
				sets.Add($"[{c.name}] = @p{values.Count}");
				values.Add(Arg(a, arg));
			}
			if (sets.Count > 0) s.NonQuery($"UPDATE [{table}] SET {string.Join(", ", sets)} WHERE [{key}] = @p0", values.ToArray());
			return 0;
		}

		/// <summary>Next free key of a table: above both the column maximum and every key handed out before.</summary>
		static int GetAndUpdatePk(Session s, Dictionary<string, object> a)
		{
			string table = Convert.ToString(Arg(a, "cName"));
			var cols = s.Columns(table);
			string pk = KeyColumn(cols) ?? cols[0].name;
			lock (KeyLock)
			{
				s.NonQuery("CREATE TABLE IF NOT EXISTS standin_tPK (cName TEXT PRIMARY KEY COLLATE NOCASE, kLast INTEGER)");
				long max = Convert.ToInt64(s.Scalar($"SELECT MAX([{pk}]) FROM [{table}]") ?? 0L);
				long last = Convert.ToInt64(s.Scalar("SELECT kLast FROM standin_tPK WHERE cName = @p0", table) ?? 0L);
				long next = Math.Max(max, last) + 1;
				s.NonQuery("INSERT OR REPLACE INTO standin_tPK (cName, kLast) VALUES (@p0, @p1)", table, next);
				a["kId"] = next;
			}
			return 0;
		}

		/// <summary>Prefix + counter + suffix of the number range (company row, else company 0); the counter moves on unless nNoUpdate.</summary>
		static int GetNextNummer(Session s, Dictionary<string, object> a)
		{
			object name = Arg(a, "cName"), firma = Arg(a, "kFirma");
			bool noUpdate = Convert.ToInt64(a.TryGetValue("nNoUpdate", out var nu) && !(nu is DBNull) ? nu : 0L) != 0;
			lock (KeyLock)
			{
				var rows = s.Query("SELECT rowid, cPrefix, nNummer, cSuffix FROM tLaufendeNummern WHERE cName = @p0 AND kFirma = @p1", name, firma);
				if (rows.Count == 0) rows = s.Query("SELECT rowid, cPrefix, nNummer, cSuffix FROM tLaufendeNummern WHERE cName = @p0 AND kFirma = 0", name);
				if (rows.Count > 0)
				{
					var r = rows[0];
					a["cNeueNummer"] = (r[1] as string) + Convert.ToInt64(r[2] is DBNull ? 0L : r[2]) + (r[3] as string);
					if (!noUpdate) s.NonQuery("UPDATE tLaufendeNummern SET nNummer = ifnull(nNummer, 0) + 1 WHERE rowid = @p0", r[0]);
				}
				else
				{
					a["cNeueNummer"] = "1";
					s.NonQuery("INSERT INTO tLaufendeNummern (cName, kFirma, nNummer) VALUES (@p0, @p1, @p2)", name, firma, noUpdate ? 1L : 2L);
				}
			}
			return 0;
		}

		/// <summary>New attribute (group + name) with its language row; an existing one is left as it is.</summary>
		static int AddAttribut(Session s, Dictionary<string, object> a)
		{
			if (s.Scalar("SELECT a.kAttribut FROM tAttribut a JOIN tAttributSprache l ON l.kAttribut = a.kAttribut WHERE a.cGruppeName = @p0 AND l.cName = @p1",
				Arg(a, "cGruppeName"), Arg(a, "cName")) != null)
				return 0;
			a["kAttribut"] = InsertFrom(s, "tAttribut", a);
			InsertFrom(s, "tAttributSprache", a);
			return 0;
		}

		/// <summary>Reservations of an order rebuilt from its lines (one per line with an article, key = line).</summary>
		static int Reservierungen(Session s, Dictionary<string, object> a)
		{
			object b = Arg(a, "kBestellung"), art = Arg(a, "kArtikel");
			string only = art is DBNull ? "" : " AND tArtikel_kArtikel = @p1";
			s.NonQuery("DELETE FROM tReserviert WHERE kBestellung = @p0" + (art is DBNull ? "" : " AND kArtikel = @p1"), b, art);
			s.NonQuery("INSERT INTO tReserviert (kArtikel, fAnzahl, kKey, kPlattform, kBestellung, fBestandReserviert, fBestandReserviertEigen) "
				+ "SELECT tArtikel_kArtikel, nAnzahl, kBestellPos, 1, tBestellung_kBestellung, nAnzahl, nAnzahl FROM tBestellpos WHERE tBestellung_kBestellung = @p0 AND tArtikel_kArtikel > 0" + only, b, art);
			return 0;
		}

		/// <summary>Marks the shop rows of the listed ids ("1, 2, 3") as transferred.</summary>
		static int Finish(Session s, Dictionary<string, object> a, string table, string idColumn)
		{
			var ids = Convert.ToString(Arg(a, "kWawiIdList")).Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).Select(x => (object)long.Parse(x)).ToList();
			if (ids.Count == 0) return 0;
			var have = s.Columns(table).Select(c => c.name).ToList();
			var sets = new[] { "cInet = 'N'", "nAktion = 0", "nInBearbeitung = 0" }.Where(x => have.Contains(x.Split(' ')[0], StringComparer.OrdinalIgnoreCase));
			var values = new List<object> { Arg(a, "kShopId") };
			values.AddRange(ids);
			s.NonQuery($"UPDATE [{table}] SET {string.Join(", ", sets)} WHERE kShop = @p0 AND [{idColumn}] IN ({string.Join(", ", ids.Select((x, i) => "@p" + (i + 1)))})", values.ToArray());
			return 0;
		}

		/// <summary>The program's own procedure (006 UpdateQueries): one text of an article's description row (type 1 name,
		/// 2 description, 3 short description) for language, platform and shop, the row made when missing.</summary>
		static int ProductText(Session s, Dictionary<string, object> a)
		{
			var type = Convert.ToInt32(Arg(a, "nArtikelBeschreibungType"));
			if (type < 1 || type > 3) return 0;
			var column = new[] { "cName", "cBeschreibung", "cKurzBeschreibung" }[type - 1];
			var args = new[] { Arg(a, "kWawiArtId"), Arg(a, "kSprache"), Arg(a, "kPlattform"), Arg(a, "kShopId"), Arg(a, "cText") };
			const string where = " WHERE kArtikel = @p0 AND kSprache = @p1 AND kPlattform = @p2 AND kShop = @p3";
			if (Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM tArtikelBeschreibung" + where, args)) > 0)
				s.NonQuery($"UPDATE tArtikelBeschreibung SET [{column}] = @p4" + where, args);
			else
				s.NonQuery($"INSERT INTO tArtikelBeschreibung (kArtikel, kSprache, kPlattform, kShop, [{column}]) VALUES (@p0, @p1, @p2, @p3, @p4)", args);
			return 0;
		}

		static Tvp TvpArg(Dictionary<string, object> a) => a.Values.OfType<Tvp>().FirstOrDefault() ?? throw new ProcException(206, "Operand type clash: the procedure expects a table-valued parameter.");

		/// <summary>Inserts each row of the table-valued parameter; the return value is the last new key.</summary>
		static int TvpInsert(Session s, Dictionary<string, object> a, string table)
		{
			var tvp = TvpArg(a);
			var cols = s.Columns(table);
			long id = -1;
			foreach (var row in tvp.Rows)
			{
				var target = row.Length >= cols.Count ? cols : cols.Skip(1).ToList();
				var pairs = target.Zip(row, (c, v) => (c.name, v)).Where((p, i) => !(i == 0 && target == cols && (p.v is DBNull || Convert.ToInt64(p.v) == 0))).ToList();
				s.NonQuery($"INSERT INTO [{table}] ({string.Join(", ", pairs.Select(p => "[" + p.name + "]"))}) VALUES ({string.Join(", ", pairs.Select((p, i) => "@p" + i))})",
					pairs.Select(p => p.v).ToArray());
				id = Convert.ToInt64(s.Scalar("SELECT last_insert_rowid()"));
			}
			return (int)id;
		}

		/// <summary>Updates each row by its key (first column); NULL cells keep the stored value.</summary>
		static int TvpUpdate(Session s, Dictionary<string, object> a, string table)
		{
			var cols = s.Columns(table);
			foreach (var row in TvpArg(a).Rows)
			{
				var pairs = cols.Skip(1).Zip(row.Skip(1), (c, v) => (c.name, v)).Where(p => !(p.v is DBNull)).ToList();
				if (pairs.Count == 0) continue;
				s.NonQuery($"UPDATE [{table}] SET {string.Join(", ", pairs.Select((p, i) => $"[{p.name}] = @p{i + 1}"))} WHERE [{cols[0].name}] = @p0",
					new[] { row[0] }.Concat(pairs.Select(p => p.v)).ToArray());
			}
			return 0;
		}

		static int TvpDelete(Session s, Dictionary<string, object> a, string table)
		{
			var cols = s.Columns(table);
			foreach (var row in TvpArg(a).Rows) s.NonQuery($"DELETE FROM [{table}] WHERE [{cols[0].name}] = @p0", row[0]);
			return 0;
		}
	}
}
