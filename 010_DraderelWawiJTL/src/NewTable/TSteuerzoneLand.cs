/*
 * Maps tSteuerzoneLand, which lists the country ISO codes that belong to each tax zone, and
 * chooses the tax zone for a delivery country from a given list of zones.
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
    /// Countries of a tax zone.
    /// </summary>
    [Serializable]
    public sealed class TSteuerzoneLand : WawiTable
    {
        public enum Columns
        {
            Steuerzone,
            ISO,
        }

        public TSteuerzoneLand() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSteuerzoneLand";

        public override bool HasId => false;

        public long Steuerzone { get => GetValue<long>((int)Columns.Steuerzone); set => this[(int)Columns.Steuerzone] = value; }
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Steuerzone, "kSteuerzone");
            RegisterColumn((int)Columns.ISO, "cISO");
        }

        /// <summary>
        /// The first of the zones that contains the delivery country; -1 when none does.
        /// </summary>
        public static long GetSteuerzone(DatabaseConnector wawi, UShop shop, Land lieferNachLand, List<TSteuerzone> steuerzonen)
        {
            // Tries the zones in list order, with one query each, and stops at the first zone that
            // has a row for the country's Iso2 code, so earlier zones win when several cover the
            // country. Example: zones [7, 9] that both contain the country return 7, and an empty
            // list or no match returns -1.
            foreach (TSteuerzone zone in steuerzonen)
                if (wawi.Select<TSteuerzoneLand>().Where(Columns.Steuerzone, zone.Id).Where(Columns.ISO, lieferNachLand.Iso2).ExecuteFirst() != null)
                    return zone.Id;
            return -1;
        }
    }
}
