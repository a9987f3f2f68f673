/*
 * Maps tKategorieSprache rows, which hold a category's name and description in one language. A row
 * is identified by category and language together and has no id column of its own.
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
    /// Name and description of a category in one language.
    /// </summary>
    [Serializable]
    public sealed class TKategorieSprache : WawiTable
    {
        public enum Columns
        {
            Kategorie,
            Sprache,
            Name,
            Beschreibung,
        }

        public TKategorieSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorieSprache";

        /// <summary>
        /// Lookups filter by Kategorie and Sprache together to reach the single text of a category
        /// in one language.
        /// </summary>
        public override bool HasId => false;

        public long Kategorie { get => GetValue<long>((int)Columns.Kategorie); set => this[(int)Columns.Kategorie] = value; }
        /// <summary>
        /// kSprache holds the Wawi language id, matched against a language's WawiId when names are
        /// read.
        /// </summary>
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// The description may be null; CreateKategorie copies it over without a fallback.
        /// </summary>
        public string Beschreibung { get => (string)this[(int)Columns.Beschreibung]; set => this[(int)Columns.Beschreibung] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Kategorie, "kKategorie");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
        }
    }
}
