/*
 * Adds cancellation handling and existence lookups against the Wawi tables to the base
 * JtlConnector, scoped to the Shop passed in. GetStorno reads Wawi orders flagged as cancelled and
 * turns those not yet cancelled in the unicorn database into Storno records. SetStorno works the
 * other way, flagging the Wawi order and then the unicorn record as cancelled. Both methods take
 * the Wawi and unicorn DatabaseConnector and match records between them by the Wawi order id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.Table;
using Draderel.Common;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL
{
    public class JtlConnector2 : JtlConnector
    {
        public JtlConnector2(UShop shop) : base(shop)
        {
        }

        /// <summary>
        /// Old schema: the category row is looked up by id only.
        /// </summary>
        public static bool CategoryExists(DatabaseConnector wawi, UKategorie kategorie)
        {
            var exists = false;
            // If the lambda does not reach its assignment, the method returns false.
            ExceptionUtils.DoCatched(() =>
            {
                exists = wawi.Select<TKategorie>().ExplicitColumns(TKategorie.Columns.ID).Where(TKategorie.Columns.ID, kategorie.WawiKatId).ExecuteFirst() != null;
            });
            return exists;
        }

        /// <summary>
        /// Old schema: the picture belongs to the article or, for a variant, to its parent.
        /// </summary>
        public new static bool HasImage(DatabaseConnector wawi, UShop shop, Artikel artikel, ArtikelBild artikelBild)
        {
            // Matches only when both the picture id and the article id agree, so the same picture
            // id under another article does not count.
            if (wawi.Select<TArtikelBild>().Where(TArtikelBild.Columns.ID, artikelBild.WawiId).Where(TArtikelBild.Columns.Artikel, artikel.WawiId).ExecuteFirst() != null)
                return true;
            var vako = artikel as VakoArtikel;
            // For an article that is not a VakoArtikel, or has no parent, the second query is
            // skipped and false is returned.
            return vako?.Parent != null && wawi.Select<TArtikelBild>().Where(TArtikelBild.Columns.ID, artikelBild.WawiId).Where(TArtikelBild.Columns.Artikel, vako.Parent.WawiId).ExecuteFirst() != null;
        }

        public override List<Storno> GetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, int days)
        {
            var list = new List<Storno>();
            // With days = 7 this keeps cancelled orders for this platform created in the last
            // seven days.
            var orders = wawi.Select<TBestellung>().Where(TBestellung.Columns.Storno, 1).Where(TBestellung.Columns.Platform, PlatformDraderel)
                            .Where(TBestellung.Columns.Erstellt, ">=", System.DateTime.Now.AddDays(-days)).Execute();
            foreach (var order in orders)
            {
                var result = UBestellung.GetByWawiId(unicorn, Shop, new Bestellung { WawiId = order.Id });
                // Skipping orders already marked Canceled in unicorn keeps them from being
                // reported again.
                if (result == null || result.Canceled) continue;

                // The result carries only the marketplace order id and the items built below.
                var storno = new Bestellung { ShopId = result.MarketplaceOrderId };
                var items = wawi.Select<TBestellpos>().Where(TBestellpos.Columns.Bestellung_kBestellung, order.Id).Execute();
                foreach (var item in items)
                {
                    var wArtikel = wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, item.Artikel_kArtikel).ExecuteFirst();
                    if (wArtikel == null) continue;
                    // Articles are built for German only and with no features.
                    var artikel = wArtikel.CreateArtikel(wawi, unicorn, Shop, new List<Sprache> { Sprache.Deutsch }, new List<Features>());
                    if (artikel == null) continue;
                    var unicornArtikel = UArtikel.GetFromWawiId(unicorn, Shop, artikel);

                    // Without a unicorn mapping, ShopId keeps whatever CreateArtikel set.
                    if (unicornArtikel != null) artikel.ShopId = unicornArtikel.ShopArtId;
                    // The cast drops any fraction, so 2.5 becomes 2.
                    artikel.Menge = (long)item.Anzahl;
                    storno.Artikel.Add(artikel);
                }

                // An order whose items all fail to resolve still yields a Storno with no articles.
                list.Add(new Storno(storno, StornoReason.BUYER_CANCELED));
            }

            return list;
        }

        public override void SetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, Storno storno, string licence, ShopSettings shopSettings, string licenceMail)
        {
            var order = UBestellung.GetByShopId(unicorn, Shop, storno.Bestellung);
            // Only Storno requests are applied; other statuses and already cancelled
            // orders are ignored.
            if (order != null && !order.Canceled && storno.Bestellung.BestellStatus == Common.Enums.Status.Storno)
            {
                try
                {
                    var wOrder = wawi.Select<TBestellung>().Where(TBestellung.Columns.ID, order.WawiOrderId).ExecuteFirst();
                    // A missing Wawi order is not an error; the unicorn record is still cancelled.
                    if (wOrder != null)
                    {
                        wOrder.Storno = 1;
                        wawi.Save(wOrder);
                    }

                    var uorder = order.ToBestellung(unicorn, false);
                    UBestellung.SetCanceled(unicorn, Shop, uorder, true);

                    // The statistic flag is set only if sending the cancellation reports success.
                    if (Statistic.SendCancelled(uorder, licence)) UBestellung.SetStatistic(unicorn, Shop, uorder, true);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, and earlier steps stay saved.
                    Log.Warning(ex);
                }
            }
        }
    }
}
