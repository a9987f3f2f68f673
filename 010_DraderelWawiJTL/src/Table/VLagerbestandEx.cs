/*
 * Reads the available stock of an article from the view vLagerbestandEx. The view has no id, and
 * its properties are read-only. GetLagerbestand requests only fVerfuegbar for the article's
 * WawiId.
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

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Stock view of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class VLagerbestandEx : WawiTable
    {
        public enum Columns
        {
            Artikel,
            Verfuegbar,
        }

        public VLagerbestandEx() : base(typeof(Columns))
        {
        }

        public override string TableName => "vLagerbestandEx";

        /// <summary>
        /// The view has no id column, so rows are read without one.
        /// </summary>
        public override bool HasId => false;

        public long Artikel => GetValue<long>((int)Columns.Artikel);
        public decimal Verfuegbar => GetValue<decimal>((int)Columns.Verfuegbar);

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Verfuegbar, "fVerfuegbar");
        }

        public static decimal GetLagerbestand(DatabaseConnector wawi, Artikel artikel)
        {
            // Only fVerfuegbar is selected, so the row's Artikel cell is not loaded. If no row
            // matches, the result is 0. The artikel argument must not be null, because WawiId is
            // read from it.
            return wawi.Select<VLagerbestandEx>().ExplicitColumns(Columns.Verfuegbar).Where(Columns.Artikel, artikel.WawiId).ExecuteFirst()?.Verfuegbar ?? decimal.Zero;
        }
    }
}
