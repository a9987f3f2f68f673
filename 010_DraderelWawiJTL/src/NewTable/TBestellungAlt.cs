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
    /// Old order ids the Wawi replaced (orders changed or merged), with the id now used.
    /// </summary>
    [Serializable]
    public sealed class TBestellungAlt : WawiTable
    {
        public enum Columns
        {
            ID,
            BestellungAlt,
            Bestellung,
        }

        public TBestellungAlt() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellungAlt";

        public long BestellungAlt { get => GetValue<long>((int)Columns.BestellungAlt); set => this[(int)Columns.BestellungAlt] = value; }
        public long Bestellung { get => GetValue<long>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellungAlt");
            RegisterColumn((int)Columns.BestellungAlt, "kBestellungAltId");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
        }

        /// <summary>
        /// The id the Wawi now uses for a replaced order; 0 when there is none.
        /// </summary>
        public static int GetNewWawiOrderId(DatabaseConnector wawi, long oldId)
        {
            return (int)(wawi.Select<TBestellungAlt>().Where(Columns.BestellungAlt, oldId).ExecuteFirst()?.Bestellung ?? 0);
        }
    }
}
