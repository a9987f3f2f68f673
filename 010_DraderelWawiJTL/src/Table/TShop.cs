/*
 * Maps the shop table's key, name and web server text. A row can be converted into a WawiShop, and
 * a helper finds the key of the standard shop.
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
    /// Shop of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class TShop : WawiTable,ITransformable<WawiShop>
    {
        /// <summary>
        /// Positions give the column indexes: ID 0, Name 1, ServerWeb 2.
        /// </summary>
        public enum Columns
        {
            ID,
            Name,
            ServerWeb,
        }

        public TShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShop";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// ServerWeb is mapped here but is not copied by Convert.
        /// </summary>
        public string ServerWeb { get => (string)this[(int)Columns.ServerWeb]; set => this[(int)Columns.ServerWeb] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kShop");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.ServerWeb, "cServerWeb");
        }

        public WawiShop Convert()
        {
            // The WawiShop is created with -1 and then receives the row's Id as WawiId and its
            // Name; no other values are set.
            WawiShop shop = new WawiShop(-1);
            shop.WawiId = Id;
            shop.Name = Name;
            return shop;
        }

        /// <summary>
        /// The shop with the lowest id; 0 when there is none.
        /// </summary>
        public static long GetStandard(DatabaseConnector wawi)
        {
            return wawi.Select<TShop>().OrderBy(Columns.ID).ExecuteFirst()?.Id ?? 0;
        }
    }
}
