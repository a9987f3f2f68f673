/*
 * Turns a free-text search into minimum articles. Two LIKE queries on the Wawi article view
 * collect article ids. Each id is then loaded as a TArtikel and converted using the shop read from
 * unicorn.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        /// <summary>
        /// Parent and single articles whose name or article number contains the search text, as minimum
        /// articles of the shop.
        /// </summary>
        public static List<Artikel> FindArtikelKopfsByNameArtNr(DatabaseConnector unicorn, DatabaseConnector wawi, long shopId, ShopSettings shopSettings,
            string search, HashSet<Features> supportedFeatures, Land steuerRelevantesLand, List<Sprache> allowedLanguages)
        {
            var result = new List<Artikel>();
            // A search without content returns the empty list before any query runs.
            if (!TextUtils.HasContent(search))
                return result;
            UShop shop = UShop.GetShop(unicorn, shopId);
            // The trimmed text is wrapped in wildcards, so " Shirt " becomes "%Shirt%" and matches
            // anywhere in the column.
            string like = "%" + search.Trim() + "%";
            // Name hits and number hits are joined and de-duplicated by id, so an article matching
            // both is converted once. Rows with VaterArtikel above 0 are dropped.
            var ids = wawi.Select<VStandardArtikel>().Where(VStandardArtikel.Columns.Name, "LIKE", like).Execute()
                .Concat(wawi.Select<VStandardArtikel>().Where(VStandardArtikel.Columns.ArtNr, "LIKE", like).Execute())
                .Where(a => a.VaterArtikel <= 0).Select(a => a.Artikel).Distinct();
            foreach (long id in ids)
            {
                TArtikel tArtikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, id).ExecuteFirst();
                // An id with no TArtikel row, or whose conversion returns null, adds nothing. A
                // null feature set is passed on as an empty list.
                Artikel artikel = tArtikel?.CreateMinimumArtikel(wawi, unicorn, shop, allowedLanguages, supportedFeatures?.ToList() ?? new List<Features>(), 1, steuerRelevantesLand, true);
                if (artikel != null)
                    result.Add(artikel);
            }
            return result;
        }
    }
}
