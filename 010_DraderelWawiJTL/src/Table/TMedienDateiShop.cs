/*
 * Maps tMedienDateiShop, a link table that assigns media files to shops with two text flags, Inet
 * and DelInet. It has no key of its own, so HasId returns false. TMedienDatei.AddMedienDateien
 * reads it to decide which files with a Pfad are released to a shop.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDateiShop : WawiTable
    {
        public override string TableName {
            get { return "tMedienDateiShop"; }
        }

        public override bool HasId {
            get { return false; }
        }

        public enum Columns : int
        {
            MedienDatei,
            Shop,
            Inet,
            DelInet
        }

        public TMedienDateiShop() : base(typeof (Columns)) {}

        #region property
        public int MedienDatei
        {
            get { return GetValue<int>((int) Columns.MedienDatei); }
            set { this[(int) Columns.MedienDatei] = value; }
        }
        public int Shop
        {
            get { return GetValue<int>((int) Columns.Shop); }
            set { this[(int) Columns.Shop] = value; }
        }
        /// <summary>
        /// AddMedienDateien filters on Inet equal to "y" in its database query, so only rows
        /// matching that value count as released.
        /// </summary>
        public string Inet
        {
            get { return (string) this[(int) Columns.Inet]; }
            set { this[(int) Columns.Inet] = value; }
        }
        public string DelInet
        {
            get { return (string) this[(int) Columns.DelInet]; }
            set { this[(int) Columns.DelInet] = value; }
        }
        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.MedienDatei, "kMedienDatei");
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.Inet, "cInet");
            RegisterColumn((int) Columns.DelInet, "cDelInet");
        }
    }
}
