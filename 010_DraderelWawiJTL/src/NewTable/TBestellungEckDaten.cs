/*
 * Maps the per-order figures of tBestellungEckDaten, a value and a payment amount, onto decimal
 * properties read and written by column index.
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
    /// Totals of an order (keyed by the order).
    /// </summary>
    [Serializable]
    public sealed class TBestellungEckDaten : WawiTable
    {
        public enum Columns
        {
            ID,
            Wert,
            Zahlung,
        }

        public TBestellungEckDaten() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellungEckDaten";

        /// <summary>
        /// Both amounts are typed decimal, matching the fWert and fZahlung columns registered
        /// below.
        /// </summary>
        public decimal Wert { get => GetValue<decimal>((int)Columns.Wert); set => this[(int)Columns.Wert] = value; }
        public decimal Zahlung { get => GetValue<decimal>((int)Columns.Zahlung); set => this[(int)Columns.Zahlung] = value; }

        protected override void RegisterColumns()
        {
            // The ID slot is bound to kBestellung, so the row's id is the order key itself rather
            // than a key of its own.
            RegisterColumn((int)Columns.ID, "kBestellung");
            RegisterColumn((int)Columns.Wert, "fWert");
            RegisterColumn((int)Columns.Zahlung, "fZahlung");
        }
    }
}
