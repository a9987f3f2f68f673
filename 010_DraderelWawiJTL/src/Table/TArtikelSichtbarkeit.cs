/*
 * Maps rows of the tArtikelSichtbarkeit table onto a record of three integer keys: article,
 * customer group and shop. Each Columns member, cast to int, is the slot index used by both the
 * properties and RegisterColumns, so a property stays paired with its database column as long as
 * both use the same enum value.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TArtikelSichtbarkeit : WawiTable
    {
        public override string TableName {
            get { return "tArtikelSichtbarkeit"; }
        }

        /// <summary>
        /// Returns false because the table has no key column of its own, and the Columns enum has
        /// no ID member.
        /// </summary>
        public override bool HasId {
            get { return false; }
        }

        public enum Columns : int
        {
            Artikel,
            KundenGruppe,
            Shop,
        }

        public TArtikelSichtbarkeit() : base(typeof (Columns)) {}

        #region property
        public int Artikel
        {
            get { return GetValue<int>((int) Columns.Artikel); }
            set { this[(int) Columns.Artikel] = value; }
        }
        public int KundenGruppe
        {
            get { return GetValue<int>((int) Columns.KundenGruppe); }
            set { this[(int) Columns.KundenGruppe] = value; }
        }
        public int Shop
        {
            get { return GetValue<int>((int) Columns.Shop); }
            set { this[(int) Columns.Shop] = value; }
        }
        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int) Columns.Shop, "kShop");
        }
    }
}
