/*
 * Maps tShopSprache, the link rows between a shop and its languages, and both writes and reads
 * them. SetSprachenToShop resolves languages to the Wawi's ids through TSpracheUsed and inserts
 * only the links that are missing. GetSprachenByShop goes the other way and turns each linked id
 * back into a Sprache through TSpracheUsed.Convert.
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
    /// Languages of a shop.
    /// </summary>
    [Serializable]
    public sealed class TShopSprache : WawiTable
    {
        public enum Columns
        {
            Shop,
            Sprache,
        }

        public TShopSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShopSprache";

        public override bool HasId => false;

        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Sprache, "kSprache");
        }

        /// <summary>
        /// Links the languages to the shop (only those the Wawi uses); without a list, every Wawi language.
        /// </summary>
        public static void SetSprachenToShop(DatabaseConnector wawi, TShop tShop, List<Sprache> sprachen)
        {
            // With sprachen null, every tSpracheUsed id is taken; otherwise each entry is resolved
            // by its ISO code and dropped when the Wawi does not use it. The query is lazy, so
            // these lookups run while the loop below enumerates it.
            IEnumerable<long> ids = sprachen == null
                ? wawi.Select<TSpracheUsed>().Execute().Select(s => s.Id)
                : sprachen.Select(s => TSpracheUsed.FindByIso(wawi, s)).Where(s => s != null).Select(s => s.WawiId);
            // Distinct stops two requested entries with the same Wawi id from causing two insert
            // attempts in one call, and the select before each insert skips links that are already
            // stored.
            foreach (long id in ids.Distinct())
                if (wawi.Select<TShopSprache>().Where(Columns.Shop, tShop.Id).Where(Columns.Sprache, id).ExecuteFirst() == null)
                    wawi.Insert(new TShopSprache { Shop = tShop.Id, Sprache = id });
        }

        public static List<Sprache> GetSprachenByShop(DatabaseConnector wawi, long shopId)
        {
            // Runs one extra tSpracheUsed query per linked language; a link whose id has no
            // tSpracheUsed row yields null and is filtered out.
            return wawi.Select<TShopSprache>().Where(Columns.Shop, shopId).Execute()
                .Select(s => wawi.Select<TSpracheUsed>().Where(TSpracheUsed.Columns.ID, s.Sprache).ExecuteFirst()?.Convert())
                .Where(s => s != null).ToList();
        }
    }
}
