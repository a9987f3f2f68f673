using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Wawi category; the names per language are in tKategorieSprache, the structure view draderel_vKategorieStruktur.
    /// </summary>
    [Serializable]
    public sealed class TKategorie : WawiTable
    {
        public enum Columns
        {
            ID,
            OberKategorie,
            Sort,
            Aktiv,
        }

        public TKategorie() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorie";

        public long OberKategorie { get => GetValue<long>((int)Columns.OberKategorie); set => this[(int)Columns.OberKategorie] = value; }
        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKategorie");
            RegisterColumn((int)Columns.OberKategorie, "kOberKategorie");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Position from the structure view (level, sort, name); not a column of tKategorie.
        /// </summary>
        public int UnicornSort { get; set; }

        /// <summary>
        /// Name from the structure view; not a column of tKategorie.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The category with its name in the shop's language (standard language, then the structure view's name),
        /// its parent chain and the number of its active subcategories.
        /// </summary>
        public Kategorie CreateKategorie(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            long sprache = shopSettings?.Language?.WawiId > 0 ? shopSettings.Language.WawiId : TSpracheUsed.GetStandard(wawi)?.WawiId ?? 1;
            TKategorieSprache text = wawi.Select<TKategorieSprache>().Where(TKategorieSprache.Columns.Kategorie, Id)
                .Where(TKategorieSprache.Columns.Sprache, sprache).ExecuteFirst();
            var kategorie = new Kategorie { WawiId = Id, KategoriePosition = UnicornSort > 0 ? UnicornSort : (int)Id };
            kategorie.MultiName.ValueWawi = text?.Name ?? Name;
            kategorie.MultiBeschreibung.ValueWawi = text?.Beschreibung;
            kategorie.MultiAktiv.ValueWawi = Aktiv;
            // Linked to its parent chain, so the tree places it under its parent.
            kategorie.OberKategorie = OberKategorie > 0 && OberKategorie != Id ? Load(wawi, unicorn, shop, OberKategorie, shopSettings) : null;
            // The tree shows a category with active subcategories as expandable.
            kategorie.SubCategoryCount = (int)wawi.AggregateFunction<Views.VKategorieStruktur>().Count(Views.VKategorieStruktur.Columns.ID)
                .Where(Views.VKategorieStruktur.Columns.Aktiv, 'Y').Where(Views.VKategorieStruktur.Columns.OberKategorie, Id).ExecuteInt64();
            return kategorie;
        }

        private static Kategorie Load(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, long id, ShopSettings shopSettings)
        {
            return wawi.Select<TKategorie>().Where(Columns.ID, id).ExecuteFirst()?.CreateKategorie(wawi, unicorn, shop, shopSettings);
        }

        public static bool Exists(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TKategorie>().Where(Columns.ID, id).ExecuteFirst() != null;
        }

        /// <summary>
        /// The chain of parent categories of a category, each linked to its own parent; null at the top.
        /// </summary>
        public static Kategorie LoadOberkat(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, long kategorieId, ShopSettings shopSettings)
        {
            TKategorie tKategorie = wawi.Select<TKategorie>().Where(Columns.ID, kategorieId).ExecuteFirst();
            if (tKategorie == null || tKategorie.OberKategorie <= 0 || tKategorie.OberKategorie == kategorieId)
                return null;
            return Load(wawi, unicorn, shop, tKategorie.OberKategorie, shopSettings);
        }

        private static List<Kategorie> ForArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, long artikelId, ShopSettings shopSettings)
        {
            return wawi.Select<TKategorieArtikel>().Where(TKategorieArtikel.Columns.Artikel, artikelId).Execute()
                .Select(k => Load(wawi, unicorn, shop, k.Kategorie, shopSettings)).Where(k => k != null).ToList();
        }

        /// <summary>
        /// Adds the article's Wawi categories that it does not have yet.
        /// </summary>
        public static void AddKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop, ShopSettings shopSettings)
        {
            if (artikel.Kategorien == null)
                artikel.Kategorien = new List<Kategorie>();
            foreach (Kategorie kategorie in ForArtikel(wawi, unicorn, shop, artikel.WawiId, shopSettings))
                if (artikel.Kategorien.All(k => k.WawiId != kategorie.WawiId))
                    artikel.Kategorien.Add(kategorie);
        }

        /// <summary>
        /// A variant takes its parent's categories: they are loaded into the parent and added to the variant.
        /// </summary>
        public static void AddKategorien(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, UShop shop, Artikel parent, ShopSettings shopSettings)
        {
            if (parent == null)
                return;
            AddKategorien(wawi, unicorn, parent, shop, shopSettings);
            if (artikel.Kategorien == null)
                artikel.Kategorien = new List<Kategorie>();
            foreach (Kategorie kategorie in parent.Kategorien)
                if (artikel.Kategorien.All(k => k.WawiId != kategorie.WawiId))
                    artikel.Kategorien.Add(kategorie);
        }

        /// <summary>
        /// Loads the active direct subcategories of a category.
        /// </summary>
        public static void LoadSubcategories(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            kategorie.SubCategories = wawi.Select<TKategorie>().Where(Columns.OberKategorie, kategorie.WawiId).Where(Columns.Aktiv, "Y").Execute()
                .Select(k => k.CreateKategorie(wawi, unicorn, shop, shopSettings)).ToList();
        }

        /// <summary>
        /// The category with all its active subcategories loaded, level by level.
        /// </summary>
        public static Kategorie GetChildrenTree(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie, ShopSettings shopSettings)
        {
            LoadSubcategories(wawi, unicorn, shop, kategorie, shopSettings);
            foreach (Kategorie sub in kategorie.SubCategories)
                GetChildrenTree(wawi, unicorn, shop, sub, shopSettings);
            return kategorie;
        }

        /// <summary>
        /// The articles linked to the category (id only).
        /// </summary>
        public static List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
        {
            return wawi.Select<TKategorieArtikel>().Where(TKategorieArtikel.Columns.Kategorie, kategorie.WawiId).Execute()
                .Select(k => new Artikel { WawiId = k.Artikel }).ToList();
        }
    }
}
