// Stand-in for SQL Server for local runs and tests; it is NOT SQL Server. A small TDS 7.4 server that hands
// each statement to SQLite (Mono.Data.Sqlite, one SQLite file <name>.sqlite per database in the data folder,
// created on first use). Usage: mono SqlServerStandIn.exe [--port 1433] [--data ./data] [--logins file]
// [--instance JTLWAWI] [--wawi eazybusiness[,name]] [--seed wawi-seed.sql] [--language de|en]
// Listens on 127.0.0.1 only; UDP 1434 answers the named-instance lookup. Logins file: user=password lines
// (default without a file: sa=sa); a wrong password answers error 18456 in German (or --language en).
// Databases named by --wawi get wawi-seed.sql (CREATE TABLE IF NOT EXISTS) when first opened in a run.
// Limits (README): collation is SQLite's, text columns created here get NOCASE (ASCII letters only, so
// 'Ü' <> 'ü'), = on other text is case-sensitive; trailing spaces count in comparisons; datetime is kept as
// text 'yyyy-MM-dd HH:mm:ss.fff' (ms, not 1/300 s) and DATEADD/DATEDIFF are approximations; decimals are
// SQLite REALs; no TLS, no MARS, no Windows logins; a single SQLite write lock per database (no row locks,
// isolation levels ignored); triggers, procedure/function/type DDL, DECLARE/variables, cursors, WHILE,
// TRY/CATCH and most of the program's migration scripts are not reproduced (they answer
// an ERROR token); stored procedures exist only as the C# handlers in Procs.cs; statements are split on
// ';', GO and a few line-start keywords only; T-SQL '+' concatenation is rewritten only next to a literal;
// datetime +/- numbers and multi-table DROP are not translated. BACKUP DATABASE writes a SQLite copy of the
// database to the named file, RESTORE VERIFYONLY checks such a copy and RESTORE DATABASE puts its content in
// place of the database's; sp_updatestats runs ANALYZE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
	static class Program
	{
		public static int Port = 1433;
		public static string DataDir = "data", Instance = "JTLWAWI", Language = "de", SeedFile;
		public static Dictionary<string, string> Logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public static HashSet<string> Wawi = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "eazybusiness" };
		static int spid = 50;

		static void Main(string[] args)
		{
			string logins = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": Port = int.Parse(args[i + 1]); break;
					case "--data": DataDir = args[i + 1]; break;
					case "--logins": logins = args[i + 1]; break;
					case "--instance": Instance = args[i + 1]; break;
					case "--wawi": foreach (var n in args[i + 1].Split(',')) Wawi.Add(n.Trim()); break;
					case "--seed": SeedFile = args[i + 1]; break;
					case "--language": Language = args[i + 1]; break;
					default: Console.Error.WriteLine("unknown option " + args[i]); return;
				}
			}
			Directory.CreateDirectory(DataDir);
			SeedFile = SeedFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wawi-seed.sql");
			if (logins != null)
			{
				foreach (var line in File.ReadAllLines(logins))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.TrimStart().StartsWith("#")) Logins[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
				}
			}
			else
			{
				Logins["sa"] = "sa";
			}
			Engine.Init();
			new Thread(Browser) { IsBackground = true }.Start();
			var listener = new TcpListener(IPAddress.Loopback, Port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + Port + ", instance " + Instance + ", data " + Path.GetFullPath(DataDir));
			while (true)
			{
				var client = listener.AcceptTcpClient();
				int id = Interlocked.Increment(ref spid);
				new Thread(() => new Session(client, id).Run()) { IsBackground = true }.Start();
			}
		}

		// SQL Server Browser: CLNT_UCAST_INST (0x04 + name) and CLNT_UCAST_EX (0x03) answer with the TCP port.
		static void Browser()
		{
			try
			{
				var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 1434));
				while (true)
				{
					var from = new IPEndPoint(IPAddress.Any, 0);
					var req = udp.Receive(ref from);
					if (req.Length == 0 || (req[0] != 3 && req[0] != 4 && req[0] != 2)) continue;
					string name = Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0');
					if (req[0] == 4 && !name.Equals(Instance, StringComparison.OrdinalIgnoreCase)) continue;
					// Every reply describes this one instance with a fixed version string, even
					// for broadcast and all-instances requests; SQL Server Browser lists each
					// installed instance with its own version.
					var text = Encoding.ASCII.GetBytes("ServerName;" + Environment.MachineName + ";InstanceName;" + Instance
						+ ";IsClustered;No;Version;15.0.2000.5;tcp;" + Port + ";;");
					var resp = new byte[3 + text.Length];
					resp[0] = 5; resp[1] = (byte)text.Length; resp[2] = (byte)(text.Length >> 8);
					Buffer.BlockCopy(text, 0, resp, 3, text.Length);
					udp.Send(resp, resp.Length, from);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("UDP 1434 not served: " + e.Message);
			}
		}
	}

	/// <summary>Typed value description used for columns, parameters and return values.</summary>
	class TypeInfo
	{
		public byte Type; public int Len; public byte Prec, Scale; public string TvpName;
		/// <summary>
		/// Only these kinds exist here. Uniqueidentifier, xml, time and any other unlisted type
		/// count as text, and date, datetime2 and datetimeoffset count as datetime; SQL Server
		/// keeps each declared type.
		/// </summary>
		public char Kind => Type == 0x26 || Type == 0x30 || Type == 0x34 || Type == 0x38 || Type == 0x7F ? 'i' : Type == 0x68 || Type == 0x32 ? 'b'
			: Type == 0x6D || Type == 0x3E || Type == 0x3B ? 'f' : Type == 0x6A || Type == 0x6C || Type == 0x6E || Type == 0x3C || Type == 0x7A ? 'm'
			: Type == 0x6F || Type == 0x3D || Type == 0x3A || Type == 0x28 || Type == 0x2A || Type == 0x2B ? 'd' : Type == 0xA5 || Type == 0xAD || Type == 0x22 ? 'x' : 's';
		public static TypeInfo Int(int len) => new TypeInfo { Type = 0x26, Len = len };
		public static TypeInfo Bit => new TypeInfo { Type = 0x68, Len = 1 };
		public static TypeInfo Float => new TypeInfo { Type = 0x6D, Len = 8 };
		/// <summary>
		/// Decimals are always described as precision 38 in 17 bytes, whatever precision was
		/// declared; SQL Server sends the declared precision.
		/// </summary>
		public static TypeInfo Dec(byte scale) => new TypeInfo { Type = 0x6A, Len = 17, Prec = 38, Scale = scale };
		public static TypeInfo Date => new TypeInfo { Type = 0x6F, Len = 8 };
		public static TypeInfo NVarChar => new TypeInfo { Type = 0xE7, Len = 0xFFFF };
		public static TypeInfo VarBinary => new TypeInfo { Type = 0xA5, Len = 0xFFFF };
		/// <summary>The type sent back for a value of this (request) type.</summary>
		public TypeInfo Out() => Kind == 'i' ? Int(Len == 0 || Type != 0x26 ? (Type == 0x30 ? 1 : Type == 0x34 ? 2 : Type == 0x7F ? 8 : 4) : Len)
			: Kind == 'b' ? Bit : Kind == 'f' ? Float : Kind == 'm' ? Dec(Type == 0x6A || Type == 0x6C ? Scale : (byte)4) : Kind == 'd' ? Date : Kind == 'x' ? VarBinary : NVarChar;
	}

	class Column
	{
		public string Name; public TypeInfo Type;
	}

	/// <summary>A table-valued parameter: column types and rows (column names are not sent on the wire).</summary>
	class Tvp
	{
		public string TypeName; public List<TypeInfo> Columns = new List<TypeInfo>(); public List<object[]> Rows = new List<object[]>();
	}

	class TdsReader
	{
		public byte[] B; public int P;
		public TdsReader(byte[] b, int p) { B = b; P = p; }
		public bool More => P < B.Length;
		public byte U8() => B[P++];
		public ushort U16() { P += 2; return BitConverter.ToUInt16(B, P - 2); }
		public int I32() { P += 4; return BitConverter.ToInt32(B, P - 4); }
		public long I64() { P += 8; return BitConverter.ToInt64(B, P - 8); }
		public byte[] Bytes(int n) { var r = new byte[n]; Buffer.BlockCopy(B, P, r, 0, n); P += n; return r; }
		public string Uni(int chars) { P += chars * 2; return Encoding.Unicode.GetString(B, P - chars * 2, chars * 2); }
		public string BVarChar() => Uni(U8());

		public TypeInfo ReadTypeInfo()
		{
			var t = new TypeInfo { Type = U8() };
			switch (t.Type)
			{
				case 0x30: case 0x32: t.Len = 1; break;
				case 0x34: t.Len = 2; break;
				case 0x38: case 0x3A: case 0x3B: case 0x7A: t.Len = 4; break;
				case 0x3C: case 0x3D: case 0x3E: case 0x7F: t.Len = 8; break;
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Len = U8(); break;
				case 0x6A: case 0x6C: t.Len = U8(); t.Prec = U8(); t.Scale = U8(); break;
				case 0x28: break;
				case 0x29: case 0x2A: case 0x2B: t.Scale = U8(); break;
				case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Len = U16(); P += 5; break;
				case 0xA5: case 0xAD: t.Len = U16(); break;
				case 0x23: case 0x63: t.Len = I32(); P += 5; break;
				case 0x22: t.Len = I32(); break;
				case 0xF1: if (U8() == 1) { BVarChar(); BVarChar(); Uni(U16()); } t.Len = 0xFFFF; break;
				case 0xF3: BVarChar(); var schema = BVarChar(); t.TvpName = (schema.Length > 0 ? schema + "." : "") + BVarChar(); break;
				default: throw new NotSupportedException("TDS type 0x" + t.Type.ToString("X2"));
			}
			return t;
		}

		byte[] Plp()
		{
			long total = I64();
			if (total == -1) return null;
			var ms = new MemoryStream();
			for (int n = I32(); n != 0; n = I32()) ms.Write(Bytes(n), 0, n);
			return ms.ToArray();
		}

		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		public object ReadValue(TypeInfo t)
		{
			if (t.Type == 0xF3) return ReadTvp(t);
			byte[] raw;
			bool plp = t.Len == 0xFFFF && (t.Type == 0xA7 || t.Type == 0xE7 || t.Type == 0xA5 || t.Type == 0xF1);
			if (plp) raw = Plp();
			else if (t.Type == 0xA7 || t.Type == 0xAF || t.Type == 0xE7 || t.Type == 0xEF || t.Type == 0xA5 || t.Type == 0xAD)
			{
				int n = U16();
				raw = n == 0xFFFF ? null : Bytes(n);
			}
			else if (t.Type == 0x23 || t.Type == 0x63 || t.Type == 0x22)
			{
				int n = I32();
				raw = n == -1 ? null : Bytes(n);
			}
			else if (t.Type >= 0x30 && t.Type <= 0x3E || t.Type == 0x7A || t.Type == 0x7F) raw = Bytes(t.Len);
			else
			{
				int n = U8();
				raw = n == 0 ? null : Bytes(n);
			}
			if (raw == null) return DBNull.Value;
			switch (t.Type)
			{
				case 0xA7: case 0xAF: case 0x23: return Engine.Ansi.GetString(raw);
				case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(raw);
				case 0xA5: case 0xAD: case 0x22: return raw;
				case 0x24: return new Guid(raw).ToString();
				case 0x32: case 0x68: return raw[0] != 0;
				case 0x3B: return (double)BitConverter.ToSingle(raw, 0);
				case 0x3E: return BitConverter.ToDouble(raw, 0);
				case 0x6D: return raw.Length == 4 ? BitConverter.ToSingle(raw, 0) : BitConverter.ToDouble(raw, 0);
				case 0x3C: case 0x7A: case 0x6E:
					return raw.Length == 4 ? BitConverter.ToInt32(raw, 0) / 10000m : ((long)BitConverter.ToInt32(raw, 0) << 32 | BitConverter.ToUInt32(raw, 4)) / 10000m;
				case 0x6A: case 0x6C:
					var m = new byte[16];
					Buffer.BlockCopy(raw, 1, m, 0, raw.Length - 1);
					return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), raw[0] == 0, t.Scale);
				case 0x3A: return Base1900.AddDays(BitConverter.ToUInt16(raw, 0)).AddMinutes(BitConverter.ToUInt16(raw, 2));
				case 0x3D: case 0x6F:
					if (raw.Length == 4) goto case 0x3A;
					return Base1900.AddDays(BitConverter.ToInt32(raw, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(raw, 4) / 0.3));
				case 0x28: return new DateTime(1, 1, 1).AddDays(raw[0] | raw[1] << 8 | raw[2] << 16);
				case 0x2A: case 0x2B:
					int tl = raw.Length - (t.Type == 0x2B ? 5 : 3);
					long ticks = 0;
					for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | raw[i];
					for (int i = t.Scale; i < 7; i++) ticks *= 10;
					return new DateTime(1, 1, 1).AddDays(raw[tl] | raw[tl + 1] << 8 | raw[tl + 2] << 16).AddTicks(ticks);
				default:
					long v = 0;
					for (int i = raw.Length - 1; i >= 0; i--) v = v << 8 | raw[i];
					return raw.Length == 1 ? v : raw.Length == 2 ? (short)v : raw.Length == 4 ? (long)(int)v : v;
			}
		}

		Tvp ReadTvp(TypeInfo t)
		{
			var tvp = new Tvp { TypeName = t.TvpName };
			int n = U16();
			var defaults = new List<bool>();
			if (n != 0xFFFF)
			{
				for (int i = 0; i < n; i++)
				{
					I32();
					defaults.Add((U16() & 0x200) != 0);
					tvp.Columns.Add(ReadTypeInfo());
					BVarChar();
				}
			}
			for (byte tok = U8(); tok != 0; tok = U8())
			{
				int c = U16();
				P += tok == 0x10 ? c * 3 : c * 2;
			}
			while (U8() == 1)
			{
				var row = new object[tvp.Columns.Count];
				for (int i = 0; i < row.Length; i++) row[i] = defaults[i] ? DBNull.Value : ReadValue(tvp.Columns[i]);
				tvp.Rows.Add(row);
			}
			return tvp;
		}
	}

	/// <summary>Token stream of one reply.</summary>
	class TdsWriter
	{
		public MemoryStream Ms = new MemoryStream();
		public void U8(int v) => Ms.WriteByte((byte)v);
		public void U16(int v) { U8(v); U8(v >> 8); }
		public void I32(int v) { U16(v); U16(v >> 16); }
		public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
		public void Raw(byte[] b) => Ms.Write(b, 0, b.Length);
		// A byte-counted text: longer ones (an unnamed expression column's text) are cut to 128 characters, as names are.
		public void BVarChar(string s) { if (s.Length > 255) s = s.Substring(0, 128); U8(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
		public void UsVarChar(string s) { U16(s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

		public void EnvChange(int type, string nv, string ov)
		{
			var b = new TdsWriter();
			b.U8(type); b.BVarChar(nv); b.BVarChar(ov);
			U8(0xE3); U16((int)b.Ms.Length); Raw(b.Ms.ToArray());
		}

		public void EnvChangeBytes(int type, byte[] nv, byte[] ov)
		{
			U8(0xE3); U16(3 + nv.Length + ov.Length); U8(type);
			U8(nv.Length); Raw(nv); U8(ov.Length); Raw(ov);
		}

		public void Message(bool error, int number, string text, byte cls, int state = 1, string proc = "")
		{
			var b = new TdsWriter();
			b.I32(number); b.U8(state); b.U8(cls); b.UsVarChar(text); b.BVarChar("STANDIN"); b.BVarChar(proc); b.I32(1);
			U8(error ? 0xAA : 0xAB); U16((int)b.Ms.Length); Raw(b.Ms.ToArray());
		}

		public void Done(int token, int status, long count, int cmd = 0xC1)
		{
			U8(token); U16(status); U16(cmd); I64(count);
		}

		public void WriteTypeInfo(TypeInfo t)
		{
			U8(t.Type);
			switch (t.Type)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6F: U8(t.Len); break;
				case 0x6A: U8(17); U8(t.Prec); U8(t.Scale); break;
				case 0xE7: U16(0xFFFF); Raw(Collation); break;
				case 0xA5: U16(0xFFFF); break;
			}
		}

		public void ColMetadata(List<Column> cols)
		{
			U8(0x81); U16(cols.Count);
			foreach (var c in cols)
			{
				// Every column gets the same flags and user type, whatever the table declares; SQL
				// Server sets these per column, for instance from the column's nullability.
				I32(0); U16(0x0009);
				WriteTypeInfo(c.Type); BVarChar(c.Name);
			}
		}

		void Plp(byte[] b)
		{
			I64(b.Length);
			if (b.Length > 0) { I32(b.Length); Raw(b); }
			I32(0);
		}

		static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

		/// <summary>Writes a value in the given type; values that do not convert are sent as NULL.</summary>
		public void Value(TypeInfo t, object v)
		{
			object c = v is DBNull || v == null ? null : Engine.Convert(v, t);
			if (t.Type == 0xE7 || t.Type == 0xA5)
			{
				if (c == null) { I64(-1); return; }
				Plp(c is byte[] b ? b : Encoding.Unicode.GetBytes((string)c));
				return;
			}
			if (c == null) { U8(0); return; }
			switch (t.Type)
			{
				case 0x26:
					long l = (long)c;
					U8(t.Len);
					if (t.Len == 1) U8((int)l); else if (t.Len == 2) U16((int)l); else if (t.Len == 4) I32((int)l); else I64(l);
					break;
				case 0x68: U8(1); U8((bool)c ? 1 : 0); break;
				case 0x6D: U8(8); Raw(BitConverter.GetBytes((double)c)); break;
				case 0x6A:
					decimal d = Math.Round((decimal)c, t.Scale);
					for (int i = 0; i < t.Scale; i++) d *= 10;
					var bits = decimal.GetBits(decimal.Truncate(d));
					U8(17); U8(d < 0 ? 0 : 1); I32(bits[0]); I32(bits[1]); I32(bits[2]); I32(0);
					break;
				case 0x6F:
					var dt = (DateTime)c;
					int days = (int)(dt.Date - Base1900).TotalDays;
					long tk = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
					if (tk >= 25920000) { days++; tk = 0; }
					U8(8); I32(days); I32((int)tk);
					break;
			}
		}
	}

	/// <summary>One client connection: packets in, token stream out.</summary>
	partial class Session
	{
		readonly TcpClient client;
		readonly NetworkStream net;
		public readonly int Spid;
		int packetSize = 4096;
		public TdsWriter W = new TdsWriter();
		public string LoginDb;

		public Session(TcpClient c, int spid)
		{
			client = c; net = c.GetStream(); Spid = spid;
		}

		bool ReadFull(byte[] b, int n)
		{
			for (int got = 0; got < n;)
			{
				int r = net.Read(b, got, n - got);
				if (r <= 0) return false;
				got += r;
			}
			return true;
		}

		bool ReadMessage(out byte type, out byte status, out byte[] payload)
		{
			type = status = 0; payload = null;
			var ms = new MemoryStream();
			var h = new byte[8];
			bool first = true;
			while (true)
			{
				if (!ReadFull(h, 8)) return false;
				int len = h[2] << 8 | h[3];
				var body = new byte[len - 8];
				if (!ReadFull(body, body.Length)) return false;
				if (first) { type = h[0]; status = h[1]; first = false; }
				ms.Write(body, 0, body.Length);
				if ((h[1] & 1) != 0) break;
			}
			payload = ms.ToArray();
			return true;
		}

		void Send(byte type, byte[] data)
		{
			int max = packetSize - 8, id = 1;
			for (int off = 0; off == 0 || off < data.Length; off += max)
			{
				int n = Math.Min(max, data.Length - off);
				bool last = off + n >= data.Length;
				var p = new byte[n + 8];
				p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				p[4] = (byte)(Spid >> 8); p[5] = (byte)Spid; p[6] = (byte)id++;
				Buffer.BlockCopy(data, off, p, 8, n);
				net.Write(p, 0, p.Length);
				if (last) break;
			}
		}

		void Flush()
		{
			Send(4, W.Ms.ToArray());
			W = new TdsWriter();
		}

		readonly System.Collections.Concurrent.BlockingCollection<(byte type, byte status, byte[] data)> inbox = new System.Collections.Concurrent.BlockingCollection<(byte, byte, byte[])>();
		readonly object attnLock = new object();
		bool busy, attention;

		/// <summary>Reads messages on its own thread so that an ATTENTION during a running statement interrupts SQLite.</summary>
		void Reader()
		{
			try
			{
				while (ReadMessage(out byte type, out byte status, out byte[] data))
				{
					lock (attnLock)
					{
						if (type == 6 && busy)
						{
							attention = true;
							Interrupt();
							continue;
						}
					}
					inbox.Add((type, status, data));
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			inbox.CompleteAdding();
		}

		/// <summary>sqlite3_interrupt on the session's connection (Mono.Data.Sqlite keeps it internal).</summary>
		void Interrupt()
		{
			try
			{
				var f = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
				var sql = typeof(Mono.Data.Sqlite.SqliteConnection).GetField("_sql", f)?.GetValue(Conn);
				sql?.GetType().GetMethod("Cancel", f)?.Invoke(sql, null);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("interrupt: " + e.Message);
			}
		}

		public void Run()
		{
			new Thread(Reader) { IsBackground = true }.Start();
			try
			{
				foreach (var (type, status, data) in inbox.GetConsumingEnumerable())
				{
					lock (attnLock) busy = true;
					if ((status & 0x08) != 0) ResetSession();
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: if (!Login(data)) { Flush(); return; } break;
						case 0x01: Batch(data); break;
						case 0x03: Rpc(data); break;
						case 0x0E: TransactionManager(data); break;
						case 0x06: W.Done(0xFD, 0x20, 0); break;
						default: W.Message(true, 50000, "Unsupported TDS packet type " + type, 16); W.Done(0xFD, 2, 0); break;
					}
					bool attn;
					lock (attnLock) { attn = attention; attention = busy = false; }
					if (attn) { W = new TdsWriter(); W.Done(0xFD, 0x20, 0); }
					// A request's whole reply is collected in memory and sent only when the
					// request has finished; SQL Server streams results while the statement runs.
					Flush();
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("session " + Spid + ": " + e);
			}
			finally
			{
				CloseDb();
				client.Close();
			}
		}

		void PreLogin()
		{
			var w = new TdsWriter();
			// VERSION, ENCRYPTION=NOT_SUP, INSTOPT, MARS=0
			int off = 4 * 5 + 1;
			w.U8(0); w.U8(0); w.U8(off); w.U8(0); w.U8(6);
			w.U8(1); w.U8(0); w.U8(off + 6); w.U8(0); w.U8(1);
			w.U8(2); w.U8(0); w.U8(off + 7); w.U8(0); w.U8(1);
			w.U8(4); w.U8(0); w.U8(off + 8); w.U8(0); w.U8(1);
			w.U8(0xFF);
			w.Raw(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 });
			// The client's PRELOGIN options are not read, so every client gets this same answer
			// with encryption not supported and the instance reported as matching; SQL Server
			// answers from what the client sent.
			w.U8(2); w.U8(0); w.U8(0);
			W = w;
		}

		bool Login(byte[] d)
		{
			var r = new TdsReader(d, 0);
			packetSize = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(d, 8)));
			string Str(int pos) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, pos), BitConverter.ToUInt16(d, pos + 2) * 2);
			string user = Str(40), db = Str(68);
			var pw = new byte[BitConverter.ToUInt16(d, 46) * 2];
			Buffer.BlockCopy(d, BitConverter.ToUInt16(d, 44), pw, 0, pw.Length);
			for (int i = 0; i < pw.Length; i++)
			{
				int b = pw[i] ^ 0xA5;
				pw[i] = (byte)((b << 4 & 0xF0) | (b >> 4));
			}
			if (!Program.Logins.TryGetValue(user, out string expected) || expected != Encoding.Unicode.GetString(pw))
			{
				W.Message(true, 18456, Program.Language == "de" ? "Fehler bei der Anmeldung für den Benutzer '" + user + "'."
					: "Login failed for user '" + user + "'.", 14);
				W.Done(0xFD, 2, 0);
				return false;
			}
			// An empty database name always opens master; SQL Server opens the login's default
			// database.
			LoginDb = db.Length > 0 ? db : "master";
			string msg = OpenDb(LoginDb);
			if (msg != null)
			{
				W.Message(true, 4060, msg, 11);
				W.Done(0xFD, 2, 0);
				return false;
			}
			W.EnvChange(1, Db, "master");
			W.Message(false, 5701, "Changed database context to '" + Db + "'.", 0);
			W.EnvChangeBytes(7, new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[0]);
			W.EnvChange(4, packetSize.ToString(), "4096");
			var ack = new TdsWriter();
			// The acknowledged TDS version and server version are fixed bytes, whatever the LOGIN7
			// request asked for; SQL Server acknowledges the version it agrees on with the client.
			ack.U8(1); ack.Raw(new byte[] { 0x74, 0, 0, 4 }); ack.BVarChar("Microsoft SQL Server"); ack.Raw(new byte[] { 15, 0, 0x07, 0xD0 });
			W.U8(0xAD); W.U16((int)ack.Ms.Length); W.Raw(ack.Ms.ToArray());
			W.Done(0xFD, 0, 0);
			return true;
		}

		static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

		void Batch(byte[] d)
		{
			int p = SkipHeaders(d);
			Execute(Encoding.Unicode.GetString(d, p, d.Length - p), new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase), false);
		}

		void Rpc(byte[] d)
		{
			var r = new TdsReader(d, SkipHeaders(d));
			while (r.More)
			{
				int n = r.U16();
				string name = n == 0xFFFF ? "#" + r.U16() : r.Uni(n);
				r.U16();
				var ps = new List<(string name, bool output, TypeInfo type, object value)>();
				while (r.More && r.B[r.P] != 0xFF && r.B[r.P] != 0x80)
				{
					string pn = r.BVarChar();
					byte st = r.U8();
					var ti = r.ReadTypeInfo();
					ps.Add((pn, (st & 1) != 0, ti, r.ReadValue(ti)));
				}
				if (r.More) r.P++;
				bool last = !r.More;
				if (name == "#10" || name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
				{
					var prms = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
					foreach (var p in ps.Skip(2)) prms[p.name] = p.value;
					Execute(ps.Count > 0 ? ps[0].value as string ?? "" : "", prms, true);
				}
				else if (name.StartsWith("#"))
				{
					// Only procedure id 10 (sp_executesql) is served. Others such as sp_prepare,
					// sp_execute, sp_prepexec and the cursor procedures get error 2812 here, while
					// SQL Server runs them.
					W.Message(true, 2812, "Could not find stored procedure '" + name + "'.", 16);
					W.Done(0xFE, 2, 0);
				}
				else
				{
					CallProc(name, ps);
				}
				if (!last) { }
			}
		}

		/// <summary>Procedure by name: handler result as RETURNSTATUS, RETURNVALUE for output parameters, DONEPROC.</summary>
		void CallProc(string name, List<(string name, bool output, TypeInfo type, object value)> ps)
		{
			var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (var p in ps) args[p.name.TrimStart('@')] = p.value;
			var result = RunProc(name, args);
			if (result == null)
			{
				W.Done(0xFE, 2, 0);
				return;
			}
			W.U8(0x79); W.I32(result.Value);
			for (int i = 0; i < ps.Count; i++)
			{
				if (!ps[i].output) continue;
				// Output parameters come back in the type mapped by Out, so varchar returns as
				// nvarchar(max) and datetime2 as datetime; SQL Server returns them in their
				// declared type.
				var t = ps[i].type.Out();
				W.U8(0xAC); W.U16(i); W.BVarChar(ps[i].name); W.U8(1); W.I32(0); W.U16(1);
				W.WriteTypeInfo(t);
				args.TryGetValue(ps[i].name.TrimStart('@'), out object v);
				W.Value(t, v);
			}
			W.Done(0xFE, 0, 0);
		}

		void TransactionManager(byte[] d)
		{
			var r = new TdsReader(d, SkipHeaders(d));
			int req = r.U16();
			// Only begin, commit and rollback are served, and their isolation level and
			// transaction name are not read. A save-point request (9) answers a plain DONE without
			// error, where SQL Server creates the save point.
			string err = req == 5 ? Begin() : req == 7 ? Commit() : req == 8 ? Rollback() : null;
			if (err != null)
			{
				W.Message(true, 50000, err, 16);
				W.Done(0xFD, 2, 0);
			}
			else
			{
				W.Done(0xFD, 0, 0);
			}
		}

		static long txCounter;
		long txId;

		public string Begin()
		{
			// A second BEGIN is ignored, so the first COMMIT or ROLLBACK ends everything; in SQL
			// Server a nested BEGIN TRANSACTION raises @@TRANCOUNT and only the outermost COMMIT
			// commits.
			if (txId != 0) return null;
			string e = Exec1("BEGIN");
			if (e != null) return e;
			txId = Interlocked.Increment(ref txCounter);
			W.EnvChangeBytes(8, BitConverter.GetBytes(txId), new byte[0]);
			return null;
		}

		public string Commit() => EndTx("COMMIT", 9);
		public string Rollback() => EndTx("ROLLBACK", 10);

		string EndTx(string sql, int env)
		{
			// Here COMMIT and ROLLBACK without an open transaction succeed silently; SQL Server
			// answers such a T-SQL COMMIT with error 3902.
			if (txId == 0) return null;
			string e = Exec1(sql);
			W.EnvChangeBytes(env, new byte[0], BitConverter.GetBytes(txId));
			txId = 0;
			return e;
		}

		void ResetSession()
		{
			// A reset only rolls back and returns to the login database; SQL Server's reset also
			// drops temporary tables and restores SET options.
			if (txId != 0) { Exec1("ROLLBACK"); txId = 0; }
			if (!Db.Equals(LoginDb, StringComparison.OrdinalIgnoreCase))
			{
				string old = Db;
				OpenDb(LoginDb);
				W.EnvChange(1, Db, old);
			}
			W.EnvChangeBytes(18, new byte[0], new byte[0]);
		}
	}
}
