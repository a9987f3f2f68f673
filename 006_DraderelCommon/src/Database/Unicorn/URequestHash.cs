using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Hashes of requests already sent per shop (tRequestHash), so unchanged data is not sent
	/// again.
	/// </summary>
	[Serializable]
	public sealed class URequestHash : UnicornTable
	{
		public enum Columns
		{
			ID, ShopId, Key, Hash, Created
		}

		public URequestHash() : base(typeof(Columns)) { }

		public override string TableName => "tRequestHash";

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.Key, "cKey");
			RegisterColumn((int)Columns.Hash, "cHash");
			RegisterColumn((int)Columns.Created, "dCreated");
		}

		public static void DeleteAllForShop(DatabaseConnector unicorn, UShop shop) => unicorn.Delete<URequestHash>().Where(Columns.ShopId, shop.Id).Execute();
	}
}
