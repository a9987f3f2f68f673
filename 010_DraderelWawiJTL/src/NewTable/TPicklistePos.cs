/*
 * Maps tPicklistePos, one article of an order on a pick list, and answers whether an order already
 * has any pick list position.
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
    /// Position of a pick list.
    /// </summary>
    [Serializable]
    public sealed class TPicklistePos : WawiTable
    {
        public enum Columns
        {
            ID,
            Bestellung,
            Artikel,
        }

        public TPicklistePos() : base(typeof(Columns))
        {
        }

        public override string TableName => "tPicklistePos";

        public long Bestellung { get => GetValue<long>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }
        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kPicklistePos");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
        }

        /// <summary>
        /// Asks only for the first row whose kBestellung equals the order's WawiId, so a single
        /// position is enough to return true. Reading WawiId from a null bestellung throws
        /// NullReferenceException.
        /// </summary>
        public static bool BestellungAufPickliste(DatabaseConnector wawi, Bestellung bestellung)
        {
            return wawi.Select<TPicklistePos>().Where(Columns.Bestellung, bestellung.WawiId).ExecuteFirst() != null;
        }
    }
}
