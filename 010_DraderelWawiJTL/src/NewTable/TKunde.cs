/*
 * Maps tKunde rows onto typed properties: a customer together with the columns of the main address
 * and contact. It also builds the inputs for the customer insert, update and delete stored
 * procedures from a row. The Columns enum order is the column index used by both the properties
 * and RegisterColumns. The insert input takes master, address and contact fields plus a user key,
 * the update input takes only master fields keyed by Id, and the delete input takes only Id. As a
 * result, the three calls carry different sets of fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Customer row; the address columns hold the customer's main address.
    /// </summary>
    [Serializable]
    public sealed class TKunde : WawiTable
    {
        /// <summary>
        /// Adding a column takes a member here, a matching property and a RegisterColumn call with
        /// the same member.
        /// </summary>
        public enum Columns
        {
            ID,
            InetKunde,
            KundenKategorie,
            KundenNr,
            Firma,
            Zusatz,
            Titel,
            USTID,
            Anrede,
            Vorname,
            Name,
            ZHaenden,
            Tel,
            Mobil,
            Fax,
            EMail,
            Strasse,
            PLZ,
            Ort,
            Bundesland,
            Land,
            /// <summary>
            /// ISO is kept beside Land, and both go to the insert input as separate fields.
            /// </summary>
            ISO,
            AdressZusatz,
            PostID,
            Sperre,
            Geburtstag,
            Buyer,
            Kreditlimit,
            Debitorennr,
            Zahlungsart,
            Newsletter,
            Rabatt,
            Erstellt,
            Zahlungsziel,
            KundenGruppe,
            Drittland,
            Sprache,
            Aktiv,
            Mahnstopp,
            Mahnrhytmus,
            Herkunft,
            EbayName,
        }

        public TKunde() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKunde";

        public int InetKunde { get => GetValue<int>((int)Columns.InetKunde); set => this[(int)Columns.InetKunde] = value; }
        public int KundenKategorie { get => GetValue<int>((int)Columns.KundenKategorie); set => this[(int)Columns.KundenKategorie] = value; }
        /// <summary>
        /// KundenNr is text, so customer numbers may contain letters and keep leading zeros.
        /// </summary>
        public string KundenNr { get => (string)this[(int)Columns.KundenNr]; set => this[(int)Columns.KundenNr] = value; }
        public string Firma { get => (string)this[(int)Columns.Firma]; set => this[(int)Columns.Firma] = value; }
        public string Zusatz { get => (string)this[(int)Columns.Zusatz]; set => this[(int)Columns.Zusatz] = value; }
        public string Titel { get => (string)this[(int)Columns.Titel]; set => this[(int)Columns.Titel] = value; }
        public string USTID { get => (string)this[(int)Columns.USTID]; set => this[(int)Columns.USTID] = value; }
        public string Anrede { get => (string)this[(int)Columns.Anrede]; set => this[(int)Columns.Anrede] = value; }
        public string Vorname { get => (string)this[(int)Columns.Vorname]; set => this[(int)Columns.Vorname] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string ZHaenden { get => (string)this[(int)Columns.ZHaenden]; set => this[(int)Columns.ZHaenden] = value; }
        public string Tel { get => (string)this[(int)Columns.Tel]; set => this[(int)Columns.Tel] = value; }
        public string Mobil { get => (string)this[(int)Columns.Mobil]; set => this[(int)Columns.Mobil] = value; }
        public string Fax { get => (string)this[(int)Columns.Fax]; set => this[(int)Columns.Fax] = value; }
        public string EMail { get => (string)this[(int)Columns.EMail]; set => this[(int)Columns.EMail] = value; }
        public string Strasse { get => (string)this[(int)Columns.Strasse]; set => this[(int)Columns.Strasse] = value; }
        public string PLZ { get => (string)this[(int)Columns.PLZ]; set => this[(int)Columns.PLZ] = value; }
        public string Ort { get => (string)this[(int)Columns.Ort]; set => this[(int)Columns.Ort] = value; }
        public string Bundesland { get => (string)this[(int)Columns.Bundesland]; set => this[(int)Columns.Bundesland] = value; }
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }
        public string AdressZusatz { get => (string)this[(int)Columns.AdressZusatz]; set => this[(int)Columns.AdressZusatz] = value; }
        public string PostID { get => (string)this[(int)Columns.PostID]; set => this[(int)Columns.PostID] = value; }
        /// <summary>
        /// Sperre, Newsletter and Aktiv are text columns, not flags, and are copied to both
        /// procedure inputs as strings.
        /// </summary>
        public string Sperre { get => (string)this[(int)Columns.Sperre]; set => this[(int)Columns.Sperre] = value; }
        public string Geburtstag { get => (string)this[(int)Columns.Geburtstag]; set => this[(int)Columns.Geburtstag] = value; }
        /// <summary>
        /// Buyer and Kreditlimit are ints; only Kreditlimit reaches the procedure inputs.
        /// </summary>
        public int Buyer { get => GetValue<int>((int)Columns.Buyer); set => this[(int)Columns.Buyer] = value; }
        public int Kreditlimit { get => GetValue<int>((int)Columns.Kreditlimit); set => this[(int)Columns.Kreditlimit] = value; }
        /// <summary>
        /// Debitorennr is the only long among the customer's numeric columns and passes unchanged
        /// into both procedure inputs.
        /// </summary>
        public long Debitorennr { get => GetValue<long>((int)Columns.Debitorennr); set => this[(int)Columns.Debitorennr] = value; }
        public int Zahlungsart { get => GetValue<int>((int)Columns.Zahlungsart); set => this[(int)Columns.Zahlungsart] = value; }
        public string Newsletter { get => (string)this[(int)Columns.Newsletter]; set => this[(int)Columns.Newsletter] = value; }
        /// <summary>
        /// Rabatt is decimal and goes to fRabatt in both inputs.
        /// </summary>
        public decimal Rabatt { get => GetValue<decimal>((int)Columns.Rabatt); set => this[(int)Columns.Rabatt] = value; }
        /// <summary>
        /// Unlike the other value columns this one is nullable, and a null here is replaced by
        /// DateTime.Now in the insert input.
        /// </summary>
        public DateTime? Erstellt { get => GetValue<DateTime?>((int)Columns.Erstellt); set => this[(int)Columns.Erstellt] = value; }
        public int Zahlungsziel { get => GetValue<int>((int)Columns.Zahlungsziel); set => this[(int)Columns.Zahlungsziel] = value; }
        /// <summary>
        /// KundenGruppe and Sprache are int keys, copied into both inputs as kKundenGruppe and
        /// kSprache.
        /// </summary>
        public int KundenGruppe { get => GetValue<int>((int)Columns.KundenGruppe); set => this[(int)Columns.KundenGruppe] = value; }
        /// <summary>
        /// Drittland is a byte. Like InetKunde, Buyer, ZHaenden and Geburtstag, it is not carried
        /// into the insert or update input.
        /// </summary>
        public byte Drittland { get => GetValue<byte>((int)Columns.Drittland); set => this[(int)Columns.Drittland] = value; }
        public int Sprache { get => GetValue<int>((int)Columns.Sprache); set => this[(int)Columns.Sprache] = value; }
        public string Aktiv { get => (string)this[(int)Columns.Aktiv]; set => this[(int)Columns.Aktiv] = value; }
        public int Mahnstopp { get => GetValue<int>((int)Columns.Mahnstopp); set => this[(int)Columns.Mahnstopp] = value; }
        /// <summary>
        /// The property is spelled Mahnrhytmus but maps to the column nMahnrhythmus and to the
        /// procedure field of that spelling, so search for both spellings when renaming.
        /// </summary>
        public int Mahnrhytmus { get => GetValue<int>((int)Columns.Mahnrhytmus); set => this[(int)Columns.Mahnrhytmus] = value; }
        public string Herkunft { get => (string)this[(int)Columns.Herkunft]; set => this[(int)Columns.Herkunft] = value; }
        public string EbayName { get => (string)this[(int)Columns.EbayName]; set => this[(int)Columns.EbayName] = value; }

        /// <summary>
        /// Binds all 42 members to column names, which mostly add a one-letter prefix to the member
        /// name; EMail maps to cEMail here but is passed to the insert procedure as cMail.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kKunde");
            RegisterColumn((int)Columns.InetKunde, "kInetKunde");
            RegisterColumn((int)Columns.KundenKategorie, "kKundenKategorie");
            RegisterColumn((int)Columns.KundenNr, "cKundenNr");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.Titel, "cTitel");
            RegisterColumn((int)Columns.USTID, "cUSTID");
            RegisterColumn((int)Columns.Anrede, "cAnrede");
            RegisterColumn((int)Columns.Vorname, "cVorname");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            RegisterColumn((int)Columns.PostID, "cPostID");
            RegisterColumn((int)Columns.Sperre, "cSperre");
            RegisterColumn((int)Columns.Geburtstag, "dGeburtstag");
            RegisterColumn((int)Columns.Buyer, "nBuyer");
            RegisterColumn((int)Columns.Kreditlimit, "nKreditlimit");
            RegisterColumn((int)Columns.Debitorennr, "nDebitorennr");
            RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
            RegisterColumn((int)Columns.Newsletter, "cNewsletter");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.Erstellt, "dErstellt");
            RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Drittland, "nDrittland");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Mahnstopp, "nMahnstopp");
            RegisterColumn((int)Columns.Mahnrhytmus, "nMahnrhythmus");
            RegisterColumn((int)Columns.Herkunft, "cHerkunft");
            RegisterColumn((int)Columns.EbayName, "cEbayName");
        }

        /// <summary>
        /// Projects each customer to a delete input that holds only its key cast to int, in list
        /// order. An empty list gives an empty list, and a null list makes Select throw.
        /// </summary>
        public static List<SpKundeDelete_Input> ConvertToSpKundeDelete_Input(List<TKunde> kunden)
        {
            return kunden.Select(k => new SpKundeDelete_Input { kKunde = (int)k.Id }).ToList();
        }

        /// <summary>
        /// Builds the insert input without any customer key, passing benutzer through as kBenutzer.
        /// Master, address and contact fields are copied one to one, with EMail going to cMail and
        /// Mahnrhytmus going to nMahnrhythmus.
        /// </summary>
        public SpKundeInsert_Input ConvertToSpKundeInsert_Input(int benutzer)
        {
            // dErstellt falls back to DateTime.Now, in local time, when Erstellt is null. For
            // example, a row built in memory with no date gets the moment this method runs.
            return new SpKundeInsert_Input
            {
                kBenutzer = benutzer, kKundenGruppe = KundenGruppe, kKundenKategorie = KundenKategorie, kSprache = Sprache,
                kZahlungsart = Zahlungsart, cKundenNr = KundenNr, cSperre = Sperre, cNewsletter = Newsletter, cHerkunft = Herkunft,
                cAktiv = Aktiv, cEbayName = EbayName, nZahlungsziel = Zahlungsziel, nDebitorennr = Debitorennr, fRabatt = Rabatt,
                nKreditlimit = Kreditlimit, nMahnstopp = Mahnstopp, nMahnrhythmus = Mahnrhytmus, dErstellt = Erstellt ?? DateTime.Now,
                cFirma = Firma, cZusatz = Zusatz, cAnrede = Anrede, cTitel = Titel, cVorname = Vorname, cName = Name, cStrasse = Strasse,
                cPLZ = PLZ, cOrt = Ort, cLand = Land, cISO = ISO, cBundesland = Bundesland, cTel = Tel, cMobil = Mobil, cFax = Fax,
                cMail = EMail, cAdressZusatz = AdressZusatz, cPostID = PostID, cUSTID = USTID
            };
        }

        /// <summary>
        /// Builds the update input keyed by Id cast to int. Only master fields are copied, with no
        /// name, address, contact, USTID or creation date, so changes to those properties do not
        /// reach this input.
        /// </summary>
        public SpKundeUpdate_Input ConvertToSpKundeUpdate_Input()
        {
            return new SpKundeUpdate_Input
            {
                kKunde = (int)Id, kKundenGruppe = KundenGruppe, kKundenKategorie = KundenKategorie, kSprache = Sprache,
                kZahlungsart = Zahlungsart, cKundenNr = KundenNr, cSperre = Sperre, cNewsletter = Newsletter, cHerkunft = Herkunft,
                cAktiv = Aktiv, cEbayName = EbayName, nZahlungsziel = Zahlungsziel, nDebitorennr = Debitorennr, fRabatt = Rabatt,
                nKreditlimit = Kreditlimit, nMahnstopp = Mahnstopp, nMahnrhythmus = Mahnrhytmus
            };
        }
    }
}
