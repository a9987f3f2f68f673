using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Draderel.Common.Database
{
	/// <summary>
	/// Base of all statements built for one table. `where` holds " WHERE ..." once a condition was
	/// added; every value goes into Values and is sent as parameter @key.
	/// </summary>
	public abstract class DatabaseAction
	{
		private static readonly Regex LeadingWord = new Regex(@"^\s*(AND|OR|WHERE)\b", RegexOptions.IgnoreCase);
		private static readonly Regex ParameterName = new Regex(@"@(p\d+)\b");

		protected readonly StringBuilder where = new StringBuilder();

		/// <summary>
		/// Set by joins: column names are then prefixed with the table name.
		/// </summary>
		protected bool qualifyColumns;

		protected DatabaseAction(TableObject instance)
		{
			Instance = instance;
		}

		public TableObject Instance { get; }

		public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

		public bool WithCache { get; private set; } = true;

		public void WithoutCache()
		{
			WithCache = false;
		}

		public abstract string CreateSql(bool noLock);

		/// <summary>
		/// The SQL with its parameter values; the cache uses it as key.
		/// </summary>
		public override string ToString()
		{
			var builder = new StringBuilder(CreateSql(true));
			foreach (var value in Values)
				builder.Append(" @").Append(value.Key).Append('=').Append(FormatValue(value.Value));
			return builder.ToString();
		}

		private static string FormatValue(object value)
		{
			switch (value)
			{
				case null:
					return "NULL";
				case string s:
					return "'" + s + "'";
				case DateTime d:
					return d.ToString("o", CultureInfo.InvariantCulture);
				case byte[] b:
					return Convert.ToBase64String(b);
				default:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		protected string AddParameter(object value)
		{
			var key = "p" + Values.Count;
			for (var i = Values.Count + 1; Values.ContainsKey(key); i++)
				key = "p" + i;
			Values[key] = TableObject.Normalize(value);
			return "@" + key;
		}

		/// <summary>
		/// Whole numbers are written into the list (they need no quoting and long lists would pass
		/// the server's parameter limit); everything else becomes a parameter.
		/// </summary>
		protected string InList(IEnumerable values)
		{
			var items = new List<string>();
			foreach (var value in values.Cast<object>().Distinct())
			{
				var v = TableObject.Normalize(value);
				items.Add(v is int || v is long || v is short || v is byte || v is uint || v is ushort || v is ulong || v is sbyte
					? Convert.ToString(v, CultureInfo.InvariantCulture)
					: AddParameter(v));
			}
			return string.Join(", ", items);
		}

		/// <summary>
		/// Renders another action as sub-select, taking its parameters over under new names.
		/// </summary>
		protected string Embed(DatabaseAction other)
		{
			var map = other.Values.ToDictionary(v => v.Key, v => AddParameter(v.Value));
			return ParameterName.Replace(other.CreateSql(true), m => map.TryGetValue(m.Groups[1].Value, out var name) ? name : m.Value);
		}

		protected string Column(Enum column) => Column(Convert.ToInt32(column));

		protected string Column(int column) => (qualifyColumns ? Instance.TableName + "." : string.Empty) + "[" + Instance.GetColumnName(column) + "]";

		/// <summary>
		/// Appends a condition that may start with AND/OR/WHERE: the first one becomes WHERE, a
		/// later one without a word is joined with AND.
		/// </summary>
		private void AppendCondition(string text)
		{
			var match = LeadingWord.Match(text ?? string.Empty);
			var word = match.Success ? match.Groups[1].Value.ToUpperInvariant() : "AND";
			var rest = match.Success ? text.Substring(match.Length) : text ?? string.Empty;
			if (where.Length == 0)
				where.Append(" WHERE ");
			else
				where.Append(' ').Append(word == "WHERE" ? "AND" : word).Append(' ');
			where.Append(rest.Trim());
		}

		private string Condition(int column, string op, object value)
		{
			op = (op ?? "=").Trim();
			if (op.StartsWith("IS ", StringComparison.OrdinalIgnoreCase))
				return Column(column) + " " + op;
			if (value == null || value is DBNull)
			{
				if (op == "=")
					return Column(column) + " IS NULL";
				if (op == "!=" || op == "<>")
					return Column(column) + " IS NOT NULL";
			}
			return Column(column) + " " + op + " " + AddParameter(value);
		}

		protected void AppendWhere(TableObject t)
		{
			if (t.HasId)
			{
				AppendCondition(Condition(0, "=", t.Id));
				return;
			}
			// Without a key the row is matched on all its columns as they were read.
			for (var c = 0; c < t.ColumnCount; c++)
			{
				var value = t.Original(c);
				if (value != null && t.GetColumnName(c) != null && !(value is byte[]))
					AppendCondition(Condition(c, "=", value));
			}
		}

		protected void AppendWhere(Enum column, object value) => AppendCondition(Condition(Convert.ToInt32(column), "=", value));

		protected void AppendWhere(Enum column, string op, object value) => AppendCondition(Condition(Convert.ToInt32(column), op, value));

		protected void AppendWhere(Enum column, string op, object value, string end) => AppendCondition(Condition(Convert.ToInt32(column), op, value) + end);

		protected void AppendWhere(string concat, Enum column, object value) => AppendCondition(concat + " " + Condition(Convert.ToInt32(column), "=", value));

		protected void AppendWhere(string concat, Enum column, string op, object value) => AppendCondition(concat + " " + Condition(Convert.ToInt32(column), op, value));

		protected void AppendWhere(string concat, Enum column, string op, object value, string end) => AppendCondition(concat + " " + Condition(Convert.ToInt32(column), op, value) + end);

		protected void AppendWhereRaw(string raw) => AppendCondition(raw);

		protected void AppendWhereRaw(Enum column, string raw) => AppendCondition(Column(column) + " " + raw);

		protected void AppendWhereRaw(string concat, Enum column, string raw) => AppendCondition(concat + " " + Column(column) + " " + raw);
	}
}
