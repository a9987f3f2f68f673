/*
 * Maps rows of the trechnungsadresse table to typed properties and converts a row into the shared
 * Kunde exchange model. Each property reads or writes its column through the index that
 * RegisterColumns binds to a column name, so Columns, the properties and the registrations must
 * stay aligned. GetKunde loads one row for an order and hands it to Convert, which copies contact
 * fields and builds a nested Adresse whose country is resolved from the stored text.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TRechnungsadresse : WawiTable, ITransformable<Kunde>
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public enum Columns : int
        {
            ID,
            Kunde,
            Firma,
            Anrede,
            Titel,
            Vorname,
            Name,
            Strasse,
            PLZ,
            Ort,
            Land,
            Tel,
            Zusatz,
            AdressZusatz,
            PostID,
            Mobil,
            Mail,
            Fax,
            Bundesland,
            ISO,
            KundenNr,
            ZHaenden
        }

        public TRechnungsadresse()
            : base(typeof(Columns))
        { }

        public override string TableName => "trechnungsadresse";

        /// <summary>
        /// Kunde is read through GetValue&lt;int&gt;. The string accessors below instead cast the
        /// raw indexer value with (string), so a stored value of any other type would throw
        /// InvalidCastException on read.
        /// </summary>
        public int Kunde
        {
            get { return GetValue<int>((int)Columns.Kunde); }
            set { this[(int)Columns.Kunde] = value; }
        }

        public string Firma
        {
            get { return (string)this[(int)Columns.Firma]; }
            set { this[(int)Columns.Firma] = value; }
        }

        public string Anrede
        {
            get { return (string)this[(int)Columns.Anrede]; }
            set { this[(int)Columns.Anrede] = value; }
        }

        public string Titel
        {
            get { return (string)this[(int)Columns.Titel]; }
            set { this[(int)Columns.Titel] = value; }
        }

        public string Vorname
        {
            get { return (string)this[(int)Columns.Vorname]; }
            set { this[(int)Columns.Vorname] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public string Strasse
        {
            get { return (string)this[(int)Columns.Strasse]; }
            set { this[(int)Columns.Strasse] = value; }
        }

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

        public string Zusatz
        {
            get { return (string)this[(int)Columns.Zusatz]; }
            set { this[(int)Columns.Zusatz] = value; }
        }

        public string AdressZusatz
        {
            get { return (string)this[(int)Columns.AdressZusatz]; }
            set { this[(int)Columns.AdressZusatz] = value; }
        }

        public string PostID
        {
            get { return (string)this[(int)Columns.PostID]; }
            set { this[(int)Columns.PostID] = value; }
        }

        public string Mobil
        {
            get { return (string)this[(int)Columns.Mobil]; }
            set { this[(int)Columns.Mobil] = value; }
        }

        public string Mail
        {
            get { return (string)this[(int)Columns.Mail]; }
            set { this[(int)Columns.Mail] = value; }
        }

        public string Fax
        {
            get { return (string)this[(int)Columns.Fax]; }
            set { this[(int)Columns.Fax] = value; }
        }

        public string Bundesland
        {
            get { return (string)this[(int)Columns.Bundesland]; }
            set { this[(int)Columns.Bundesland] = value; }
        }

        public string ISO
        {
            get { return (string)this[(int)Columns.ISO]; }
            set { this[(int)Columns.ISO] = value; }
        }

        public string KundenNr
        {
            get { return (string)this[(int)Columns.KundenNr]; }
            set { this[(int)Columns.KundenNr] = value; }
        }

        public string ZHaenden
        {
            get { return (string)this[(int)Columns.ZHaenden]; }
            set { this[(int)Columns.ZHaenden] = value; }
        }

        /// <summary>
        /// Each call pairs a Columns index with its column name. A Columns member left without a
        /// registration here would have no column for its accessor to use, so additions must be
        /// made in both places.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kRechnungsAdresse");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.Anrede, "cAnrede");
            RegisterColumn((int)Columns.Titel, "cTitel");
            RegisterColumn((int)Columns.Vorname, "cVorname");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            RegisterColumn((int)Columns.PostID, "cPostID");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Mail, "cMail");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.KundenNr, "cKundenNr");
            RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
        }

        /// <summary>
        /// Matches the row's own ID column against the order's WawiId. When no row matches, an
        /// empty TRechnungsadresse is converted instead, so this path yields a Kunde object rather
        /// than null.
        /// </summary>
        public static Kunde GetKunde(DatabaseConnector wawi, Bestellung bestellung)
        {
            var rechnungsadresse = wawi.Select<TRechnungsadresse>().Where(Columns.ID, bestellung.WawiId).ExecuteFirst() ?? new TRechnungsadresse();
            return rechnungsadresse.Convert();
        }

        /// <summary>
        /// Only part of the columns reach the result. Titel, Zusatz, PostID, Fax, ISO, ZHaenden and
        /// the Kunde key are not copied. Name becomes Nachname, Tel becomes Telefon, Mail becomes
        /// Email, and AdressZusatz becomes the address Anmerkung.
        /// </summary>
        public Kunde Convert()
        {
            // The country comes from the Land text column, not from ISO. The type is written with
            // its full namespace because the property named Land would otherwise shadow it inside
            // this class.
            return new Kunde
            {
                Firma = Firma,
                Anrede = Anrede,
                Vorname = Vorname,
                Nachname = Name,
                Telefon = Tel,
                Email = Mail,
                Kundennummer = KundenNr,
                Mobil = Mobil,
                Adresse = new Adresse
                {
                    Anmerkung = AdressZusatz,
                    Straße = Strasse,
                    Ort = Ort,
                    PLZ = PLZ,
                    Bundesland = Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(Land)
                }
            };
        }
    }
}
