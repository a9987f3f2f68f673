/*
 * Converts between FilterArtikel objects and rows of the article filter table, and reads or
 * deletes a shop's filters. The constructor that takes a filter copies its fields, stores target
 * and action as ints and stores the options as JSON text. ToFilter reverses that mapping. Get
 * returns the shop's filters ordered by Position, and Delete matches both the shop and the filter
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exchange;
using Newtonsoft.Json;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Row of tFilterArtikel: one article filter of a shop in its position; the options are kept as JSON text.
	/// </summary>
	[Serializable]
	public class UFilterArtikel : UnicornTable
	{
		public enum Columns
		{
			/// <summary>
			/// The member values are the column indexes used by RegisterColumns and the typed
			/// properties.
			/// </summary>
			ID, ShopId, Position, IsActive, Type, Target, Action, Options
		}

		public UFilterArtikel() : base(typeof(Columns)) { }

		public UFilterArtikel(FilterArtikel filter) : this()
		{
			Id = filter.Id;
			ShopId = filter.ShopId;
			Position = filter.Position;
			IsActive = filter.IsActive;
			Type = filter.Type;
			// Enums are stored as their int values, so renumbering Filter.Target or
			// Filter.FilterAction changes the meaning of stored rows.
			Target = (int)filter.FilterTarget;
			Action = (int)filter.Action;
			// Null options are stored as "{}", so a row written here never has an empty cOptions.
			Options = JsonConvert.SerializeObject(filter.Options ?? new Dictionary<string, object>());
		}

		public override string TableName => "tFilterArtikel";

		public int ShopId { get => GetValue<int>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public int Position { get => GetValue<int>(Columns.Position); set => this[Columns.Position] = value; }
		public bool IsActive { get => GetValue<bool>(Columns.IsActive); set => this[Columns.IsActive] = value; }
		public int Type { get => GetValue<int>(Columns.Type); set => this[Columns.Type] = value; }
		public int Target { get => GetValue<int>(Columns.Target); set => this[Columns.Target] = value; }
		public int Action { get => GetValue<int>(Columns.Action); set => this[Columns.Action] = value; }
		public string Options { get => GetValue<string>(Columns.Options); set => this[Columns.Options] = value; }

		public FilterArtikel ToFilter()
		{
			// Options round trip: null or "" gives null before ??, and stored JSON "null" also
			// deserializes to null. In both cases the filter gets an empty dictionary, never null.
			return new FilterArtikel
			{
				Id = Id,
				ShopId = ShopId,
				Position = Position,
				IsActive = IsActive,
				Type = Type,
				FilterTarget = (Filter.Target)Target,
				Action = (Filter.FilterAction)Action,
				Options = (string.IsNullOrEmpty(Options) ? null : JsonConvert.DeserializeObject<Dictionary<string, object>>(Options)) ?? new Dictionary<string, object>()
			};
		}

		/// <summary>
		/// The shop's article filters in their order.
		/// </summary>
		public static List<FilterArtikel> Get(DatabaseConnector unicorn, UShop shop)
		{
			return unicorn.Select<UFilterArtikel>().Where(Columns.ShopId, shop.Id).OrderBy(Columns.Position).Execute().Select(f => f.ToFilter()).ToList();
		}

		public static void Delete(DatabaseConnector unicorn, UShop shop, Filter filter)
		{
			// Matching on the shop as well means an id belonging to another shop deletes nothing.
			unicorn.Delete<UFilterArtikel>().Where(Columns.ShopId, shop.Id).Where(Columns.ID, filter.Id).Execute();
		}

		protected override void RegisterColumns()
		{
			RegisterColumn(Columns.ID, "kId");
			RegisterColumn(Columns.ShopId, "kShopId");
			RegisterColumn(Columns.Position, "nPosition");
			RegisterColumn(Columns.IsActive, "bActive");
			RegisterColumn(Columns.Type, "nType");
			RegisterColumn(Columns.Target, "nTarget");
			RegisterColumn(Columns.Action, "nAction");
			RegisterColumn(Columns.Options, "cOptions");
		}
	}
}
