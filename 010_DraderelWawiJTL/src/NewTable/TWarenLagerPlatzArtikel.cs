/*
 * Maps tWarenLagerPlatzArtikel, which holds the stock of one article on a storage place. It has no
 * row key of its own: the inherited Id is bound to the storage place's key.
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
    /// Article on a storage place (keyed by the place).
    /// </summary>
    [Serializable]
    public sealed class TWarenLagerPlatzArtikel : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Bestand,
        }

        public TWarenLagerPlatzArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "tWarenLagerPlatzArtikel";

        /// <summary>
        /// Foreign key to the article that the stock on this place belongs to.
        /// </summary>
        public long Artikel { get => GetValue<long>((int)Columns.Artikel); set => this[(int)Columns.Artikel] = value; }
        public decimal Bestand { get => GetValue<decimal>((int)Columns.Bestand); set => this[(int)Columns.Bestand] = value; }

        protected override void RegisterColumns()
        {
            // Id is bound to kWarenLagerPlatz and not to a key of this table, so all rows for
            // articles on the same place share one Id. To tell them apart, you must read Artikel
            // as well.
            RegisterColumn((int)Columns.ID, "kWarenLagerPlatz");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Bestand, "fBestand");
        }
    }
}
