/*
 * Maps rows of the tPreis table to typed properties and computes an article's customer-group
 * price, net and gross. GetBruttoPreisNachRabatt wraps the private net calculation. That
 * calculation first looks for a stored net price through three candidate tPreis subqueries. If
 * none is found, it applies the larger of the group discount and the category discount to the
 * article's own price. GetStaffelpreise uses the same subquery order through GetStaffel, keeps
 * every quantity tier rather than only the zero-quantity one, and turns each tier's net price into
 * gross with the article's MwSt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TPreise : WawiTable
    {
        // ReSharper disable once MemberCanBePrivate.Global
        public enum Columns : int
        {
            ID,
            Artikel,
            KundenGruppe,
            Shop,
            Kunde
        }

        public TPreise()
            : base(typeof(Columns))
        { }

        public override string TableName => "tPreis";

        public int Artikel
        {
            get { return GetValue<int>((int)Columns.Artikel); }
            set { this[(int)Columns.Artikel] = value; }
        }

        public int KundenGruppe
        {
            get { return GetValue<int>((int)Columns.KundenGruppe); }
            set { this[(int)Columns.KundenGruppe] = value; }
        }

        public int Shop
        {
            get { return GetValue<int>((int)Columns.Shop); }
            set { this[(int)Columns.Shop] = value; }
        }

        public int Kunde
        {
            get { return GetValue<int>((int)Columns.Kunde); }
            set { this[(int)Columns.Kunde] = value; }
        }

        /// <summary>
        /// Binds each Columns index to its tPreis column name. The property accessors read and
        /// write through these indices, so any member added to Columns needs a matching
        /// registration here.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kPreis");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Kunde, "kKunde");
        }

        /// <summary>
        /// Converts the net result of GetNettoPreisNachRabatt to gross with the article's MwSt. It
        /// therefore throws the same ArgumentException when no customer group is found.
        /// </summary>
        public static decimal GetBruttoPreisNachRabatt(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            return Steuer.CalcBrutto(GetNettoPreisNachRabatt(wawi, shopSettings, artikel), artikel.MwSt);
        }

        public static Dictionary<int, decimal> GetStaffelpreise(DatabaseConnector wawi,
            DatabaseConnector unicorn, UShop shop, Artikel artikel, int shopId)
        {
            var staffel = GetStaffel(wawi, unicorn, shop, artikel, shopId);
            // A null from GetStaffel (no customer group, or no result list) becomes an empty
            // dictionary, so callers of this method never receive null.
            if (staffel == null)
            {
                return new Dictionary<int, decimal>();
            }

            // Builds a new dictionary with the same quantity keys and each net tier price replaced
            // by Steuer.CalcBrutto of that price with the article's MwSt.
            staffel = staffel.ToDictionary(k => k.Key, v => Steuer.CalcBrutto(v.Value, artikel.MwSt));

            return staffel;
        }

        private static decimal GetNettoPreisNachRabatt(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            // The group is resolved from the shop settings. Without one there is no group id to
            // match prices against, so the method throws instead of returning a value.
            TKundenGruppe kundengruppe = TKundenGruppe.GetOrStandard(wawi, shopSettings);
            if (kundengruppe == null)
            {
                throw new ArgumentException();
            }

            var shopId = Convert.ToInt32(shopSettings.ArticleDetailsFromShop);
            var artikelId = Convert.ToInt32(artikel.WawiId);
            var kundenGruppenId = Convert.ToInt32(kundengruppe.Id);
            // Each of the three candidate subqueries picks the newest (highest ID) tPreis row with
            // Kunde 0 for the article. The first matches this group in the configured shop, the
            // second group 1 with shop 0, and the third this group with shop 0. They are passed to
            // WhereFirstIsNotNull in that order, so reordering them changes which price is used.
            // Only the zero-quantity tier with a non-zero net price is read, so a stored price of
            // 0 falls through to the discount path.
            decimal? normalerPreis = wawi.Select<TPreisDetail>().ExplicitColumns(TPreisDetail.Columns.NettoPreis).WhereFirstIsNotNull<TPreise>(
                TPreisDetail.Columns.Preis
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, kundenGruppenId)
                    .Where(TPreise.Columns.Shop, shopId)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, 1)
                    .Where(TPreise.Columns.Shop, 0)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, kundenGruppenId)
                    .Where(TPreise.Columns.Shop, 0)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                )
                .Where(TPreisDetail.Columns.AnzahlAb, 0)
                .Where(TPreisDetail.Columns.NettoPreis, "!=", 0)
                .ExecuteFirst()?.NettoPreis;
            // A stored price is returned as it is; no group or category discount is applied on top
            // of it.
            if (normalerPreis != null)
            {
                return normalerPreis.Value;
            }

            // The discount is the larger of the group discount and the category discount returned
            // for the article's categories. For example, a group value of 5 and a category value
            // of 10 gives 10.
            var rabatt = (float)kundengruppe.Rabatt;
            // ReSharper disable once PossibleInvalidOperationException
            var rabattKategorie = (float)TKategorieRabatt.GetRabatt(wawi, artikel.Kategorien, kundenGruppenId, shopId);
            if (rabattKategorie > rabatt)
            {
                rabatt = rabattKategorie;
            }

            // Preis
            normalerPreis = Steuer.CalcNetto(artikel.Preis, artikel.MwSt);
            // The net base is derived from the article's gross Preis. A discount of approximately
            // zero returns that base unchanged and skips the float-to-decimal factor below.
            if (MathUtils.IsApproximatelyEqual(rabatt, 0))
            {
                return normalerPreis.Value;
            }

            // Rabatt abziehen
            normalerPreis *= Convert.ToDecimal((100f - rabatt) / 100f);

            // Here the discount factor has been applied: a net base of 100 with a discount of 15
            // gives 100 * (100 - 15) / 100 = 85. The factor is computed in float before it is
            // converted to decimal.
            return normalerPreis.Value;
        }

        private static Dictionary<int, decimal> GetStaffel(DatabaseConnector wawi, DatabaseConnector unicorn,
            UShop shop, Artikel artikel, int shopId)
        {
            // Resolves the group through the overload that takes both connectors and the shop
            // rather than ShopSettings, and uses the shop id passed in by the caller. No group
            // yields null.
            TKundenGruppe kundengruppe = TKundenGruppe.GetOrStandard(wawi, unicorn, shop);
            if (kundengruppe == null)
            {
                return null;
            }

            var artikelId = Convert.ToInt32(artikel.WawiId);
            var kundenGruppenId = Convert.ToInt32(kundengruppe.Id);
            // Uses the same three candidate subqueries in the same order as the single-price
            // lookup, but without the zero-quantity filter, so every tier with a non-zero net
            // price is read.
            List<TPreisDetail> staffel = wawi.Select<TPreisDetail>().ExplicitColumns(TPreisDetail.Columns.AnzahlAb, TPreisDetail.Columns.NettoPreis).WhereFirstIsNotNull<TPreise>(
                TPreisDetail.Columns.Preis
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, kundenGruppenId)
                    .Where(TPreise.Columns.Shop, shopId)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, 1)
                    .Where(TPreise.Columns.Shop, 0)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                , wawi.Select<TPreise>().Top(1).ExplicitColumns(TPreise.Columns.ID)
                    .Where(TPreise.Columns.Artikel, artikelId)
                    .Where(TPreise.Columns.KundenGruppe, kundenGruppenId)
                    .Where(TPreise.Columns.Shop, 0)
                    .Where(TPreise.Columns.Kunde, 0)
                    .OrderByDesc(TPreise.Columns.ID)
                )
                .Where(TPreisDetail.Columns.NettoPreis, "!=", 0)
                .Execute();
            if (staffel == null)
            {
                return null;
            }

            // Keys are the AnzahlAb thresholds. Two rows with the same threshold would make
            // ToDictionary throw ArgumentException.
            return staffel.ToDictionary(k => k.AnzahlAb, v => v.NettoPreis);
        }
    }
}
