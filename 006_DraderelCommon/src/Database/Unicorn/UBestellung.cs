/*
 * Maps tBestellung rows to typed properties and offers per-shop queries and updates on them. Every
 * per-shop query starts from Rows, which filters by shop id and bypasses the cache. Save and Set
 * first find the row by marketplace order id within the shop, change it, recompute Finished as
 * Canceled or (Paid and Send), and then write it. Save can only switch Paid, Send and Canceled on,
 * while Set overwrites the single flag it is given. ToBestellung turns a row back into a
 * Bestellung and rebuilds article stubs from ShopArtIds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// An order taken over from a marketplace (tBestellung): its id there, the Wawi order it
	/// became and what has been done with it.
	/// </summary>
	[Serializable]
	public sealed class UBestellung : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// Each member's position pairs with the name at the same index in RegisterColumns, so
			/// Paid (6) maps to bPaid; reordering either list breaks the mapping.
			/// </summary>
			ID, ShopId, WawiOrderId, MarketplaceOrderId, Marketplace, OrderDate, Paid, Send, Canceled, Finished, Statistic, Locked, ShopArtIds
		}

		public UBestellung() : base(typeof(Columns)) { }

		public override string TableName => "tBestellung";

		public override bool AllowCaching => false;

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public long WawiOrderId { get => GetValue<long>(Columns.WawiOrderId); set => this[Columns.WawiOrderId] = value; }
		public string MarketplaceOrderId { get => GetValue<string>(Columns.MarketplaceOrderId); set => this[Columns.MarketplaceOrderId] = value; }
		public string Marketplace { get => GetValue<string>(Columns.Marketplace); set => this[Columns.Marketplace] = value; }
		public DateTime? OrderDate { get => GetValue<DateTime?>(Columns.OrderDate); set => this[Columns.OrderDate] = value; }
		public bool Paid { get => GetValue<bool>(Columns.Paid); set => this[Columns.Paid] = value; }
		public bool Send { get => GetValue<bool>(Columns.Send); set => this[Columns.Send] = value; }
		public bool Canceled { get => GetValue<bool>(Columns.Canceled); set => this[Columns.Canceled] = value; }
		public bool Finished { get => GetValue<bool>(Columns.Finished); set => this[Columns.Finished] = value; }
		public bool Statistic { get => GetValue<bool>(Columns.Statistic); set => this[Columns.Statistic] = value; }
		public bool Locked { get => GetValue<bool>(Columns.Locked); set => this[Columns.Locked] = value; }

		/// <summary>
		/// Marketplace ids of the ordered articles, separated by ';'.
		/// </summary>
		public string ShopArtIds { get => GetValue<string>(Columns.ShopArtIds); set => this[Columns.ShopArtIds] = value; }

		protected override void RegisterColumns()
		{
			var names = new[] { "kId", "kShopId", "kWawiOrderId", "cMarketplaceOrderId", "cMarketplace", "dOrderDate", "bPaid", "bSend", "bCanceled", "bFinished", "bStatistic", "bLocked", "cShopArtIds" };
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		public Bestellung ToBestellung(DatabaseConnector unicorn) => ToBestellung(unicorn, true);

		/// <summary>
		/// Paid feeds both Paid and Bezahlt. Artikel is never null: it stays an empty list when
		/// withArtikel is false. For example, ShopArtIds "A;;B" gives two stubs, A and B, and null
		/// gives none.
		/// </summary>
		public Bestellung ToBestellung(DatabaseConnector unicorn, bool withArtikel)
		{
			var bestellung = new Bestellung
			{
				WawiId = WawiOrderId,
				ShopId = MarketplaceOrderId,
				Bestelldatum = OrderDate,
				Paid = Paid,
				Bezahlt = Paid,
				Send = Send,
				Canceled = Canceled,
				Finished = Finished,
				Statistic = Statistic,
				Artikel = new List<Artikel>()
			};
			if (withArtikel)
				foreach (var id in (ShopArtIds ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					bestellung.Artikel.Add(new Artikel { ShopId = id });
			return bestellung;
		}

		/// <summary>
		/// Shared base of the per-shop lookups; each caller adds its own filters to it.
		/// </summary>
		private static SelectAction<UBestellung> Rows(DatabaseConnector unicorn, UShop shop) => unicorn.Select<UBestellung>().WithoutCache().Where(Columns.ShopId, shop.Id);

		public static UBestellung GetByShopId(DatabaseConnector unicorn, UShop shop, Bestellung bestellung) => Rows(unicorn, shop).Where(Columns.MarketplaceOrderId, bestellung.ShopId).ExecuteFirst();

		public static UBestellung GetByWawiId(DatabaseConnector unicorn, UShop shop, Bestellung bestellung) => Rows(unicorn, shop).Where(Columns.WawiOrderId, bestellung.WawiId).ExecuteFirst();

		/// <summary>
		/// Because Save and Set keep Finished equal to Canceled or (Paid and Send), these rows are
		/// paid but not yet sent.
		/// </summary>
		public static List<UBestellung> GetBezahlt(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Paid, true).Where(Columns.Canceled, false).Where(Columns.Finished, false).Execute();

		/// <summary>
		/// Unsent, open orders, whether or not they are paid.
		/// </summary>
		public static List<UBestellung> GetVersand(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Send, false).Where(Columns.Canceled, false).Where(Columns.Finished, false).Execute();

		/// <summary>
		/// Sent orders that are not finished yet (their tracking may still be missing).
		/// </summary>
		public static List<UBestellung> GetWithoutTracking(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Send, true).Where(Columns.Canceled, false).Where(Columns.Finished, false).Execute();

		/// <summary>
		/// The cutoff includes the time of day: with days = 7, orders dated from exactly seven days
		/// before now onward are returned.
		/// </summary>
		public static List<UBestellung> GetUnfinished(DatabaseConnector unicorn, UShop shop, int days) =>
			Rows(unicorn, shop).Where(Columns.Finished, false).Where(Columns.OrderDate, ">=", DateTime.Now.AddDays(-days)).Execute();

		/// <summary>
		/// Sorted newest first, and each order comes with its article stubs.
		/// </summary>
		public static List<Bestellung> GetBestellungen(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).OrderByDesc(Columns.OrderDate).Execute().Select(b => b.ToBestellung(unicorn)).ToList();

		/// <summary>
		/// Spans several shops at once, so it does not use Rows and applies no single-shop filter.
		/// </summary>
		public static List<UBestellung> GetForHackUpdateFix2(DatabaseConnector unicorn, IEnumerable<long> shopIds, DateTime start) =>
			unicorn.Select<UBestellung>().WithoutCache().WhereIn(Columns.ShopId, shopIds).Where(Columns.OrderDate, ">=", start).Execute();

		public static void DeleteForHackUpdateFix2(DatabaseConnector unicorn, long id) => unicorn.Delete<UBestellung>().Where(Columns.ID, id).Execute();

		/// <summary>
		/// Stores the order, keeping the flags an existing row already has.
		/// </summary>
		public static void Save(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
		{
			// When no row exists, a new one is keyed by the shop and the marketplace order id, so
			// a later GetByShopId finds it.
			var row = GetByShopId(unicorn, shop, bestellung) ?? new UBestellung { ShopId = shop.Id, MarketplaceOrderId = bestellung.ShopId };
			row.WawiOrderId = bestellung.WawiId;
			row.Marketplace = shop.Marketplace.ToString();
			// Falling back to the stored date keeps an incoming null from wiping an existing date;
			// only a brand-new row with no date gets now.
			row.OrderDate = bestellung.Bestelldatum ?? row.OrderDate ?? DateTime.Now;
			// Articles without a shop id are skipped. Ids A and B give "A;B", and a null Artikel
			// list gives an empty string.
			row.ShopArtIds = string.Join(";", (bestellung.Artikel ?? new List<Artikel>()).Where(a => a.HasShopId).Select(a => a.ShopId));
			// Because of the OR, a flag that is already set stays set even if the incoming order
			// reports false.
			row.Paid |= bestellung.Paid || bestellung.Bezahlt;
			row.Send |= bestellung.Send;
			row.Canceled |= bestellung.Canceled;
			// Canceled alone finishes the order; otherwise Paid and Send must both be true.
			row.Finished = row.Canceled || (row.Paid && row.Send);
			unicorn.Save(row);
		}

		private static void Set(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, Action<UBestellung> set)
		{
			// Unknown orders are ignored, so Set never creates a row.
			var row = GetByShopId(unicorn, shop, bestellung);
			if (row == null)
				return;
			set(row);
			// Recomputing after the change lets, for example, SetPaid(..., false) clear Finished
			// again unless the order is canceled.
			row.Finished = row.Canceled || (row.Paid && row.Send);
			unicorn.Save(row);
		}

		/// <summary>
		/// With the default argument, SetPaid marks the order as paid.
		/// </summary>
		public static void SetPaid(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool paid = true) => Set(unicorn, shop, bestellung, r => r.Paid = paid);

		public static void SetCanceled(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool canceled = true) => Set(unicorn, shop, bestellung, r => r.Canceled = canceled);

		public static void SetLocked(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool locked = true) => Set(unicorn, shop, bestellung, r => r.Locked = locked);

		public static void SetStatistic(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool statistic = true) => Set(unicorn, shop, bestellung, r => r.Statistic = statistic);
	}
}
