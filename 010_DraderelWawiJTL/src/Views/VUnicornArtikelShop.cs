/*
 * Read-only mapping of a view that relates article keys and article numbers to shops, with the
 * cache lifetime overridden to five minutes. The properties have getters only and read the slots
 * registered in RegisterColumns.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnicornArtikelShop : WawiTable
    {
        public VUnicornArtikelShop() : base(typeof(Columns))
        {
        }

        public override TimeSpan CacheLifetime
        {
            get
            {
                return TimeSpan.FromMinutes(5.0);
            }
        }

        public override string TableName => "draderel_vUnicornArtikelShop";

        public long Artikel => GetValue<long>(0);

        public string ArtNr => GetValue<string>(1);

        public long Shop => GetValue<long>(2);

        /// <summary>
        /// Slot order matches the Columns enum: kArtikel, cArtNr, kShop.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kArtikel");
            RegisterColumn(1, "cArtNr");
            RegisterColumn(2, "kShop");
        }

        public enum Columns
        {
            Artikel,
            ArtNr,
            Shop
        }
    }
}
