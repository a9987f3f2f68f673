/*
 * Holds one company record from tfirma: name, postal address, contact data, bank details, tax
 * numbers, two further customer numbers, a header graphic and a footer. Every value except the key
 * is exposed as a string obtained by casting the indexer result, so each getter returns whatever
 * string the slot holds without conversion. The Columns enum fixes the slot indexes, the
 * constructor passes that enum type to the base class, and RegisterColumns pairs each slot with
 * its database column name. Adding a field needs an enum member, a property and a registration
 * line that all use the same enum value.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TFirma : WawiTable
    {
        public override string TableName {
            get { return "tfirma"; }
        }

        /// <summary>
        /// Member order gives the int slot index, from ID = 0 to Aktiv = 24. Properties and
        /// RegisterColumns cast the same member, so reordering keeps them consistent with each
        /// other.
        /// </summary>
        public enum Columns : int
        {
            ID,
            Name,
            Unternehmer,
            Strasse,
            PLZ,
            Ort,
            Land,
            Tel,
            Fax,
            EMail,
            WWW,
            BLZ,
            KontoNr,
            Bank,
            USTID,
            SteuerNr,
            Inet,
            IntrashipKdNr,
            UPSKdNr,
            IBAN,
            BIC,
            KopfGrafik,
            Fusszeile,
            KontoInhaber,
            Aktiv,
        }

        /// <summary>
        /// Passes the Columns enum type to the base class; it is the same enum that indexes every
        /// property and registration below.
        /// </summary>
        public TFirma() : base(typeof(Columns)) {

        }

        #region property
        /// <summary>
        /// These getters use a direct cast, so a slot holding a non-string object would throw
        /// InvalidCastException on read.
        /// </summary>
        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }
        public string Unternehmer
        {
            get { return (string)this[(int)Columns.Unternehmer]; }
            set { this[(int)Columns.Unternehmer] = value; }
        }
        public string Strasse
        {
            get { return (string)this[(int)Columns.Strasse]; }
            set { this[(int)Columns.Strasse] = value; }
        }
        /// <summary>
        /// PLZ is kept as text like the other address fields, so leading zeros in a postal code
        /// such as 01067 are preserved.
        /// </summary>
        public string PLZ
        {
            get { return (string)this[(int)Columns.PLZ]; }
            set { this[(int)Columns.PLZ] = value; }
        }
        public string Ort
        {
            get { return (string)this[(int)Columns.Ort]; }
            set { this[(int)Columns.Ort] = value; }
        }
        public string Land
        {
            get { return (string)this[(int)Columns.Land]; }
            set { this[(int)Columns.Land] = value; }
        }
        public string Tel
        {
            get { return (string)this[(int)Columns.Tel]; }
            set { this[(int)Columns.Tel] = value; }
        }
        public string Fax
        {
            get { return (string)this[(int)Columns.Fax]; }
            set { this[(int)Columns.Fax] = value; }
        }
        public string EMail
        {
            get { return (string)this[(int)Columns.EMail]; }
            set { this[(int)Columns.EMail] = value; }
        }
        public string WWW
        {
            get { return (string)this[(int)Columns.WWW]; }
            set { this[(int)Columns.WWW] = value; }
        }
        /// <summary>
        /// BLZ and KontoNr sit beside IBAN and BIC; all four are plain strings with no format check
        /// in this class.
        /// </summary>
        public string BLZ
        {
            get { return (string)this[(int)Columns.BLZ]; }
            set { this[(int)Columns.BLZ] = value; }
        }
        public string KontoNr
        {
            get { return (string)this[(int)Columns.KontoNr]; }
            set { this[(int)Columns.KontoNr] = value; }
        }
        public string Bank
        {
            get { return (string)this[(int)Columns.Bank]; }
            set { this[(int)Columns.Bank] = value; }
        }
        public string USTID
        {
            get { return (string)this[(int)Columns.USTID]; }
            set { this[(int)Columns.USTID] = value; }
        }
        public string SteuerNr
        {
            get { return (string)this[(int)Columns.SteuerNr]; }
            set { this[(int)Columns.SteuerNr] = value; }
        }
        public string Inet
        {
            get { return (string)this[(int)Columns.Inet]; }
            set { this[(int)Columns.Inet] = value; }
        }
        public string IntrashipKdNr
        {
            get { return (string)this[(int)Columns.IntrashipKdNr]; }
            set { this[(int)Columns.IntrashipKdNr] = value; }
        }
        public string UPSKdNr
        {
            get { return (string)this[(int)Columns.UPSKdNr]; }
            set { this[(int)Columns.UPSKdNr] = value; }
        }
        public string IBAN
        {
            get { return (string)this[(int)Columns.IBAN]; }
            set { this[(int)Columns.IBAN] = value; }
        }
        public string BIC
        {
            get { return (string)this[(int)Columns.BIC]; }
            set { this[(int)Columns.BIC] = value; }
        }
        public string KopfGrafik
        {
            get { return (string)this[(int)Columns.KopfGrafik]; }
            set { this[(int)Columns.KopfGrafik] = value; }
        }
        public string Fusszeile
        {
            get { return (string)this[(int)Columns.Fusszeile]; }
            set { this[(int)Columns.Fusszeile] = value; }
        }
        public string KontoInhaber
        {
            get { return (string)this[(int)Columns.KontoInhaber]; }
            set { this[(int)Columns.KontoInhaber] = value; }
        }
        /// <summary>
        /// Aktiv is typed as string, not bool, so callers compare its text. This differs from the
        /// Fulfillment property of TLieferschein, which goes through DecodeIntBool.
        /// </summary>
        public string Aktiv
        {
            get { return (string)this[(int)Columns.Aktiv]; }
            set { this[(int)Columns.Aktiv] = value; }
        }
        #endregion

        /// <summary>
        /// Binds the 25 slots to their columns: the key to kFirma and every other slot to a
        /// c-prefixed name matching its property.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kFirma");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Unternehmer, "cUnternehmer");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.WWW, "cWWW");
            RegisterColumn((int)Columns.BLZ, "cBLZ");
            RegisterColumn((int)Columns.KontoNr, "cKontoNr");
            RegisterColumn((int)Columns.Bank, "cBank");
            RegisterColumn((int)Columns.USTID, "cUSTID");
            RegisterColumn((int)Columns.SteuerNr, "cSteuerNr");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.IntrashipKdNr, "cIntrashipKdNr");
            RegisterColumn((int)Columns.UPSKdNr, "cUPSKdNr");
            RegisterColumn((int)Columns.IBAN, "cIBAN");
            RegisterColumn((int)Columns.BIC, "cBIC");
            RegisterColumn((int)Columns.KopfGrafik, "cKopfGrafik");
            RegisterColumn((int)Columns.Fusszeile, "cFusszeile");
            RegisterColumn((int)Columns.KontoInhaber, "cKontoInhaber");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }
    }
}
