/*
 * Imports a list of marketplace orders into the Wawi through the JTL connector and returns how
 * many were added. DoWork passes the task's own connections and all of the marketplace's orders,
 * while TaskSyncBestellungCheck calls the static Import with only the orders it found missing. An
 * order that throws is logged and skipped, so the others are still imported. A confirmation is
 * sent right after import when the marketplace wants every order confirmed, or when it wants stock
 * first and every line is in stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Marketplace.Enums;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Imports the marketplace's new orders into the Wawi; marketplaces that want every order
    /// confirmed get the confirmation once it is there, those that want it when the stock is there
    /// once the Wawi has each article's quantity available (else at shipping, TaskSyncBestellungSent).
    /// </summary>
    public class TaskSyncBestellungGet : SyncTask
    {
        public TaskSyncBestellungGet(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings) { }

        protected override int DoWork() => Import(wawi, unicorn, jtl, marketplace, Lic.GetLicence(licence), marketplace.Bestellungen, CheckForInterruptFlag);

        internal static int Import(DatabaseConnector wawi, DatabaseConnector unicorn, JtlConnector jtl, MarketplaceConnector marketplace, string licenceKey,
            List<Bestellung> bestellungen, Action checkInterrupt)
        {
            var shop = marketplace.Shop;
            // The settings are loaded for this shop, so the company comes from the shop's own Wawi
            // access.
            var settings = SettingsConnector.LoadSettings(unicorn, shop);
            // The Wawi company's country ISO code is resolved to a Land, with "DE" given as the
            // default to the lookup and Land.DE used when no Land matches.
            var land = Land.GetLandFromIso(TFirma.GetLandIso(wawi, (int)settings.JtlAccess.Company, "DE")) ?? Land.DE;
            var count = 0;
            foreach (var bestellung in bestellungen)
            {
                checkInterrupt();
                try
                {
                    // The first callback does nothing; only the added and error callbacks act.
                    jtl.AddBestellung(wawi, unicorn, bestellung, licenceKey, string.Empty, land, Sprache.Deutsch, b => { },
                        added =>
                        {
                            // Counts only orders the connector reported as added, not those that
                            // failed through the error callback or threw.
                            count++;
                            Log.Info("{0}: order {1} imported", shop, added.ShopId);
                            // `&&` binds tighter than `||`: Immer always confirms, and
                            // LagerbestandVerfuegbar confirms only when every line is covered.
                            // With stock 5 for 3 ordered and stock 0 for 1 ordered, nothing is
                            // sent here.
                            if (marketplace.OrderBestätigungsMethode == OrderBestätigung.Immer
                                || marketplace.OrderBestätigungsMethode == OrderBestätigung.LagerbestandVerfuegbar && added.Artikel.All(a => VLagerbestandEx.GetLagerbestand(wawi, a) >= a.Menge))
                                marketplace.SetAuftragsbestätigung(new BestellungsInfo(added), confirmed => Log.Verbose("{0}: order {1} confirmed", shop, added.ShopId),
                                    errors => Log.Warning("order {0} not confirmed: {1}", shop, added.ShopId, errors.AsString()));
                        },
                        errors => Log.Warning("order {0} not imported: {1}", shop, bestellung.ShopId, errors.AsString()));
                }
                catch (Exception e)
                {
                    // A throwing order does not raise count, and the loop goes on with the next
                    // order.
                    Log.Error("Could not import order {0} of {1}", bestellung.ShopId, shop);
                    Log.Error(e);
                }
            }
            return count;
        }
    }
}
