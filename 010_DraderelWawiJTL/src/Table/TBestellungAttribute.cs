/*
 * Maps one name and value pair attached to an order. Each row has its own id and links to the
 * order through kBestellung.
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
    /// Name/value attribute of an order (marketplace, original addresses, original currency ...).
    /// </summary>
    [Serializable]
    public sealed class TBestellungAttribute : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes: ID 0, Bestellung 1, Name 2, Value 3, matching the
        /// registrations below.
        /// </summary>
        public enum Columns
        {
            ID,
            Bestellung,
            Name,
            Value,
        }

        public TBestellungAttribute() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellungAttribut";

        /// <summary>
        /// The order key is read as long through GetValue, while Name and Value are cast straight
        /// from the stored value to string.
        /// </summary>
        public long Bestellung { get => GetValue<long>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Value { get => (string)this[(int)Columns.Value]; set => this[(int)Columns.Value] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellungAttribut");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Value, "cValue");
        }
    }
}
