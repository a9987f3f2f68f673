/*
 * Reads stock per article and warehouse from vLagerbestandProLager. GetLagerbestand returns the
 * figure for one article in one warehouse, or zero when no row matches. GetLagerbestandByLand
 * takes the warehouse groups per country from TWarenLager.GetWarenLagerByLand. It then sums the
 * article's stock over each group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLagerbestandProLager : WawiTable
    {
        public VLagerbestandProLager() : base(typeof(Columns))
        {
        }

        public override string TableName => "vLagerbestandProLager";
        private long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value;}
        private decimal Bestand { get => GetValue<decimal>((int)Columns.Bestand); set => this[(int)Columns.Bestand] = value;}
        private long Warenlager { get => GetValue<long>((int)Columns.Warenlager); set => this[(int)Columns.Warenlager] = value;}

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Artikel, "kArtikel");
            RegisterColumn(Columns.Bestand, "fBestand");
            RegisterColumn(Columns.Warenlager, "kWarenlager");
        }

        public enum Columns
        {
            Artikel,
            Bestand,
            Warenlager
        }

        public static decimal GetLagerbestand(DatabaseConnector wawi, Artikel artikel, long warenlager)
        {
            // Both filters are applied, so the row must match the article's WawiId and the given
            // warehouse id.
            var entry = wawi.Select<VLagerbestandProLager>().ExplicitColumns(Columns.Bestand)
                .Where(Columns.Artikel, artikel.WawiId).Where(Columns.Warenlager, warenlager).ExecuteFirst();
            return entry?.Bestand ?? decimal.Zero;
        }

        public static Dictionary<Land, decimal> GetLagerbestandByLand(DatabaseConnector wawi, Artikel artikel)
        {
            var dictionary = new Dictionary<Land, decimal>();
            try
            {
                // One SUM query runs per country over that country's warehouse ids; e.g. two
                // warehouses holding 4 and 6 units give 10 for that country.
                dictionary =
                    TWarenLager.GetWarenLagerByLand(wawi).ToDictionary(k => k.Key,
                        v => wawi.AggregateFunction<VLagerbestandProLager>().Sum(Columns.Bestand)
                            .Where(Columns.Artikel, artikel.WawiId)
                            .WhereIn(Columns.Warenlager, v.Value.Select(x => x.WawiId)).ExecuteDecimal());
            }
            catch (Exception e)
            {
                // A failure in the grouping or in any single country's sum discards every result:
                // the warning is logged and the empty dictionary is returned.
                Log.Warning(e);
            }

            return dictionary;
        }
    }
}
