/*
 * Maps one row of tAdresse to typed properties and converts it into the rows the address
 * procedures take. Columns gives each field an index, and RegisterColumns ties each index to its
 * SQL column name. The properties read and write the base indexer through those indexes. The three
 * converters copy fields by name into SpAdresseDelete_Input, SpAdresseInsert_Input and
 * SpAdresseUpdate_Input.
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
    /// Address of a customer (nStandard 1 marks the main address).
    /// </summary>
    [Serializable]
    public sealed class TAdresse : WawiTable
    {
        /// <summary>
        /// The enum values are the indexes shared by the properties and RegisterColumns. A new
        /// member needs a RegisterColumn call with the same index, or its property is bound to no
        /// column.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// ID has no property of its own; the key is read through the base Id, which the
            /// converters cast to int.
            /// </summary>
            ID,
            Kunde,
            InetAdresse,
            Firma,
            Zusatz,
            /// <summary>
            /// Titel comes before Anrede here, while the procedure rows list cAnrede first. The
            /// converters assign by name, so the two orders need not agree.
            /// </summary>
            Titel,
            Anrede,
            Vorname,
            Name,
            Strasse,
            PLZ,
            Ort,
            Land,
            ISO,
            Bundesland,
            Tel,
            Mobil,
            Fax,
            Mail,
            AdressZusatz,
            PostID,
            Standard,
            Typ,
        }

        public TAdresse() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Carries no schema prefix, unlike Verkauf.tAuftrag.
        /// </summary>
        public override string TableName => "tAdresse";

        /// <summary>
        /// Integer columns go through GetValue&lt;int&gt;, while the string columns below cast the
        /// indexer's value directly.
        /// </summary>
        public int Kunde { get => GetValue<int>((int)Columns.Kunde); set => this[(int)Columns.Kunde] = value; }
        public int InetAdresse { get => GetValue<int>((int)Columns.InetAdresse); set => this[(int)Columns.InetAdresse] = value; }
        public string Firma { get => (string)this[(int)Columns.Firma]; set => this[(int)Columns.Firma] = value; }
        public string Zusatz { get => (string)this[(int)Columns.Zusatz]; set => this[(int)Columns.Zusatz] = value; }
        public string Titel { get => (string)this[(int)Columns.Titel]; set => this[(int)Columns.Titel] = value; }
        public string Anrede { get => (string)this[(int)Columns.Anrede]; set => this[(int)Columns.Anrede] = value; }
        public string Vorname { get => (string)this[(int)Columns.Vorname]; set => this[(int)Columns.Vorname] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public string Strasse { get => (string)this[(int)Columns.Strasse]; set => this[(int)Columns.Strasse] = value; }
        public string PLZ { get => (string)this[(int)Columns.PLZ]; set => this[(int)Columns.PLZ] = value; }
        public string Ort { get => (string)this[(int)Columns.Ort]; set => this[(int)Columns.Ort] = value; }
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }
        public string Bundesland { get => (string)this[(int)Columns.Bundesland]; set => this[(int)Columns.Bundesland] = value; }
        public string Tel { get => (string)this[(int)Columns.Tel]; set => this[(int)Columns.Tel] = value; }
        public string Mobil { get => (string)this[(int)Columns.Mobil]; set => this[(int)Columns.Mobil] = value; }
        public string Fax { get => (string)this[(int)Columns.Fax]; set => this[(int)Columns.Fax] = value; }
        public string Mail { get => (string)this[(int)Columns.Mail]; set => this[(int)Columns.Mail] = value; }
        public string AdressZusatz { get => (string)this[(int)Columns.AdressZusatz]; set => this[(int)Columns.AdressZusatz] = value; }
        public string PostID { get => (string)this[(int)Columns.PostID]; set => this[(int)Columns.PostID] = value; }
        /// <summary>
        /// The update converter copies Standard and Typ into nStandard and nTyp. The insert
        /// converter copies Typ but replaces Standard with its argument.
        /// </summary>
        public int Standard { get => GetValue<int>((int)Columns.Standard); set => this[(int)Columns.Standard] = value; }
        public int Typ { get => GetValue<int>((int)Columns.Typ); set => this[(int)Columns.Typ] = value; }

        /// <summary>
        /// Each call binds an enum index to its tAdresse column name. The property names drop the
        /// k, c or n prefix, so PLZ maps to cPLZ and Standard maps to nStandard.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAdresse");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.InetAdresse, "kInetAdresse");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.Titel, "cTitel");
            RegisterColumn((int)Columns.Anrede, "cAnrede");
            RegisterColumn((int)Columns.Vorname, "cVorname");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Mail, "cMail");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            RegisterColumn((int)Columns.PostID, "cPostID");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.Typ, "nTyp");
        }

        /// <summary>
        /// Static and list-based: each address becomes a delete row holding only its key, in input
        /// order. An empty list gives an empty list, and a null list makes Select throw.
        /// </summary>
        public static List<SpAdresseDelete_Input> ConvertToSpAdresseDelete_Input(List<TAdresse> adressen)
        {
            return adressen.Select(a => new SpAdresseDelete_Input { kAdresse = (int)a.Id }).ToList();
        }

        /// <summary>
        /// Copies every field except the key. With standard 1 and a row whose Standard is 0, the
        /// insert row gets nStandard 1, so the new address is inserted as the main one.
        /// </summary>
        public SpAdresseInsert_Input ConvertToSpAdresseInsert_Input(int standard)
        {
            return new SpAdresseInsert_Input
            {
                kKunde = Kunde, kInetAdresse = InetAdresse, cFirma = Firma, cZusatz = Zusatz, cAnrede = Anrede, cTitel = Titel,
                cVorname = Vorname, cName = Name, cStrasse = Strasse, cPLZ = PLZ, cOrt = Ort, cLand = Land, cISO = ISO,
                cBundesland = Bundesland, cTel = Tel, cMobil = Mobil, cFax = Fax, cMail = Mail, cAdressZusatz = AdressZusatz,
                cPostID = PostID, nStandard = standard, nTyp = Typ
            };
        }

        /// <summary>
        /// Unlike the insert converter, this one carries kAdresse from Id and keeps the row's own
        /// Standard, so only the Standard property decides nStandard here.
        /// </summary>
        public SpAdresseUpdate_Input ConvertToSpAdresseUpdate_Input()
        {
            return new SpAdresseUpdate_Input
            {
                kAdresse = (int)Id, kKunde = Kunde, kInetAdresse = InetAdresse, cFirma = Firma, cZusatz = Zusatz, cAnrede = Anrede,
                cTitel = Titel, cVorname = Vorname, cName = Name, cStrasse = Strasse, cPLZ = PLZ, cOrt = Ort, cLand = Land,
                cISO = ISO, cBundesland = Bundesland, cTel = Tel, cMobil = Mobil, cFax = Fax, cMail = Mail,
                cAdressZusatz = AdressZusatz, cPostID = PostID, nStandard = Standard, nTyp = Typ
            };
        }
    }
}
