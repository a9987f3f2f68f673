/*
 * Maps tSteuerklasse, the tax classes, with the standard flag stored in an integer column but
 * exposed as a bool.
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
    /// Tax class; nStandard marks the standard class.
    /// </summary>
    [Serializable]
    public sealed class TSteuerklasse : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            Standard,
        }

        public TSteuerklasse() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSteuerklasse";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Goes through DecodeIntBool and EncodeIntBool on the nStandard index instead of GetValue,
        /// so callers work with a bool while the column keeps its integer form.
        /// </summary>
        public bool Standard { get => DecodeIntBool((int)Columns.Standard); set => EncodeIntBool((int)Columns.Standard, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSteuerklasse");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Standard, "nStandard");
        }
    }
}
