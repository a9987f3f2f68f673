using System;
using System.Collections.Generic;

namespace Draderel.Common.Database
{
	/// <summary>
	/// INSERT of the columns that have a value; with autoIncrement the key is left to the
	/// database and the statement returns the new key as scalar.
	/// </summary>
	public class InsertAction : ExecuteDatabaseAction
	{
		private readonly bool autoIncrement;

		public InsertAction(Action<ExecuteDatabaseAction> executor, TableObject tableObject, bool autoIncrement) : base(executor, tableObject)
		{
			this.autoIncrement = autoIncrement;
		}

		public override string CreateSql(bool noLock)
		{
			var names = new List<string>();
			var parameters = new List<string>();
			for (var c = 0; c < TableObject.ColumnCount; c++)
			{
				var name = TableObject.GetColumnName(c);
				if (string.IsNullOrEmpty(name) || (autoIncrement && TableObject.IsPk(c)) || TableObject[c] == null)
					continue;
				names.Add("[" + name + "]");
				parameters.Add("@c" + name);
			}
			var sql = names.Count == 0
				? "INSERT INTO " + TableObject.TableName + " DEFAULT VALUES"
				: "INSERT INTO " + TableObject.TableName + " (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", parameters) + ")";
			return autoIncrement ? sql + "; SELECT SCOPE_IDENTITY()" : sql;
		}
	}
}
