/*
 * Maps rows that link a user key to a company key and a client key, using three integer columns
 * and no id column of their own.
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
    /// Companies and clients a Wawi user may work in.
    /// </summary>
    [Serializable]
    public sealed class TBenutzerFirma : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes: Benutzer 0, Firma 1, Mandant 2.
        /// </summary>
        public enum Columns
        {
            Benutzer,
            Firma,
            Mandant,
        }

        public TBenutzerFirma() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBenutzerFirma";

        /// <summary>
        /// Because the table has no id column, no ID member exists in Columns and RegisterColumns
        /// registers only the three key columns.
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// All three keys are read and written as int, unlike the long keys used by other tables in
        /// this document.
        /// </summary>
        public int Benutzer { get => GetValue<int>((int)Columns.Benutzer); set => this[(int)Columns.Benutzer] = value; }
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public int Mandant { get => GetValue<int>((int)Columns.Mandant); set => this[(int)Columns.Mandant] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Mandant, "kMandant");
        }
    }
}
