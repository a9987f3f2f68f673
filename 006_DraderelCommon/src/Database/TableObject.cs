using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;

namespace Draderel.Common.Database
{
	/// <summary>
	/// One row of a table or view. Column indexes are the values of the Columns enum given to the
	/// constructor; column 0 holds the key when HasId is set.
	/// </summary>
	[Serializable]
	public abstract class TableObject
	{
		// Kept per class, not per row, so cached rows are cloned without a Type inside.
		private static readonly ConcurrentDictionary<Type, Type> ColumnsEnums = new ConcurrentDictionary<Type, Type>();
		private string[] names;
		private object[] values;
		private object[] loaded;

		protected TableObject(Type columnsEnum)
		{
			ColumnsEnums[GetType()] = columnsEnum;
			// Sized by the highest value: enums may give one column two names.
			var count = Enum.GetValues(columnsEnum).Cast<object>().Select(Convert.ToInt32).DefaultIfEmpty(-1).Max() + 1;
			names = new string[count];
			values = new object[count];
			RegisterColumns();
		}

		public abstract string TableName { get; }

		protected abstract void RegisterColumns();

		protected void RegisterColumn(int column, string name)
		{
			if (column >= names.Length)
			{
				Array.Resize(ref names, column + 1);
				Array.Resize(ref values, column + 1);
			}
			names[column] = name;
		}

		protected void RegisterColumn(Enum column, string name) => RegisterColumn(Convert.ToInt32(column), name);

		public virtual bool HasId => true;

		public virtual bool AutoIncrement => false;

		public virtual bool UsePkProcedure => false;

		public virtual TimeSpan CacheLifetime => TimeSpan.FromSeconds(10);

		public virtual bool AllowCaching => true;

		public DateTime TimeStamp { get; set; }

		public int ColumnCount => names.Length;

		public Type ColumnsEnum => ColumnsEnums[GetType()];

		public long Id
		{
			get => GetValue<long>(0);
			set => this[0] = value;
		}

		public bool IsPk(int column) => HasId && column == 0;

		public string GetColumnName(int column) => names[column];

		public string GetColumnName(Enum column) => names[Convert.ToInt32(column)];

		public object this[int column]
		{
			get => values[column];
			// Enums go to the database as their number, chars as text (SqlClient takes no char).
			set => values[column] = Normalize(value);
		}

		public object this[Enum column]
		{
			get => this[Convert.ToInt32(column)];
			set => this[Convert.ToInt32(column)] = value;
		}

		internal static object Normalize(object value)
		{
			if (value is Enum e)
				return Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()));
			if (value is char c)
				return c.ToString();
			return value;
		}

		/// <summary>
		/// Remembers the values as read, so a row without key can be found again after changes.
		/// </summary>
		internal void MarkLoaded() => loaded = (object[])values.Clone();

		internal object Original(int column) => loaded != null && column < loaded.Length ? loaded[column] : values[column];

		public T GetValue<T>(int column)
		{
			var value = values[column];
			if (value == null || value is DBNull)
				return default(T);
			if (value is T t)
				return t;
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			if (type.IsEnum && value is string s)
			{
				// Exact names first (some enums have members differing only in case); unknown
				// names read as the default member.
				s = s.Trim();
				if (Enum.GetNames(type).Contains(s) || s.Contains(","))
					return (T)Enum.Parse(type, s);
				return Enum.GetNames(type).Any(n => n.Equals(s, StringComparison.OrdinalIgnoreCase)) ? (T)Enum.Parse(type, s, true) : default(T);
			}
			if (type.IsEnum)
				return (T)Enum.ToObject(type, value);
			return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public T GetValue<T>(Enum column) => GetValue<T>(Convert.ToInt32(column));

		/// <summary>
		/// Numeric flag columns: anything but 0 is true.
		/// </summary>
		protected bool DecodeIntBool(int column)
		{
			var value = values[column];
			if (value == null || value is DBNull)
				return false;
			if (value is bool b)
				return b;
			if (value is string s)
				return DecodeStringBool(column);
			return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
		}

		/// <summary>
		/// Text flag columns holding 'Y'/'N' (some are written as 1/0).
		/// </summary>
		protected bool DecodeStringBool(int column)
		{
			var value = values[column];
			if (value == null || value is DBNull)
				return false;
			if (value is bool b)
				return b;
			var s = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
			return s.Equals("Y", StringComparison.OrdinalIgnoreCase) || s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
		}

		protected void EncodeIntBool(int column, bool value) => this[column] = value ? 1 : 0;

		protected void EncodeStringBool(int column, bool value) => this[column] = value ? "Y" : "N";

		public virtual void PreInsert(DatabaseConnector databaseConnector)
		{
		}

		/// <summary>
		/// Highest key in the table plus one, for tables that do not let the database assign keys.
		/// </summary>
		public long SelectNextFreeId(DatabaseConnector databaseConnector)
		{
			var key = (Enum)Enum.ToObject(ColumnsEnum, 0);
			return databaseConnector.AggregateFunction(this, 0L).Max(key).WithoutCache().ExecuteInt64() + 1;
		}
	}
}
