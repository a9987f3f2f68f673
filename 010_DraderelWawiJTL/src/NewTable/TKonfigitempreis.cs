/*
 * Maps one row of the tKonfigitempreis table onto typed properties: the price of a configuration
 * item for one customer group and tax class. The Columns enum gives each column an index. The
 * properties read and write through that index, and RegisterColumns binds each index to its
 * database column name, so the enum, the properties and the registrations must stay in step.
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
    /// Surcharge of a configuration component per customer group.
    /// </summary>
    [Serializable]
    public sealed class TKonfigitempreis : WawiTable
    {
        /// <summary>
        /// Member order gives each column its index; there is no ID member, which matches HasId
        /// returning false.
        /// </summary>
        public enum Columns
        {
            Konfigitem,
            Kundengruppe,
            Steuerklasse,
            Preis,
        }

        public TKonfigitempreis() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKonfigitempreis";

        /// <summary>
        /// No ID column is registered, and this override reports that to the base class.
        /// </summary>
        public override bool HasId => false;

        public long Konfigitem { get => GetValue<long>((int)Columns.Konfigitem); set => this[(int)Columns.Konfigitem] = value; }
        public long Kundengruppe { get => GetValue<long>((int)Columns.Kundengruppe); set => this[(int)Columns.Kundengruppe] = value; }
        public long Steuerklasse { get => GetValue<long>((int)Columns.Steuerklasse); set => this[(int)Columns.Steuerklasse] = value; }
        public decimal Preis { get => GetValue<decimal>((int)Columns.Preis); set => this[(int)Columns.Preis] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
            RegisterColumn((int)Columns.Kundengruppe, "kKundengruppe");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Preis, "fPreis");
        }
    }
}
