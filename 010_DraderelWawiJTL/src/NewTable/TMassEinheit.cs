/*
 * Maps tMassEinheit, the units of measure, onto WawiTable in the same way as the other tables
 * here: the Columns enum indexes the values, RegisterColumns ties each index to its database
 * column, and the properties convert on access.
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
    /// Unit of measure; a unit with a reference unit converts by BezugsMassEinheitFaktor.
    /// </summary>
    [Serializable]
    public sealed class TMassEinheit : WawiTable
    {
        public enum Columns
        {
            Id,
            DisplayCode,
            BezugsMassEinheit,
            BezugsMassEinheitFaktor,
        }

        public TMassEinheit() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMassEinheit";

        /// <summary>
        /// Read with a direct cast rather than GetValue, so a null value comes back as null, while
        /// a stored value that is not a string makes the getter throw InvalidCastException.
        /// </summary>
        public string DisplayCode { get => (string)this[(int)Columns.DisplayCode]; set => this[(int)Columns.DisplayCode] = value; }
        public long BezugsMassEinheit { get => GetValue<long>((int)Columns.BezugsMassEinheit); set => this[(int)Columns.BezugsMassEinheit] = value; }
        /// <summary>
        /// Held as a decimal so that small conversion factors keep their exact value.
        /// </summary>
        public decimal BezugsMassEinheitFaktor { get => GetValue<decimal>((int)Columns.BezugsMassEinheitFaktor); set => this[(int)Columns.BezugsMassEinheitFaktor] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kMassEinheit");
            RegisterColumn((int)Columns.DisplayCode, "cCode");
            RegisterColumn((int)Columns.BezugsMassEinheit, "kBezugsMassEinheit");
            RegisterColumn((int)Columns.BezugsMassEinheitFaktor, "fBezugsMassEinheitFaktor");
        }
    }
}
