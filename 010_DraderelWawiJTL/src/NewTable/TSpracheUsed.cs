/*
 * Maps tSpracheUsed, the languages the Wawi works with, and converts its rows into the shared
 * Sprache model. Lookups by ISO code go through GetFromIso, on which FindByIso, GetByIso and
 * AddLanguage build, while GetStandard picks the row with nStandard 1. Convert fills in what the
 * table lacks, such as Iso2 and the culture, from Sprache.Find.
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
    /// Languages used in the Wawi (ISO 639-2 code); nStandard 1 marks the standard language.
    /// </summary>
    [Serializable]
    public sealed class TSpracheUsed : WawiTable,ITransformable<Sprache>
    {
        public enum Columns
        {
            ID,
            Name,
            ISO,
            Standard,
        }

        public TSpracheUsed() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSpracheUsed";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }
        public int Standard { get => GetValue<int>((int)Columns.Standard); set => this[(int)Columns.Standard] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSprache");
            RegisterColumn((int)Columns.Name, "cNameDeu");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.Standard, "nStandard");
        }

        public Sprache Convert()
        {
            // When Sprache.Find returns null for this ISO code, Name falls back to cNameDeu and
            // Iso2 and Cultur stay null. WawiId carries this row's kSprache, and Standard is true
            // only when nStandard is exactly 1.
            Sprache known = Sprache.Find(ISO);
            return new Sprache
            {
                WawiId = Id, Name = known?.Name ?? Name, Iso = ISO, Iso2 = known?.Iso2, Cultur = known?.Cultur, Standard = Standard == 1
            };
        }

        public static Sprache GetStandard(DatabaseConnector wawi)
        {
            // Takes the first row with nStandard 1 and returns null when no row is marked;
            // TMerkmalSprache.GetSprachenTitels then leaves the fallback language out.
            return wawi.Select<TSpracheUsed>().Where(Columns.Standard, 1).ExecuteFirst()?.Convert();
        }

        public static TSpracheUsed GetFromIso(DatabaseConnector wawi, Sprache sprache)
        {
            // A null language, or one without Iso, returns null before any query is run.
            return sprache?.Iso == null ? null : wawi.Select<TSpracheUsed>().Where(Columns.ISO, sprache.Iso).ExecuteFirst();
        }

        /// <summary>
        /// The given language with the Wawi's id, or null when the Wawi does not use it.
        /// </summary>
        public static Sprache FindByIso(DatabaseConnector wawi, Sprache sprache)
        {
            return GetFromIso(wawi, sprache)?.Convert();
        }

        public static Sprache GetByIso(DatabaseConnector wawi, Sprache sprache)
        {
            return FindByIso(wawi, sprache);
        }

        public static void AddLanguage(DatabaseConnector wawi, Sprache sprache)
        {
            // Nothing is inserted for a language without Iso or for one whose ISO code is already
            // present, so calling this again does not add the same code twice; a new row is
            // inserted with Standard 0, which does not mark it as the standard language.
            if (sprache?.Iso == null || GetFromIso(wawi, sprache) != null)
                return;
            wawi.Insert(new TSpracheUsed { Name = sprache.Name, ISO = sprache.Iso, Standard = 0 });
        }
    }
}
