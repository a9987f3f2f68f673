/*
 * Maps tSteuersatz, the tax rate of a tax class within a tax zone, and looks up a rate for a zone
 * and class pair. The -1 that TSteuerzoneLand.GetSteuerzone returns when no zone matches reaches
 * GetSteuersatz as an ordinary id, so it ends in the fallback unless a row with that zone id
 * exists.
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
    /// Tax rate of a tax class in a tax zone.
    /// </summary>
    [Serializable]
    public sealed class TSteuersatz : WawiTable
    {
        public enum Columns
        {
            ID,
            Steuerzone,
            Steuerklasse,
            Steuersatz,
            Prioritaet,
        }

        public TSteuersatz() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSteuersatz";

        public long Steuerzone { get => GetValue<long>((int)Columns.Steuerzone); set => this[(int)Columns.Steuerzone] = value; }
        public long Steuerklasse { get => GetValue<long>((int)Columns.Steuerklasse); set => this[(int)Columns.Steuerklasse] = value; }
        public decimal Steuersatz { get => GetValue<decimal>((int)Columns.Steuersatz); set => this[(int)Columns.Steuersatz] = value; }
        public int Prioritaet { get => GetValue<int>((int)Columns.Prioritaet); set => this[(int)Columns.Prioritaet] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSteuersatz");
            RegisterColumn((int)Columns.Steuerzone, "kSteuerzone");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Steuersatz, "fSteuersatz");
            RegisterColumn((int)Columns.Prioritaet, "nPrio");
        }

        public static decimal GetSteuersatz(DatabaseConnector wawi, long steuerzone, long steuerklasse, decimal fallback)
        {
            // Filters on both ids and uses the first row that ExecuteFirst returns; nPrio plays no
            // part in choosing it. With no row, the caller's fallback comes back: zone 3, class 1
            // and fallback 19 give 19 when no tSteuersatz row matches.
            TSteuersatz row = wawi.Select<TSteuersatz>().Where(Columns.Steuerzone, steuerzone).Where(Columns.Steuerklasse, steuerklasse).ExecuteFirst();
            return row?.Steuersatz ?? fallback;
        }
    }
}
