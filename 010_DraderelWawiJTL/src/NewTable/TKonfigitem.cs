/*
 * Maps tKonfigitem rows, a single component within a configuration group. Each row points to its
 * group and to an article, carries a sort position and has two flag columns.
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
    /// Component of a configurable article's group.
    /// </summary>
    [Serializable]
    public sealed class TKonfigitem : WawiTable
    {
        public enum Columns
        {
            ID,
            Konfiggruppe,
            Artikel,
            Sort,
            Name,
            Preis,
        }

        public TKonfigitem() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKonfigitem";

        /// <summary>
        /// kKonfiggruppe, the same group key that TKonfiggruppesprache uses for the group's names.
        /// </summary>
        public long Konfiggruppe { get => GetValue<long>((int)Columns.Konfiggruppe); set => this[(int)Columns.Konfiggruppe] = value; }
        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }
        /// <summary>
        /// Despite its name, Name is a flag read from the integer column bName through
        /// DecodeIntBool, not text; Preis is handled the same way with bPreis.
        /// </summary>
        public bool Name { get => DecodeIntBool((int)Columns.Name); set => EncodeIntBool((int)Columns.Name, value); }
        public bool Preis { get => DecodeIntBool((int)Columns.Preis); set => EncodeIntBool((int)Columns.Preis, value); }

        protected override void RegisterColumns()
        {
            // Each enum member is registered with its column name; the accessors address columns
            // by these indices.
            RegisterColumn((int)Columns.ID, "kKonfigitem");
            RegisterColumn((int)Columns.Konfiggruppe, "kKonfiggruppe");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Name, "bName");
            RegisterColumn((int)Columns.Preis, "bPreis");
        }
    }
}
