/*
 * Reads stock figures per article from the vLagerbestandEx view. Each static helper builds a
 * select through DatabaseConnector and requests only the columns it needs. It then reads those
 * columns back through the private getters. The single-article lookups return zero when no row
 * matches. The bulk lookup returns an empty dictionary when the query throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLagerbestandEx : WawiTable
    {
        public VLagerbestandEx() : base(typeof(Columns))
        {
        }

        public override string TableName => "vLagerbestandEx";

        private long Artikel => GetValue<long>((int)Columns.Artikel);

        private decimal Verfuegbar => GetValue<decimal>((int)Columns.Verfuegbar);
        
        private decimal Reserviert => GetValue<decimal>((int)Columns.Reserviert);
        
        private decimal EigenerBestand => GetValue<decimal>((int)Columns.EigenerBestand);

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Artikel, "kArtikel");
            RegisterColumn(Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn(Columns.Verfuegbar, "fVerfuegbar");
            RegisterColumn(Columns.Reserviert, "fReserviert");
            RegisterColumn(Columns.VerfuegbarGesperrt, "fVerfuegbarGesperrt");
            RegisterColumn(Columns.Zulauf, "fZulauf");
            RegisterColumn(Columns.AufEinkaufsliste, "fAufEinkaufsliste");
            RegisterColumn(Columns.Lieferdatum, "dLieferdatum");
            RegisterColumn(Columns.EigenerBestand, "fEigenerBestand");
        }
        
        public static decimal GetLagerbestand(DatabaseConnector wawi, Artikel artikel)
        {
            // Only fVerfuegbar is fetched, filtered by the article's WawiId; the null-conditional
            // below turns a missing row into zero.
            var entry = wawi.Select<VLagerbestandEx>()
                .ExplicitColumns(Columns.Verfuegbar)
                .Where(Columns.Artikel, artikel.WawiId)
                .ExecuteFirst();
            return entry?.Verfuegbar ?? Decimal.Zero;
        }

        public static decimal GetLokalerBestand(DatabaseConnector wawi, Artikel artikel)
        {
            var entry = wawi.Select<VLagerbestandEx>()
                .ExplicitColumns(Columns.EigenerBestand, Columns.Reserviert)
                .Where(Columns.Artikel, artikel.WawiId)
                .ExecuteFirst();

            // Own stock minus reserved, e.g. 10 own and 3 reserved give 7; 2 own and 5 reserved
            // give -3, since nothing clamps the result.
            if (entry != null) return entry.EigenerBestand - entry.Reserviert;
            return Decimal.Zero;
        }

        public static Dictionary<long, decimal> GetLagerbestaende(DatabaseConnector wawi)
        {
            var result = new Dictionary<long, decimal>();
            try
            {
                // ToDictionary throws on a repeated article id. Like any query failure, that is
                // caught and logged, and the empty dictionary created above is returned.
                result = wawi.Select<VLagerbestandEx>()
                    .ExplicitColumns(Columns.Artikel, Columns.Verfuegbar)
                    .Execute().ToDictionary(k => k.Artikel, v => v.Verfuegbar);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            return result;
        }

        public enum Columns
        {
            Artikel,
            Lagerbestand,
            Verfuegbar,
            Reserviert,
            VerfuegbarGesperrt,
            Zulauf,
            AufEinkaufsliste,
            Lieferdatum,
            EigenerBestand
        }
    }
}
