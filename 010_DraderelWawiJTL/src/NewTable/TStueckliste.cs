/*
 * Maps tStueckliste, the components of a bill of materials, onto WawiTable's indexed storage. The
 * Columns enum gives the indexes, RegisterColumns binds them to kStueckliste, kArtikel and
 * fAnzahl, and the properties convert the values on access.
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
    /// Component of a bill of materials.
    /// </summary>
    [Serializable]
    public sealed class TStueckliste : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Anzahl,
        }

        public TStueckliste() : base(typeof(Columns))
        {
        }

        public override string TableName => "tStueckliste";

        public int Artikel { get => GetValue<int>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        /// <summary>
        /// Quantity of the component article, held as a decimal so that fractional amounts such as
        /// 0.5 are kept.
        /// </summary>
        public decimal Anzahl { get => GetValue<decimal>((int)Columns.Anzahl); set => this[(int)Columns.Anzahl] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kStueckliste");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
        }
    }
}
