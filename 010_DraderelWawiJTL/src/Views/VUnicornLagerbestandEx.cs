/*
 * Maps a view of per-shop article stock data with a five-minute cache lifetime. The two static
 * helpers query it filtered by shop: one collects article keys that are not held to a stock limit,
 * the other maps each article key to its available quantity. Both catch errors, log a warning and
 * return whatever they gathered, possibly an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnicornLagerbestandEx : WawiTable
    {
        public VUnicornLagerbestandEx() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime
        {
            get
            {
                return TimeSpan.FromMinutes(5.0);
            }
        }

        public override string TableName => "draderel_vUnicornLagerbestandEx";

        public long Artikel => GetValue<long>(0);

        public long VaterArtikel => GetValue<long>(1);

        public string ArtNr => GetValue<string>(2);

        public long Shop => GetValue<long>(3);

        /// <summary>
        /// Private, so the available quantity is read only through GetLagerbestaende.
        /// </summary>
        private decimal Verfuegbar => GetValue<decimal>(4);

        /// <summary>
        /// Both flags are decoded from text columns by the base class; the raw filter below
        /// compares these columns with 'N' and 'Y'.
        /// </summary>
        public bool LagerAktiv => DecodeStringBool(5);

        public bool LagerKleinerNull => DecodeStringBool(6);

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kArtikel");
            RegisterColumn(1, "kVaterArtikel");
            RegisterColumn(2, "cArtNr");
            RegisterColumn(3, "kShop");
            RegisterColumn(4, "fVerfuegbar");
            RegisterColumn(5, "cLagerAktiv");
            RegisterColumn(6, "cLagerKleinerNull");
        }

        /// <summary>
        /// Returns the distinct article keys for a shop whose stock is inactive (cLagerAktiv = 'N')
        /// or may go below zero (cLagerKleinerNull = 'Y').
        /// </summary>
        public static List<long> GetArtikelIdsWithoutStockPolicy(DatabaseConnector wawi, int shopId)
        {
            List<long> result = new List<long>();
            try
            {
                // The raw clause starts with AND so it can be appended after the Where on kShop.
                // Only kArtikel is selected, so the other properties are not filled on these rows.
                List<VUnicornLagerbestandEx> list = wawi.Select<VUnicornLagerbestandEx>().ExplicitColumns(new Enum[]
                {
                    Columns.Artikel
                }).Distinct().Where(Columns.Shop, shopId)
                .WhereRaw("AND (cLagerAktiv = 'N' OR cLagerKleinerNull = 'Y')")
                .Execute();
                if (list != null)
                {
                    using (List<VUnicornLagerbestandEx>.Enumerator enumerator = list.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            VUnicornLagerbestandEx i = enumerator.Current;
                            // A row whose key cannot be read is skipped and logged at verbose
                            // level, while the remaining rows are still collected.
                            ExceptionUtils.DoCatched(delegate ()
                            {
                                result.Add(i.Artikel);
                            }, false, Log.LogLevel.Verbose);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
            return result;
        }

        /// <summary>
        /// Maps each article key of the shop to its available quantity. Only kArtikel and
        /// fVerfuegbar are selected.
        /// </summary>
        public static Dictionary<long, decimal> GetLagerbestaende(DatabaseConnector wawi, int shopId)
        {
            Dictionary<long, decimal> dictionary = new Dictionary<long, decimal>();
            try
            {
                List<VUnicornLagerbestandEx> list = wawi.Select<VUnicornLagerbestandEx>().ExplicitColumns(new Enum[]
                {
                    Columns.Artikel,
                    Columns.Verfuegbar
                }).Where(Columns.Shop, shopId)
                .Execute();
                if (list != null)
                {
                    foreach (VUnicornLagerbestandEx vunicornLagerbestandEx in list)
                    {
                        // If a key appears in more than one row, the last row read wins.
                        dictionary[vunicornLagerbestandEx.Artikel] = vunicornLagerbestandEx.Verfuegbar;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
            return dictionary;
        }

        public enum Columns
        {
            Artikel,
            VaterArtikel,
            ArtNr,
            Shop,
            Verfuegbar,
            LagerAktiv,
            LagerKleinerNull
        }
    }
}
