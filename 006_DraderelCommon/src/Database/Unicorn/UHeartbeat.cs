using System;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Life signs of the program's processes (tHeartbeat).
	/// </summary>
	[Serializable]
	public sealed class UHeartbeat : UnicornTable
	{
		public enum Columns
		{
			ID, Name, Heartbeat
		}

		public UHeartbeat() : base(typeof(Columns)) { }

		public override string TableName => "tHeartbeat";

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.Heartbeat, "dHeartbeat");
		}

		/// <summary>
		/// Drops life signs older than a day; errors are only logged.
		/// </summary>
		public static void Clear()
		{
			try
			{
				DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Delete<UHeartbeat>().Where(Columns.Heartbeat, "<", DateTime.Now.AddDays(-1)).Execute());
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
		}
	}
}
