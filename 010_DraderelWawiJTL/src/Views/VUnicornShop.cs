/*
 * Maps a view that lists shops by key and name.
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
    public class VUnicornShop : WawiTable
    {
        public VUnicornShop() : base(typeof(Columns))
        {
        }

        public override string TableName => "draderel_vUnicornShop";

        public long Shop => GetValue<long>(0);

        /// <summary>
        /// Name is cast straight from slot 1, while Shop goes through GetValue&lt;long&gt;.
        /// </summary>
        public string Name => (string)this[1];

        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kShop");
            RegisterColumn(1, "cName");
        }

        public enum Columns
        {
            Shop,
            Name
        }
    }
}
