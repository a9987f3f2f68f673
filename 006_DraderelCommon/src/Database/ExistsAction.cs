/*
 * Builds a query that yields 1 when any row of the table meets the conditions and 0 otherwise.
 * Execute passes the action and the stored default value to the executor, which returns the
 * answer.
 */
using System;

namespace Draderel.Common.Database
{
	/// <summary>
	/// Asks whether a row matching the conditions exists.
	/// </summary>
	public class ExistsAction : DatabaseAction
	{
		private readonly Func<ExistsAction, bool, bool> executor;
		private readonly bool defaultValue;

		public ExistsAction(Func<ExistsAction, bool, bool> executor, TableObject instance, bool defaultValue) : base(instance)
		{
			this.executor = executor;
			this.defaultValue = defaultValue;
		}

		public ExistsAction Where(Enum column, object value)
		{
			AppendWhere(column, value);
			return this;
		}

		public bool Execute() => executor(this, defaultValue);

		public override string CreateSql(bool noLock) =>
			"SELECT CASE WHEN EXISTS (SELECT 1 FROM " + Instance.TableName + (noLock ? " WITH (NOLOCK)" : string.Empty) + where + ") THEN 1 ELSE 0 END";
	}
}
