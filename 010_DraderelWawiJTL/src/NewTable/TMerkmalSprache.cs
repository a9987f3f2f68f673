/*
 * Maps tMerkmalSprache, which holds one feature name per feature and language, and reads those
 * names either for a list of feature ids or grouped per requested language. Rows have no id of
 * their own (HasId is false), so kMerkmal and kSprache together tell them apart. GetSprachenTitels
 * turns each requested Sprache into the Wawi's language id through TSpracheUsed before querying.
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
    /// Name of a feature in one language.
    /// </summary>
    [Serializable]
    public sealed class TMerkmalSprache : WawiTable
    {
        public enum Columns
        {
            Merkmal,
            Sprache,
            Name,
        }

        public TMerkmalSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMerkmalSprache";

        public override bool HasId => false;

        public long Merkmal { get => GetValue<long>((int)Columns.Merkmal); set => this[(int)Columns.Merkmal] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Merkmal, "kMerkmal");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public static List<string> GetNamesByMerkmalIds(DatabaseConnector wawi, List<long> merkmalIds)
        {
            // Returning early on a null or empty list means no query with an empty IN list is
            // built. Otherwise the result mixes all languages and holds each non-null name once;
            // e.g. names "Farbe", "Color", "Farbe" give ["Farbe", "Color"].
            if (merkmalIds == null || merkmalIds.Count == 0)
                return new List<string>();
            return wawi.Select<TMerkmalSprache>().WhereIn(Columns.Merkmal, merkmalIds).Execute().Select(m => m.Name).Where(n => n != null).Distinct().ToList();
        }

        /// <summary>
        /// The feature names per language; the Wawi fallback stands for the standard language.
        /// </summary>
        public static Dictionary<Sprache, List<string>> GetSprachenTitels(DatabaseConnector wawi, List<Sprache> sprachen)
        {
            var result = new Dictionary<Sprache, List<string>>();
            foreach (Sprache sprache in sprachen)
            {
                // The WawiFallback entry maps to the Wawi's standard language, and any other entry
                // is looked up by its ISO code. When the language is not used, or no standard
                // exists, the entry gets no key at all, so the result can have fewer keys than
                // requested. The keys are always the requested entries, not the resolved ones.
                Sprache used = sprache.Equals(Draderel.Common.Interface.Sprache.WawiFallback) ? TSpracheUsed.GetStandard(wawi) : TSpracheUsed.FindByIso(wawi, sprache);
                if (used != null)
                    result[sprache] = wawi.Select<TMerkmalSprache>().Where(Columns.Sprache, used.WawiId).Execute().Select(m => m.Name).Where(n => n != null).Distinct().ToList();
            }
            return result;
        }
    }
}
