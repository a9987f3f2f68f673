/*
 * Reads delivery status names from tLieferStatus, where each row couples a status key with a
 * language key and a display text. Besides the usual column mapping, GetName looks up one status
 * by id through a DatabaseConnector and falls back to a string given by the caller.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public class TLieferStatus : WawiTable
    {
        public enum Columns : int
        {
            ID,
            Sprache,
            Name,
        }

        public override string TableName {
            get { return "tLieferStatus"; }
        }

        public TLieferStatus() : base(typeof(Columns))
        {
        }

        #region property

        public int Sprache
        {
            get { return GetValue<int>((int)Columns.Sprache); }
            set { this[(int)Columns.Sprache] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLieferStatus");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// Retrieves the name of a lieferstatus by its id.
        /// If not found or without name, the given fallback string is returned.
        /// </summary>
        public static string GetName(DatabaseConnector wawi, int lieferStatusId, string fallback = "")
        {
            var name = fallback;
            // Only the Name column is requested, and ExecuteFirst takes one row. The query filters
            // on ID alone, not on Sprache, so if several language rows share the id, the first one
            // returned is used. When no row matches, the null-conditional access leaves the
            // fallback: id 7 with no row and fallback "-" returns "-".
            var lieferstatus = wawi.Select<TLieferStatus>()
                .ExplicitColumns(Columns.Name)
                .Where(Columns.ID, lieferStatusId)
                .ExecuteFirst();
            if (lieferstatus?.Name != null) name = lieferstatus.Name;
            return name;
        }
    }
}
