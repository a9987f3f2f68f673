/*
 * Maps a Wawi view that lists existing articles per shop as pairs of kWawiId and kShop, with the
 * cache lifetime overridden to one minute.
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
    public class VExistingShopArtikel : global::Draderel.Wawi.JTL.Table.WawiTable
    {
        public enum Columns
        {
            ID,
            Shop
        }

        public VExistingShopArtikel() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime
        {
            get
            {
                return TimeSpan.FromMinutes(1.0);
            }
        }

        public override string TableName => "draderel_vExistingShopArtikel";

        public long Shop
        {
            get
            {
                // The shop key is read as a long through GetValue, while the setter writes the
                // value straight into slot 1.
                return GetValue<long>(1);
            }
            set
            {
                base[1] = value;
            }
        }

        /// <summary>
        /// Slot 0 (ID) maps to kWawiId and slot 1 (Shop) to kShop, in the order of the Columns
        /// enum.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kWawiId");
            RegisterColumn(1, "kShop");
        }
    }
}
