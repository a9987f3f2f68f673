/*
 * Stores a shop's description templates, found by name, and maps them to Template objects. Rows
 * skips the cache and keeps only the shop's rows. GetTemplate returns the first row marked active.
 * Save updates the row with the same name or creates one, and sets Active on that row alone
 * without changing the shop's other rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exchange;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Description templates of a shop (tTemplate), found by their name; at most one is active.
	/// </summary>
	[Serializable]
	public sealed class UTemplate : UnicornTable
	{
		public enum Columns
		{
			ID, ShopId, Name, Code, Active
		}

		public UTemplate() : base(typeof(Columns)) { }

		public override string TableName => "tTemplate";

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public string Name { get => GetValue<string>(Columns.Name); set => this[Columns.Name] = value; }
		public string Code { get => GetValue<string>(Columns.Code); set => this[Columns.Code] = value; }
		public bool Active { get => GetValue<bool>(Columns.Active); set => this[Columns.Active] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.Code, "cCode");
			RegisterColumn((int)Columns.Active, "bActive");
		}

		/// <summary>
		/// The row id is not carried over; templates are told apart by Name only.
		/// </summary>
		private Template ToTemplate() => new Template { Name = Name, Code = Code, Active = Active };

		private static SelectAction<UTemplate> Rows(DatabaseConnector unicorn, UShop shop) => unicorn.Select<UTemplate>().WithoutCache().Where(Columns.ShopId, shop.Id);

		/// <summary>
		/// The active template of the shop, or null.
		/// </summary>
		public static Template GetTemplate(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).Where(Columns.Active, true).ExecuteFirst()?.ToTemplate();

		/// <summary>
		/// Sorted by name, including inactive templates.
		/// </summary>
		public static List<Template> GetTemplates(DatabaseConnector unicorn, UShop shop) => Rows(unicorn, shop).OrderBy(Columns.Name).Execute().Select(t => t.ToTemplate()).ToList();

		public static void Save(DatabaseConnector unicorn, UShop shop, Template template)
		{
			// A new row gets ShopId and Name; an existing row keeps its name and only Code and
			// Active change.
			var row = Rows(unicorn, shop).Where(Columns.Name, template.Name).ExecuteFirst() ?? new UTemplate { ShopId = shop.Id, Name = template.Name };
			row.Code = template.Code;
			row.Active = template.Active;
			unicorn.Save(row);
		}

		/// <summary>
		/// Deletes by shop and name, so every row of that name in the shop goes.
		/// </summary>
		public static void Delete(DatabaseConnector unicorn, UShop shop, Template template) =>
			unicorn.Delete<UTemplate>().Where(Columns.ShopId, shop.Id).Where(Columns.Name, template.Name).Execute();
	}
}
