/*
 * Reads warehouses from tWarenLager and turns them into WarenLager objects. Convert maps the ISO
 * country code in cLand to a Land. GetWarenLagerByLand queries the active rows, converts each one
 * and groups them by that country.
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
    /// Warehouse; cLand names the country it ships from.
    /// </summary>
    [Serializable]
    public sealed class TWarenLager : WawiTable,ITransformable<WarenLager>
    {
        public enum Columns
        {
            ID,
            Name,
            Land,
            Aktiv,
        }

        public TWarenLager() : base(typeof(Columns))
        {
        }

        public override string TableName => "tWarenLager";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }
        /// <summary>
        /// The column is read as an int; GetWarenLagerByLand treats the value 1 as active.
        /// </summary>
        public int Aktiv { get => GetValue<int>((int)Columns.Aktiv); set => this[(int)Columns.Aktiv] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kWarenLager");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.Aktiv, "nAktiv");
        }

        /// <summary>
        /// When Land.GetLandFromIso returns null for the stored code, the warehouse is counted as
        /// DE, so no WarenLager leaves this method without a country.
        /// </summary>
        public WarenLager Convert()
        {
            return new WarenLager { WawiId = Id, Name = Name, Land = Draderel.Common.Interface.Land.GetLandFromIso(Land) ?? Draderel.Common.Interface.Land.DE };
        }

        /// <summary>
        /// The active warehouses grouped by their country.
        /// </summary>
        public static Dictionary<Land, List<WarenLager>> GetWarenLagerByLand(DatabaseConnector wawi)
        {
            // Only rows with nAktiv equal to 1 are included. A country with no active warehouse
            // gets no key. Warehouses whose codes fall back to DE share the DE list with real
            // German warehouses.
            return wawi.Select<TWarenLager>().Where(Columns.Aktiv, 1).Execute().Select(w => w.Convert())
                .GroupBy(w => w.Land).ToDictionary(g => g.Key, g => g.ToList());
        }
    }
}
