/*
 * Maps a Wawi view that lists existing articles by their kWawiId alone, with the cache lifetime
 * overridden to one minute.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VExistingArtikel : global::Draderel.Wawi.JTL.Table.WawiTable
    {
        public enum Columns
        {
            ID
        }

        public VExistingArtikel() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime
        {
            get
            {
                return TimeSpan.FromMinutes(1.0);
            }
        }

        public override string TableName => "draderel_vExistingArtikel";

        /// <summary>
        /// Only the single ID column is mapped to kWawiId. This class declares no property for it,
        /// so it is read through the base class.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kWawiId");
        }
    }
}
