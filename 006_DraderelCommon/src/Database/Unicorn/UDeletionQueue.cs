/*
 * Maps rows of the deletion queue table and adds or removes queue entries for an article or
 * variant of a shop. Both InsertManually overloads hand the item's type, Wawi ids, marketplace
 * article id and options to the private Insert. Insert first looks up an entry with the same shop,
 * type, WawiId and SubWawiId through Entry and adds nothing when one exists, so calls from here
 * never queue a key twice. DeleteManually removes rows matched by the same four columns.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Objects waiting to be deleted on the marketplace (tDeletionQueue); the database triggers
	/// fill it when a row is set to Del/Inactive, InsertManually does the same from code.
	/// </summary>
	[Serializable]
	public sealed class UDeletionQueue : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// The member order is the column index: RegisterColumns registers names[i] at position
			/// i, so a new member needs its column name at the same place in that array.
			/// </summary>
			ID, ShopId, Type, WawiId, SubWawiId, ShopArtId, AddedToQueue, Option1, Option2,
			/// <summary>
			/// Has the same value as ShopId, so it addresses the same column, kShopId.
			/// </summary>
			uShopId = ShopId
		}

		public UDeletionQueue() : base(typeof(Columns)) { }

		public override string TableName => "tDeletionQueue";

		public override bool AllowCaching => false;

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public string Type { get => GetValue<string>(Columns.Type); set => this[Columns.Type] = value; }
		public long WawiId { get => GetValue<long>(Columns.WawiId); set => this[Columns.WawiId] = value; }
		public long SubWawiId { get => GetValue<long>(Columns.SubWawiId); set => this[Columns.SubWawiId] = value; }
		public string ShopArtId { get => GetValue<string>(Columns.ShopArtId); set => this[Columns.ShopArtId] = value; }
		public DateTime? AddedToQueue { get => GetValue<DateTime?>(Columns.AddedToQueue); set => this[Columns.AddedToQueue] = value; }
		public string Option1 { get => GetValue<string>(Columns.Option1); set => this[Columns.Option1] = value; }
		public string Option2 { get => GetValue<string>(Columns.Option2); set => this[Columns.Option2] = value; }

		protected override void RegisterColumns()
		{
			// Order must match Columns; note that ShopArtId sits at index 5 and is stored in
			// cShopId, while ShopId is kShopId.
			var names = new[] { "kId", "kShopId", "cType", "kWawiId", "kSubWawiId", "cShopId", "dAddedToQueue", "cOption1", "cOption2" };
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		/// <summary>
		/// The four columns that make up one queue key; DeleteManually repeats this filter inline
		/// rather than calling Entry.
		/// </summary>
		private static SelectAction<UDeletionQueue> Entry(DatabaseConnector unicorn, UShop shop, string type, long wawiId, long subWawiId) =>
			unicorn.Select<UDeletionQueue>().Where(Columns.ShopId, shop.Id).Where(Columns.Type, type).Where(Columns.WawiId, wawiId).Where(Columns.SubWawiId, subWawiId);

		private static void Insert(DatabaseConnector unicorn, UShop shop, string type, long wawiId, long subWawiId, string shopArtId, string option1, string option2)
		{
			// When the key is already queued, the existing row keeps its old ShopArtId, options
			// and AddedToQueue; nothing is updated.
			if (Entry(unicorn, shop, type, wawiId, subWawiId).ExecuteFirst() != null)
				return;
			// AddedToQueue is local time from DateTime.Now.
			unicorn.Insert(new UDeletionQueue
			{
				ShopId = shop.Id,
				Type = type,
				WawiId = wawiId,
				SubWawiId = subWawiId,
				ShopArtId = shopArtId,
				AddedToQueue = DateTime.Now,
				Option1 = option1,
				Option2 = option2
			});
		}

		public static void InsertManually(DatabaseConnector unicorn, UShop shop, UArtikel uArtikel) =>
			Insert(unicorn, shop, uArtikel.Type, uArtikel.WawiArtId, uArtikel.SubWawiArtId, uArtikel.ShopArtId, uArtikel.Option1, uArtikel.Option2);

		public static void InsertManually(DatabaseConnector unicorn, UShop shop, UVariant uVariant) =>
			Insert(unicorn, shop, uVariant.Type, uVariant.WawiArtId, uVariant.SubWawiArtId, uVariant.ShopArtId, uVariant.Option1, uVariant.Option2);

		/// <summary>
		/// Only an article overload exists; it removes every row of the key whatever its ShopArtId
		/// or options.
		/// </summary>
		public static void DeleteManually(DatabaseConnector unicorn, UShop shop, UArtikel uArtikel) =>
			unicorn.Delete<UDeletionQueue>().Where(Columns.ShopId, shop.Id).Where(Columns.Type, uArtikel.Type).Where(Columns.WawiId, uArtikel.WawiArtId).Where(Columns.SubWawiId, uArtikel.SubWawiArtId).Execute();
	}
}
