/*
 * Reads the language rows of tSpracheUsed and turns them into Sprache objects. Convert fills in
 * the name, two-letter code and culture from the language known under the row's ISO code.
 * GetStandard picks the row flagged as standard and converts it.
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
    /// Languages used in an old-schema Wawi; cStandard 'Y' marks the standard language.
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
        /// <summary>
        /// cStandard is a text flag, and GetStandard filters on the raw value "Y" rather than
        /// through this property.
        /// </summary>
        public bool Standard { get => DecodeStringBool((int)Columns.Standard); set => EncodeStringBool((int)Columns.Standard, value); }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kSprache");
            RegisterColumn((int)Columns.Name, "cNameDeu");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.Standard, "cStandard");
        }

        public Sprache Convert()
        {
            // When Sprache.Find knows the ISO code, its Name takes precedence over the row's
            // German name, and it supplies Iso2 and Cultur. When the code is unknown, Name comes
            // from the row and Iso2 and Cultur stay null.
            Sprache known = Sprache.Find(ISO);
            return new Sprache
            {
                WawiId = Id, Name = known?.Name ?? Name, Iso = ISO, Iso2 = known?.Iso2, Cultur = known?.Cultur, Standard = Standard
            };
        }

        public static Sprache GetStandard(DatabaseConnector wawi)
        {
            // If several rows carry "Y", only the first found is used. If none does, the result is
            // null.
            return wawi.Select<TSpracheUsed>().Where(Columns.Standard, "Y").ExecuteFirst()?.Convert();
        }
    }
}
