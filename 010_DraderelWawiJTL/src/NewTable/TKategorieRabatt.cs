/*
 * Maps tKategorieRabatt rows, a customer group's discount on a category, either for one shop or,
 * with shop 0, for all shops. GetRabatt selects the highest discount that applies to a set of
 * categories.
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
    /// Discount of a customer group on a category, per shop.
    /// </summary>
    [Serializable]
    public sealed class TKategorieRabatt : WawiTable
    {
        public enum Columns
        {
            Kategorie,
            KundenGruppe,
            Shop,
            Rabatt,
        }

        public TKategorieRabatt() : base(typeof(Columns))
        {
        }

        public override string TableName => "tKategorieRabatt";

        /// <summary>
        /// Rows are keyed by category, customer group and shop together; no id column is
        /// registered.
        /// </summary>
        public override bool HasId => false;

        public long Kategorie { get => GetValue<long>((int)Columns.Kategorie); set => this[(int)Columns.Kategorie] = value; }
        public long KundenGruppe { get => GetValue<long>((int)Columns.KundenGruppe); set => this[(int)Columns.KundenGruppe] = value; }
        public long Shop { get => GetValue<long>((int)Columns.Shop); set => this[(int)Columns.Shop] = value; }
        public decimal Rabatt { get => GetValue<decimal>((int)Columns.Rabatt); set => this[(int)Columns.Rabatt] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Kategorie, "kKategorie");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
        }

        /// <summary>
        /// The highest discount of the customer group on one of the categories (0 when none).
        /// </summary>
        public static decimal? GetRabatt(DatabaseConnector wawi, List<Kategorie> kategorien, int kundenGruppe, long shopId)
        {
            // A null or empty category list returns 0 without querying. The method never returns
            // null here.
            if (kategorien == null || kategorien.Count == 0)
                return 0m;
            // Only category and customer group are filtered in SQL; the shop is filtered in
            // memory. For example, rows of 5 (shop 0), 10 (shop 2) and 8 (shop 3) with shopId 2
            // give 10. With no matching rows, DefaultIfEmpty makes Max return 0.
            return wawi.Select<TKategorieRabatt>().WhereIn(Columns.Kategorie, kategorien.Select(k => k.WawiId)).Where(Columns.KundenGruppe, kundenGruppe)
                .Execute().Where(r => r.Shop == 0 || r.Shop == shopId).Select(r => r.Rabatt).DefaultIfEmpty(0m).Max();
        }
    }
}
