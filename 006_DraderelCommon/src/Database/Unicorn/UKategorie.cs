/*
 * Records per shop the sync state of each category with the marketplace. Reads go through Rows,
 * which skips the cache and keeps only rows of this shop with Type "Kategorie". Filter and
 * UpdateFromWawiId use the stored marketplace id, hash and status to decide whether a category is
 * added or changed. Success and Error record the outcome on the row from GetOrCreate, which is new
 * (Created/Add, zero errors) when none is stored. ReSchedule turns Invalid rows back to Created
 * for another attempt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Sync state of a category in a shop (tKategorie): the Wawi category, its id on the
	/// marketplace and the hash of what was sent.
	/// </summary>
	[Serializable]
	public sealed class UKategorie : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// The member order is the column index; RegisterColumns registers the name array in
			/// the same order.
			/// </summary>
			ID, ShopId, Playground, Type, WawiKatId, ShopKatId, Status, Action, Hash, LastCheck, Message, Error, ErrorCodes, ErrorCount, SuppressUntil
		}

		public UKategorie() : base(typeof(Columns)) { }

		public override string TableName => "tKategorie";

		public override bool AllowCaching => false;

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public bool Playground { get => GetValue<bool>(Columns.Playground); set => this[Columns.Playground] = value; }
		public string Type { get => GetValue<string>(Columns.Type); set => this[Columns.Type] = value; }
		public long WawiKatId { get => GetValue<long>(Columns.WawiKatId); set => this[Columns.WawiKatId] = value; }
		public string ShopKatId { get => GetValue<string>(Columns.ShopKatId); set => this[Columns.ShopKatId] = value; }
		/// <summary>
		/// Status and Action are stored as enum names, such as "Synced", and parsed back by
		/// GetValue.
		/// </summary>
		public StatusValue Status { get => GetValue<StatusValue>(Columns.Status); set => this[Columns.Status] = value.ToString(); }
		public ActionValue Action { get => GetValue<ActionValue>(Columns.Action); set => this[Columns.Action] = value.ToString(); }
		public string Hash { get => GetValue<string>(Columns.Hash); set => this[Columns.Hash] = value; }
		public DateTime? LastCheck { get => GetValue<DateTime?>(Columns.LastCheck); set => this[Columns.LastCheck] = value; }
		public string Message { get => GetValue<string>(Columns.Message); set => this[Columns.Message] = value; }
		public string ErrorType { get => GetValue<string>(Columns.Error); set => this[Columns.Error] = value; }
		public int ErrorCount { get => GetValue<int>(Columns.ErrorCount); set => this[Columns.ErrorCount] = value; }
		public DateTime? SuppressUntil { get => GetValue<DateTime?>(Columns.SuppressUntil); set => this[Columns.SuppressUntil] = value; }

		public List<long> ErrorCodes
		{
			// Stored as comma-separated text: "12,,34" reads as [12, 34], and null or "" reads as
			// an empty list. A non-numeric part makes long.Parse throw a FormatException.
			get => (GetValue<string>(Columns.ErrorCodes) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
			// Null is stored as null, while an empty list is stored as "".
			set => this[Columns.ErrorCodes] = value == null ? null : string.Join(",", value);
		}

		public Kategorie ToKategorie()
		{
			var kategorie = new Kategorie { WawiId = WawiKatId, Status = Status, Action = Action, Message = Message };
			// The category's ShopId is only set when a marketplace id is stored.
			if (ShopKatId != null)
				kategorie.ShopId = ShopKatId;
			return kategorie;
		}

		protected override void RegisterColumns()
		{
			var names = new[] { "kId", "kShopId", "bPlayground", "cType", "kWawiKatId", "cShopKatId", "cStatus", "cAction", "cHash", "dLastCheck", "cMessage", "cError", "cErrorCodes", "kErrorCount", "dSuppressUntil" };
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		/// <summary>
		/// Delete and Purge do not filter on Type, so they also remove rows that Rows never
		/// returns.
		/// </summary>
		private static SelectAction<UKategorie> Rows(DatabaseConnector unicorn, UShop shop) => unicorn.Select<UKategorie>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.Type, nameof(Kategorie));

		public static UKategorie GetFromWawiId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) => Rows(unicorn, shop).Where(Columns.WawiKatId, kategorie.WawiId).ExecuteFirst();

		public static UKategorie GetFromWawiId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, StatusValue status) =>
			Rows(unicorn, shop).Where(Columns.WawiKatId, kategorie.WawiId).Where(Columns.Status, status.ToString()).ExecuteFirst();

		/// <summary>
		/// A newly built row is not saved here; Success and Error save it after filling in the
		/// outcome.
		/// </summary>
		public static UKategorie GetOrCreate(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) => GetFromWawiId(unicorn, shop, kategorie) ?? new UKategorie
		{
			ShopId = shop.Id,
			Playground = false,
			Type = nameof(Kategorie),
			WawiKatId = kategorie.WawiId,
			Status = StatusValue.Created,
			Action = ActionValue.Add,
			ErrorCount = 0
		};

		public static void ForAll(DatabaseConnector unicorn, UShop shop, Action<UKategorie> action) => Rows(unicorn, shop).Execute().ForEach(action);

		/// <summary>
		/// add for a category not yet on the marketplace, change for one that is (with its
		/// marketplace id set).
		/// </summary>
		public static void Filter(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, Action<Kategorie> add, Action<Kategorie> change)
		{
			var row = GetFromWawiId(unicorn, shop, kategorie);
			// A row without a usable marketplace id counts as not yet on the marketplace.
			if (row == null || !row.ShopKatId.HasContent())
			{
				add(kategorie);
				return;
			}
			kategorie.ShopId = row.ShopKatId;
			change(kategorie);
		}

		/// <summary>
		/// True when the category is on the marketplace and differs from what was sent (or is no
		/// longer active); the marketplace id is handed to the category.
		/// </summary>
		public static bool UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
		{
			var row = GetFromWawiId(unicorn, shop, kategorie);
			if (row == null || !row.ShopKatId.HasContent())
				return false;
			kategorie.ShopId = row.ShopKatId;
			// Example: with an active category, an equal hash and status Invalid, the result is
			// true, so the change is sent again.
			return !kategorie.Aktiv || row.Hash != kategorie.Hash || row.Status != StatusValue.Synced;
		}

		public static void Success(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
		{
			var row = GetOrCreate(unicorn, shop, kategorie);
			// When the category brings no marketplace id, the stored one is kept.
			if (kategorie.HasShopId)
				row.ShopKatId = kategorie.ShopId;
			row.Hash = kategorie.Hash;
			row.Status = StatusValue.Synced;
			row.Action = ActionValue.None;
			row.LastCheck = DateTime.Now;
			row.ErrorType = null;
			row.ErrorCodes = null;
			row.ErrorCount = 0;
			row.Message = null;
			row.SuppressUntil = null;
			unicorn.Save(row);
		}

		/// <summary>
		/// Data errors are joined into one message, and their codes are cast to long for
		/// ErrorCodes.
		/// </summary>
		public static void Error(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, List<ItemError> errors, bool noRetry) =>
			Error(unicorn, shop, kategorie, ErrorValue.Data, errors.AsString(), errors.Select(e => (long)e.Code), noRetry);

		public static void Error(DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ErrorValue error, string message, IEnumerable<long> codes, bool noRetry = false)
		{
			var row = GetOrCreate(unicorn, shop, kategorie);
			row.Status = StatusValue.Invalid;
			row.ErrorType = error.ToString();
			// The message is passed through TextUtils.Cut with a limit of 4000 before it is
			// stored.
			row.Message = TextUtils.Cut(message, 4000);
			row.ErrorCodes = codes?.ToList();
			// Success resets the count to 0, so this counts failures since the last success; two
			// failures in a row give 2.
			row.ErrorCount = row.ErrorCount + 1;
			// With noRetry the row is suppressed until one day from now; otherwise any earlier
			// suppression is cleared.
			row.SuppressUntil = noRetry ? DateTime.Now.AddDays(1) : (DateTime?)null;
			unicorn.Save(row);
		}

		public static void Delete(DatabaseConnector unicorn, UShop shop, Kategorie kategorie) =>
			unicorn.Delete<UKategorie>().Where(Columns.ShopId, shop.Id).Where(Columns.WawiKatId, kategorie.WawiId).Execute();

		/// <summary>
		/// Removes every row of the shop, whatever its Type.
		/// </summary>
		public static void Purge(DatabaseConnector unicorn, UShop shop) => unicorn.Delete<UKategorie>().Where(Columns.ShopId, shop.Id).Execute();

		/// <summary>
		/// Failed categories are tried again (at start-up).
		/// </summary>
		public static void ReSchedule(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("UPDATE tKategorie SET cStatus = @p0, dSuppressUntil = NULL WHERE cStatus = @p1", StatusValue.Created.ToString(), StatusValue.Invalid.ToString());
	}
}
