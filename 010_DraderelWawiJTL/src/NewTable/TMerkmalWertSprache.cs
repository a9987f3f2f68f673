/*
 * Maps tMerkmalWertSprache, the text of a feature value in one language, onto WawiTable's indexed
 * column storage. A row is told apart by the feature value id and the language id together, so
 * HasId is false and no id column is registered. The Wert text is read with a direct string cast.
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
    /// Value text of a feature value in one language.
    /// </summary>
    [Serializable]
    public sealed class TMerkmalWertSprache : WawiTable
    {
        public enum Columns
        {
            MerkmalWert,
            Sprache,
            Wert,
        }

        public TMerkmalWertSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tMerkmalWertSprache";

        public override bool HasId => false;

        public long MerkmalWert { get => GetValue<long>((int)Columns.MerkmalWert); set => this[(int)Columns.MerkmalWert] = value; }
        /// <summary>
        /// Holds a kSprache id, the same column that TSpracheUsed registers as its ID.
        /// </summary>
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Wert { get => (string)this[(int)Columns.Wert]; set => this[(int)Columns.Wert] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.MerkmalWert, "kMerkmalWert");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Wert, "cWert");
        }
    }
}
