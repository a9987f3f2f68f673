using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Procedures
{
    /// <summary>
    /// Work on the program's own objects in the Wawi database: the change cache and the shop links.
    /// </summary>
    public static class Unicorn
    {
        private static IEnumerable<long> Ids(string ids)
        {
            return (ids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt64(s.Trim()));
        }

        /// <summary>
        /// Removes change cache entries by their own key (entries without a valid Wawi id).
        /// </summary>
        public static void DeleteNonValid(DatabaseConnector wawi, string ids)
        {
            wawi.Delete<Table.TChangeCache>().WhereIn(Table.TChangeCache.Columns.Id, Ids(ids)).Execute();
        }

        /// <summary>
        /// Removes the change cache entries of the given Wawi objects.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, string ids)
        {
            wawi.Delete<Table.TChangeCache>().WhereIn(Table.TChangeCache.Columns.WawiId, Ids(ids)).Execute();
        }

        public static void Delete(DatabaseConnector wawi, long wawiId)
        {
            wawi.Delete<Table.TChangeCache>().Where(Table.TChangeCache.Columns.WawiId, wawiId).Execute();
        }

        /// <summary>
        /// Links every category that is not linked yet to the shop.
        /// </summary>
        public static void AddKategorieShop(DatabaseConnector wawi, long shopId)
        {
            var linked = new HashSet<long>(wawi.Select<TKategorieShop>().Where(TKategorieShop.Columns.Shop, shopId).Execute().Select(k => k.Kategorie));
            foreach (TKategorie kategorie in wawi.Select<TKategorie>().Execute().Where(k => !linked.Contains(k.Id)))
                wawi.Insert(new TKategorieShop { Kategorie = kategorie.Id, Shop = shopId });
        }

        /// <summary>
        /// Links every active article that is not linked yet to the shop, marked for upload.
        /// </summary>
        public static void AddArtikelShop(DatabaseConnector wawi, long shopId)
        {
            var linked = new HashSet<long>(wawi.Select<TArtikelShop>().Where(TArtikelShop.Columns.Shop, shopId).Execute().Select(a => (long)a.Artikel));
            foreach (TArtikel artikel in wawi.Select<TArtikel>().Where(TArtikel.Columns.Aktiv, "Y").Execute().Where(a => !linked.Contains(a.Id)))
                wawi.Insert(new TArtikelShop { Artikel = Convert.ToInt32(artikel.Id), Shop = Convert.ToInt32(shopId), Inet = "Y", DelInet = "N", Aktion = 1, InBearbeitung = false });
        }

        /// <summary>
        /// Writes one article text (name, description or short description) through draderel_spAddOrUpdateProductText.
        /// </summary>
        public static void AddOrUpdateProductText(DatabaseConnector wawi, Artikel artikel, Sprache sprache, int plattform, WawiShop wawiShop,
            ArtikelBeschreibungType type, string text)
        {
            wawi.ExecuteProcedure("draderel_spAddOrUpdateProductText", new List<Parameter>
            {
                new Parameter { Name = "kWawiArtId", Value = artikel.WawiId, Type = SqlDbType.Int },
                new Parameter { Name = "kSprache", Value = sprache.WawiId, Type = SqlDbType.Int },
                new Parameter { Name = "kPlattform", Value = plattform, Type = SqlDbType.Int },
                new Parameter { Name = "kShopId", Value = wawiShop.WawiId, Type = SqlDbType.Int },
                new Parameter { Name = "nArtikelBeschreibungType", Value = (int)type, Type = SqlDbType.TinyInt },
                new Parameter { Name = "cText", Value = text, Type = SqlDbType.VarChar }
            }, new List<Parameter>(), 30);
        }
    }
}
