/*
 * Maps rows of tBestellungColor, each pairing a colour value with a name, onto typed properties.
 * Every property reads and writes the row's indexer by its Columns member's integer value, and
 * RegisterColumns binds each of those indexes to a database column name, so the enum and the
 * registration describe the same columns.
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
    /// Colour marks of orders.
    /// </summary>
    [Serializable]
    public sealed class TBestellungColor : WawiTable
    {
        public enum Columns
        {
            ID,
            Color,
            Name,
        }

        public TBestellungColor() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellungColor";

        /// <summary>
        /// Read through GetValue&lt;long&gt;, while Name below casts the raw indexer value to
        /// string.
        /// </summary>
        public long Color { get => GetValue<long>((int)Columns.Color); set => this[(int)Columns.Color] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellungColor");
            RegisterColumn((int)Columns.Color, "kColor");
            RegisterColumn((int)Columns.Name, "cName");
        }
    }
}
