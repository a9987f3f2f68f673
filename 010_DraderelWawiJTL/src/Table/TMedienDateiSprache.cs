/*
 * Maps tMedienDateiSprache, which stores a Name and a Beschreibung per media file and language,
 * without a key column of its own, so HasId returns false. AddMedienDateien loads the rows for one
 * language and uses Name as the visible link text, so a media file with no row in that language
 * gets no link.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TMedienDateiSprache : WawiTable
    {
        public override string TableName {
            get { return "tMedienDateiSprache"; }
        }

        public override bool HasId {
            get { return false; }
        }

        public enum Columns : int
        {
            MedienDatei,
            Sprache,
            Name,
            Beschreibung
        }

        public TMedienDateiSprache() : base(typeof (Columns)) {}

        #region property

        public int MedienDatei
        {
            get { return GetValue<int>((int) Columns.MedienDatei); }
            set { this[(int) Columns.MedienDatei] = value; }
        }

        public int Sprache
        {
            get { return GetValue<int>((int) Columns.Sprache); }
            set { this[(int) Columns.Sprache] = value; }
        }

        /// <summary>
        /// Name becomes ArtikelLink.Name, and the duplicate check compares it with existing link
        /// names, so two files with the same name here produce only one link.
        /// </summary>
        public string Name
        {
            get { return (string) this[(int) Columns.Name]; }
            set { this[(int) Columns.Name] = value; }
        }

        public string Beschreibung
        {
            get { return (string) this[(int) Columns.Beschreibung]; }
            set { this[(int) Columns.Beschreibung] = value; }
        }

        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.MedienDatei, "kMedienDatei");
            RegisterColumn((int) Columns.Sprache, "kSprache");
            RegisterColumn((int) Columns.Name, "cName");
            RegisterColumn((int) Columns.Beschreibung, "cBeschreibung");
        }
    }
}
