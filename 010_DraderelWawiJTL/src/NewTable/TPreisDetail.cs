/*
 * Maps rows of tPreisDetail to typed properties. Each property reads or writes one column, using
 * the integer value of its Columns member as the index. RegisterColumns pairs each member with a
 * database column name. HasId is false, so the table declares no id column of its own.
 */
using System;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TPreisDetail : WawiTable
    {
        public TPreisDetail() : base(typeof(Columns))
        {
        }

        public override string TableName => "tPreisDetail";

        public override bool HasId => false;

        public int Preis
        {
            get => GetValue<int>((int)Columns.Preis);
            set => this[(int)Columns.Preis] = value;
        }

        public int AnzahlAb
        {
            get => GetValue<int>((int)Columns.AnzahlAb);
            set => this[(int)Columns.AnzahlAb] = value;
        }

        public decimal NettoPreis
        {
            get => GetValue<decimal>((int)Columns.NettoPreis);
            set => this[(int)Columns.NettoPreis] = value;
        }

        public decimal Prozent
        {
            get => GetValue<decimal>((int)Columns.Prozent);
            set => this[(int)Columns.Prozent] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Preis, "kPreis");
            RegisterColumn(Columns.AnzahlAb, "nAnzahlAb");
            RegisterColumn(Columns.NettoPreis, "fNettoPreis");
            RegisterColumn(Columns.Prozent, "fProzent");
        }

        /// <summary>
        /// The integer value of each member is the index passed to GetValue and the indexer, so
        /// Preis is 0 and Prozent is 3.
        /// </summary>
        public enum Columns
        {
            Preis,
            AnzahlAb,
            NettoPreis,
            Prozent
        }
    }
}
