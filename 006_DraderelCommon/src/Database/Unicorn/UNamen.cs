/*
 * Looks up the sex stored for a first name in tNamen; reads go through the cache, which keeps
 * entries for one hour.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public sealed class UNamen : UnicornTable 
	{
		public static string GetSex(DatabaseConnector unicorn, string name)
		{
			// An unknown name falls back to an empty row, so the caller gets the unset Sex value
			// instead of an exception.
			var namen = unicorn.Select<UNamen>().Where(Columns.Name, name).ExecuteFirst() ?? new UNamen();
			return namen.Sex;
		}

		public UNamen() : base(typeof(Columns))
		{
		}

		public override TimeSpan CacheLifetime => TimeSpan.FromHours(1);

		public override string TableName => "tNamen";

		private string Sex => (string) this[(int) Columns.Sex];

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ID, "kId");
			RegisterColumn((int) Columns.Name, "cName");
			RegisterColumn((int) Columns.Sex, "cSex");
		}

		public enum Columns
		{
			ID,
			Name,
			Sex
		}
	}
}
