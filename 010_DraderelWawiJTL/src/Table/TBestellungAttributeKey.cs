/*
 * Maps the table of names that order attributes may use. Its one helper adds a name only when no
 * row with that exact name is found.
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
    /// The names order attributes may use.
    /// </summary>
    [Serializable]
    public sealed class TBestellungAttributeKey : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes: ID is 0 and Name is 1.
        /// </summary>
        public enum Columns
        {
            ID,
            Name,
        }

        public TBestellungAttributeKey() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBestellungAttributKey";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellungAttributKey");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// Makes sure the attribute name exists; an existing name is left alone.
        /// </summary>
        public static void CreateBestellattributKey(DatabaseConnector wawi, string name)
        {
            // The lookup compares cName with the given name. Only when it returns no row is a new
            // row with that name inserted, so a second call with the same name inserts nothing.
            if (wawi.Select<TBestellungAttributeKey>().Where(Columns.Name, name).ExecuteFirst() == null)
                wawi.Insert(new TBestellungAttributeKey { Name = name });
        }
    }
}
