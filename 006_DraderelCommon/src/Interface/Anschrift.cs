/*
 * Serializable contact record for a person or firm that embeds an Adresse; ToString prints a
 * one-line summary of it.
 */
using System;
using System.Text;
using Draderel.Common.Enums;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Anschrift
    {
        public string Firma { get; set; }
        public string FirmenZusatz { get; set; }
        public string Titel { get; set; }
        public string Anrede { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public Geschlecht Geschlecht { get; set; }
        public string Zhd { get; set; }
        public string Telefon { get; set; }
        public string Mobil { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public Adresse Adresse { get; set; }
        public string UStId { get; set; }

        /// <summary>
        /// Builds "Anrede Vorname Nachname(Geschlecht) Telefon Email" followed by the Adresse's own
        /// one-line text. Firma, FirmenZusatz, Titel, Zhd, Mobil, Fax and UStId are not printed,
        /// and null parts append nothing.
        /// </summary>
        public override string ToString()
        {
            var builder = new StringBuilder();

            builder.Append(Anrede);
            builder.Append(' ');
            builder.Append(Vorname);
            builder.Append(' ');
            builder.Append(Nachname);
            builder.Append('(');
            builder.Append(Geschlecht);
            builder.Append(')');
            builder.Append(' ');
            builder.Append(Telefon);
            builder.Append(' ');
            builder.Append(Email);
            builder.Append(' ');
            builder.Append(Adresse);

            return builder.ToString();
        }
    }
}
