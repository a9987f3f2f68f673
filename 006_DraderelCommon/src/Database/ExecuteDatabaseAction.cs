using System;

namespace Draderel.Common.Database
{
	/// <summary>
	/// A writing statement; the connector sends each column of TableObject as parameter
	/// @c&lt;column&gt; (without the key when the table numbers its rows itself).
	/// </summary>
	public abstract class ExecuteDatabaseAction : DatabaseAction
	{
		private readonly Action<ExecuteDatabaseAction> executor;

		protected ExecuteDatabaseAction(Action<ExecuteDatabaseAction> executor, TableObject tableObject) : base(tableObject)
		{
			this.executor = executor;
		}

		public TableObject TableObject => Instance;

		public void Execute()
		{
			executor(this);
		}
	}
}
