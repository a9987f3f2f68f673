/*
 * Maps tZahlung, where each row is a payment booked on an order. It covers the amount and date,
 * the payment method, several flag and type columns, the user, the payment-matching entry and an
 * external transaction id. The class only declares the enum indexes, the typed properties and the
 * column registrations, and has no queries of its own.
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
    /// Payment booked on an order.
    /// </summary>
    [Serializable]
    public sealed class TZahlung : WawiTable
    {
        /// <summary>
        /// The index of each member must match the order used in RegisterColumns, because every
        /// property reads its value by this index.
        /// </summary>
        public enum Columns
        {
            ID,
            Bestellung,
            Name,
            Datum,
            Betrag,
            Zahlungsart,
            Anzahlung,
            Hinweis,
            KeinExport,
            SKRManuell,
            Benutzer,
            ZahlungsabgleichUmsatz,
            Zuweisungstyp,
            Zahlungstyp,
            ExternalTransactionId,
        }

        public TZahlung() : base(typeof(Columns))
        {
        }

        public override string TableName => "tZahlung";

        /// <summary>
        /// kBestellung of the order the payment is booked on, read as an int.
        /// </summary>
        public int Bestellung { get => GetValue<int>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }
        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        /// <summary>
        /// Nullable, so a payment without a booking date can be represented.
        /// </summary>
        public DateTime? Datum { get => GetValue<DateTime?>((int)Columns.Datum); set => this[(int)Columns.Datum] = value; }
        /// <summary>
        /// The paid amount as a decimal from fBetrag.
        /// </summary>
        public decimal Betrag { get => GetValue<decimal>((int)Columns.Betrag); set => this[(int)Columns.Betrag] = value; }
        /// <summary>
        /// Holds the kZahlungsart key, the same column that TZahlungsart registers as its ID.
        /// </summary>
        public int Zahlungsart { get => GetValue<int>((int)Columns.Zahlungsart); set => this[(int)Columns.Zahlungsart] = value; }
        /// <summary>
        /// The n-prefixed columns (Anzahlung, KeinExport, Zuweisungstyp, Zahlungstyp) are exposed
        /// as plain ints; no value is interpreted in this class.
        /// </summary>
        public int Anzahlung { get => GetValue<int>((int)Columns.Anzahlung); set => this[(int)Columns.Anzahlung] = value; }
        public string Hinweis { get => (string)this[(int)Columns.Hinweis]; set => this[(int)Columns.Hinweis] = value; }
        public int KeinExport { get => GetValue<int>((int)Columns.KeinExport); set => this[(int)Columns.KeinExport] = value; }
        public string SKRManuell { get => (string)this[(int)Columns.SKRManuell]; set => this[(int)Columns.SKRManuell] = value; }
        /// <summary>
        /// kBenutzer and kZahlungsabgleichUmsatz are keys into other tables, read as ints.
        /// </summary>
        public int Benutzer { get => GetValue<int>((int)Columns.Benutzer); set => this[(int)Columns.Benutzer] = value; }
        public int ZahlungsabgleichUmsatz { get => GetValue<int>((int)Columns.ZahlungsabgleichUmsatz); set => this[(int)Columns.ZahlungsabgleichUmsatz] = value; }
        public int Zuweisungstyp { get => GetValue<int>((int)Columns.Zuweisungstyp); set => this[(int)Columns.Zuweisungstyp] = value; }
        public int Zahlungstyp { get => GetValue<int>((int)Columns.Zahlungstyp); set => this[(int)Columns.Zahlungstyp] = value; }
        /// <summary>
        /// A free string from cExternalTransactionId, returned as stored.
        /// </summary>
        public string ExternalTransactionId { get => (string)this[(int)Columns.ExternalTransactionId]; set => this[(int)Columns.ExternalTransactionId] = value; }

        /// <summary>
        /// Each enum member is bound to exactly one column here; a new property needs both an enum
        /// member and a matching RegisterColumn call.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kZahlung");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Datum, "dDatum");
            RegisterColumn((int)Columns.Betrag, "fBetrag");
            RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
            RegisterColumn((int)Columns.Anzahlung, "nAnzahlung");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.KeinExport, "nKeinExport");
            RegisterColumn((int)Columns.SKRManuell, "cSKRManuell");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.ZahlungsabgleichUmsatz, "kZahlungsabgleichUmsatz");
            RegisterColumn((int)Columns.Zuweisungstyp, "nZuweisungstyp");
            RegisterColumn((int)Columns.Zahlungstyp, "nZahlungstyp");
            RegisterColumn((int)Columns.ExternalTransactionId, "cExternalTransactionId");
        }
    }
}
