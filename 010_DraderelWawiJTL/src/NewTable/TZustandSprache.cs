/*
 * Maps tZustandSprache, which holds the name of a condition in one language. A row is identified
 * by its condition key together with its language key. Get looks up one such pair.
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
    /// Name of a condition in one language (keyed by condition and language).
    /// </summary>
    [Serializable]
    public sealed class TZustandSprache : WawiTable
    {
        public enum Columns
        {
            ID,
            Sprache,
            Name,
        }

        public TZustandSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tZustandSprache";

        /// <summary>
        /// kSprache key of the language the name is written in.
        /// </summary>
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            // Id is bound to kZustand, so it holds the condition's key, and every language row of
            // one condition shares it.
            RegisterColumn((int)Columns.ID, "kZustand");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public static TZustandSprache Get(DatabaseConnector wawi, long zustand, long sprache)
        {
            // Filters on both the condition and the language. The result is null when no name
            // exists for that pair; there is no fallback to another language.
            return wawi.Select<TZustandSprache>().Where(Columns.ID, zustand).Where(Columns.Sprache, sprache).ExecuteFirst();
        }
    }
}
