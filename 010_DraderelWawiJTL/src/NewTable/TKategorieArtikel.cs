/*
 * Maps tKategorieArtikel rows linking one article to one category. GetAllFromKatId spans two
 * databases: it reads the category's article ids in the shop's Wawi, then loads the matching
 * article rows of that shop from the unicorn database.
 */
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
    /// Link of an article to a category.
    /// </summary>
    [Serializable]
    public sealed class TKategorieArtikel : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Kategorie,
        }

        public TKategorieArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorieArtikel";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public long Kategorie { get => GetValue<long>((int)Columns.Kategorie); set => this[(int)Columns.Kategorie] = value; }

        /// <summary>
        /// The shop's unicorn article rows of the articles linked to the category in the shop's Wawi.
        /// </summary>
        public static List<UArtikel> GetAllFromKatId(DatabaseConnector unicorn, Kategorie kategorie, UShop shop)
        {
            // The Wawi connection comes from the shop's settings (JtlAccess) and is used only
            // inside DoWith to collect the article ids of the category.
            var ids = DatabaseConnector.DoWith(wawi => wawi.Select<TKategorieArtikel>().Where(Columns.Kategorie, kategorie.WawiId).Execute().Select(k => k.Artikel).ToList(), ShopSettings.Load(unicorn, shop).JtlAccess);
            // With no linked articles, an empty list is returned before any unicorn query runs
            // with an empty id set.
            if (ids.Count == 0)
                return new List<UArtikel>();
            // Articles linked in the Wawi but without a unicorn row for this shop are simply
            // absent from the result.
            return unicorn.Select<UArtikel>().Where(UArtikel.Columns.ShopId, shop.Id).WhereIn(UArtikel.Columns.WawiArtId, ids).Execute().ToList();
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKategorieArtikel");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Kategorie, "kKategorie");
        }
    }
}
