/*
 * Maps rows of tbenutzerrechte, which store a rights number per user id.
 * GetOrCreateUnicornBenutzer in TBenutzer inserts one such row for each user it creates.
 */
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TBenutzerrechte : WawiTable
    {
        #region Columns

        /// <summary>
        /// ID is 0 and the order must match RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Benutzer,
            Rechte
        }

        #endregion

        public TBenutzerrechte()
            : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tbenutzerrechte"; }
        }

        public int Benutzer
        {
            get { return GetValue<int>((int)Columns.Benutzer); }
            set { this[(int)Columns.Benutzer] = value; }
        }

        public int Rechte
        {
            get { return GetValue<int>((int)Columns.Rechte); }
            set { this[(int)Columns.Rechte] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBenutzerRechte");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Rechte, "nRechte");
        }
    }
}
