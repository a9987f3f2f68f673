/*
 * Maps tHersteller manufacturer rows and turns them into Hersteller exchange objects. The lookup
 * by id never returns null: it gives a placeholder instead.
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
    /// Manufacturer.
    /// </summary>
    [Serializable]
    public sealed class THersteller : WawiTable,ITransformable<Hersteller>
    {
        public enum Columns
        {
            ID,
            Name,
            Homepage,
            Sortierung,
        }

        public THersteller() : base(typeof(Columns))
        {
        }

        public override string TableName => "tHersteller";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Homepage { get => (string)this[(int)Columns.Homepage]; set => this[(int)Columns.Homepage] = value; }
        public int Sortierung { get => GetValue<int>((int)Columns.Sortierung); set => this[(int)Columns.Sortierung] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kHersteller");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Homepage, "cHomepage");
            RegisterColumn((int)Columns.Sortierung, "nSortierung");
        }

        public Hersteller Convert()
        {
            // Only the id and name are carried over; Homepage and Sortierung stay in the table
            // object.
            return new Hersteller { WawiId = Id, Name = Name };
        }

        public static Hersteller GetHersteller(DatabaseConnector wawi, long herstellerId)
        {
            // A missing manufacturer yields a new Hersteller with WawiId -1 rather than null.
            // Callers therefore test WawiId, not null, to detect an unknown id.
            return wawi.Select<THersteller>().Where(Columns.ID, herstellerId).ExecuteFirst()?.Convert() ?? new Hersteller { WawiId = -1L };
        }
    }
}
