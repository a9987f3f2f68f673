/*
 * Builds a DELETE statement for one table. It removes either the row held in the TableObject,
 * found by its key, or the rows picked by conditions added through the fluent Where methods.
 * Execute hands the finished action to the executor given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Database
{
	/// <summary>
	/// DELETE; byInstance deletes the given row (by key), otherwise the conditions decide and none
	/// deletes every row.
	/// </summary>
	public class DeleteAction : ExecuteDatabaseAction
	{
		private readonly bool byInstance;

		public DeleteAction(Action<ExecuteDatabaseAction> executor, TableObject tableObject, bool byInstance) : base(executor, tableObject)
		{
			this.byInstance = byInstance;
		}

		public DeleteAction Where(Enum column, object value)
		{
			AppendWhere(column, value);
			return this;
		}

		public DeleteAction Where(Enum column, string op, object value)
		{
			AppendWhere(column, op, value);
			return this;
		}

		public DeleteAction WhereRaw(Enum column, string op)
		{
			AppendWhereRaw(column, op);
			return this;
		}

		public DeleteAction WhereIn<TV>(Enum column, IEnumerable<TV> values)
		{
			var list = InList(values ?? Enumerable.Empty<TV>());
			// A null or empty value list adds a condition that is never true, so nothing is
			// deleted instead of every row.
			if (list.Length == 0)
				AppendWhereRaw("AND (0 = 1)");
			else
				AppendWhereRaw(column, "IN (" + list + ")");
			return this;
		}

		public override string CreateSql(bool noLock)
		{
			// The key condition is added only while no condition exists, so a second CreateSql
			// call does not append it twice.
			if (byInstance && where.Length == 0)
				AppendWhere(TableObject);
			return "DELETE FROM " + TableObject.TableName + where;
		}
	}
}
