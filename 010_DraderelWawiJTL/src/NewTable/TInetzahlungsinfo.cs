/*
 * Maps tinetzahlungsinfo rows, the payment details sent with an online order: bank name, bank code
 * and account number, card number, validity, CVV, card type, holder, and IBAN with BIC. Each row
 * links to the online order, an order and a shop. The class only defines the column mapping and
 * typed accessors, with no query helpers.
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
    /// Payment data sent with an online order.
    /// </summary>
    [Serializable]
    public sealed class TInetzahlungsinfo : WawiTable
    {
        /// <summary>
        /// The enum members serve as the column indices used by RegisterColumns and by every
        /// accessor below. Each member is paired with its database column name in RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID,
            InetBestellung,
            BankName,
            /// <summary>
            /// BLZ with KontoNr and IBAN with BIC are separate columns, so a row can carry either
            /// account form.
            /// </summary>
            BLZ,
            KontoNr,
            KartenNr,
            Gueltigkeit,
            CVV,
            KartenTyp,
            Inhaber,
            Bestellung,
            Shop,
            IBAN,
            BIC,
        }

        public TInetzahlungsinfo() : base(typeof(Columns))
        {
        }

        public override string TableName => "tinetzahlungsinfo";

        /// <summary>
        /// kInetBestellung, the online order this payment data came with.
        /// </summary>
        public int InetBestellung { get => GetValue<int>((int)Columns.InetBestellung); set => this[(int)Columns.InetBestellung] = value; }
        public string BankName { get => (string)this[(int)Columns.BankName]; set => this[(int)Columns.BankName] = value; }
        public string BLZ { get => (string)this[(int)Columns.BLZ]; set => this[(int)Columns.BLZ] = value; }
        public string KontoNr { get => (string)this[(int)Columns.KontoNr]; set => this[(int)Columns.KontoNr] = value; }
        public string KartenNr { get => (string)this[(int)Columns.KartenNr]; set => this[(int)Columns.KartenNr] = value; }
        /// <summary>
        /// Card validity is kept as text, not as a date.
        /// </summary>
        public string Gueltigkeit { get => (string)this[(int)Columns.Gueltigkeit]; set => this[(int)Columns.Gueltigkeit] = value; }
        public string CVV { get => (string)this[(int)Columns.CVV]; set => this[(int)Columns.CVV] = value; }
        public string KartenTyp { get => (string)this[(int)Columns.KartenTyp]; set => this[(int)Columns.KartenTyp] = value; }
        public string Inhaber { get => (string)this[(int)Columns.Inhaber]; set => this[(int)Columns.Inhaber] = value; }
        /// <summary>
        /// kBestellung, a separate order id from kInetBestellung.
        /// </summary>
        public int Bestellung { get => GetValue<int>((int)Columns.Bestellung); set => this[(int)Columns.Bestellung] = value; }
        public int Shop { get => GetValue<int>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public string IBAN { get => (string)this[(int)Columns.IBAN]; set => this[(int)Columns.IBAN] = value; }
        public string BIC { get => (string)this[(int)Columns.BIC]; set => this[(int)Columns.BIC] = value; }

        /// <summary>
        /// Each index registered here must match its enum member; the accessors read and write
        /// through these indices.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kInetZahlungsInfo");
            RegisterColumn((int)Columns.InetBestellung, "kInetBestellung");
            RegisterColumn((int)Columns.BankName, "cBankName");
            RegisterColumn((int)Columns.BLZ, "cBLZ");
            RegisterColumn((int)Columns.KontoNr, "cKontoNr");
            RegisterColumn((int)Columns.KartenNr, "cKartenNr");
            RegisterColumn((int)Columns.Gueltigkeit, "cGueltigkeit");
            RegisterColumn((int)Columns.CVV, "cCVV");
            RegisterColumn((int)Columns.KartenTyp, "cKartenTyp");
            RegisterColumn((int)Columns.Inhaber, "cInhaber");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.IBAN, "cIBAN");
            RegisterColumn((int)Columns.BIC, "cBIC");
        }
    }
}
