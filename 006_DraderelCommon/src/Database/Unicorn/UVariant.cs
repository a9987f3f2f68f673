/*
 * Keeps one tVariant row per shop for each variant, with the parent's id in WawiArtId and the
 * variant's id in SubWawiArtId, and moves that row through a sync cycle. CheckAction and
 * ReSchedule plan work by setting an Action with Status Created, and GetAll hands those waiting
 * rows out as VakoArtikel. Success then marks a row Synced and clears its error fields, while
 * Error marks it Invalid, counts the failure and can hold it back for a day. Lookups go through
 * Rows, which filters by shop and Type and bypasses the cache, and the writing helpers use
 * GetOrCreate, so a missing row appears on first write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Sync state of a variant in a shop (tVariant): kWawiArtId is the parent article,
	/// kSubWawiArtId the variant. Works like UArtikel: status Created means the action waits.
	/// </summary>
	[Serializable]
	public sealed class UVariant : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// Each member's value is its index into the names array in RegisterColumns, so members
			/// and names must keep the same order. The aliases below reuse existing values and add
			/// no column.
			/// </summary>
			ID, ShopId, Playground, Type, WawiArtId, SubWawiArtId, SubSubWawiArtId, Status, ShopArtId, ShopSku, ShopSubId, ShopSubSku, Message, LastCheck,
			/// <summary>
			/// Bestand and FinalPreis are registered as columns but have no property in this class.
			/// </summary>
			LatestNextCheck, Hash, Bestand, FinalPreis, Action, Error, SuppressUntil, ErrorCount, ErrorCodes, Flags, Option1, Option2, InactiveReason,
			// Names other parts use for the same columns
			kShop = ShopId, kArtikelElter = WawiArtId, kArtikelKind = SubWawiArtId, kArtikel = SubSubWawiArtId
		}

		/// <summary>
		/// Stored as text from ToString: ProductData | ProductDataInProcess is written as
		/// "ProductData, ProductDataInProcess", which the Flags getter parses back with Enum.Parse.
		/// </summary>
		[Flags]
		public enum Flag
		{
			None = 0,
			ProductData = 1,
			ProductDataInProcess = 2
		}

		/// <summary>
		/// nameof yields the text "VakoArtikel". It is written to cType on new rows and used as a
		/// filter in Rows, so renaming that class changes the value and older rows stop matching.
		/// </summary>
		private static readonly string VariantType = nameof(VakoArtikel);

		public UVariant() : base(typeof(Columns)) { }

		public override string TableName => "tVariant";

		public override bool AllowCaching => false;

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public bool Playground { get => GetValue<bool>(Columns.Playground); set => this[Columns.Playground] = value; }
		public string Type { get => GetValue<string>(Columns.Type); set => this[Columns.Type] = value; }
		public long WawiArtId { get => GetValue<long>(Columns.WawiArtId); set => this[Columns.WawiArtId] = value; }
		public long SubWawiArtId { get => GetValue<long>(Columns.SubWawiArtId); set => this[Columns.SubWawiArtId] = value; }
		public long SubSubWawiArtId { get => GetValue<long>(Columns.SubSubWawiArtId); set => this[Columns.SubSubWawiArtId] = value; }
		/// <summary>
		/// Queries compare cStatus with StatusValue member names from ToString, so the stored text
		/// is the member name.
		/// </summary>
		public StatusValue Status { get => GetValue<StatusValue>(Columns.Status); set => this[Columns.Status] = value.ToString(); }
		public string ShopArtId { get => GetValue<string>(Columns.ShopArtId); set => this[Columns.ShopArtId] = value; }
		public string ShopSku { get => GetValue<string>(Columns.ShopSku); set => this[Columns.ShopSku] = value; }
		public string ShopSubId { get => GetValue<string>(Columns.ShopSubId); set => this[Columns.ShopSubId] = value; }
		public string ShopSubSku { get => GetValue<string>(Columns.ShopSubSku); set => this[Columns.ShopSubSku] = value; }
		public string Message { get => GetValue<string>(Columns.Message); set => this[Columns.Message] = value; }
		public DateTime? LastCheck { get => GetValue<DateTime?>(Columns.LastCheck); set => this[Columns.LastCheck] = value; }
		public DateTime? LatestNextCheck { get => GetValue<DateTime?>(Columns.LatestNextCheck); set => this[Columns.LatestNextCheck] = value; }
		public string Hash { get => GetValue<string>(Columns.Hash); set => this[Columns.Hash] = value; }
		public ActionValue Action { get => GetValue<ActionValue>(Columns.Action); set => this[Columns.Action] = value.ToString(); }
		public string ErrorType { get => GetValue<string>(Columns.Error); set => this[Columns.Error] = value; }
		public DateTime? SuppressUntil { get => GetValue<DateTime?>(Columns.SuppressUntil); set => this[Columns.SuppressUntil] = value; }
		public int ErrorCount { get => GetValue<int>(Columns.ErrorCount); set => this[Columns.ErrorCount] = value; }
		public string Option1 { get => GetValue<string>(Columns.Option1); set => this[Columns.Option1] = value; }
		public string Option2 { get => GetValue<string>(Columns.Option2); set => this[Columns.Option2] = value; }
		public string InactiveReason { get => GetValue<string>(Columns.InactiveReason); set => this[Columns.InactiveReason] = value; }

		public List<long> ErrorCodes
		{
			// Parses the comma list on each get: "12,,34" gives [12, 34], and null gives an empty
			// list. An entry that is not a number makes long.Parse throw. The list is new each
			// time, so changing it in place stores nothing; assign a whole list instead.
			get => (GetValue<string>(Columns.ErrorCodes) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
			// null clears the column; an empty list is stored as an empty string.
			set => this[Columns.ErrorCodes] = value == null ? null : string.Join(",", value);
		}

		public Flag Flags
		{
			get => GetValue<string>(Columns.Flags).HasContent() ? (Flag)Enum.Parse(typeof(Flag), GetValue<string>(Columns.Flags)) : Flag.None;
			set => this[Columns.Flags] = value.ToString();
		}

		/// <summary>
		/// ShopArtId and ShopSku are copied only when set; otherwise the new VakoArtikel keeps its
		/// own values for them.
		/// </summary>
		public VakoArtikel ToVakoArtikel(Artikel parent)
		{
			var vako = new VakoArtikel(parent) { WawiId = SubWawiArtId, Status = Status, Action = Action, Message = Message };
			if (ShopArtId != null)
				vako.ShopId = ShopArtId;
			if (ShopSku != null)
				vako.ShopSku = ShopSku;
			return vako;
		}

		protected override void RegisterColumns()
		{
			var names = new[] { "kId", "kShopId", "bPlayground", "cType", "kWawiArtId", "kSubWawiArtId", "kSubSubWawiArtId", "cStatus", "cShopArtId", "cShopSku", "cShopSubId", "cShopSubSku", "cMessage", "dLastCheck",
				"dLatestNextCheck", "cHash", "kBestand", "fFinalPreis", "cAction", "cError", "dSuppressUntil", "kErrorCount", "cErrorCodes", "cFlags", "cOption1", "cOption2", "cInactiveReason" };
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		/// <summary>
		/// Base query for the lookups below: uncached, one shop, and only rows whose cType is
		/// VariantType.
		/// </summary>
		private static SelectAction<UVariant> Rows(DatabaseConnector unicorn, UShop shop) => unicorn.Select<UVariant>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.Type, VariantType);

		/// <summary>
		/// A VakoArtikel without a Parent is looked up and stored under parent id 0.
		/// </summary>
		private static long ParentId(Artikel vako) => vako.Parent?.WawiId ?? 0;

		/// <summary>
		/// Returns null when the shop has no row for this parent and variant pair.
		/// </summary>
		public static UVariant GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel vako) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, ParentId(vako)).Where(Columns.SubWawiArtId, vako.WawiId).ExecuteFirst();

		public static UVariant GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel vako) => GetOrCreate(unicorn, shop, vako, false);

		/// <summary>
		/// The stored row or a new one; with save the new row is written at once.
		/// </summary>
		public static UVariant GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel vako, bool save)
		{
			var row = GetFromWawiId(unicorn, shop, vako);
			if (row != null)
				return row;
			// A new row is planned as an add (Status Created, Action Add) but gets its Id only
			// once saved. CheckAction relies on Id > 0 to tell stored rows apart.
			row = new UVariant
			{
				ShopId = shop.Id,
				Playground = false,
				Type = VariantType,
				WawiArtId = ParentId(vako),
				SubWawiArtId = vako.WawiId,
				SubSubWawiArtId = 0,
				Status = StatusValue.Created,
				Action = ActionValue.Add,
				ErrorCount = 0
			};
			if (save)
				unicorn.Save(row);
			return row;
		}

		/// <summary>
		/// Only the one OptionNumber member named here searches Option1; every other value searches
		/// Option2.
		/// </summary>
		public static UVariant FindByOption(DatabaseConnector unicorn, UShop shop, UArtikel.OptionNumber option, string value) =>
			Rows(unicorn, shop).Where(option == UArtikel.OptionNumber.Cdiscount ? Columns.Option1 : Columns.Option2, value).ExecuteFirst();

		public static List<VakoArtikel> GetAll(DatabaseConnector unicorn, UShop shop, ModuloSplit split, ActionValue action)
		{
			// Takes only waiting rows: Status Created, with no suppression or with one that has
			// run out by the database clock.
			var select = Rows(unicorn, shop).Where(Columns.Status, StatusValue.Created.ToString()).WhereRaw("AND (dSuppressUntil IS NULL OR dSuppressUntil <= GETDATE())");
			// Unknown takes every action. Any other action is widened by the UArtikel.Planned
			// actions before the in-memory Takes check.
			if (action != ActionValue.Unknown)
				select.WhereIn(Columns.Action, UArtikel.Planned.Concat(new[] { action }).Select(a => a.ToString()));
			// Splits rows by variant id: Modulo 4 with Id 1 takes ids 1, 5, 9 and so on. A null
			// split or a Modulo of 0 or 1 takes all rows.
			if (split != null && split.Modulo > 1)
				select.WhereRaw("AND kSubWawiArtId % " + split.Modulo + " = " + split.Id);
			// UArtikel.Takes decides per row from the requested action, the row's action and
			// whether a shop id exists. The parent passed on carries only its WawiId.
			return select.Execute().Where(row => UArtikel.Takes(action, row.Action, row.ShopArtId.HasContent())).Select(row => row.ToVakoArtikel(new Artikel { WawiId = row.WawiArtId })).ToList();
		}

		public static List<VakoArtikel> GetSpecific(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// For a parent all its variants, for a variant itself.
			var rows = artikel is VakoArtikel
				? Rows(unicorn, shop).Where(Columns.WawiArtId, ParentId(artikel)).Where(Columns.SubWawiArtId, artikel.WawiId).Execute()
				: Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Execute();
			// Variants found for a variant get that variant's Parent; those found for a parent get
			// the parent itself.
			return rows.Select(row => row.ToVakoArtikel(artikel is VakoArtikel ? artikel.Parent : artikel)).ToList();
		}

		/// <summary>
		/// Returns every Invalid row of the shop, for all articles.
		/// </summary>
		public static List<UVariant> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Status, StatusValue.Invalid.ToString()).Execute();

		public static List<UVariant> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Status, StatusValue.Invalid.ToString()).Execute();

		public static List<UVariant> GetAllAssertsFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Error, ErrorValue.Assert.ToString()).Execute();

		public static List<UVariant> GetAllInactiveFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Action, ActionValue.Inactive.ToString()).Execute();

		/// <summary>
		/// With no statuses, all variants of the parent count. Rows are loaded and counted in
		/// memory.
		/// </summary>
		public static int Count(DatabaseConnector unicorn, UShop shop, Artikel parent, params StatusValue[] statuses)
		{
			var select = Rows(unicorn, shop).Where(Columns.WawiArtId, parent.WawiId);
			if (statuses.Length > 0)
				select.WhereIn(Columns.Status, statuses.Select(s => s.ToString()));
			return select.Execute().Count;
		}

		public static bool HasChanged(DatabaseConnector unicorn, UShop shop, Artikel vako)
		{
			var row = GetFromWawiId(unicorn, shop, vako);
			// A variant without a row counts as changed.
			return row == null || row.Status != StatusValue.Synced;
		}

		public static bool ActionNotNeededAnymore(DatabaseConnector unicorn, UShop shop, Artikel vako, ActionValue action)
		{
			var row = GetFromWawiId(unicorn, shop, vako);
			return row == null || row.Action != action || row.Status == StatusValue.Synced;
		}

		/// <summary>
		/// Plans the action for the variant unless it is already planned (or force).
		/// </summary>
		public static void CheckAction(DatabaseConnector unicorn, UShop shop, Artikel vako, ActionValue action, bool force)
		{
			var row = GetOrCreate(unicorn, shop, vako);
			// Skips only a stored row already waiting for the same action. A new unsaved row
			// always goes on to be saved, and force always rewrites the row.
			if (!force && row.Id > 0 && row.Action == action && row.Status == StatusValue.Created)
				return;
			row.Action = action;
			row.InactiveReason = action == ActionValue.Inactive ? vako.InactiveReason : null;
			row.Status = StatusValue.Created;
			// Cleared so GetAll takes the row at once, even after an Error with noRetry.
			row.SuppressUntil = null;
			unicorn.Save(row);
		}

		public static void SaveStatus(DatabaseConnector unicorn, UShop shop, Artikel vako, StatusValue status)
		{
			// A missing row is created with Action Add before the status is set.
			var row = GetOrCreate(unicorn, shop, vako);
			row.Status = status;
			unicorn.Save(row);
		}

		public static void Success(DatabaseConnector unicorn, UShop shop, Artikel vako)
		{
			var row = GetOrCreate(unicorn, shop, vako);
			// Shop id and SKU are overwritten only when the article brings them, so earlier values
			// survive otherwise.
			if (vako.HasShopId)
				row.ShopArtId = vako.ShopId;
			if (vako.ShopSku.HasContent())
				row.ShopSku = vako.ShopSku;
			row.Status = StatusValue.Synced;
			row.Action = ActionValue.None;
			row.LastCheck = DateTime.Now;
			row.SuppressUntil = null;
			row.ErrorType = null;
			row.ErrorCodes = null;
			row.ErrorCount = 0;
			row.Message = null;
			unicorn.Save(row);
		}

		public static void Error(DatabaseConnector unicorn, UShop shop, Artikel vako, List<ItemError> errors, bool noRetry) =>
			Error(unicorn, shop, vako, ErrorValue.Data, errors.AsString(), errors.Select(e => (long)e.Code).ToList(), noRetry);

		public static void Error(DatabaseConnector unicorn, UShop shop, Artikel vako, ErrorValue error, string message, List<long> codes, bool noRetry = false)
		{
			var row = GetOrCreate(unicorn, shop, vako);
			row.Status = StatusValue.Invalid;
			row.ErrorType = error.ToString();
			// Cut to at most 4000 characters.
			row.Message = TextUtils.Cut(message, 4000);
			row.ErrorCodes = codes;
			// Grows with each failure; in this class only Success sets it back to 0.
			row.ErrorCount = row.ErrorCount + 1;
			// noRetry holds the row back from GetAll for one day; otherwise any earlier hold is
			// lifted.
			row.SuppressUntil = noRetry ? DateTime.Now.AddDays(1) : (DateTime?)null;
			unicorn.Save(row);
		}

		/// <summary>
		/// For a variant its row, for a parent the rows of all its variants.
		/// </summary>
		public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// No Type filter here, so rows of every cType for the shop and ids are deleted.
			var delete = unicorn.Delete<UVariant>().Where(Columns.ShopId, shop.Id);
			if (artikel is VakoArtikel)
				delete.Where(Columns.WawiArtId, ParentId(artikel)).Where(Columns.SubWawiArtId, artikel.WawiId).Execute();
			else
				delete.Where(Columns.WawiArtId, artikel.WawiId).Execute();
		}

		public static void Purge(DatabaseConnector unicorn, UShop shop) => unicorn.Delete<UVariant>().Where(Columns.ShopId, shop.Id).Execute();

		/// <summary>
		/// Plans the action for the variant, or for all variants of a parent.
		/// </summary>
		public static void ReSchedule(DatabaseConnector unicorn, Artikel artikel, UShop shop, ActionValue action, string caller)
		{
			// A variant is replanned with force. A parent gets one UPDATE over all its rows of
			// every cType, which neither creates missing rows nor touches InactiveReason.
			if (artikel is VakoArtikel)
				CheckAction(unicorn, shop, artikel, action, true);
			else
				unicorn.ExecuteWithParameters("UPDATE tVariant SET cAction = @p0, cStatus = @p1, dSuppressUntil = NULL WHERE kShopId = @p2 AND kWawiArtId = @p3",
					action.ToString(), StatusValue.Created.ToString(), shop.Id, artikel.WawiId);
			Log.Verbose("{0}: variants of {1} rescheduled for {2}", caller, artikel, action);
		}

		/// <summary>
		/// Across all shops, every Invalid row goes back to Created, with its action kept and any
		/// hold lifted.
		/// </summary>
		public static void ReSchedule(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("UPDATE tVariant SET cStatus = @p0, dSuppressUntil = NULL WHERE cStatus = @p1", StatusValue.Created.ToString(), StatusValue.Invalid.ToString());

		/// <summary>
		/// Synced rows last checked more than 30 days ago are planned as Update. Rows with a null
		/// dLastCheck never match the comparison.
		/// </summary>
		public static void ReScheduleOld(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("UPDATE tVariant SET cAction = @p0, cStatus = @p1 WHERE cStatus = @p2 AND dLastCheck < @p3",
				ActionValue.Update.ToString(), StatusValue.Created.ToString(), StatusValue.Synced.ToString(), DateTime.Now.AddDays(-30));

		/// <summary>
		/// Keeps the lowest kId in each group with equal shop, type, parent, variant and
		/// playground: of kIds 5, 9 and 12, only 5 stays.
		/// </summary>
		public static void DeleteDuplicateEntries(DatabaseConnector unicorn) =>
			unicorn.Execute("DELETE FROM tVariant WHERE kId IN (SELECT T1.kId FROM tVariant T1, tVariant T2 WHERE T1.kShopId = T2.kShopId AND T1.cType = T2.cType " +
							"AND T1.kWawiArtId = T2.kWawiArtId AND T1.kSubWawiArtId = T2.kSubWawiArtId AND T1.bPlayground = T2.bPlayground AND T1.kId > T2.kId)");

		public static List<UVariant> WithFlag(DatabaseConnector unicorn, UShop shop, Flag flag, bool set) =>
			Rows(unicorn, shop).Execute().Where(r => r.Flags.HasFlag(flag) == set).ToList();

		public static List<UVariant> WithError(DatabaseConnector unicorn, UShop shop, string error, bool contains) =>
			Rows(unicorn, shop).Execute().Where(r => (r.Message ?? string.Empty).IndexOf(error, StringComparison.OrdinalIgnoreCase) >= 0 == contains).ToList();

		public static void ReplaceFlag(DatabaseConnector unicorn, UShop shop, Artikel vako, Flag remove, Flag add, DateTime? nextCheck)
		{
			var row = GetOrCreate(unicorn, shop, vako);
			// Example: Flags 3 (both set), remove ProductDataInProcess, add None gives (3 & ~2) |
			// 0 = 1, which is ProductData.
			row.Flags = (row.Flags & ~remove) | add;
			// A null nextCheck keeps the stored value.
			if (nextCheck != null)
				row.LatestNextCheck = nextCheck;
			unicorn.Save(row);
		}

		/// <summary>
		/// A parent without own price takes the lowest price of its variants.
		/// </summary>
		public static void AssumeMinPriceFromVariant(Artikel artikel)
		{
			// A null article or variant list yields no prices; prices of 0 or less are ignored.
			var prices = (artikel?.VakoArtikel ?? new List<VakoArtikel>()).Select(v => v.Preis).Where(p => p > 0).ToList();
			// Example: parent Preis 0 and variant prices 0, 12.5 and 9.9 gives 9.9. A parent with
			// a positive price is left unchanged.
			if (artikel != null && artikel.Preis <= 0 && prices.Count > 0)
				artikel.Preis = prices.Min();
		}
	}
}
