/*
 * Maps one row of tLieferscheinPos, a delivery note position, onto WawiTable's column-indexed
 * storage. The Columns enum supplies the indexes, RegisterColumns binds each index to a database
 * column name, and the typed properties read and write through those same indexes, so the enum,
 * the registration and the properties must stay in step.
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
    /// Position of a delivery note.
    /// </summary>
    [Serializable]
    public sealed class TLieferscheinPos : WawiTable
    {
        /// <summary>
        /// Each member's integer value is the index used by the properties and by RegisterColumns;
        /// ID is registered but has no typed property in this class.
        /// </summary>
        public enum Columns
        {
            ID,
            Lieferschein,
            BestellPos,
            Anzahl,
        }

        public TLieferscheinPos() : base(typeof(Columns))
        {
        }

        public override string TableName => "tLieferscheinPos";

        public long Lieferschein { get => GetValue<long>((int)Columns.Lieferschein); set => this[(int)Columns.Lieferschein] = value; }
        public long BestellPos { get => GetValue<long>((int)Columns.BestellPos); set => this[(int)Columns.BestellPos] = value; }
        /// <summary>
        /// Quantity delivered on this position, held as a decimal so fractional quantities are kept
        /// exactly.
        /// </summary>
        public decimal Anzahl { get => GetValue<decimal>((int)Columns.Anzahl); set => this[(int)Columns.Anzahl] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLieferscheinPos");
            RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
            RegisterColumn((int)Columns.BestellPos, "kBestellPos");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
        }
    }
}
