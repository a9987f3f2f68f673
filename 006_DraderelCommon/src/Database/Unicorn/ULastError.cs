using System;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// The last errors shown to the user (tLastError); rows of type "Update" report a failed
	/// update and stay until the next start.
	/// </summary>
	[Serializable]
	public sealed class ULastError : UnicornTable
	{
		public enum Columns
		{
			ID, Type, Message, Occurred
		}

		public ULastError() : base(typeof(Columns)) { }

		public override string TableName => "tLastError";

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Type, "cType");
			RegisterColumn((int)Columns.Message, "cMessage");
			RegisterColumn((int)Columns.Occurred, "dOccurred");
		}

		public static void Clear()
		{
			try
			{
				DatabaseConnector.DoWithUnicorn(unicorn => unicorn.Delete<ULastError>().Where(Columns.Occurred, "<", DateTime.Now.AddDays(-1)).Execute());
			}
			catch (Exception e)
			{
				Log.Warning(e);
			}
		}

		public static void DeleteAllButUpdate(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("DELETE FROM tLastError WHERE cType IS NULL OR cType != @p0", "Update");
	}
}
