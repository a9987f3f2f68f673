/*
 * Maps tSonderpreise, the special net price of an article special offer for one shop and customer
 * group, onto WawiTable's indexed column storage. The ID index is bound to kArtikelSonderpreis,
 * the special offer a price row belongs to, and HasId is overridden to false.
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
    /// Special net price of an article special offer per shop and customer group.
    /// </summary>
    [Serializable]
    public sealed class TSonderpreise : WawiTable
    {
        public enum Columns
        {
            ID,
            KundenGruppe,
            Shop,
            NettoPreis,
        }

        public TSonderpreise() : base(typeof(Columns))
        {
        }

        public override string TableName => "tSonderpreise";

        public override bool HasId => false;

        public long KundenGruppe { get => GetValue<long>((int)Columns.KundenGruppe); set => this[(int)Columns.KundenGruppe] = value; }
        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        /// <summary>
        /// A net amount per the class summary, held as a decimal so that cent values stay exact.
        /// </summary>
        public decimal NettoPreis { get => GetValue<decimal>((int)Columns.NettoPreis); set => this[(int)Columns.NettoPreis] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikelSonderpreis");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.NettoPreis, "fNettoPreis");
        }
    }
}
