/*
 * Maps the currency rows of tWaehrung and looks up the exchange factor for a currency. GetKurs
 * turns the Waehrung into its ISO code through WaehrungsUtil, matches it against cEAMapping and
 * returns that row's factor, falling back to 1.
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
    /// Currencies of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TWaehrung : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            EAMapping,
            Faktor,
            Standard,
        }

        public TWaehrung() : base(typeof(Columns))
        {
        }

        public override string TableName => "tWaehrung";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string EAMapping { get => (string)this[(int)Columns.EAMapping]; set => this[(int)Columns.EAMapping] = value; }
        public double Faktor { get => GetValue<double>((int)Columns.Faktor); set => this[(int)Columns.Faktor] = value; }
        /// <summary>
        /// Unlike the flags in the other tables, Standard is exposed as the raw text of cStandard.
        /// </summary>
        public string Standard { get => (string)this[(int)Columns.Standard]; set => this[(int)Columns.Standard] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kWaehrung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.EAMapping, "cEAMapping");
            RegisterColumn((int)Columns.Faktor, "fFaktor");
            RegisterColumn((int)Columns.Standard, "cStandard");
        }

        public static double GetKurs(DatabaseConnector wawi, Waehrung waehrung)
        {
            TWaehrung row = wawi.Select<TWaehrung>().Where(Columns.EAMapping, WaehrungsUtil.ToIso(waehrung)).ExecuteFirst();
            // A missing row or a factor of zero or less gives 1. For example, factor 0 becomes 1,
            // while 1.1 stays 1.1.
            return row != null && row.Faktor > 0 ? row.Faktor : 1d;
        }
    }
}
