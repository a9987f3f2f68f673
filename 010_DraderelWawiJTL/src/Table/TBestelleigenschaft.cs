/*
 * Represents one row of tbestelleigenschaft, a property value attached to an order position, with
 * typed accessors over slots indexed by the Columns enum. RegisterColumns binds each slot to its
 * database column name. Numeric properties read through GetValue<T>, while the two text columns
 * are cast straight from the indexer.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TBestelleigenschaft : WawiTable
    {
        public override string TableName {
            get { return "tbestelleigenschaft"; }
        }

        public enum Columns : int
        {
            /// <summary>
            /// Unlike the other members, ID has no typed property here, but it is still registered
            /// as kBestellEigenschaft. HasId is not overridden, as it is in the key-less link
            /// tables.
            /// </summary>
            ID,
            EigenschaftWert,
            BestellPos,
            Artikel,
            NettoPreis,
            Wert,
            Name,
            Eigenschaft
        }

        public TBestelleigenschaft() : base(typeof (Columns)) {}

        #region property

        public long EigenschaftWert
        {
            get { return GetValue<long>((int) Columns.EigenschaftWert); }
            set { this[(int) Columns.EigenschaftWert] = value; }
        }
        public long BestellPos
        {
            get { return GetValue<long>((int) Columns.BestellPos); }
            set { this[(int) Columns.BestellPos] = value; }
        }
        public long Artikel
        {
            get { return GetValue<long>((int) Columns.Artikel); }
            set { this[(int) Columns.Artikel] = value; }
        }
        /// <summary>
        /// Stored as float, so the net price carries single-precision rounding; an amount such as
        /// 0.1 is not held exactly.
        /// </summary>
        public float NettoPreis
        {
            get { return GetValue<float>((int) Columns.NettoPreis); }
            set { this[(int) Columns.NettoPreis] = value; }
        }
        public string Wert
        {
            get { return (string) this[(int) Columns.Wert]; }
            set { this[(int) Columns.Wert] = value; }
        }
        public string Name
        {
            get { return (string) this[(int) Columns.Name]; }
            set { this[(int) Columns.Name] = value; }
        }
        public long Eigenschaft
        {
            get { return GetValue<long>((int) Columns.Eigenschaft); }
            set { this[(int) Columns.Eigenschaft] = value; }
        }

        #endregion

        /// <summary>
        /// Each enum member is paired here with exactly one column name, so a new member needs a
        /// line here as well as a property.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kBestellEigenschaft");
            RegisterColumn((int) Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int) Columns.BestellPos, "kBestellPos");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.NettoPreis, "fNettoPreis");
            RegisterColumn((int) Columns.Wert, "cWert");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Eigenschaft, "kEigenschaft");
        }
    }
}
