/*
 * Collects the parts of a SELECT on the table of T: top count, distinct, chosen columns, inner
 * joins, conditions and sort order. CreateSql assembles them into one statement, or returns a raw
 * statement unchanged. Execution goes through one of two delegates from the creator: one returns a
 * list, the other streams rows to a callback. Every setter mutates this object, so an action that
 * is reused keeps all earlier settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Draderel.Common.Database
{
	/// <summary>
	/// Fluent SELECT on the table of T. Every Where* call changes this object and returns it.
	/// </summary>
	public class SelectAction<T> : DatabaseAction where T : TableObject, new()
	{
		/// <summary>
		/// Returns the whole result list; used by Execute and ExecuteFirst.
		/// </summary>
		private readonly Func<SelectAction<T>, List<T>> executor;
		/// <summary>
		/// Streams rows to an item callback and reports errors to an error callback; used by the
		/// callback overload of Execute.
		/// </summary>
		private readonly Action<SelectAction<T>, Func<T, bool>, Func<Exception, bool>> itemExecutor;
		/// <summary>
		/// Column indexes (enum values as int) for an explicit column list; empty means all
		/// columns.
		/// </summary>
		private readonly List<int> columns = new List<int>();
		/// <summary>
		/// Pairs of column index and direction text; a null or empty direction writes no direction.
		/// </summary>
		private readonly List<Tuple<int, string>> orderBy = new List<Tuple<int, string>>();
		/// <summary>
		/// Each join: other table, its column index, and this table's column index, in that order.
		/// </summary>
		private readonly List<Tuple<TableObject, int, int>> joins = new List<Tuple<TableObject, int, int>>();
		/// <summary>
		/// Negative means no TOP clause; Top, Select and ExecuteFirst set it.
		/// </summary>
		private int top = -1;
		private bool distinct;
		/// <summary>
		/// When set, CreateSql returns this text and ignores every other setting.
		/// </summary>
		private string raw;

		public SelectAction(Func<SelectAction<T>, List<T>> executor, Action<SelectAction<T>, Func<T, bool>, Func<Exception, bool>> itemExecutor) : base(new T())
		{
			this.executor = executor;
			this.itemExecutor = itemExecutor;
		}

		/// <summary>
		/// Rows taken from the reader at most.
		/// </summary>
		public int MaximumResultCount { get; private set; } = int.MaxValue;

		/// <summary>
		/// The columns filled in each result; empty means all.
		/// </summary>
		public int[] ColumnNr => raw == null ? columns.ToArray() : new int[0];

		public List<T> Execute() => executor(this);

		public T ExecuteFirst()
		{
			// Keeps a TOP chosen earlier; it sets TOP 1 only when none was given. The action stays
			// changed, so a later Execute also returns at most one row.
			if (top < 0)
				top = 1;
			MaximumResultCount = 1;
			// A null list from the executor gives null, like an empty result.
			return executor(this)?.FirstOrDefault();
		}

		/// <summary>
		/// Hands each row to onItem until it returns false; an error goes to onError, which
		/// returns true when it handled it.
		/// </summary>
		public void Execute(Func<T, bool> onItem, Func<Exception, bool> onError)
		{
			try
			{
				itemExecutor(this, onItem, onError);
			}
			catch (Exception e)
			{
				// The exception is rethrown unless an error handler exists and returns true.
				if (onError == null || !onError(e))
					throw;
			}
		}

		public new SelectAction<T> WithoutCache()
		{
			base.WithoutCache();
			return this;
		}

		public SelectAction<T> Top(int count)
		{
			top = count;
			return this;
		}

		public SelectAction<T> Select(int maximum)
		{
			// Limits the statement with TOP and also caps the rows read through
			// MaximumResultCount.
			top = maximum;
			MaximumResultCount = maximum;
			return this;
		}

		public SelectAction<T> Distinct()
		{
			distinct = true;
			return this;
		}

		public SelectAction<T> ExplicitColumns(params Enum[] explicitColumns)
		{
			// Enum members are turned into their integer values, which are the TableObject column
			// indexes.
			columns.AddRange(explicitColumns.Select(c => Convert.ToInt32(c)));
			return this;
		}

		public SelectAction<T> Join(TableObject other, Enum otherColumn, Enum thisColumn)
		{
			joins.Add(Tuple.Create(other, Convert.ToInt32(otherColumn), Convert.ToInt32(thisColumn)));
			// Once a join exists, column names are written with their table name, so that "*"
			// becomes "Table.*" and only this table's columns are returned.
			qualifyColumns = true;
			return this;
		}

		/// <summary>
		/// Runs the given statement as it is; its columns are read by their names.
		/// </summary>
		public SelectAction<T> Raw(string sql)
		{
			raw = sql;
			return this;
		}

		public SelectAction<T> OrderBy(Enum column, string direction = null)
		{
			orderBy.Add(Tuple.Create(Convert.ToInt32(column), direction));
			return this;
		}

		public SelectAction<T> OrderByDesc(Enum column) => OrderBy(column, "DESC");

		public SelectAction<T> Where(TableObject t)
		{
			AppendWhere(t);
			return this;
		}

		public SelectAction<T> Where(Enum column, object value)
		{
			AppendWhere(column, value);
			return this;
		}

		public SelectAction<T> Where(Enum column, string op, object value)
		{
			AppendWhere(column, op, value);
			return this;
		}

		public SelectAction<T> Where(Enum column, string op, object value, string end)
		{
			AppendWhere(column, op, value, end);
			return this;
		}

		public SelectAction<T> Where(string concat, Enum column, object value)
		{
			AppendWhere(concat, column, value);
			return this;
		}

		public SelectAction<T> Where(string concat, Enum column, string op, object value)
		{
			AppendWhere(concat, column, op, value);
			return this;
		}

		public SelectAction<T> Where(string concat, Enum column, string op, object value, string end)
		{
			AppendWhere(concat, column, op, value, end);
			return this;
		}

		public SelectAction<T> WhereRaw(string rawCondition)
		{
			AppendWhereRaw(rawCondition);
			return this;
		}

		public SelectAction<T> WhereRaw(Enum column, string op)
		{
			AppendWhereRaw(column, op);
			return this;
		}

		public SelectAction<T> WhereRaw(string concat, Enum column, string op)
		{
			AppendWhereRaw(concat, column, op);
			return this;
		}

		/// <summary>
		/// An empty list matches nothing.
		/// </summary>
		public SelectAction<T> WhereIn<TV>(Enum column, IEnumerable<TV> values)
		{
			var list = InList(values ?? Enumerable.Empty<TV>());
			if (list.Length == 0)
				AppendWhereRaw("AND (0 = 1)");
			else
				AppendWhereRaw(column, "IN (" + list + ")");
			return this;
		}

		/// <summary>
		/// column = v1 OR column = v2 ..., bracketed and joined to the other conditions with AND.
		/// </summary>
		public SelectAction<T> WhereOr<TV>(Enum column, params TV[] values)
		{
			// With values a, b and c this adds "AND (" col = a, then OR col = b, then OR col = c
			// with ")", which keeps the OR group inside one bracket. With two values the loop does
			// not run.
			switch (values.Length)
			{
				case 0:
					// No values add no condition, which matches every row, unlike WhereIn, which
					// then matches none.
					break;
				case 1:
					AppendWhere(column, values[0]);
					break;
				default:
					AppendWhere("AND (", column, "=", values[0]);
					for (var i = 1; i < values.Length - 1; i++)
						AppendWhere("OR", column, "=", values[i]);
					AppendWhere("OR", column, "=", values[values.Length - 1], ")");
					break;
			}
			return this;
		}

		/// <summary>
		/// column = the first non-null result of the given one-column sub-selects.
		/// </summary>
		public SelectAction<T> WhereFirstIsNotNull<T2>(Enum column, params SelectAction<T2>[] selects) where T2 : TableObject, new()
		{
			var parts = selects.Select(s => "(" + Embed(s) + ")").ToList();
			// A single sub-select gets ", NULL" added, so COALESCE always receives at least two
			// arguments.
			AppendWhereRaw(column, "= COALESCE(" + string.Join(", ", parts) + (parts.Count == 1 ? ", NULL" : string.Empty) + ")");
			return this;
		}

		public override string CreateSql(bool noLock)
		{
			// A raw statement ignores noLock, TOP, joins, conditions and ORDER BY.
			if (raw != null)
				return raw;

			var builder = new StringBuilder("SELECT ");
			if (distinct)
				builder.Append("DISTINCT ");
			if (top >= 0)
				builder.Append("TOP ").Append(top).Append(' ');
			// Without explicit columns all columns are selected, qualified by the table name once
			// a join has set qualifyColumns.
			if (columns.Count == 0)
				builder.Append(qualifyColumns ? Instance.TableName + ".*" : "*");
			else
				builder.Append(string.Join(", ", columns.Select(Column)));
			builder.Append(" FROM ").Append(Instance.TableName);
			if (noLock)
				builder.Append(" WITH (NOLOCK)");
			foreach (var join in joins)
			{
				builder.Append(" INNER JOIN ").Append(join.Item1.TableName);
				if (noLock)
					builder.Append(" WITH (NOLOCK)");
				// Join(Other, OtherCol, ThisCol) writes " INNER JOIN Other ON Other.[othercol] =
				// This.[thiscol]", using the registered column names.
				builder.Append(" ON ").Append(join.Item1.TableName).Append(".[").Append(join.Item1.GetColumnName(join.Item2)).Append("] = ")
					.Append(Instance.TableName).Append(".[").Append(Instance.GetColumnName(join.Item3)).Append(']');
			}
			// The conditions follow the joins and come before ORDER BY.
			builder.Append(where);
			if (orderBy.Count > 0)
				builder.Append(" ORDER BY ").Append(string.Join(", ", orderBy.Select(o => Column(o.Item1) + (string.IsNullOrEmpty(o.Item2) ? string.Empty : " " + o.Item2))));
			return builder.ToString();
		}
	}
}
