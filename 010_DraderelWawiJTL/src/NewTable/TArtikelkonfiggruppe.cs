/*
 * Maps tArtikelkonfiggruppe, which links an article to a configuration group with a sort position,
 * to typed properties. It has nothing beyond the column mapping.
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
    /// Link of a configuration group to an article.
    /// </summary>
    [Serializable]
    public sealed class TArtikelkonfiggruppe : WawiTable
    {
        /// <summary>
        /// Indexes for the properties and RegisterColumns; ID is reached through the base Id.
        /// </summary>
        public enum Columns
        {
            ID,
            Artikel,
            Konfiggruppe,
            Sort,
        }

        public TArtikelkonfiggruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelkonfiggruppe";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        /// <summary>
        /// Both links are long, while Sort is an int.
        /// </summary>
        public long Konfiggruppe { get => GetValue<long>((int)Columns.Konfiggruppe); set => this[(int)Columns.Konfiggruppe] = value; }
        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }

        protected override void RegisterColumns()
        {
            // The key column is spelled kArtikelKonfiggruppe with a capital K, unlike the table
            // name tArtikelkonfiggruppe.
            RegisterColumn((int)Columns.ID, "kArtikelKonfiggruppe");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
            RegisterColumn((int)Columns.Sort, "nSort");
        }
    }
}
