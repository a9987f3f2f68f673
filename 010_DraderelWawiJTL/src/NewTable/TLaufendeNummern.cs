/*
 * Maps tLaufendeNummern rows onto typed properties. The class only reads and writes column values
 * and holds no logic to draw or advance a number. Each enum member's index links its property to
 * the column that RegisterColumns binds it to.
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
    /// Number ranges: the next number of a range is Prefix + Nummer + Suffix.
    /// </summary>
    [Serializable]
    public sealed class TLaufendeNummern : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            Nummer,
            Prefix,
            Suffix,
            Firma,
            Table,
            Column,
        }

        public TLaufendeNummern() : base(typeof(Columns))
        {
        }

        public override string TableName => "tLaufendeNummern";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Nummer is an int, and Prefix and Suffix are separate text columns, so with prefix "RE",
        /// number 1005 and no suffix the joined number is RE1005.
        /// </summary>
        public int Nummer { get => GetValue<int>((int)Columns.Nummer); set => this[(int)Columns.Nummer] = value; }
        public string Prefix { get => (string)this[(int)Columns.Prefix]; set => this[(int)Columns.Prefix] = value; }
        public string Suffix { get => (string)this[(int)Columns.Suffix]; set => this[(int)Columns.Suffix] = value; }
        /// <summary>
        /// Firma is an int key stored with each range.
        /// </summary>
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        /// <summary>
        /// Table and Column are plain text columns, and nothing in this class checks them against
        /// real tables.
        /// </summary>
        public string Table { get => (string)this[(int)Columns.Table]; set => this[(int)Columns.Table] = value; }
        public string Column { get => (string)this[(int)Columns.Column]; set => this[(int)Columns.Column] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLaufendeNummer");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Nummer, "nNummer");
            RegisterColumn((int)Columns.Prefix, "cPrefix");
            RegisterColumn((int)Columns.Suffix, "cSuffix");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Table, "cTable");
            RegisterColumn((int)Columns.Column, "cColumn");
        }
    }
}
