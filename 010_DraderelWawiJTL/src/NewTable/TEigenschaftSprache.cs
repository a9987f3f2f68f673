/*
 * Maps tEigenschaftSprache, the name of a variation property in one language, and writes such
 * names. InsertOrUpdateEigenschaftTitel resolves the given language to one the Wawi uses through
 * TSpracheUsed. It then inserts a name row or updates the existing one for that property and
 * language.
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
    /// Name of a variation property in one language.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftSprache : WawiTable
    {
        public enum Columns
        {
            Eigenschaft,
            Sprache,
            Name,
        }

        public TEigenschaftSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftSprache";

        /// <summary>
        /// Like TEigenschaftKombiWert, the table has no id column. A row is found by the property
        /// and language pair, as the lookup below does.
        /// </summary>
        public override bool HasId => false;

        public long Eigenschaft { get => GetValue<long>((int)Columns.Eigenschaft); set => this[(int)Columns.Eigenschaft] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public static void InsertOrUpdateEigenschaftTitel(DatabaseConnector wawi, int eigenschaft, Sprache sprache, string name)
        {
            // A language the Wawi does not use yields null, and the method then returns without
            // writing anything.
            Sprache used = TSpracheUsed.FindByIso(wawi, sprache);
            if (used == null)
                return;
            TEigenschaftSprache row = wawi.Select<TEigenschaftSprache>().Where(Columns.Eigenschaft, eigenschaft).Where(Columns.Sprache, used.WawiId).ExecuteFirst();
            if (row == null)
            {
                // Stores used.WawiId, the Wawi's own language id, rather than a value taken from
                // the caller's Sprache.
                wawi.Insert(new TEigenschaftSprache { Eigenschaft = eigenschaft, Sprache = used.WawiId, Name = name });
            }
            else if (row.Name != name)
            {
                // Only a changed name triggers an update. The comparison is ordinal and
                // case-sensitive, so "Farbe" against "farbe" still writes.
                row.Name = name;
                wawi.Update(row).Execute();
            }
        }
    }
}
