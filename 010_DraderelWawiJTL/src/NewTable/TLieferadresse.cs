/*
 * Maps tlieferadresse rows, a delivery address with contact data, onto typed properties. Each enum
 * member's index ties its property to the column that RegisterColumns registers for it; ID is
 * registered but has no property of its own. The address fields mirror those of TKunde, except
 * that mail is Mail and cMail here rather than EMail and cEMail.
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
    /// Delivery address of an order.
    /// </summary>
    [Serializable]
    public sealed class TLieferadresse : WawiTable
    {
        /// <summary>
        /// Adding a column takes a member here, a property and a RegisterColumn call with that
        /// member.
        /// </summary>
        public enum Columns
        {
            ID,
            Kunde,
            Firma,
            Zusatz,
            Titel,
            Anrede,
            Vorname,
            Name,
            Strasse,
            PLZ,
            Ort,
            Bundesland,
            Land,
            ISO,
            Tel,
            Mobil,
            Fax,
            Mail,
            AdressZusatz,
        }

        public TLieferadresse() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// The table name is lower case, as in TLiefartikel.
        /// </summary>
        public override string TableName => "tlieferadresse";

        /// <summary>
        /// Kunde is the int key of the customer in the kKunde column.
        /// </summary>
        public int Kunde { get => GetValue<int>((int)Columns.Kunde); set => this[(int)Columns.Kunde] = value; }
        public string Firma { get => (string)this[(int)Columns.Firma]; set => this[(int)Columns.Firma] = value; }
        public string Zusatz { get => (string)this[(int)Columns.Zusatz]; set => this[(int)Columns.Zusatz] = value; }
        /// <summary>
        /// Titel and Anrede are free text, not enum values.
        /// </summary>
        public string Titel { get => (string)this[(int)Columns.Titel]; set => this[(int)Columns.Titel] = value; }
        public string Anrede { get => (string)this[(int)Columns.Anrede]; set => this[(int)Columns.Anrede] = value; }
        public string Vorname { get => (string)this[(int)Columns.Vorname]; set => this[(int)Columns.Vorname] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Address parts are separate text columns, and nothing in this class joins or checks them.
        /// </summary>
        public string Strasse { get => (string)this[(int)Columns.Strasse]; set => this[(int)Columns.Strasse] = value; }
        public string PLZ { get => (string)this[(int)Columns.PLZ]; set => this[(int)Columns.PLZ] = value; }
        public string Ort { get => (string)this[(int)Columns.Ort]; set => this[(int)Columns.Ort] = value; }
        public string Bundesland { get => (string)this[(int)Columns.Bundesland]; set => this[(int)Columns.Bundesland] = value; }
        public string Land { get => (string)this[(int)Columns.Land]; set => this[(int)Columns.Land] = value; }
        /// <summary>
        /// ISO is kept beside Land and is not derived from it in this class.
        /// </summary>
        public string ISO { get => (string)this[(int)Columns.ISO]; set => this[(int)Columns.ISO] = value; }
        /// <summary>
        /// Tel, Mobil and Fax are text, so any number format passes through unchanged.
        /// </summary>
        public string Tel { get => (string)this[(int)Columns.Tel]; set => this[(int)Columns.Tel] = value; }
        public string Mobil { get => (string)this[(int)Columns.Mobil]; set => this[(int)Columns.Mobil] = value; }
        public string Fax { get => (string)this[(int)Columns.Fax]; set => this[(int)Columns.Fax] = value; }
        /// <summary>
        /// Mail maps to cMail, the same name that TKunde's insert input uses for its e-mail.
        /// </summary>
        public string Mail { get => (string)this[(int)Columns.Mail]; set => this[(int)Columns.Mail] = value; }
        /// <summary>
        /// AdressZusatz is a separate column from Zusatz, which sits beside Firma.
        /// </summary>
        public string AdressZusatz { get => (string)this[(int)Columns.AdressZusatz]; set => this[(int)Columns.AdressZusatz] = value; }

        protected override void RegisterColumns()
        {
            // ID is bound here although no property exposes it.
            RegisterColumn((int)Columns.ID, "kLieferAdresse");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.Titel, "cTitel");
            RegisterColumn((int)Columns.Anrede, "cAnrede");
            RegisterColumn((int)Columns.Vorname, "cVorname");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Mail, "cMail");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
        }
    }
}
