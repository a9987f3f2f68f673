/*
 * Maps the manufacturer table's key and name, and converts a row into a Hersteller that carries
 * the same two values.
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
    /// Manufacturer of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class THersteller : WawiTable,ITransformable<Hersteller>
    {
        /// <summary>
        /// Positions give the column indexes: ID is 0 and Name is 1.
        /// </summary>
        public enum Columns
        {
            ID,
            Name,
        }

        public THersteller() : base(typeof(Columns))
        {
        }

        public override string TableName => "tHersteller";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kHersteller");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The row's Id becomes the Hersteller's WawiId and Name is copied; no other field of
        /// Hersteller is set here.
        /// </summary>
        public Hersteller Convert()
        {
            return new Hersteller { WawiId = Id, Name = Name };
        }
    }
}
