/*
 * Maps rows of the Wawi table tText to typed properties so text templates can be read and written
 * as objects. The Columns enum fixes each column's index, and RegisterColumns binds every index to
 * its database column name.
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
    /// Text templates of the Wawi (cTyp B = order texts).
    /// </summary>
    [Serializable]
    public sealed class TText : WawiTable
    {
        /// <summary>
        /// The numeric value of each member is the index that the properties and RegisterColumns
        /// pass to the base class, so the members must stay in step with the registrations below.
        /// </summary>
        public enum Columns
        {
            ID,
            Type,
            Aktiv,
        }

        public TText() : base(typeof(Columns))
        {
        }

        public override string TableName => "tText";

        /// <summary>
        /// Both properties return the raw column strings; no flag or type code is decoded here.
        /// </summary>
        public string Type { get => (string)this[(int)Columns.Type]; set => this[(int)Columns.Type] = value; }
        public string Aktiv { get => (string)this[(int)Columns.Aktiv]; set => this[(int)Columns.Aktiv] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kText");
            RegisterColumn((int)Columns.Type, "cTyp");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }
    }
}
