/*
 * Maps tRueckhalteGrund, the named reasons for holding an order back, and offers a get-or-create
 * lookup by name so that callers always receive a row object for a reason name.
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
    /// Reason for holding an order back.
    /// </summary>
    [Serializable]
    public sealed class TRueckhalteGrund : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
        }

        public TRueckhalteGrund() : base(typeof(Columns))
        {
        }

        public override string TableName => "tRueckhalteGrund";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kRueckhalteGrund");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public static TRueckhalteGrund GetOrCreate(DatabaseConnector wawi, string name)
        {
            // Matches the name exactly through the Where filter and takes the first hit if several
            // rows share it. Only when there is none is a new row built and inserted; that new
            // instance is returned, carrying whatever Id wawi.Insert leaves on it.
            TRueckhalteGrund grund = wawi.Select<TRueckhalteGrund>().Where(Columns.Name, name).ExecuteFirst();
            if (grund == null)
            {
                grund = new TRueckhalteGrund { Name = name };
                wawi.Insert(grund);
            }
            return grund;
        }
    }
}
