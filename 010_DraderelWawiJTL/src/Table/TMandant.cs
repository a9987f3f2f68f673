/*
 * Maps tMandant rows, each a key with a Name and a DB string, onto typed properties indexed by the
 * Columns enum and registered to kMandant, cName and cDB.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMandant : WawiTable
    {
        public override string TableName {
            get { return "tMandant"; }
        }

        public enum Columns : int
        {
            ID,
            Name,
            DB
        }

        public TMandant() : base(typeof (Columns)) {}

        #region property

        public string Name
        {
            get { return (string) this[(int) Columns.Name]; }
            set { this[(int) Columns.Name] = value; }
        }

        /// <summary>
        /// Returns the cDB text as stored; no connection is opened here.
        /// </summary>
        public string DB
        {
            get { return (string) this[(int) Columns.DB]; }
            set { this[(int) Columns.DB] = value; }
        }

        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kMandant");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.DB, "cDB");
        }
    }
}
