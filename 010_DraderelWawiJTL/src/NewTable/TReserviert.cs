/*
 * Maps rows of the tReserviert table and records a reservation for one order position. The table
 * registers no ID column, so rows are addressed by the article together with the position key.
 * AddReserviert looks up that pair, inserts a new row when none exists and otherwise changes only
 * the quantity, filtering the update on the same two columns.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TReserviert : WawiTable
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public enum Columns : int
        {
            Artikel,
            Anzahl,
            Key,
            Plattform,
            Bestellung,
            BestandReserviert,
            BestandReserviertEigen
        }

        public TReserviert()
            : base(typeof(Columns))
        { }

        public override string TableName => "tReserviert";

        /// <summary>
        /// Without an ID, updates cannot target a single row by key, which is why AddReserviert
        /// adds explicit Artikel and Key filters to its Update.
        /// </summary>
        public override bool HasId => false;

        public int Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public decimal Anzahl
        {
            get { return GetValue<decimal>((int)Columns.Anzahl); }
            set { this[(int)Columns.Anzahl] = value; }
        }

        public int Key
        {
            get { return GetValue<int>((int)Columns.Key); }
            set { this[(int)Columns.Key] = value; }
        }

        public int Plattform
        {
            get { return GetValue<int>((int)Columns.Plattform); }
            set { this[(int)Columns.Plattform] = value; }
        }

        public int Bestellung
        {
            get { return GetValue<int>((int)Columns.Bestellung); }
            set { this[(int)Columns.Bestellung] = value; }
        }

        public decimal BestandReserviert
        {
            get { return GetValue<decimal>((int)Columns.BestandReserviert); }
            set { this[(int)Columns.BestandReserviert] = value; }
        }

        public decimal BestandReserviertEigen
        {
            get { return GetValue<decimal>((int)Columns.BestandReserviertEigen); }
            set { this[(int)Columns.BestandReserviertEigen] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Key, "kKey");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.BestandReserviert, "fBestandReserviert");
            RegisterColumn((int)Columns.BestandReserviertEigen, "fBestandReserviertEigen");
        }

        /// <summary>
        /// Articles with a negative WawiId are skipped; zero and positive ids continue. The Key
        /// column holds the order position's Id cast to int, and kBestellung is stored only on
        /// newly inserted rows.
        /// </summary>
        public static void AddReserviert(DatabaseConnector wawi, Artikel artikel, TBestellpos tBestellpos, int kBestellung)
        {
            if (artikel.WawiId < 0)
            {
                return;
            }

            TReserviert tReserviert = wawi.Select<TReserviert>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Key, (int)tBestellpos.Id).ExecuteFirst();
            // A new row starts with Anzahl, BestandReserviert and BestandReserviertEigen all set
            // to the article's Menge. For example, Menge 3 gives 3 in each of the three columns.
            // Plattform is fixed at 1.
            if (tReserviert == null)
            {
                tReserviert = new TReserviert
                {
                    Bestellung = kBestellung,
                    Artikel = (int)artikel.WawiId,
                    Key = (int)tBestellpos.Id,
                    Anzahl = (decimal)artikel.Menge,
                    BestandReserviert = (decimal)artikel.Menge,
                    BestandReserviertEigen = (decimal)artikel.Menge,
                    Plattform = 1
                };
                wawi.Insert(tReserviert);
            }
            else
            {
                // An existing row only has Anzahl replaced by the current Menge.
                // BestandReserviert, BestandReserviertEigen and Bestellung keep the values loaded
                // from the row.
                tReserviert.Anzahl = (decimal)artikel.Menge;
                wawi.Update(tReserviert)
                    .Where(Columns.Artikel, artikel.WawiId)
                    .Where(Columns.Key, (int)tBestellpos.Id)
                    .Execute();
            }
        }
    }
}
