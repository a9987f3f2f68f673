/*
 * Maps the warehouse rows of tWarenLager and converts each into a WarenLager with its id and name.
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
    /// Warehouse of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TWarenLager : WawiTable,ITransformable<WarenLager>
    {
        public enum Columns
        {
            ID,
            Name,
        }

        public TWarenLager() : base(typeof(Columns))
        {
        }

        public override string TableName => "tWarenLager";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kWarenLager");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public WarenLager Convert()
        {
            // The row has no country column, so Land is always set to DE.
            return new WarenLager { WawiId = Id, Name = Name, Land = Draderel.Common.Interface.Land.DE };
        }
    }
}
