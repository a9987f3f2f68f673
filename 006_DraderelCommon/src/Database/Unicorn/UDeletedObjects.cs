using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Articles and variants removed from a shop (tDeletedObjects), filled by the database
	/// triggers on tArtikel/tVariant.
	/// </summary>
	[Serializable]
	public sealed class UDeletedObjects : UnicornTable
	{
		public enum Columns
		{
			ID, ShopId, Playground, Type, WawiArtId, SubWawiArtId, SubSubWawiArtId, DeletionDate
		}

		public UDeletedObjects() : base(typeof(Columns)) { }

		public override string TableName => "tDeletedObjects";

		protected override void RegisterColumns()
		{
			var names = new[] { "kId", "kShopId", "bPlayground", "cType", "kWawiArtId", "kSubWawiArtId", "kSubSubWawiArtId", "dDeletionDate" };
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		/// <summary>
		/// Entries older than 30 days are dropped.
		/// </summary>
		public static void ClearOldEntries(DatabaseConnector unicorn) =>
			unicorn.Delete<UDeletedObjects>().Where(Columns.DeletionDate, "<", DateTime.Now.AddDays(-30)).Execute();
	}
}
