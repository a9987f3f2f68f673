/*
 * Maps tWarenLagerPlatz, the storage places, each tied to its warehouse through kWarenLager. The
 * class only maps these columns and has no queries of its own.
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
    /// Storage place in a warehouse.
    /// </summary>
    [Serializable]
    public sealed class TWarenLagerPlatz : WawiTable
    {
        public enum Columns
        {
            ID,
            WarenLager,
            Name,
        }

        public TWarenLagerPlatz() : base(typeof(Columns))
        {
        }

        public override string TableName => "tWarenLagerPlatz";

        /// <summary>
        /// Holds the kWarenLager key of the owning warehouse and is read as an int, while
        /// TWarenLager inherits its Id from the base class.
        /// </summary>
        public int WarenLager { get => GetValue<int>((int)Columns.WarenLager); set => this[(int)Columns.WarenLager] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            // Registering the ID first keeps the enum index 0 bound to the table's key column
            // kWarenLagerPlatz.
            RegisterColumn((int)Columns.ID, "kWarenLagerPlatz");
            RegisterColumn((int)Columns.WarenLager, "kWarenLager");
            RegisterColumn((int)Columns.Name, "cName");
        }
    }
}
