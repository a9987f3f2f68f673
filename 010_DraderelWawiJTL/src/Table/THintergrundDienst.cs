/*
 * Reads the background service switch, which is stored as text in cAktiv, and reports whether it
 * is on.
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
    /// Background service settings of an old-schema Wawi.
    /// </summary>
    [Serializable]
    public sealed class THintergrundDienst : WawiTable
    {
        public enum Columns
        {
            Aktiv,
        }

        public THintergrundDienst() : base(typeof(Columns))
        {
        }

        public override string TableName => "tHintergrundDienst";

        /// <summary>
        /// There is no id column, so only cAktiv is registered, at index 0.
        /// </summary>
        public override bool HasId => false;

        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Uses the first row the query returns. When the table has no row the result is false, so
        /// an empty table counts as disabled.
        /// </summary>
        public static bool IsEnabled(DatabaseConnector wawi)
        {
            return wawi.Select<THintergrundDienst>().ExecuteFirst()?.Aktiv ?? false;
        }
    }
}
