/*
 * Maps rows of tEigenschaftWertSprache, which hold one name per property value and language and
 * are keyed by both ids together. InsertOrUpdateEigenschaftWert first resolves the language
 * through TSpracheUsed. It then either inserts a new row or rewrites the name of the existing one.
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
    /// Name of a property value in one language.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftWertSprache : WawiTable
    {
        public enum Columns
        {
            EigenschaftWert,
            Sprache,
            Name,
        }

        public TEigenschaftWertSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftWertSprache";

        /// <summary>
        /// Rows are identified by value and language together, and RegisterColumns registers no id
        /// column.
        /// </summary>
        public override bool HasId => false;

        public long EigenschaftWert { get => GetValue<long>((int)Columns.EigenschaftWert); set => this[(int)Columns.EigenschaftWert] = value; }
        public long Sprache { get => GetValue<long>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        public static void InsertOrUpdateEigenschaftWert(DatabaseConnector wawi, int eigenschaftWert, Sprache sprache, string name)
        {
            // When the ISO language is not among the used languages, the method returns without
            // writing anything.
            Sprache used = TSpracheUsed.FindByIso(wawi, sprache);
            if (used == null)
                return;
            // At most one row is expected per value and language pair; ExecuteFirst takes the
            // first match.
            TEigenschaftWertSprache row = wawi.Select<TEigenschaftWertSprache>().Where(Columns.EigenschaftWert, eigenschaftWert).Where(Columns.Sprache, used.WawiId).ExecuteFirst();
            if (row == null)
            {
                // A missing row is created with the resolved Wawi language id, not the id of the
                // Sprache that was passed in.
                wawi.Insert(new TEigenschaftWertSprache { EigenschaftWert = eigenschaftWert, Sprache = used.WawiId, Name = name });
            }
            else if (row.Name != name)
            {
                // This branch runs only when the stored name differs, so an unchanged name causes
                // no database write.
                row.Name = name;
                wawi.Update(row).Execute();
            }
        }
    }
}
