/*
 * Maps tSteuerzone, the tax zones of a company, and lists the zones of one company. The countries
 * a zone covers are in TSteuerzoneLand, whose GetSteuerzone receives such a list and picks the
 * zone for a delivery country.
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
    /// Tax zone of a company for a shipping country.
    /// </summary>
    [Serializable]
    public sealed class TSteuerzone : WawiTable
    {
        public enum Columns
        {
            ID,
            Firma,
            Name,
            Land,
        }

        public TSteuerzone() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSteuerzone";

        public long Firma { get => GetValue<long>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Registered on cISO, so this property holds a country code string rather than a reference
        /// to a country row.
        /// </summary>
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSteuerzone");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Land, "cISO");
        }

        public static List<TSteuerzone> GetSteuerzonen(DatabaseConnector wawi, int firma, string landIso)
        {
            // Returns every zone whose kFirma equals firma, in the order the select yields them,
            // which is the order TSteuerzoneLand.GetSteuerzone then tries them in.
            return wawi.Select<TSteuerzone>().Where(Columns.Firma, firma).Execute();
        }
    }
}
