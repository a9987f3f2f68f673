/*
 * Maps one row of tArtikel, the per-shop sync state of an article or of one of its sub objects,
 * and holds the static operations on that table. Lookups start from Rows (shop filter, no cache).
 * MainRows narrows them to article rows, and MainRow or SubRow narrows them to one row. Writes
 * read a row with GetOrCreate or GetFromWawiId, change fields and call Save. Bulk changes are
 * parameterised UPDATE or DELETE statements. CheckAction and ReSchedule mark rows Created with an
 * action, GetAll picks those rows up for work, and Success or Error then sets them Synced or
 * Invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using Newtonsoft.Json;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Sync state of an article in a shop (tArtikel). The article itself has cType "Artikel" and
	/// kSubWawiArtId 0; its images, attributes, categories and cross-sellings have their own rows
	/// with the type name and their WawiId in kSubWawiArtId. A row waiting for work has status
	/// Created and the action to do.
	/// </summary>
	[Serializable]
	public sealed class UArtikel : UnicornTable
	{
		/// <summary>
		/// Member order equals the column index and must match the names array in RegisterColumns.
		/// The aliases reuse existing numbers, so there are 35 columns, numbered 0 to 34.
		/// </summary>
		public enum Columns
		{
			ID, ShopId, Playground, Type, WawiArtId, SubWawiArtId, ArtNr, Status, ShopArtId, ShopArtSku, Message, LastCheck,
			LatestNextCheck, Hash, Bestand, FinalPreis, Action, Error, Position, SuppressUntil, LastProcess, ErrorCount, Ean,
			ErrorCodes, HashArtikel, Flags, LastError, PortalId, PortalIdSync, DetectCreated, Option1, Option2, Option3, Condition, InactiveReason,
			// Names other parts use for the same columns
			Origin = Type, kArtikel = WawiArtId, BarcodeEAN = Ean
		}

		/// <summary>
		/// Which option column holds which marketplace value.
		/// </summary>
		public enum OptionNumber
		{
			/// <summary>
			/// OptionColumn maps 1 to Option1 and 2 to Option2; any other value goes to Option3.
			/// </summary>
			Cdiscount = 1,
			MarketplaceIdAsInt = 2,
			Option3 = 3
		}

		/// <summary>
		/// The text "Artikel", stored in cType for main article rows; sub rows store their class
		/// name there instead.
		/// </summary>
		private static readonly string ArtikelType = nameof(Artikel);

		public UArtikel() : base(typeof(Columns)) { }

		public override string TableName => "tArtikel";

		/// <summary>
		/// Rows of this table are never cached, and every lookup below also calls WithoutCache.
		/// </summary>
		public override bool AllowCaching => false;

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public bool Playground { get => GetValue<bool>(Columns.Playground); set => this[Columns.Playground] = value; }
		public string Type { get => GetValue<string>(Columns.Type); set => this[Columns.Type] = value; }
		public long WawiArtId { get => GetValue<long>(Columns.WawiArtId); set => this[Columns.WawiArtId] = value; }
		public long SubWawiArtId { get => GetValue<long>(Columns.SubWawiArtId); set => this[Columns.SubWawiArtId] = value; }
		/// <summary>
		/// The value runs through TextUtils.Cut with 255 before it is stored.
		/// </summary>
		public string ArtNr { get => GetValue<string>(Columns.ArtNr); set => this[Columns.ArtNr] = TextUtils.Cut(value, 255); }
		/// <summary>
		/// Stored as the enum name. Reading parses the name back, and an unknown name reads as the
		/// enum's default member.
		/// </summary>
		public StatusValue Status { get => GetValue<StatusValue>(Columns.Status); set => this[Columns.Status] = value.ToString(); }
		public string ShopArtId { get => GetValue<string>(Columns.ShopArtId); set => this[Columns.ShopArtId] = value; }
		public string ShopArtSku { get => GetValue<string>(Columns.ShopArtSku); set => this[Columns.ShopArtSku] = value; }
		public string Message { get => GetValue<string>(Columns.Message); set => this[Columns.Message] = value; }
		public DateTime? LastCheck { get => GetValue<DateTime?>(Columns.LastCheck); set => this[Columns.LastCheck] = value; }
		public DateTime? LatestNextCheck { get => GetValue<DateTime?>(Columns.LatestNextCheck); set => this[Columns.LatestNextCheck] = value; }
		public string Hash { get => GetValue<string>(Columns.Hash); set => this[Columns.Hash] = value; }
		public long Bestand { get => GetValue<long>(Columns.Bestand); set => this[Columns.Bestand] = value; }
		public decimal FinalPreis { get => GetValue<decimal>(Columns.FinalPreis); set => this[Columns.FinalPreis] = value; }
		/// <summary>
		/// Like Status, the action is stored as its name text, which is what the Where and WhereIn
		/// filters on Columns.Action compare against.
		/// </summary>
		public ActionValue Action { get => GetValue<ActionValue>(Columns.Action); set => this[Columns.Action] = value.ToString(); }
		public string ErrorType { get => GetValue<string>(Columns.Error); set => this[Columns.Error] = value; }
		public long Position { get => GetValue<long>(Columns.Position); set => this[Columns.Position] = value; }
		public DateTime? SuppressUntil { get => GetValue<DateTime?>(Columns.SuppressUntil); set => this[Columns.SuppressUntil] = value; }
		public DateTime? LastProcess { get => GetValue<DateTime?>(Columns.LastProcess); set => this[Columns.LastProcess] = value; }
		public int ErrorCount { get => GetValue<int>(Columns.ErrorCount); set => this[Columns.ErrorCount] = value; }
		public string Ean { get => GetValue<string>(Columns.Ean); set => this[Columns.Ean] = value; }
		public string HashArtikel { get => GetValue<string>(Columns.HashArtikel); set => this[Columns.HashArtikel] = value; }
		public DateTime? LastError { get => GetValue<DateTime?>(Columns.LastError); set => this[Columns.LastError] = value; }
		public string PortalId { get => GetValue<string>(Columns.PortalId); set => this[Columns.PortalId] = value; }
		public bool PortalIdSync { get => GetValue<bool>(Columns.PortalIdSync); set => this[Columns.PortalIdSync] = value; }
		public DateTime? DetectCreated { get => GetValue<DateTime?>(Columns.DetectCreated); set => this[Columns.DetectCreated] = value; }
		public string Option1 { get => GetValue<string>(Columns.Option1); set => this[Columns.Option1] = value; }
		public string Option2 { get => GetValue<string>(Columns.Option2); set => this[Columns.Option2] = value; }
		public string InactiveReason { get => GetValue<string>(Columns.InactiveReason); set => this[Columns.InactiveReason] = value; }
		public string Option3 { get => GetValue<string>(Columns.Option3); set => this[Columns.Option3] = value; }
		/// <summary>
		/// Unlike Status and Action, this enum goes through the indexer unconverted and is stored
		/// as its underlying number.
		/// </summary>
		public Condition Condition { get => GetValue<Condition>(Columns.Condition); set => this[Columns.Condition] = value; }

		/// <summary>
		/// Error codes of the last failure, kept as comma separated text.
		/// </summary>
		public List<long> ErrorCodes
		{
			// For example, "12,,7" reads as [12, 7] and NULL reads as an empty list; an entry that
			// is not a number throws. Each read builds a new list, so changes to it are kept only
			// when the list is assigned back.
			get => (GetValue<string>(Columns.ErrorCodes) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToList();
			// Null stores NULL; an empty list stores an empty text, which also reads back as an
			// empty list.
			set => this[Columns.ErrorCodes] = value == null ? null : string.Join(",", value);
		}

		public ArtikelFlag Flags
		{
			// Stored as the flags' ToString text, for example "Synced, ExportJobAdded", which
			// Enum.Parse reads back as a combined value. Null or empty text reads as None.
			get => GetValue<string>(Columns.Flags).HasContent() ? (ArtikelFlag)Enum.Parse(typeof(ArtikelFlag), GetValue<string>(Columns.Flags)) : ArtikelFlag.None;
			set => this[Columns.Flags] = value.ToString();
		}

		/// <summary>
		/// A row counts as on the marketplace as soon as it holds a marketplace id.
		/// </summary>
		public bool IsUploaded() => ShopArtId.HasContent();

		public Artikel ToArtikel(Artikel parent)
		{
			var artikel = new Artikel
			{
				WawiId = WawiArtId,
				ArtikelNummer = ArtNr,
				Ean = Ean,
				Status = Status,
				Action = Action,
				Message = Message,
				Position = Position,
				Parent = parent
			};
			// The ids are copied only when present, so the new Artikel keeps its own defaults
			// otherwise.
			if (ShopArtId != null)
				artikel.ShopId = ShopArtId;
			if (ShopArtSku != null)
				artikel.ShopSku = ShopArtSku;
			return artikel;
		}

		public T ToSubArtikel<T>() where T : MappingObject, new()
		{
			// Sub objects get only the sub id and state; ArtNr, Ean and Position are left out.
			var sub = new T { WawiId = SubWawiArtId, Status = Status, Action = Action, Message = Message };
			if (ShopArtId != null)
				sub.ShopId = ShopArtId;
			return sub;
		}

		protected override void RegisterColumns()
		{
			var names = new[] { "kId", "kShopId", "bPlayground", "cType", "kWawiArtId", "kSubWawiArtId", "cArtNr", "cStatus", "cShopArtId", "cShopArtSku", "cMessage", "dLastCheck",
				"dLatestNextCheck", "cHash", "kBestand", "fFinalPreis", "cAction", "cError", "kPosition", "dSuppressUntil", "dLastProcess", "kErrorCount", "cEan",
				"cErrorCodes", "cHashArtikel", "cFlags", "dLastError", "cPortalId", "bPortalIdSync", "dDetectCreated", "cOption1", "cOption2", "cOption3", "kCondition", "cInactiveReason" };
			// Index i gets names[i], so the array order must follow the Columns enum.
			for (var i = 0; i < names.Length; i++)
				RegisterColumn(i, names[i]);
		}

		#region Lookup

		/// <summary>
		/// Each call builds a new SelectAction, so conditions added by one lookup never carry over
		/// into another.
		/// </summary>
		private static SelectAction<UArtikel> Rows(DatabaseConnector unicorn, UShop shop) => unicorn.Select<UArtikel>().WithoutCache().Where(Columns.ShopId, shop.Id);

		/// <summary>
		/// Restricts the lookup to article rows, leaving out images, attributes and other sub rows.
		/// </summary>
		private static SelectAction<UArtikel> MainRows(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Type, ArtikelType);

		private static SelectAction<UArtikel> MainRow(DatabaseConnector unicorn, UShop shop, Artikel artikel) => MainRows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId);

		/// <summary>
		/// An Artikel passed as a sub object maps to "Artikel"; any other sub object maps to its
		/// runtime class name, for example "ArtikelBild". That name must match typeof(T).Name in
		/// ForAll&lt;T&gt; and FilterDeleted.
		/// </summary>
		private static string TypeOf(MappingObject sub) => sub is Artikel ? ArtikelType : sub.GetType().Name;

		private static SelectAction<UArtikel> SubRow(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub) =>
			Rows(unicorn, shop).Where(Columns.Type, TypeOf(sub)).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.SubWawiArtId, sub.WawiId);

		/// <summary>
		/// Returns null when the shop has no row for the article.
		/// </summary>
		public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) => MainRow(unicorn, shop, artikel).ExecuteFirst();

		public static UArtikel GetFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub) => SubRow(unicorn, shop, artikel, sub).ExecuteFirst();

		public static UArtikel GetFromShopId(DatabaseConnector unicorn, UShop shop, Artikel artikel) => MainRows(unicorn, shop).Where(Columns.ShopArtId, artikel.ShopId).ExecuteFirst();

		public static UArtikel GetFromArtNr(DatabaseConnector unicorn, UShop shop, Artikel artikel) => MainRows(unicorn, shop).Where(Columns.ArtNr, artikel.ArtikelNummer).ExecuteFirst();

		/// <summary>
		/// The stored row, or a new unsaved one waiting to be added.
		/// </summary>
		public static UArtikel GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel artikel) => GetFromWawiId(unicorn, shop, artikel) ?? New(shop, artikel, null);

		/// <summary>
		/// Unlike the public overload, this one keys by type, article id and sub id.
		/// </summary>
		private static UArtikel GetOrCreate(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub) => GetFromWawiId(unicorn, shop, artikel, sub) ?? New(shop, artikel, sub);

		/// <summary>
		/// The row is not saved here and its Id stays 0. Status Created with action Add lets GetAll
		/// pick it up once it is saved. SubWawiArtId 0 marks the article's own row.
		/// </summary>
		private static UArtikel New(UShop shop, Artikel artikel, MappingObject sub) => new UArtikel
		{
			ShopId = shop.Id,
			Playground = false,
			Type = sub == null ? ArtikelType : TypeOf(sub),
			WawiArtId = artikel.WawiId,
			SubWawiArtId = sub?.WawiId ?? 0,
			ArtNr = artikel.ArtikelNummer,
			Ean = artikel.Ean,
			Status = StatusValue.Created,
			Action = ActionValue.Add,
			ErrorCount = 0,
			DetectCreated = DateTime.Now
		};

		/// <summary>
		/// Compares the option column's text with Convert.ToString(value).
		/// </summary>
		public static UArtikel FindByOption(DatabaseConnector unicorn, UShop shop, OptionNumber option, object value) =>
			MainRows(unicorn, shop).Where(OptionColumn(option), Convert.ToString(value)).ExecuteFirst();

		private static Columns OptionColumn(OptionNumber option) => option == OptionNumber.Cdiscount ? Columns.Option1 : option == OptionNumber.MarketplaceIdAsInt ? Columns.Option2 : Columns.Option3;

		/// <summary>
		/// The option stored as JSON, or the given default when there is none.
		/// </summary>
		public static T GetOption<T>(T defaultValue, DatabaseConnector unicorn, UShop shop, Artikel artikel, OptionNumber option)
		{
			// No row, or an empty column, gives defaultValue; otherwise the JSON text is
			// deserialised.
			var text = GetFromWawiId(unicorn, shop, artikel)?.GetValue<string>(OptionColumn(option));
			return text.HasContent() ? JsonConvert.DeserializeObject<T>(text) : defaultValue;
		}

		public static void SetOption(DatabaseConnector unicorn, UShop shop, Artikel artikel, OptionNumber option, object value)
		{
			var row = GetOrCreate(unicorn, shop, artikel);
			// A null value stores NULL, and any other value is stored as JSON text; the row is
			// created first when it is missing.
			row[OptionColumn(option)] = value == null ? null : JsonConvert.SerializeObject(value);
			unicorn.Save(row);
		}

		public static List<UArtikel> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop) => MainRows(unicorn, shop).Where(Columns.Status, StatusValue.Invalid.ToString()).Execute();

		/// <summary>
		/// No type filter, so failed sub rows of the article are included as well.
		/// </summary>
		public static List<UArtikel> GetAllErrorFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Status, StatusValue.Invalid.ToString()).Execute();

		public static List<UArtikel> GetAllAssertsFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Error, ErrorValue.Assert.ToString()).Execute();

		public static List<UArtikel> GetAllInactiveFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			Rows(unicorn, shop).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.Action, ActionValue.Inactive.ToString()).Execute();

		/// <summary>
		/// Both conditions are needed: NULL fails a "!= ''" test, and an empty text passes "IS NOT
		/// NULL".
		/// </summary>
		public static List<UArtikel> GetAllWithMessageFromShopId(DatabaseConnector unicorn, UShop shop) =>
			MainRows(unicorn, shop).WhereRaw(Columns.Message, "IS NOT NULL").WhereRaw(Columns.Message, "!= ''").Execute();

		/// <summary>
		/// An empty Ean returns false without a query. Otherwise this looks for a different article
		/// of the same shop with the same EAN.
		/// </summary>
		public static bool EanExists(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			artikel.Ean.HasContent() && MainRows(unicorn, shop).Where(Columns.Ean, artikel.Ean).Where(Columns.WawiArtId, "!=", artikel.WawiId).ExecuteFirst() != null;

		/// <summary>
		/// Articles waiting for the given action (all pending ones for Unknown), in the part of
		/// the ids that belongs to this split, without suppressed ones.
		/// </summary>
		public static List<Artikel> GetAll(DatabaseConnector unicorn, UShop shop, bool playground, ModuloSplit split, ActionValue action)
		{
			// Pending means status Created and either not suppressed or suppressed until a time
			// already passed by the database clock.
			var select = Pending(MainRows(unicorn, shop).Where(Columns.Playground, playground));
			if (action != ActionValue.Unknown)
				select.WhereIn(Columns.Action, Planned.Concat(new[] { action }).Select(a => a.ToString()));
			if (split != null && split.Modulo > 1)
				select.WhereRaw("AND kWawiArtId % " + split.Modulo + " = " + split.Id);
			// Rows are sorted by position in the database and then filtered in memory by Takes;
			// parents are not set.
			return select.OrderBy(Columns.Position).Execute().Where(row => Takes(action, row.Action, row.IsUploaded())).Select(row => row.ToArtikel(null)).ToList();
		}

		// What the configuration program plans (forced inactive and update all, forced active, an
		// article shown): the sync adds it while it is not on the marketplace and updates it once it is.
		internal static readonly ActionValue[] Planned = { ActionValue.FullSync, ActionValue.BestandActiv, ActionValue.Changed };

		/// <summary>
		/// For example, with action Update, a row planned as FullSync is taken when uploaded and
		/// left for the Add run when not. Unknown takes every row.
		/// </summary>
		internal static bool Takes(ActionValue action, ActionValue planned, bool uploaded) =>
			action == ActionValue.Unknown || planned == action || Planned.Contains(planned) && action == (uploaded ? ActionValue.Update : ActionValue.Add);

		public static List<Artikel> GetSpecific(DatabaseConnector unicorn, UShop shop, bool playground, Artikel artikel)
		{
			var row = MainRow(unicorn, shop, artikel).Where(Columns.Playground, playground).ExecuteFirst();
			// With no row for this playground setting, the given article is returned unchanged.
			return new List<Artikel> { row?.ToArtikel(null) ?? artikel };
		}

		private static SelectAction<UArtikel> Pending(SelectAction<UArtikel> select) =>
			select.Where(Columns.Status, StatusValue.Created.ToString()).WhereRaw("AND (dSuppressUntil IS NULL OR dSuppressUntil <= GETDATE())");

		public static void ForAll(DatabaseConnector unicorn, UShop shop, Action<UArtikel> action, params StatusValue[] statuses) =>
			WithStatus(MainRows(unicorn, shop), statuses).Execute().ForEach(action);

		public static void ForAll<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<UArtikel> action, params StatusValue[] statuses) where T : MappingObject, new() =>
			WithStatus(Rows(unicorn, shop).Where(Columns.Type, typeof(T).Name).Where(Columns.WawiArtId, artikel.WawiId), statuses).Execute().ForEach(action);

		private static SelectAction<UArtikel> WithStatus(SelectAction<UArtikel> select, StatusValue[] statuses) =>
			statuses == null || statuses.Length == 0 ? select : select.WhereIn(Columns.Status, statuses.Select(s => s.ToString()));

		#endregion

		#region Sub objects

		/// <summary>
		/// add for a sub object not yet on the marketplace, change for one that is but changed
		/// since; the stored marketplace id is handed over.
		/// </summary>
		public static void Filter<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, T sub, Action<T> add, Action<T> change = null) where T : MappingObject
		{
			var row = GetFromWawiId(unicorn, shop, artikel, sub);
			// A sub object with no row, or one not yet on the marketplace, always goes to add.
			if (row == null || !row.IsUploaded())
			{
				add(sub);
				return;
			}
			// The stored marketplace id is copied even when change is null or not called.
			sub.ShopId = row.ShopArtId;
			// Rows that are Synced or Online count as unchanged; any other status, such as Created
			// or Invalid, calls change.
			if (change != null && row.Status != StatusValue.Synced && row.Status != StatusValue.Online)
				change(sub);
		}

		public static void FilterNew<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, T sub, Action<T> add) where T : MappingObject
		{
			// Only the existence of a row matters here; its upload state is ignored.
			if (GetFromWawiId(unicorn, shop, artikel, sub) == null)
				add(sub);
		}

		/// <summary>
		/// delete for each stored sub object of type T the article no longer has.
		/// </summary>
		public static void FilterDeleted<T>(DatabaseConnector unicorn, UShop shop, Artikel artikel, IEnumerable<T> current, Action<T> delete) where T : MappingObject, new()
		{
			// A null current list is empty, so every stored row of type T is passed to delete.
			var ids = new HashSet<long>((current ?? Enumerable.Empty<T>()).Select(c => c.WawiId));
			foreach (var row in Rows(unicorn, shop).Where(Columns.Type, typeof(T).Name).Where(Columns.WawiArtId, artikel.WawiId).Execute())
			{
				// For example, with stored sub ids 5 and 7 and current ids [5], delete is called
				// once, with a sub object that has WawiId 7 and the stored marketplace id.
				if (!ids.Contains(row.SubWawiArtId))
					delete(row.ToSubArtikel<T>());
			}
		}

		public static void Success(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub, string hash, bool resetErrors = true)
		{
			// Creates the sub row when it is missing, so a first success also records the sub
			// object.
			var row = GetOrCreate(unicorn, shop, artikel, sub);
			// A marketplace id already stored is kept when the sub object brings none.
			if (sub.HasShopId)
				row.ShopArtId = sub.ShopId;
			row.Hash = hash;
			SetSynced(row, ActionValue.None, resetErrors);
			unicorn.Save(row);
		}

		public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub, List<ItemError> errors, bool noRetry = false)
		{
			var row = GetOrCreate(unicorn, shop, artikel, sub);
			// Each error code becomes one entry of cErrorCodes, and the error type is always Data.
			SetError(row, ErrorValue.Data, errors.AsString(), errors.Select(e => (long)e.Code).ToList(), noRetry);
			unicorn.Save(row);
		}

		public static void InProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub)
		{
			var row = GetOrCreate(unicorn, shop, artikel, sub);
			// Marks the sub row as waiting for an add, with the current time as the start of
			// processing.
			row.Status = StatusValue.Created;
			row.Action = ActionValue.Add;
			row.LastProcess = DateTime.Now;
			unicorn.Save(row);
		}

		public static void SetToDelete(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub, string caller)
		{
			var row = GetFromWawiId(unicorn, shop, artikel, sub);
			// A sub object with no row is not marked and nothing is logged.
			if (row == null)
				return;
			row.Action = ActionValue.Delete;
			row.Status = StatusValue.Created;
			unicorn.Save(row);
			Log.Verbose("{0}: {1} of {2} set to delete", caller, sub, artikel);
		}

		public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel, MappingObject sub) =>
			unicorn.Delete<UArtikel>().Where(Columns.ShopId, shop.Id).Where(Columns.Type, TypeOf(sub)).Where(Columns.WawiArtId, artikel.WawiId).Where(Columns.SubWawiArtId, sub.WawiId).Execute();

		/// <summary>
		/// Images whose row says they are on the marketplace get its id back.
		/// </summary>
		public static void CheckAlreadyUploadedImages(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// One query loads all image rows of the article, and each image is matched in memory.
			var rows = Rows(unicorn, shop).Where(Columns.Type, nameof(ArtikelBild)).Where(Columns.WawiArtId, artikel.WawiId).Execute();
			foreach (var bild in artikel.ArtikelBilder ?? new List<ArtikelBild>())
			{
				// Only a row that holds a marketplace id gives that id back; other images keep
				// theirs.
				var row = rows.FirstOrDefault(r => r.SubWawiArtId == bild.WawiId && r.IsUploaded());
				if (row != null)
					bild.ShopId = row.ShopArtId;
			}
		}

		#endregion

		#region Article state

		private static void SetSynced(UArtikel row, ActionValue action, bool resetErrors)
		{
			// Clearing LastProcess ends the in-progress mark, and clearing SuppressUntil makes the
			// row pickable at once.
			row.Status = StatusValue.Synced;
			row.Action = action;
			row.LastCheck = DateTime.Now;
			row.LastProcess = null;
			row.SuppressUntil = null;
			// With resetErrors false, the error type, codes, count and message of an earlier
			// failure stay on the row.
			if (resetErrors)
			{
				row.ErrorType = null;
				row.ErrorCodes = null;
				row.ErrorCount = 0;
				row.Message = null;
			}
		}

		private static void SetError(UArtikel row, ErrorValue error, string message, List<long> codes, bool noRetry)
		{
			row.Status = StatusValue.Invalid;
			row.ErrorType = error.ToString();
			// The message runs through TextUtils.Cut with 4000 before it is stored.
			row.Message = TextUtils.Cut(message, 4000);
			row.ErrorCodes = codes;
			// The count grows with each failure and is reset to 0 by SetSynced when errors are
			// reset.
			row.ErrorCount = row.ErrorCount + 1;
			row.LastError = DateTime.Now;
			row.LastProcess = null;
			// Without retry the row waits a day before it is picked up again.
			row.SuppressUntil = noRetry ? DateTime.Now.AddDays(1) : (DateTime?)null;
		}

		public static void Success(DatabaseConnector unicorn, UShop shop, Artikel artikel, string hash, ActionValue action, bool resetErrors, string caller)
		{
			// Creates the article row on a first success, so an article synced without a planned
			// row is still recorded.
			var row = GetOrCreate(unicorn, shop, artikel);
			if (artikel.HasShopId)
				row.ShopArtId = artikel.ShopId;
			if (artikel.ShopSku.HasContent())
				row.ShopArtSku = artikel.ShopSku;
			// Article number and EAN are refreshed from the article on each success.
			row.ArtNr = artikel.ArtikelNummer;
			row.Ean = artikel.Ean;
			row.Hash = hash;
			// The given action stays on the row while its status becomes Synced.
			SetSynced(row, action, resetErrors);
			unicorn.Save(row);
			Log.Verbose("{0}: {1} synced ({2})", caller, artikel, action);
		}

		/// <summary>
		/// Uses error type Data and allows retry, so the row is not suppressed.
		/// </summary>
		public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, List<ItemError> errors) => Error(unicorn, shop, artikel, ErrorValue.Data, errors.AsString(), errors.Select(e => (long)e.Code).ToList());

		public static void Error(DatabaseConnector unicorn, UShop shop, Artikel artikel, ErrorValue error, string message, List<long> codes, bool noRetry = false)
		{
			var row = GetOrCreate(unicorn, shop, artikel);
			SetError(row, error, message, codes, noRetry);
			unicorn.Save(row);
		}

		/// <summary>
		/// Copies the stored state (marketplace id, status, action, message) into the article.
		/// </summary>
		public static void CheckAndSetState(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			var row = GetFromWawiId(unicorn, shop, artikel);
			// An article with no row keeps its current state.
			if (row == null)
				return;
			// An empty stored id leaves the article's own marketplace id in place.
			if (row.ShopArtId.HasContent())
				artikel.ShopId = row.ShopArtId;
			artikel.Status = row.Status;
			artikel.Action = row.Action;
			artikel.Message = row.Message;
		}

		public static void UpdateFromWawiId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			var row = GetFromWawiId(unicorn, shop, artikel);
			// Only existing rows are updated; no row is created here.
			if (row == null)
				return;
			row.ArtNr = artikel.ArtikelNummer;
			row.Ean = artikel.Ean;
			row.FinalPreis = artikel.FinalPreis;
			// Convert.ToInt64 rounds a fractional stock to the nearest whole number instead of
			// truncating it.
			row.Bestand = Convert.ToInt64(artikel.Lagerbestand);
			unicorn.Save(row);
		}

		/// <summary>
		/// Plans an action for the article. Nothing changes when it is already planned (unless
		/// forced), or when an add would pass the marketplace's article limit.
		/// </summary>
		public static void CheckAction(DatabaseConnector unicorn, UShop shop, Artikel artikel, bool limitReached, ActionValue action, bool updatePrice, bool updateStock,
			bool insertIfMissing, UArtikel uArtikel, string caller, bool force, bool keepStatus = false)
		{
			// A row passed in saves a lookup; otherwise the stored row is loaded.
			var row = uArtikel ?? GetFromWawiId(unicorn, shop, artikel);
			if (row == null)
			{
				// Without insertIfMissing, an article with no row is not scheduled.
				if (!insertIfMissing)
					return;
				row = New(shop, artikel, null);
			}
			// The limit only blocks Add and Insert for rows not yet on the marketplace; updates of
			// uploaded rows still pass.
			if (limitReached && !row.IsUploaded() && (action == ActionValue.Add || action == ActionValue.Insert))
			{
				Log.Verbose("{0}: {1} not added, marketplace limit reached", caller, artikel);
				return;
			}
			// Skips the save when a stored row (Id above 0) already waits for the same action. A
			// new row has Id 0 and is always saved.
			if (!force && row.Id > 0 && row.Action == action && row.Status == StatusValue.Created)
				return;
			row.Action = action;
			// The inactive reason is kept only for the Inactive action and cleared for any other
			// action.
			row.InactiveReason = action == ActionValue.Inactive ? artikel.InactiveReason : null;
			// With keepStatus, for example, a Synced row gets the new action but stays Synced, so
			// GetAll, which reads only Created rows, does not pick it up.
			if (!keepStatus)
				row.Status = StatusValue.Created;
			row.SuppressUntil = null;
			// Price and stock are copied only on request; otherwise the stored values stay.
			if (updatePrice)
				row.FinalPreis = artikel.FinalPreis;
			if (updateStock)
				row.Bestand = Convert.ToInt64(artikel.Lagerbestand);
			unicorn.Save(row);
			Log.Verbose("{0}: {1} scheduled for {2}", caller, artikel, action);
		}

		/// <summary>
		/// Always passes force true and limitReached false; omit is used as the preloaded row.
		/// </summary>
		public static void CheckAction(DatabaseConnector unicorn, UShop shop, Artikel artikel, ActionValue setChanged, bool updatePrice, bool updateStock,
			HashSet<Features> changedFeatures, bool insertIntoUploadTable, UArtikel omit, string caller) =>
			CheckAction(unicorn, shop, artikel, false, setChanged, updatePrice, updateStock, insertIntoUploadTable, omit, caller, true);

		/// <summary>
		/// True when the action was done or withdrawn since it was planned.
		/// </summary>
		public static bool ActionNotNeedetAnymore(DatabaseConnector unicorn, UShop shop, Artikel artikel, ActionValue action)
		{
			var row = GetFromWawiId(unicorn, shop, artikel);
			// Also true when no row exists, because there is nothing left to do for the article.
			return row == null || row.Action != action || row.Status == StatusValue.Synced;
		}

		public static bool IsArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			var row = GetFromWawiId(unicorn, shop, artikel);
			// For example, a LastProcess of 10:00 counts as in progress until 10:30, so a mark
			// that is never removed expires on its own.
			return row?.LastProcess != null && row.LastProcess > DateTime.Now.AddMinutes(-30);
		}

		public static void SetArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// Creates the row when it is missing, which saves it as a Created row with action Add.
			var row = GetOrCreate(unicorn, shop, artikel);
			row.LastProcess = DateTime.Now;
			unicorn.Save(row);
		}

		public static void RemoveArtikelInProgress(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// An article with no row has no in-progress mark to clear.
			var row = GetFromWawiId(unicorn, shop, artikel);
			if (row == null)
				return;
			row.LastProcess = null;
			unicorn.Save(row);
		}

		public static void Delete(DatabaseConnector unicorn, UShop shop, Artikel artikel) =>
			unicorn.Delete<UArtikel>().Where(Columns.ShopId, shop.Id).Where(Columns.WawiArtId, artikel.WawiId).Execute();

		/// <summary>
		/// Deletes every row of the shop, article rows and sub rows alike.
		/// </summary>
		public static void Purge(DatabaseConnector unicorn, UShop shop) => unicorn.Delete<UArtikel>().Where(Columns.ShopId, shop.Id).Execute();

		#endregion

		#region Rescheduling

		public static void ReSchedule(DatabaseConnector unicorn, Artikel artikel, UShop shop, ActionValue action, string caller)
		{
			// A missing row is created; unlike CheckAction, this always saves, even when the same
			// action is already planned.
			var row = GetOrCreate(unicorn, shop, artikel);
			row.Action = action;
			row.Status = StatusValue.Created;
			row.SuppressUntil = null;
			unicorn.Save(row);
			Log.Verbose("{0}: {1} rescheduled for {2}", caller, artikel, action);
		}

		public static void ReSchedule(DatabaseConnector unicorn, UShop shop, ActionValue action, string caller)
		{
			// One set-based update of all article rows of the shop; sub rows keep their state.
			unicorn.ExecuteWithParameters("UPDATE tArtikel SET cAction = @p0, cStatus = @p1, dSuppressUntil = NULL WHERE kShopId = @p2 AND cType = @p3",
				action.ToString(), StatusValue.Created.ToString(), shop.Id, ArtikelType);
			Log.Verbose("{0}: all articles of {1} rescheduled for {2}", caller, shop, action);
		}

		/// <summary>
		/// Every article of the shop is planned again with the action it has.
		/// </summary>
		public static void ReScheduleAll(UShop shop, string caller)
		{
			// Runs through DatabaseConnector.DoWithUnicorn rather than a passed connector; cAction
			// is left as it is, so each row is planned again with its stored action.
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				unicorn.ExecuteWithParameters("UPDATE tArtikel SET cStatus = @p0, dSuppressUntil = NULL WHERE kShopId = @p1 AND cType = @p2",
					StatusValue.Created.ToString(), shop.Id, ArtikelType);
			});
			Log.Verbose("{0}: all articles of {1} rescheduled", caller, shop);
		}

		/// <summary>
		/// Failed rows are tried again (at start-up).
		/// </summary>
		public static void ReSchedule(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("UPDATE tArtikel SET cStatus = @p0, dSuppressUntil = NULL WHERE cStatus = @p1", StatusValue.Created.ToString(), StatusValue.Invalid.ToString());

		/// <summary>
		/// Articles not checked for 30 days get a full update.
		/// </summary>
		public static void ReScheduleOld(DatabaseConnector unicorn) =>
			unicorn.ExecuteWithParameters("UPDATE tArtikel SET cAction = @p0, cStatus = @p1 WHERE cType = @p2 AND cStatus = @p3 AND dLastCheck < @p4",
				ActionValue.Update.ToString(), StatusValue.Created.ToString(), ArtikelType, StatusValue.Synced.ToString(), DateTime.Now.AddDays(-30));

		/// <summary>
		/// Covers every Created row of the shop, sub rows included; with hours 24 none of them is
		/// picked by GetAll for a day.
		/// </summary>
		public static void SetSuppressedByApiDailyLimit(DatabaseConnector unicorn, UShop shop, int hours) =>
			unicorn.ExecuteWithParameters("UPDATE tArtikel SET dSuppressUntil = @p0 WHERE kShopId = @p1 AND cStatus = @p2", DateTime.Now.AddHours(hours), shop.Id, StatusValue.Created.ToString());

		/// <summary>
		/// Applies to every row of every shop.
		/// </summary>
		public static void RemovePortalIdSyncFlag(DatabaseConnector unicorn) => unicorn.ExecuteWithParameters("UPDATE tArtikel SET bPortalIdSync = @p0", false);

		/// <summary>
		/// Clears the messages of all rows of the shop, sub rows included.
		/// </summary>
		public static void DeleteAllMessagesFromShopId(DatabaseConnector unicorn, UShop shop) => unicorn.ExecuteWithParameters("UPDATE tArtikel SET cMessage = NULL WHERE kShopId = @p0", shop.Id);

		/// <summary>
		/// Keeps the oldest row per shop, type, article and sub object.
		/// </summary>
		public static void DeleteDuplicateEntries(DatabaseConnector unicorn) =>
			unicorn.Execute("DELETE FROM tArtikel WHERE kId IN (SELECT T1.kId FROM tArtikel T1, tArtikel T2 WHERE T1.kShopId = T2.kShopId AND T1.cType = T2.cType " +
							"AND T1.kWawiArtId = T2.kWawiArtId AND T1.kSubWawiArtId = T2.kSubWawiArtId AND T1.bPlayground = T2.bPlayground AND T1.kId > T2.kId)");

		#endregion

		#region Flags

		public static List<UArtikel> WithFlag(DatabaseConnector unicorn, UShop shop, ArtikelFlag flag, bool set, int max)
		{
			// Rows with a flag text are filtered in memory. For set false, rows with NULL flags,
			// which read as None, are added after them.
			var rows = MainRows(unicorn, shop).WhereRaw(Columns.Flags, "IS NOT NULL").Execute().Where(r => r.Flags.HasFlag(flag) == set).ToList();
			if (!set)
				rows.AddRange(MainRows(unicorn, shop).WhereRaw(Columns.Flags, "IS NULL").Execute());
			// A negative max returns all rows. Otherwise the limit applies to the combined list,
			// so rows with flag text come first.
			return max < 0 ? rows : rows.Take(max).ToList();
		}

		public static List<UArtikel> WithError(DatabaseConnector unicorn, UShop shop, string error, bool contains) =>
			MainRows(unicorn, shop).Execute().Where(r => (r.Message ?? string.Empty).IndexOf(error, StringComparison.OrdinalIgnoreCase) >= 0 == contains).ToList();

		/// <summary>
		/// Removing None clears nothing, so this only adds the flag.
		/// </summary>
		public static void AddFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag flag, DateTime? nextCheck) => ReplaceFlag(unicorn, shop, artikel, ArtikelFlag.None, flag, nextCheck);

		public static void ReplaceFlag(DatabaseConnector unicorn, UShop shop, Artikel artikel, ArtikelFlag remove, ArtikelFlag add, DateTime? nextCheck)
		{
			var row = GetOrCreate(unicorn, shop, artikel);
			// For example, Synced|ExportJobAdded with remove ExportJobAdded and add ReExport
			// becomes Synced|ReExport.
			row.Flags = (row.Flags & ~remove) | add;
			// A null nextCheck leaves LatestNextCheck unchanged.
			if (nextCheck != null)
				row.LatestNextCheck = nextCheck;
			unicorn.Save(row);
		}

		public static void ClearFlags(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			// An article with no row is not touched; GetOrCreate is not used here.
			var row = GetFromWawiId(unicorn, shop, artikel);
			if (row == null)
				return;
			row.Flags = ArtikelFlag.None;
			unicorn.Save(row);
		}

		/// <summary>
		/// Overwrites the flags of every article row of the shop with exactly this flag, so all
		/// other flags are dropped.
		/// </summary>
		public static void ClearAndSetAllFlagsForShop(DatabaseConnector unicorn, UShop shop, ArtikelFlag flag) =>
			unicorn.ExecuteWithParameters("UPDATE tArtikel SET cFlags = @p0 WHERE kShopId = @p1 AND cType = @p2", flag.ToString(), shop.Id, ArtikelType);

		#endregion
	}
}
