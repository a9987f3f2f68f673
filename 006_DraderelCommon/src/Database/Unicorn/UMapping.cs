/*
 * Stores a per-shop article number for each article id in tMapping. GetMapping reads the stored
 * number and falls back to the article's own number when no row exists. GetOrCreateMapping reuses
 * an existing row, or else cuts the article number, suffixes it until no row in the shop uses it,
 * and saves it. In every lookup, save and delete, an article whose id is negative but whose parent
 * has a positive id is handled under the parent's id. Purge and DeleteMapping remove rows.
 */
using System;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public sealed class UMapping : UnicornTable
	{
		/// <summary>
		/// The Columns enum type is handed to the base so that its values act as the column indices
		/// used by the indexer and by RegisterColumn.
		/// </summary>
		public UMapping() : base(typeof(Columns))
		{
		}

		public override string TableName => "tMapping";

		private int ArtId
		{
			set => this[(int) Columns.ArtId] = value;
		}

		private string ArtNr
		{
			get => (string) this[(int) Columns.ArtNr];
			set => this[(int) Columns.ArtNr] = value;
		}

		private long ShopId
		{
			set => this[(int) Columns.ShopId] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ID, "kId");
			RegisterColumn((int) Columns.ArtId, "kArtId");
			RegisterColumn((int) Columns.ArtNr, "cArtNr");
			RegisterColumn((int) Columns.ShopId, "kShopId");
		}

		public static string GetMapping(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			UMapping mapping = null;

			// An article with a negative WawiId and a parent with a positive one is looked up
			// under the parent: WawiId -3 with parent 17 queries ArtId 17.
			if (artikel.WawiId < 0 && artikel.Parent != null && artikel.Parent.WawiId > 0)
			{
				mapping = unicorn.Select<UMapping>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.ArtId, artikel.Parent.WawiId).ExecuteFirst();
			}
			else
			{
				mapping = unicorn.Select<UMapping>().WithoutCache().Where(Columns.ShopId, shop.Id).Where(Columns.ArtId, artikel.WawiId).ExecuteFirst();
			}

			// With no row, the article's own number is returned unchanged, so callers always get a
			// number.
			if (mapping == null)
				return artikel.ArtikelNummer;

			return mapping.ArtNr;
		}

		/// <summary>
		/// The limit counts the full result, suffix included; the default of 240 leaves 232
		/// characters for the base number.
		/// </summary>
		public static string GetOrCreateMapping(DatabaseConnector unicorn, UShop shop, Artikel artikel, int checkUniquenessAfterPosition = 240)
		{
			if (!artikel.ArtikelNummer.HasContent())
				return string.Empty;

			// The temporary suffix makes the fallback value of GetMapping differ from any plain
			// stored number: if no row exists, GetMapping returns this suffixed number, the Equals
			// test below is true, and the code goes on to create one; a stored row returns its own
			// ArtNr instead.
			artikel.ArtikelNummer += "unitester";

			var mapping = GetMapping(unicorn, shop, artikel);
			if (artikel.WawiId > 0 && mapping.HasContent() && !mapping.Equals(artikel.ArtikelNummer))
				{ artikel.ArtikelNummer = artikel.ArtikelNummer.Replace("unitester", string.Empty); return mapping; }

			artikel.ArtikelNummer = artikel.ArtikelNummer.Replace("unitester", string.Empty);

			int i = 2;
			var number = artikel.ArtikelNummer;
			// The limit is reduced by 8 before use, so with the default the number is cut to 232
			// characters, leaving room for the "_n" suffix added below.
			if (number.Length > (checkUniquenessAfterPosition -= 8))
				number = TextUtils.Cut(number, checkUniquenessAfterPosition);

			// Appends _2, _3 and so on to the (cut) number until no mapping in this shop
			// uses it, e.g. "A1" taken yields "A1_2".
			while (unicorn.Select<UMapping>().WithoutCache().Where(Columns.ArtNr, number).Where(Columns.ShopId, shop.Id).ExecuteFirst() != null)
				number = TextUtils.Cut(artikel.ArtikelNummer, checkUniquenessAfterPosition) + "_" + (i++);

			// The row is saved under the same id that GetMapping would query, so a later lookup
			// finds it.
			long id = artikel.WawiId;
			if (artikel.WawiId < 0 && artikel.Parent != null && artikel.Parent.WawiId > 0)
				id = artikel.Parent.WawiId;

			// The id is narrowed from long to int to fit the ArtId property.
			var entry = new UMapping {ArtId = (int) id, ArtNr = number, ShopId = shop.Id};
			unicorn.Save(entry);

			return number;
		}

		/// <summary>
		/// Removes every mapping of the shop, whatever the article.
		/// </summary>
		public static void Purge(DatabaseConnector unicorn, UShop shop)
		{
			unicorn.Delete<UMapping>().Where(Columns.ShopId, shop.Id).Execute();
		}

		public static void DeleteMapping(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			long id = artikel.WawiId;
			if (artikel.WawiId < 0 && artikel.Parent != null && artikel.Parent.WawiId > 0)
				id = artikel.Parent.WawiId;

			unicorn.Delete<UMapping>().Where(Columns.ArtId, id).Where(Columns.ShopId, shop.Id).Execute();
		}

		public static void DeleteMapping(DatabaseConnector unicorn, UShop shop, Common.Interface.VakoArtikel vakoArtikel)
		{
			long id = vakoArtikel.WawiId;
			if (vakoArtikel.WawiId < 0 && vakoArtikel.Parent != null && vakoArtikel.Parent.WawiId > 0)
				id = vakoArtikel.Parent.WawiId;

			unicorn.Delete<UMapping>().Where(Columns.ArtId, id).Where(Columns.ShopId, shop.Id).Execute();
		}

		public enum Columns
		{
			/// <summary>
			/// Enum order fixes each column's index and must match RegisterColumns.
			/// </summary>
			ID,
			ArtId,
			ArtNr,
			ShopId
		}
	}
}
