using System;
using System.Collections.Generic;

namespace Draderel.Common.Database
{
	/// <summary>
	/// UPDATE of all columns but the key; without own conditions the row is found by its key (or,
	/// for tables without key, by the values it was read with).
	/// </summary>
	public class UpdateAction : ExecuteDatabaseAction
	{
		public UpdateAction(Action<ExecuteDatabaseAction> executor, TableObject tableObject) : base(executor, tableObject)
		{
		}

		public UpdateAction Where(Enum column, object value)
		{
			AppendWhere(column, value);
			return this;
		}

		public UpdateAction Where(Enum column, string op, object value)
		{
			AppendWhere(column, op, value);
			return this;
		}

		public override string CreateSql(bool noLock)
		{
			if (where.Length == 0)
				AppendWhere(TableObject);
			var sets = new List<string>();
			for (var c = 0; c < TableObject.ColumnCount; c++)
			{
				var name = TableObject.GetColumnName(c);
				if (!string.IsNullOrEmpty(name) && !TableObject.IsPk(c))
					sets.Add("[" + name + "] = @c" + name);
			}
			return "UPDATE " + TableObject.TableName + " SET " + string.Join(", ", sets) + where;
		}
	}
}
