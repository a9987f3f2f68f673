/*
 * Maps customer groups with their name, discount and standard flag. A row can be converted into a
 * Kundengruppe, and a helper looks up the key of the standard group.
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
    /// Customer group of the old schema.
    /// </summary>
    [Serializable]
    public sealed class TKundenGruppe : WawiTable,ITransformable<Kundengruppe>
    {
        /// <summary>
        /// Positions give the column indexes: ID 0, Name 1, Rabatt 2, Standard 3.
        /// </summary>
        public enum Columns
        {
            ID,
            Name,
            Rabatt,
            Standard,
        }

        public TKundenGruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKundenGruppe";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public decimal Rabatt { get => GetValue<decimal>((int)Columns.Rabatt); set => this[(int)Columns.Rabatt] = value; }
        /// <summary>
        /// Standard is kept as raw text; GetIdFromStandard matches it against "Y".
        /// </summary>
        public string Standard { get => (string)this[(int)Columns.Standard]; set => this[(int)Columns.Standard] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKundenGruppe");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.Standard, "cStandard");
        }

        /// <summary>
        /// Only Id and Name are carried over, with Id as WawiId; Rabatt and Standard are not part
        /// of the converted group.
        /// </summary>
        public Kundengruppe Convert()
        {
            return new Kundengruppe { WawiId = Id, Name = Name };
        }

        public static long GetIdFromStandard(DatabaseConnector wawi)
        {
            // Returns the id of the first row whose cStandard equals "Y". With no such row the
            // result is 0, so callers get 0 rather than null.
            return wawi.Select<TKundenGruppe>().Where(Columns.Standard, "Y").ExecuteFirst()?.Id ?? 0;
        }
    }
}
