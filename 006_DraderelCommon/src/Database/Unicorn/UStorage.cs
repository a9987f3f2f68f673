using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Uploaded files (tStorage): the content hash and the link under which the file is reachable.
	/// </summary>
	[Serializable]
	public sealed class UStorage : UnicornTable
	{
		public enum Columns
		{
			ID, Hash, Link, Created
		}

		public UStorage() : base(typeof(Columns)) { }

		public override string TableName => "tStorage";

		public string Hash { get => GetValue<string>(Columns.Hash); set => this[Columns.Hash] = value; }
		public string Link { get => GetValue<string>(Columns.Link); set => this[Columns.Link] = value; }
		public DateTime? Created { get => GetValue<DateTime?>(Columns.Created); set => this[Columns.Created] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.Hash, "cHash");
			RegisterColumn((int)Columns.Link, "cLink");
			RegisterColumn((int)Columns.Created, "dCreated");
		}

		/// <summary>
		/// The link of a stored file, or null.
		/// </summary>
		public static string GetUrl(DatabaseConnector unicorn, string hash) => unicorn.Select<UStorage>().Where(Columns.Hash, hash).ExecuteFirst()?.Link;

		public static void DeleteDuplicates(DatabaseConnector unicorn) =>
			unicorn.Execute("DELETE FROM tStorage WHERE kId IN (SELECT T1.kId FROM tStorage T1, tStorage T2 WHERE T1.cHash = T2.cHash AND T1.kId > T2.kId)");
	}
}
