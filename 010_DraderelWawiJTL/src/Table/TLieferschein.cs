/*
 * Models a delivery note row from tLieferschein: the order and user it belongs to, its number, a
 * note, timestamps for mail dispatch, creation and printing, a fulfillment flag and a supplier
 * order key. Properties read and write slots indexed by the Columns enum.
 * ToLieferscheinVersandInfo copies the row into the shared LieferscheinVersandInfo type from
 * Draderel.Common.Interface.
 */
using System;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TLieferschein : WawiTable
    {
        public override string TableName {
            get { return "tLieferschein"; }
        }

        public enum Columns : int
        {
            ID,
            Bestellung,
            Benutzer,
            LieferscheinNr,
            Hinweis,
            MailVersand,
            Erstellt,
            Gedruckt,
            Fulfillment,
            LieferantenBestellung
        }

        public TLieferschein() : base(typeof (Columns)) {}

        #region property

        public int Bestellung {
            get { return GetValue<int>((int) Columns.Bestellung); }
            set { this[(int) Columns.Bestellung] = value; }
        }

        public int Benutzer {
            get { return GetValue<int>((int) Columns.Benutzer); }
            set { this[(int) Columns.Benutzer] = value; }
        }

        public string LieferscheinNr {
            get { return (string) this[(int) Columns.LieferscheinNr]; }
            set { this[(int) Columns.LieferscheinNr] = value; }
        }

        public string Hinweis {
            get { return (string) this[(int) Columns.Hinweis]; }
            set { this[(int) Columns.Hinweis] = value; }
        }

        /// <summary>
        /// The three dates are typed DateTime?, so a slot holding null reads as null, while a slot
        /// holding any other non-DateTime object would make the cast throw.
        /// </summary>
        public DateTime? MailVersand {
            get { return (DateTime?) this[(int) Columns.MailVersand]; }
            set { this[(int) Columns.MailVersand] = value; }
        }

        public DateTime? Erstellt {
            get { return (DateTime?) this[(int) Columns.Erstellt]; }
            set { this[(int) Columns.Erstellt] = value; }
        }

        public DateTime? Gedruckt {
            get { return (DateTime?) this[(int) Columns.Gedruckt]; }
            set { this[(int) Columns.Gedruckt] = value; }
        }

        /// <summary>
        /// Reading goes through DecodeIntBool on the n-prefixed column, while the setter stores the
        /// bool value as given.
        /// </summary>
        public bool Fulfillment {
            get { return DecodeIntBool((int) Columns.Fulfillment); }
            set { this[(int) Columns.Fulfillment] = value; }
        }

        public int LieferantenBestellung {
            get { return GetValue<int>((int) Columns.LieferantenBestellung); }
            set { this[(int) Columns.LieferantenBestellung] = value; }
        }

        #endregion

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kLieferschein");
            RegisterColumn((int) Columns.Bestellung, "kBestellung");
            RegisterColumn((int) Columns.Benutzer, "kBenutzer");
            RegisterColumn((int) Columns.LieferscheinNr, "cLieferscheinNr");
            RegisterColumn((int) Columns.Hinweis, "cHinweis");
            RegisterColumn((int) Columns.MailVersand, "dMailVersand");
            RegisterColumn((int) Columns.Erstellt, "dErstellt");
            RegisterColumn((int) Columns.Gedruckt, "dGedruckt");
            RegisterColumn((int) Columns.Fulfillment, "nFulfillment");
            RegisterColumn((int)Columns.LieferantenBestellung, "kLieferantenBestellung");
        }

        /// <summary>
        /// Copies the row's key and delivery fields into a new LieferscheinVersandInfo, with
        /// Fulfillment landing in IstFulfillment; Bestellung and Benutzer are not carried over.
        /// Each call builds a new object, so changes made to it are not written back to this row.
        /// </summary>
        public LieferscheinVersandInfo ToLieferscheinVersandInfo()
        {
            var result = new LieferscheinVersandInfo();
            result.WawiId = Id;
            result.Hinweis = Hinweis;
            result.MailVersand = MailVersand;
            result.Erstellt = Erstellt;
            result.Gedruckt = Gedruckt;
            result.IstFulfillment = Fulfillment;
            result.LieferantenBestellung = LieferantenBestellung;
            result.LieferscheinNr = LieferscheinNr;

            return result;
        }
    }
}
