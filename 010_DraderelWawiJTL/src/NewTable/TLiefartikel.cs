/*
 * Maps tliefartikel rows onto typed properties: the link between an article and a supplier, with
 * stock and delivery times. Each property reads and writes through its enum index, which
 * RegisterColumns binds to the column name.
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
    /// Supplier data of an article (stock, delivery times, dropshipping).
    /// </summary>
    [Serializable]
    public sealed class TLiefartikel : WawiTable
    {
        /// <summary>
        /// ArtikelKArtikel and Lieferant map to columns named after their tables, tArtikel_kArtikel
        /// and tLieferant_kLieferant, unlike the short key names in the other tables here.
        /// </summary>
        public enum Columns
        {
            ID,
            ArtikelKArtikel,
            Lieferant,
            DropShipping,
            Lagerbestand,
            Standard,
            Lieferzeit,
            DurchschnittlicheLieferzeit,
        }

        public TLiefartikel() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// The table name is written in lower case, like tlieferadresse.
        /// </summary>
        public override string TableName => "tliefartikel";

        public long ArtikelKArtikel { get => GetValue<long>((int)Columns.ArtikelKArtikel); set => this[(int)Columns.ArtikelKArtikel] = value; }
        public long Lieferant { get => GetValue<long>((int)Columns.Lieferant); set => this[(int)Columns.Lieferant] = value; }
        /// <summary>
        /// DropShipping and Standard are ints read through GetValue, not bools.
        /// </summary>
        public int DropShipping { get => GetValue<int>((int)Columns.DropShipping); set => this[(int)Columns.DropShipping] = value; }
        /// <summary>
        /// Lagerbestand is decimal, so fractional stock amounts are kept.
        /// </summary>
        public decimal Lagerbestand { get => GetValue<decimal>((int)Columns.Lagerbestand); set => this[(int)Columns.Lagerbestand] = value; }
        public int Standard { get => GetValue<int>((int)Columns.Standard); set => this[(int)Columns.Standard] = value; }
        public int Lieferzeit { get => GetValue<int>((int)Columns.Lieferzeit); set => this[(int)Columns.Lieferzeit] = value; }
        /// <summary>
        /// The average delivery time is a decimal property mapped to nLieferzeitDurchschnitt, while
        /// Lieferzeit is an int.
        /// </summary>
        public decimal DurchschnittlicheLieferzeit { get => GetValue<decimal>((int)Columns.DurchschnittlicheLieferzeit); set => this[(int)Columns.DurchschnittlicheLieferzeit] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLiefArtikel");
            RegisterColumn((int)Columns.ArtikelKArtikel, "tArtikel_kArtikel");
            RegisterColumn((int)Columns.Lieferant, "tLieferant_kLieferant");
            RegisterColumn((int)Columns.DropShipping, "nDropShipping");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Standard, "nStandard");
            RegisterColumn((int)Columns.Lieferzeit, "nLieferzeit");
            RegisterColumn((int)Columns.DurchschnittlicheLieferzeit, "nLieferzeitDurchschnitt");
        }
    }
}
