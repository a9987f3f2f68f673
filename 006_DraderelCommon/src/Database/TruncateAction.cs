/*
 * Builds a statement that empties the whole table of the given TableObject, with no conditions.
 */
using System;

namespace Draderel.Common.Database
{
	public class TruncateAction : ExecuteDatabaseAction
	{
		public TruncateAction(Action<ExecuteDatabaseAction> executor, TableObject tableObject) : base(executor, tableObject)
		{
		}

		public override string CreateSql(bool noLock) => "TRUNCATE TABLE " + TableObject.TableName;
	}
}
