/*
 * Maps tEigenschaft rows, the variation properties attached to an article, and turns a row into
 * the program's EigenschaftBase form. Convert looks up the standard language through TSpracheUsed,
 * reads the property's name for that language from TEigenschaftSprache, and picks the result type
 * from the cTyp text.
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
    /// Variation property of a parent article; its name per language is in tEigenschaftSprache.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaft : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Typ,
            Sort,
            Aktiv,
        }

        public TEigenschaft() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaft";

        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public string Typ { get => (string)this[(int)Columns.Typ]; set => this[(int)Columns.Typ] = value; }
        public int Sort { get => GetValue<int>((int)Columns.Sort); set => this[(int)Columns.Sort] = value; }
        /// <summary>
        /// cAktiv is a text column, so the flag goes through DecodeStringBool and EncodeStringBool
        /// instead of GetValue&lt;bool&gt;.
        /// </summary>
        public bool Aktiv { get => DecodeStringBool((int)Columns.Aktiv); set => EncodeStringBool((int)Columns.Aktiv, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kEigenschaft");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Typ, "cTyp");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        /// <summary>
        /// Free-text properties (type FREIFELD/PFLICHT-FREIFELD) become FreitextEigenschaft, all others WertEigenschaft;
        /// the name is the standard language's.
        /// </summary>
        public EigenschaftBase Convert(DatabaseConnector wawi)
        {
            Sprache standard = TSpracheUsed.GetStandard(wawi);
            // With no standard language the lookup falls back to language id 1. If no name row
            // exists for that language, ExecuteFirst yields null and the name stays null.
            string name = wawi.Select<TEigenschaftSprache>().Where(TEigenschaftSprache.Columns.Eigenschaft, Id)
                .Where(TEigenschaftSprache.Columns.Sprache, standard?.WawiId ?? 1).ExecuteFirst()?.Name;
            // The test ignores case and looks for a substring, so both FREIFELD and
            // PFLICHT-FREIFELD match. For example, "pflicht-freifeld" becomes "PFLICHT-FREIFELD"
            // and yields a FreitextEigenschaft. A null Typ falls through to WertEigenschaft.
            if (Typ != null && Typ.ToUpperInvariant().Contains("FREIFELD"))
                return new FreitextEigenschaft { WawiId = Id, Name = name };
            return new WertEigenschaft { WawiId = Id, Name = name };
        }
    }
}
