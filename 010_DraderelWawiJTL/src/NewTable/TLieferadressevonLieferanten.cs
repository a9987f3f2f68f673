/*
 * Maps tLieferadressevonLieferanten with its key column only; no other column is registered, so no
 * other column can be read through this class.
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
    /// Delivery address of a supplier.
    /// </summary>
    [Serializable]
    public sealed class TLieferadressevonLieferanten : WawiTable
    {
        /// <summary>
        /// ID is the only member and binds to kLieferadresse, and no property exposes it here.
        /// </summary>
        public enum Columns
        {
            ID,
        }

        public TLieferadressevonLieferanten() : base(typeof(Columns))
        {
        }

        public override string TableName => "tLieferadressevonLieferanten";



        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLieferadresse");
        }
    }
}
