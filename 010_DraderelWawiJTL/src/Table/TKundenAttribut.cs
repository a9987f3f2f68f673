/*
 * Maps one free name and value pair attached to a customer. Each row has its own id and links to
 * the customer through kKunde.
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
    /// Free name/value attribute of a customer.
    /// </summary>
    [Serializable]
    public sealed class TKundenAttribut : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes: ID 0, Kunde 1, Name 2, Value 3, matching the
        /// registrations below.
        /// </summary>
        public enum Columns
        {
            ID,
            Kunde,
            Name,
            Value,
        }

        public TKundenAttribut() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKundenAttribut";

        /// <summary>
        /// The customer key is read as long through GetValue, while Name and Value are cast
        /// straight from the stored value to string.
        /// </summary>
        public long Kunde { get => GetValue<long>((int)Columns.Kunde); set => this[(int)Columns.Kunde] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Value { get => (string)this[(int)Columns.Value]; set => this[(int)Columns.Value] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKundenAttribut");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Value, "cValue");
        }
    }
}
