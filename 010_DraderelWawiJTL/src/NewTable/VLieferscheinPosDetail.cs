/*
 * Maps rows of the Auslieferung.vLieferscheinPosDetail view to typed properties. The table name
 * carries its schema prefix. Each property reads or writes one column, using the integer value of
 * its Columns member as the index. Numeric columns are read through GetValue, while text and date
 * columns are cast straight from the indexer. The class defines no query helpers.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLieferscheinPosDetail : WawiTable
    {
        public VLieferscheinPosDetail() : base(typeof(Columns))
        {
        }

        public override string TableName => "Auslieferung.vLieferscheinPosDetail";

        public long Lieferschein
        {
            get => GetValue<long>((int)Columns.Lieferschein);
            set => this[(int)Columns.Lieferschein] = value;
        }

        public long LieferscheinPos
        {
            get => GetValue<long>((int)Columns.LieferscheinPos);
            set => this[(int)Columns.LieferscheinPos] = value;
        }

        /// <summary>
        /// Read as decimal, so fractional quantities keep their fraction.
        /// </summary>
        public decimal Anzahl
        {
            get => GetValue<decimal>((int)Columns.Anzahl);
            set => this[(int)Columns.Anzahl] = value;
        }

        public long Warenlager
        {
            get => GetValue<long>((int)Columns.Warenlager);
            set => this[(int)Columns.Warenlager] = value;
        }

        public string WarenlagerName
        {
            // A direct cast passes null through but throws InvalidCastException for any value that
            // is not a string.
            get => (string)this[(int)Columns.WarenlagerName];
            set => this[(int)Columns.WarenlagerName] = value;
        }

        public string WarenlagerplatzName
        {
            get => (string)this[(int)Columns.WarenlagerplatzName];
            set => this[(int)Columns.WarenlagerplatzName] = value;
        }

        public string Charge
        {
            get => (string)this[(int)Columns.Charge];
            set => this[(int)Columns.Charge] = value;
        }

        public DateTime? Mhd
        {
            // Unboxing to DateTime? yields null for a null value and throws for a value of another
            // type.
            get => (DateTime?)this[(int)Columns.Mhd];
            set => this[(int)Columns.Mhd] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn(Columns.Lieferschein, "kLieferschein");
            RegisterColumn(Columns.LieferscheinPos, "kLieferscheinPos");
            RegisterColumn(Columns.Anzahl, "fAnzahl");
            RegisterColumn(Columns.Warenlager, "kWarenlager");
            RegisterColumn(Columns.WarenlagerName, "cWarenlagerName");
            RegisterColumn(Columns.WarenlagerplatzName, "cWarenlagerplatzName");
            RegisterColumn(Columns.Charge, "cCharge");
            RegisterColumn(Columns.Mhd, "dMHD");
        }

        /// <summary>
        /// Member order fixes the indices used by the properties: Lieferschein is 0 and Mhd is 7.
        /// </summary>
        public enum Columns
        {
            Lieferschein,
            LieferscheinPos,
            Anzahl,
            Warenlager,
            WarenlagerName,
            WarenlagerplatzName,
            Charge,
            Mhd
        }
    }
}
