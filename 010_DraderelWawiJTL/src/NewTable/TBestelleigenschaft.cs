/*
 * Maps rows of tbestelleigenschaft; each row ties a property value, with its name, text value and
 * net price, to an order position and an article. Properties read and write slots of the base
 * record by the position of their Columns member, and RegisterColumns gives each position its
 * database column. The enum, the properties and the registrations must therefore keep the same
 * order.
 */
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [System.Serializable]
    public sealed class TBestelleigenschaft : WawiTable
    {
        #region Columns

        /// <summary>
        /// ID is 0 and each member after it takes the next number.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            EigenschaftWert,
            BestellPos,
            Artikel,
            NettoPreis,
            Wert,
            Name,
            Eigenschaft
        }

        #endregion

        public TBestelleigenschaft()
            : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tbestelleigenschaft"; }
        }

        public int EigenschaftWert
        {
            get { return GetValue<int>((int)Columns.EigenschaftWert); }
            set { this[(int)Columns.EigenschaftWert] = value; }
        }

        public int BestellPos
        {
            get { return GetValue<int>((int)Columns.BestellPos); }
            set { this[(int)Columns.BestellPos] = value; }
        }

        public int Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        /// <summary>
        /// The net price is decimal and is read through GetValue like the int columns; only Wert
        /// and Name are cast straight from the indexer.
        /// </summary>
        public decimal NettoPreis
        {
            get { return GetValue<decimal>((int)Columns.NettoPreis); }
            set { this[(int)Columns.NettoPreis] = value; }
        }

        public string Wert
        {
            get { return (string)this[(int)Columns.Wert]; }
            set { this[(int)Columns.Wert] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public int Eigenschaft
        {
            get { return GetValue<int>((int)Columns.Eigenschaft); }
            set { this[(int)Columns.Eigenschaft] = value; }
        }

        /// <summary>
        /// The name strings must equal the table's column names exactly, and the order must follow
        /// Columns.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kBestellEigenschaft");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int)Columns.BestellPos, "kBestellPos");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.NettoPreis, "fNettoPreis");
            RegisterColumn((int)Columns.Wert, "cWert");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
        }
    }
}
