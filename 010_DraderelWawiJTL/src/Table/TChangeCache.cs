/*
 * Maps the program's change cache rows. Each row holds a Wawi object key, the kind of object, the
 * changed property, an action status and the change date. Status and Type are kept as text in
 * their columns and turned into enum values on read, with a fallback value passed for text that
 * does not decode.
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
    /// The program's change cache in the Wawi: triggers note here which object changed how.
    /// </summary>
    [Serializable]
    public sealed class TChangeCache : WawiTable
    {
        /// <summary>
        /// Positions give the column indexes. Erstelldatum is mapped to the column dChangedDate.
        /// </summary>
        public enum Columns
        {
            Id,
            WawiId,
            Status,
            Type,
            Property,
            Erstelldatum,
        }

        public TChangeCache() : base(typeof(Columns))
        {
        }

        public override string TableName => "draderel_tChangeCache";

        public long WawiId { get => GetValue<long>((int)Columns.WawiId); set => this[(int)Columns.WawiId] = value; }
        public string Property { get => (string)this[(int)Columns.Property]; set => this[(int)Columns.Property] = value; }
        public DateTime? Erstelldatum { get => GetValue<DateTime?>((int)Columns.Erstelldatum); set => this[(int)Columns.Erstelldatum] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Id, "kId");
            RegisterColumn((int)Columns.WawiId, "kWawiId");
            RegisterColumn((int)Columns.Status, "cStatus");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Property, "cProperty");
            RegisterColumn((int)Columns.Erstelldatum, "dChangedDate");
        }

        /// <summary>
        /// Writing stores the enum member's name, and null clears the column. Reading passes
        /// Unknown as the fallback for text that does not decode.
        /// </summary>
        public ActionValue? Status { get => TextUtils.DecodeEnum<ActionValue>(TextUtils.ToString(this[(int)Columns.Status]), ActionValue.Unknown); set => this[(int)Columns.Status] = value?.ToString(); }

        /// <summary>
        /// Type is stored as the member name of TypeValue, so renaming a member changes the text
        /// written and read, while reordering members does not. Artikel is the fallback on read.
        /// </summary>
        public TypeValue Type { get => TextUtils.DecodeEnum<TypeValue>(TextUtils.ToString(this[(int)Columns.Type]), TypeValue.Artikel); set => this[(int)Columns.Type] = value.ToString(); }

        public enum TypeValue
        {
            Artikel,
            ArtikelQuick,
            Kategorie,
            Kundengruppe,
            Versand
        }
    }
}
