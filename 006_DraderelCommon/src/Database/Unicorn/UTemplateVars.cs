/*
 * Loads and stores a shop's template variables and maps each row to a TemplateVar with an int id.
 * Save finds the row to update by id, limited to the shop, and writes the new id back to the
 * caller's object. Create checks for an existing variable of the same name before it adds one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exchange;

namespace Draderel.Common.Database.Unicorn
{
	/// <summary>
	/// Template variables of a shop (tTemplateVars): a name and the text that replaces it.
	/// </summary>
	[Serializable]
	public sealed class UTemplateVars : UnicornTable
	{
		public enum Columns
		{
			ID, ShopId, Variable, Wert
		}

		public UTemplateVars() : base(typeof(Columns)) { }

		public override string TableName => "tTemplateVars";

		public long ShopId { get => GetValue<long>(Columns.ShopId); set => this[Columns.ShopId] = value; }
		public string Variable { get => GetValue<string>(Columns.Variable); set => this[Columns.Variable] = value; }
		public string Wert { get => GetValue<string>(Columns.Wert); set => this[Columns.Wert] = value; }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kId");
			RegisterColumn((int)Columns.ShopId, "kShopId");
			RegisterColumn((int)Columns.Variable, "cVariable");
			RegisterColumn((int)Columns.Wert, "cWert");
		}

		/// <summary>
		/// The long row id is cast to int for TemplateVar.
		/// </summary>
		private TemplateVar ToTemplateVar() => new TemplateVar { Id = (int)Id, Variable = Variable, Wert = Wert };

		/// <summary>
		/// Sorted by variable name; unlike Save and Create, this read does not call WithoutCache.
		/// </summary>
		public static List<TemplateVar> Load(DatabaseConnector unicorn, UShop shop) =>
			unicorn.Select<UTemplateVars>().Where(Columns.ShopId, shop.Id).OrderBy(Columns.Variable).Execute().Select(v => v.ToTemplateVar()).ToList();

		/// <summary>
		/// The first variable whose name contains the given text, or null.
		/// </summary>
		public static TemplateVar Find(DatabaseConnector unicorn, UShop shop, string like) =>
			unicorn.Select<UTemplateVars>().Where(Columns.ShopId, shop.Id).Where(Columns.Variable, "LIKE", "%" + like + "%").ExecuteFirst()?.ToTemplateVar();

		public static void Save(DatabaseConnector unicorn, UShop shop, TemplateVar templateVar)
		{
			// Id 0 or negative, or an id not found in this shop, leads to a new row, so saving a
			// variable with another shop's id inserts a copy rather than changing it.
			var row = (templateVar.Id > 0 ? unicorn.Select<UTemplateVars>().WithoutCache().Where(Columns.ID, templateVar.Id).Where(Columns.ShopId, shop.Id).ExecuteFirst() : null)
					  ?? new UTemplateVars { ShopId = shop.Id };
			row.Variable = templateVar.Variable;
			row.Wert = templateVar.Wert;
			unicorn.Save(row);
			// Writes the stored id back, so a second Save of the same object updates the row
			// instead of inserting another.
			templateVar.Id = (int)row.Id;
		}

		/// <summary>
		/// Matching on the shop as well means an id of another shop deletes nothing.
		/// </summary>
		public static void Delete(DatabaseConnector unicorn, UShop shop, TemplateVar templateVar) =>
			unicorn.Delete<UTemplateVars>().Where(Columns.ID, templateVar.Id).Where(Columns.ShopId, shop.Id).Execute();

		/// <summary>
		/// Adds the variable; false when the shop already has one of that name.
		/// </summary>
		public static bool Create(DatabaseConnector unicorn, UShop shop, string variable, string wert)
		{
			// Exact name match, unlike the LIKE search in Find.
			if (unicorn.Select<UTemplateVars>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.Variable, variable).ExecuteFirst() != null)
				return false;
			unicorn.Save(new UTemplateVars { ShopId = shop.Id, Variable = variable, Wert = wert });
			return true;
		}
	}
}
