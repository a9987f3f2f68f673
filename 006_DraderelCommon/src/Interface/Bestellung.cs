/*
 * Serializable order record on MappingObject that holds header, payment, customer, address,
 * article and transaction-flag data. The constructor creates empty Artikel, Gutscheine and
 * Zahlungen lists so they can be filled straight away. Anmerkung merges the two remark texts, and
 * GuiBestellStatus folds the status flags into one GuiStatus. ToString(Enum) reads any property by
 * an enum member's name.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Bestellung : MappingObject, IPropertyObject
    {
        // Bestellkopf
        public Status BestellStatus { get; set; }
        public string Rechnungsnummer { get; set; }

        // Waehrung
        public Waehrung Waehrung { get; set; }

        // Finanzdaten
        public Zahlungsart Zahlungsart { get; set; }
        public bool ZahlungsartIstLastschrift { get; set; }
        public bool ZahlungsartIstKreditkarte { get; set; }
        public ZahlungDaten ZahlungDaten { get; set; }
        public decimal Versandkosten { get; set; }
        public string VersandDienstleister { get; set; }
        public decimal Gesamtkosten { get; set; }

        public DateTime? Bestelldatum { get; set; }
        public DateTime? Lieferdatum { get; set; }

        public Kunde Kunde { get; set; }

        // Lieferdaten
        public Anschrift Lieferanschrift { get; set; }
        public Anschrift LieferanschriftOriginal { get; set; }
        public string LieferanschriftChanges { get; set; }

        public String MailReOriginal { get; set; }
        public String MailLiOriginal { get; set; }

        // Die Artikel
        public List<Artikel> Artikel { get; set; }

        // Bemerkungen
        public string Kundenbemerkung { get; set; }
        public string Händlerbemerkung { get; set; }
        public List<Gutschein> Gutscheine { get; set; }

        //TransactionStatus
        public decimal Value { get; set; }
        public bool Send { get; set; }
        public bool Paid { get; set; }
        public bool TeilPaid { get; set; }
        public decimal TeilPaidWert { get; set; }
        public bool Canceled { get; set; }
        public bool Finished { get; set; }
        public bool Statistic { get; set; }
        public Storno Storno { get; set; }

        public bool Bezahlt { get; set; }
        public string WawiAuftragsNummer { get; set; }

        public string ZahlungsTransactionId { get; set; }
        public bool IsDownload { get; set; }
        public bool IsExterneRechnung { get; set; }

        public Waehrung OriginalWaehrung { get; set; }
        public decimal OriginalGesamtkosten { get; set; }

        //Priorität
        public int Priorität { get; set; }

        public Anschrift Rechnungsanschrift { get; set; }

        public int ZahlungszielTage { get; set; }                // Zahlungsziel in Tagen
        public DateTime? ZahlungsDatum { get; set; }    // Bis zu wann muss der Kunde gezahlt haben.

        public List<Zahlung> Zahlungen { get; set; }
        public int? MaxLiefertage { get; set; }

        /// <summary>
        /// Puts the customer remark first and the dealer remark second, joined by one space. Trim
        /// drops the trailing space when only the customer remark has content, e.g. "abc" alone
        /// becomes "abc " and then "abc". If both are empty, the result is an empty string.
        /// </summary>
        public string Anmerkung
        {
            get
            {
                var anmerkung = string.Empty;

                if (TextUtils.HasContent(Kundenbemerkung)) anmerkung += Kundenbemerkung + " ";
                if (TextUtils.HasContent(Händlerbemerkung)) anmerkung += Händlerbemerkung;

                return anmerkung.Trim();
            }
        }

        public Bestellung()
            : base()
        {
            Artikel = new List<Artikel>();
            Gutscheine = new List<Gutschein>();
            Zahlungen = new List<Zahlung>();
        }

        /// <summary>
        /// Looks up the public property whose name equals the enum member's name, so the enum must
        /// mirror Bestellung's property names. An unmatched name makes GetProperty return null, and
        /// the GetValue call then throws.
        /// </summary>
        public string ToString(Enum property)
        {
            var value = typeof(Bestellung).GetProperty(property.ToString()).GetValue(this, null);

            return TextUtils.ToString(value);
        }

        public override string ToString()
        {
            // Shows WawiId, ShopId, Rechnungsnummer and the articles joined by the Implode helper.
            return string.Format("Bestellung({0}, {1}, {2})[{3}]", WawiId, ShopId, Rechnungsnummer, Artikel.Implode());
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: Canceled, then Finished, then paid
        /// and sent, then paid, then sent, otherwise Offen. Paid and Bezahlt count alike, so
        /// Bezahlt true with Send true gives Abgeschlossen, while Bezahlt alone gives Bezahlt.
        /// </summary>
        public GuiStatus GuiBestellStatus
        {
            get
            {
                // A cancelled order stays Storniert even if it is also paid or sent.
                if (Canceled)
                    return GuiStatus.Storniert;

                if (Finished)
                    return GuiStatus.Abgeschlossen;

                if ((Paid || Bezahlt) && Send)
                    return GuiStatus.Abgeschlossen;

                if (Paid || Bezahlt)
                    return GuiStatus.Bezahlt;

                if (Send)
                    return GuiStatus.Versandt;

                return GuiStatus.Offen;
            }
        }
    }
}
