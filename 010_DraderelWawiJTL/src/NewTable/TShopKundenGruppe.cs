/*
 * Maps tShopKundenGruppe, the link rows between a shop and the customer groups it sells to, and
 * maintains those links. Every insert is preceded by a select for the same shop and group, so
 * repeated calls of SetGroupsToShop or SetSpecificGroupToShop add no duplicate links. Removal
 * covers either the whole shop or every group outside a keep-list, so a caller can link groups
 * first and then prune the rest.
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
    /// Customer groups a shop sells to.
    /// </summary>
    [Serializable]
    public sealed class TShopKundenGruppe : WawiTable
    {
        public enum Columns
        {
            Shop,
            KundenGruppe,
        }

        public TShopKundenGruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShopKundenGruppe";

        public override bool HasId => false;

        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public long KundenGruppe { get => GetValue<long>((int)Columns.KundenGruppe); set => this[(int)Columns.KundenGruppe] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
        }

        /// <summary>
        /// Links every customer group of the Wawi to the shop.
        /// </summary>
        public static void SetGroupsToShop(DatabaseConnector wawi, TShop tShop)
        {
            // Reads all TKundenGruppe rows and links each through SetSpecificGroupToShop, so
            // groups that are already linked are skipped; each group costs one query plus possibly
            // one insert.
            foreach (TKundenGruppe gruppe in wawi.Select<TKundenGruppe>().Execute())
                SetSpecificGroupToShop(wawi, tShop, gruppe.Id);
        }

        public static void SetSpecificGroupToShop(DatabaseConnector wawi, TShop tShop, long kundenGruppe)
        {
            if (wawi.Select<TShopKundenGruppe>().Where(Columns.Shop, tShop.Id).Where(Columns.KundenGruppe, kundenGruppe).ExecuteFirst() == null)
                wawi.Insert(new TShopKundenGruppe { Shop = tShop.Id, KundenGruppe = kundenGruppe });
        }

        public static void DeleteAllKundengruppen(DatabaseConnector wawi, TShop tShop)
        {
            wawi.Delete<TShopKundenGruppe>().Where(Columns.Shop, tShop.Id).Execute();
        }

        /// <summary>
        /// Removes the shop's links to every customer group that is not in use.
        /// </summary>
        public static void DeleteAllGroupsFromShopInsteadOf(DatabaseConnector wawi, TShop tShop, List<long> inUse)
        {
            // Each stored link of the shop is checked against inUse, and with inUse null every
            // link is removed. Example: links to groups 1, 2 and 5 with inUse [2] delete 1 and 5
            // and keep 2. Each removal is its own delete filtered on both shop and group.
            foreach (TShopKundenGruppe link in wawi.Select<TShopKundenGruppe>().Where(Columns.Shop, tShop.Id).Execute())
                if (inUse == null || !inUse.Contains(link.KundenGruppe))
                    wawi.Delete<TShopKundenGruppe>().Where(Columns.Shop, tShop.Id).Where(Columns.KundenGruppe, link.KundenGruppe).Execute();
        }
    }
}
