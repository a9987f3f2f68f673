/*
 * Maps tShopWaehrung, the link rows between a shop and its currencies, and adds the missing links
 * for a list of currencies. Each currency is turned into its ISO code by WaehrungsUtil.ToIso and
 * matched against the EAMapping column of TWaehrung. Currencies with no matching row are passed
 * over without any notice.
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
    /// Currencies of a shop.
    /// </summary>
    [Serializable]
    public sealed class TShopWaehrung : WawiTable
    {
        public enum Columns
        {
            Shop,
            Waehrung,
        }

        public TShopWaehrung() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShopWaehrung";

        public override bool HasId => false;

        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public long Waehrung { get => GetValue<long>((int)Columns.Waehrung); set => this[(int)Columns.Waehrung] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Waehrung, "kWaehrung");
        }

        /// <summary>
        /// Links the currencies the Wawi knows (by ISO code) to the shop.
        /// </summary>
        public static void SetWaehrungenToShop(DatabaseConnector wawi, TShop tShop, List<Waehrung> waehrungen)
        {
            // Distinct drops repeated currencies before any query is run, and a null list makes
            // Distinct throw ArgumentNullException. For each currency the TWaehrung row is looked
            // up first, and the link is inserted only when no row exists yet for this shop and
            // that currency id.
            foreach (Waehrung waehrung in waehrungen.Distinct())
            {
                TWaehrung row = wawi.Select<TWaehrung>().Where(TWaehrung.Columns.EAMapping, WaehrungsUtil.ToIso(waehrung)).ExecuteFirst();
                if (row != null && wawi.Select<TShopWaehrung>().Where(Columns.Shop, tShop.Id).Where(Columns.Waehrung, row.Id).ExecuteFirst() == null)
                    wawi.Insert(new TShopWaehrung { Shop = tShop.Id, Waehrung = row.Id });
            }
        }
    }
}
