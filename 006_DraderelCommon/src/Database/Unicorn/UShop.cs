/*
 * Maps tShop rows to shops, each with a marketplace, a name and two flags. Static methods load
 * shops by id, by marketplace, or with or without logistics shops, and the active variants also
 * load each shop's settings and keep only shops whose settings say they are active.
 * GetAllJtlAccesses collects distinct JTL access settings over the shops and logs and skips any
 * that fail to load. Equality and hashing go by Id alone.
 */
using System;
using Draderel.Common.Interface;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public sealed class UShop : UnicornTable
	{
		/// <summary>
		/// Each access builds a new instance, with Id -1 and the Dummy marketplace.
		/// </summary>
		public static UShop DummyShop => new UShop
		{
			Id = -1,
			Marketplace = Marketplaces.Dummy
		};

		/// <summary>
		/// A plain field rather than a registered column, so it is neither loaded nor saved.
		/// </summary>
		public int SuppressMinutes = 60;

		public UShop() : base(typeof(Columns)) { }

		public override string TableName => "tShop";

		public Marketplaces Marketplace {
			// Stored as the enum but read back as an int and cast, so both forms of the column
			// value work.
			get => (Marketplaces) GetValue<int>((int) Columns.Marketplace);
			set => this[(int) Columns.Marketplace] = value;
		}

		public string Name {
			get => (string) this[(int) Columns.Name];
			// A value without content is replaced by a name built from the current Id: Id 7 gives
			// "Shop 7", so Id must be set first.
			set => this[(int) Columns.Name] = value.HasContent() ? value : $"Shop {Id}";
		}

		public bool IsLogistican {
			// A null or non-bool column value reads as false.
			get => this[(int) Columns.IsLogistican] as bool? ?? false;
			set => this[(int) Columns.IsLogistican] = value;
		}

		public bool IsRestoreable {
			get => this[(int) Columns.IsRestoreable] as bool? ?? false;
			set => this[(int) Columns.IsRestoreable] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ID, "kId");
			RegisterColumn((int) Columns.Marketplace, "kMarketplaceId");
			RegisterColumn((int) Columns.Name, "cName");
			RegisterColumn((int) Columns.IsLogistican, "bIsLogistican");
			RegisterColumn((int) Columns.IsRestoreable, "bIsRestoreable");
		}

		public override string ToString() => $"Shop[{Id}] \"{Name}\" ({Marketplace})";
		/// <summary>
		/// Copies only Id, Marketplace and Name; the flags are not carried over.
		/// </summary>
		public ShopBase Convert() => new ShopBase
		{
			Id = Id,
			Marketplace = Marketplace,
			Name = Name
		};

		public static UShop GetShop(DatabaseConnector unicorn, long id) => unicorn.Select<UShop>().Where(Columns.ID, id).ExecuteFirst();

		public static List<ShopBase> GetShopBases(DatabaseConnector unicorn)
		{
			var unicornShops = unicorn.Select<UShop>().Execute();
			var shops = new List<ShopBase>();
			foreach (var uShop in unicornShops)
				shops.Add(uShop.Convert());
			return shops;
		}

		public static List<JTLAccess> GetAllJtlAccesses(DatabaseConnector unicorn, bool includeLogistican = false)
		{
			var shopAccesses = new List<JTLAccess>();

			try
			{
				foreach (var uShop in GetShops(unicorn, includeLogistican))
				{
					try
					{
						var settings = ShopSettings.Load(unicorn, uShop);
						// Accesses count as duplicates when their strings match after lowercasing
						// and removing spaces, so "Host A" and "hosta" are kept once, the first
						// one found.
						if (settings?.JtlAccess != null && !shopAccesses.Any(res => res.ToString().ToLower().Replace(" ", string.Empty).Equals(settings.JtlAccess.ToString().ToLower().Replace(" ", string.Empty))))
							shopAccesses.Add(settings.JtlAccess);
					}
					catch (Exception e)
					{
						// A shop whose settings fail to load is logged and skipped while the loop
						// goes on.
						Log.Warning(e);
					}
				}
			}
			catch (Exception e)
			{
				// This catch covers a failure of the shop query itself, which yields an empty
				// list.
				Log.Warning(e);
			}

			return shopAccesses;
		}

		public static List<UShop> GetShops(DatabaseConnector unicorn, Marketplaces marketplace) => unicorn.Select<UShop>().Where(Columns.Marketplace, (int) marketplace).Execute();

		public static List<UShop> GetShops(DatabaseConnector unicorn, bool includeLogistican = false)
		{
			if (!includeLogistican)
				return unicorn.Select<UShop>().Where(Columns.IsLogistican, false).WhereRaw("OR", Columns.IsLogistican, "IS NULL").Execute();

			return unicorn.Select<UShop>().Execute();
		}

		public static List<UShop> GetLogistican(DatabaseConnector unicorn) => unicorn.Select<UShop>().Where(Columns.IsLogistican, true).Execute();

		public static List<UShop> GetActiveLogistican(DatabaseConnector unicorn)
		{
			var aktiveShops = new List<UShop>();

			var shops = new List<UShop>();

			// A failing query is logged and leaves the list empty, so the method then returns no
			// shops.
			try
			{
				shops = GetLogistican(unicorn);
			}
			catch (Exception e)
			{
				Log.Verbose(e);
			}

			foreach (var shop in shops)
			{
				// Settings are loaded per shop, one call per logistics shop.
				var settings = SettingsConnector.LoadSettings(unicorn, shop);
				if (settings != null && settings.ShopAktiv)
					aktiveShops.Add(shop);
			}

			return aktiveShops;
		}

		public static List<UShop> GetActiveShops(DatabaseConnector unicorn, bool includeLogistican = false)
		{
			var aktiveShops = new List<UShop>();

			var shops = new List<UShop>();

			// Same pattern as GetActiveLogistican, but over the shops that GetShops returns.
			try
			{
				shops = GetShops(unicorn, includeLogistican);
			}
			catch (Exception e)
			{
				Log.Verbose(e);
			}

			foreach (var shop in shops)
			{
				var settings = SettingsConnector.LoadSettings(unicorn, shop);
				if (settings != null && settings.ShopAktiv)
					aktiveShops.Add(shop);
			}

			return aktiveShops;
		}

		public override bool Equals(object obj)
		{
			var shop = obj as UShop;
			return shop != null && Id == shop.Id;
		}

		/// <summary>
		/// The long Id is narrowed to int; equal Ids still give equal hashes, which is all Equals
		/// needs.
		/// </summary>
		public override int GetHashCode() => (int) Id;

		public enum Columns
		{
			ID,
			Marketplace,
			Name,
			IsLogistican,
			IsRestoreable
		}
	}
}
