/*
 * Maps tMerkmal, the feature rows, and lists all their ids. The names per language live in
 * TMerkmalSprache, whose GetNamesByMerkmalIds takes a list like the one GetIds returns.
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
    /// Feature (Merkmal) of the Wawi; names per language in tMerkmalSprache.
    /// </summary>
    [Serializable]
    public sealed class TMerkmal : WawiTable
    {
        public enum Columns
        {
            ID,
            Sort,
        }

        public TMerkmal() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMerkmal";

        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kMerkmal");
            RegisterColumn((int)Columns.Sort, "nSort");
        }

        /// <summary>
        /// Loads every tMerkmal row and projects the Id inherited from WawiTable; the list is empty
        /// when the table has no rows, and its order is the order the select returns.
        /// </summary>
        public static List<long> GetIds(DatabaseConnector wawi)
        {
            return wawi.Select<TMerkmal>().Execute().Select(m => m.Id).ToList();
        }
    }
}
