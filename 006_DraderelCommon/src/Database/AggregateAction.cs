using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Common.Database
{
    /// <summary>
    /// Builds one aggregate SELECT (min, max, count, sum or avg) over the table of the given
    /// TableObject. Execution is handed to the executor delegate, which receives this instance and
    /// the default value to return.
    /// </summary>
    public class AggregateAction : DatabaseAction
    {
        /// <summary>
        /// Each single-executor constructor sets only its own delegate and leaves the other two
        /// null. Calling another Execute* method on such an instance then throws
        /// NullReferenceException.
        /// </summary>
        protected readonly Func<AggregateAction, long, long> executorInt64;
        protected readonly Func<AggregateAction, double, double> executorDouble;
        protected readonly Func<AggregateAction, decimal, decimal> executorDecimal;

        public int[] ColumnNr { get; private set; }

        /// <summary>
        /// Defaults not set by the chosen constructor stay 0, which is what the executors receive
        /// in that case.
        /// </summary>
        private readonly long defaultValueInt64;
        private readonly double defaultValueDouble;
        private readonly decimal defaultValueDecimal;

        /// <summary>
        /// DatabaseAction constructor with <see cref="TableObject" /> instance.
        /// Exemple: h.Min(Haendler.ID).Where(h).Execute();
        /// </summary>
        /// <param name="executor">Function reference to process logic outside of this class (database code organisation)</param>
        /// <param name="instance">For table context and sql statement generation.</param>
        /// <param name="defaultValue">If action execution fails or no table entry is found defaut value is returned.</param>
        public AggregateAction(Func<AggregateAction, long, long> executor, TableObject instance, long defaultValue) : base(instance)
        {
            executorInt64 = executor;
            defaultValueInt64 = defaultValue;
            // ColumnNr starts as an empty array rather than null in every constructor, so callers
            // can enumerate it without a null check.
            ColumnNr = new int[0];
        }

        /// <summary>
        /// DatabaseAction constructor with <see cref="TableObject" /> instance.
        /// Exemple: h.Min(Haendler.ID).Where(h).Execute();
        /// </summary>
        /// <param name="executor">Function reference to process logic outside of this class (database code organisation)</param>
        /// <param name="instance">For table context and sql statement generation.</param>
        /// <param name="defaultValue">If action execution fails or no table entry is found defaut value is returned.</param>
        public AggregateAction(Func<AggregateAction, double, double> executor, TableObject instance, double defaultValue) : base(instance)
        {
            executorDouble = executor;
            defaultValueDouble = defaultValue;
            ColumnNr = new int[0];
        }

        /// <summary>
        /// DatabaseAction constructor with <see cref="TableObject" /> instance.
        /// Exemple: h.Min(Haendler.ID).Where(h).Execute();
        /// </summary>
        /// <param name="executor">Function reference to process logic outside of this class (database code organisation)</param>
        /// <param name="instance">For table context and sql statement generation.</param>
        /// <param name="defaultValue">If action execution fails or no table entry is found defaut value is returned.</param>
        public AggregateAction(Func<AggregateAction, decimal, decimal> executor, TableObject instance, decimal defaultValue) : base(instance)
        {
            executorDecimal = executor;
            defaultValueDecimal = defaultValue;
            ColumnNr = new int[0];
        }

        /// <summary>
        /// Without a default value: every Execute* works and yields 0 when nothing is found.
        /// </summary>
        public AggregateAction(Func<AggregateAction, long, long> executorInt64, Func<AggregateAction, double, double> executorDouble, Func<AggregateAction, decimal, decimal> executorDecimal, TableObject instance) : base(instance)
        {
            this.executorInt64 = executorInt64;
            this.executorDouble = executorDouble;
            this.executorDecimal = executorDecimal;
            ColumnNr = new int[0];
        }

        /// <summary>
        /// Requires executorInt64 to be set, either by the long constructor or by the four-argument
        /// one.
        /// </summary>
        public long ExecuteInt64()
        {
            return executorInt64(this, defaultValueInt64);
        }

        public double ExecuteDouble()
        {
            return executorDouble(this, defaultValueDouble);
        }

        public decimal ExecuteDecimal()
        {
            return executorDecimal(this, defaultValueDecimal);
        }

        /// <summary>
        /// Adds a where clause created from the given object.
        /// The object must have all attributes that map to the
        /// columns, ones with different values set are added as well.
        /// </summary>
        /// <param name="t">The t.</param>
        /// <returns></returns>
        public AggregateAction Where(TableObject t)
        {
            AppendWhere(t);
            return this;
        }

        /// <summary>
        /// Wheres the raw.
        /// </summary>
        /// <param name="raw">The raw.</param>
        /// <returns></returns>
        public AggregateAction WhereRaw(string raw)
        {
            AppendWhereRaw(raw);
            return this;
        }

        /// <summary>
        /// Wheres the raw.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <returns></returns>
        public AggregateAction WhereRaw(Enum column, string op)
        {
            AppendWhereRaw(column, op);
            return this;
        }

        /// <summary>
        /// Wheres the raw.
        /// </summary>
        /// <param name="concat">The concat.</param>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <returns></returns>
        public AggregateAction WhereRaw(string concat, Enum column, string op)
        {
            AppendWhereRaw(concat, column, op);
            return this;
        }

        /// <summary>
        /// This method adds a check for a equal value in the given column.
        /// As a default the operand is = but could be changed to
        /// like and so on
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public AggregateAction Where(Enum column, object value)
        {
            AppendWhere(column, value);
            return this;
        }

        /// <summary>
        /// This method adds a check for an or query value in the given column.
        /// As a default the operand is = but could be changed to
        /// like and so on
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public AggregateAction WhereOr<TT>(Enum column, params TT[] values)
        {
            WhereOr(column, "=", values);
            return this;
        }

        /// <summary>
        /// This method adds a check for an or query value in the given column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <param name="values">The values.</param>
        /// <returns></returns>
        public AggregateAction WhereOr<TT>(Enum column, string op, params TT[] values)
        {
            // With no values nothing is appended, so the query stays unfiltered on this column.
            // Contrast WhereIn, whose empty list matches no rows.
            switch (values.Length)
            {
                case 0:
                    break;

                case 1:
                    AppendWhere(column, op, values[0]);
                    break;

                default:
                    // The first value opens an "AND (" group and the last one closes it with ")".
                    // The OR terms are therefore combined with earlier conditions as a single
                    // unit. For values a, b, c this yields col=a, OR col=b, OR col=c inside one
                    // parenthesis.
                    Where("AND (", column, op, values[0]);

                    // Only values strictly between the first and the last take this path. With
                    // exactly two values the loop body never runs.
                    if (values.Length > 2)
                    {
                        for (var i = 1; i < values.Length - 1; i++)
                        {
                            Where("OR ", column, op, values[i]);
                        }
                    }

                    // The closing parenthesis travels with the last value, so at least two values
                    // must reach this branch.
                    Where("OR", column, op, values[values.Length - 1], ")");
                    break;
            }
            return this;
        }

        /// <summary>
        /// This method adds a check for a custom value in the given column.
        /// As a default the operand is = but could be changed to
        /// like and so on.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public AggregateAction Where(Enum column, string op, object value)
        {
            AppendWhere(column, op, value);
            return this;
        }

        /// <summary>
        /// This method adds a check for a custom value in the given column.
        /// As a default the operand is = but could be changed to
        /// like and so on
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <param name="value">The value.</param>
        /// <param name="end">The end.</param>
        /// <returns></returns>
        public AggregateAction Where(Enum column, string op, object value, string end)
        {
            AppendWhere(column, op, value, end);
            return this;
        }

        /// <summary>
        /// This method adds a check for a custom value in the given column.
        /// Additional the column check can be concated to other
        /// clauses with OR or AND.
        /// </summary>
        /// <param name="concat">The concat.</param>
        /// <param name="column">The column.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public AggregateAction Where(string concat, Enum column, object value)
        {
            AppendWhere(concat, column, value);
            return this;
        }

        /// <summary>
        /// This method adds a check for a custom value in the given column.
        /// As a default the operand is = but could be changed to
        /// like and so on.
        /// </summary>
        /// <param name="concat">The concat.</param>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public AggregateAction Where(string concat, Enum column, string op, object value)
        {
            AppendWhere(concat, column, op, value);
            return this;
        }

        /// <summary>
        /// This method adds a check for a custom value in the given column.
        /// Additional the column check can be concated to other
        /// clauses with OR or AND.
        /// </summary>
        /// <param name="concat">The concat.</param>
        /// <param name="column">The column.</param>
        /// <param name="op">The op.</param>
        /// <param name="value">The value.</param>
        /// <param name="end">The end.</param>
        /// <returns></returns>
        public AggregateAction Where(string concat, Enum column, string op, object value, string end)
        {
            AppendWhere(concat, column, op, value, end);
            return this;
        }

        public AggregateAction WhereIn(Enum column, IEnumerable<int> enumerable)
        {
            // Duplicates are dropped, then the numbers are written into the SQL as literals. For
            // {3, 1, 3} the list is "3, 1".
            var arr = String.Join(", ", enumerable.Distinct());
            // SQL Server rejects an empty "IN ()". The always-false "(0 = 1)" is used instead, so
            // the aggregate runs over no rows. The keyword depends on whether a where clause
            // already exists.
            if (string.IsNullOrEmpty(arr))
            {
                WhereRaw((where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)");
                return this;
            }

            WhereRaw(column, "IN (" + arr + ")");
            return this;
        }

        public AggregateAction WhereIn(Enum column, IEnumerable<long> enumerable)
        {
            var arr = String.Join(", ", enumerable.Distinct());
            if (string.IsNullOrEmpty(arr))
            {
                WhereRaw((where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)");
                return this;
            }

            WhereRaw(column, "IN (" + arr + ")");
            return this;
        }

        public AggregateAction WhereIn(Enum column, IEnumerable<string> enumerable)
        {
            // Each distinct string goes through AddParameter, and its results, not the raw
            // strings, are joined into the list.
            var arr = String.Join(", ", enumerable.Distinct().Select(AddParameter));
            if (string.IsNullOrEmpty(arr))
            {
                WhereRaw((where.Length > 0 ? "AND" : "WHERE") + " (0 = 1)");
                return this;
            }

            WhereRaw(column, "IN (" + arr + ")");
            return this;
        }

        public AggregateAction WhereNotIn(Enum column, IEnumerable<int> enumerable)
        {
            var arr = String.Join(", ", enumerable.Distinct());
            // An empty exclusion list excludes nothing, so no condition is added and all rows stay
            // in scope.
            if (string.IsNullOrEmpty(arr))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + arr + ")");
            return this;
        }

        public AggregateAction WhereNotIn(Enum column, IEnumerable<long> enumerable)
        {
            var arr = String.Join(", ", enumerable.Distinct());
            if (string.IsNullOrEmpty(arr))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + arr + ")");
            return this;
        }

        public AggregateAction WhereNotIn(Enum column, IEnumerable<string> enumerable)
        {
            var arr = String.Join(", ", enumerable.Distinct().Select(AddParameter));
            if (string.IsNullOrEmpty(arr))
            {
                return this;
            }

            WhereRaw(column, "NOT IN (" + arr + ")");
            return this;
        }

        public AggregateAction Min(Enum column)
        {
            // Min, Max, Count, Sum and Average all overwrite the same select text. Only the last
            // one called before execution takes effect.
            select = string.Format("min({0})", Instance.GetColumnName(column));
            return this;
        }

        public AggregateAction Max(Enum column)
        {
            select = string.Format("max({0})", Instance.GetColumnName(column));
            return this;
        }

        public AggregateAction Count()
        {
            return Count("*");
        }

        public AggregateAction Count(Enum column)
        {
            return Count(Instance.GetColumnName(column));
        }

        /// <summary>
        /// The argument is inserted as given, without column-name lookup. Count() passes "*" this
        /// way.
        /// </summary>
        public AggregateAction Count(string column)
        {
            select = "count(" + column + ")";
            return this;
        }

        public AggregateAction Sum(Enum column)
        {
            select = "sum(" + Instance.GetColumnName(column) + ")";
            return this;
        }

        public AggregateAction Average(Enum column)
        {
            select = "avg(" + Instance.GetColumnName(column) + ")";
            return this;
        }

        /// <summary>
        /// Returns this so the call can stay inside a fluent chain with the Where methods.
        /// </summary>
        public AggregateAction WithoutCache()
        {
            base.WithoutCache();
            return this;
        }

        /// <summary>
        /// If no aggregate method is called, the statement is "SELECT * FROM …", which returns
        /// whole rows rather than one value.
        /// </summary>
        private string select = "*";

        /// <summary>
        /// Example: Min(col) with noLock gives "SELECT min(col) FROM Table WITH (NOLOCK) " followed
        /// by the where text. The where text is appended verbatim, and no separator is added here
        /// when noLock is false.
        /// </summary>
        public override string CreateSql(bool noLock)
        {
            var builder = new StringBuilder();
            builder.Append("SELECT ");
            builder.Append(select);
            builder.Append(" FROM ");
            builder.Append(Instance.TableName);
            // The NOLOCK table hint reads without shared locks, so the result may include
            // uncommitted changes.
            if (noLock)
                builder.Append(" WITH (NOLOCK) ");
            builder.Append(where);

            var str = builder.ToString();

            ExceptionUtils.DoCatched(() => { builder = null; }, lg: Log.LogLevel.Warning);

            return str;
        }
    }
}
