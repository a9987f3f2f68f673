using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace.Enums;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Reports to the marketplace which orders the Wawi has as paid and which it has shipped
    /// (with the parcels' tracking, confirmed first where the marketplace wants it at shipping or
    /// with the stock); shipped orders are marked sent once the marketplace took them.
    /// </summary>
    public class TaskSyncBestellungSent : SyncTask
    {
        public TaskSyncBestellungSent(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings) { }

        protected override int DoWork()
        {
            var shop = marketplace.Shop;
            var count = 0;
            foreach (var info in jtl.GetBezahlt(wawi, unicorn))
            {
                CheckForInterruptFlag();
                marketplace.SetBezahlt(info, ok => { info.Success = true; count++; },
                    errors => Log.Warning("order {0} not set paid: {1}", shop, info.Bestellung.ShopId, errors.AsString()));
            }
            foreach (var info in jtl.GetVersand(wawi, unicorn, false, marketplace.SteuerRelevantesLand))
            {
                CheckForInterruptFlag();
                if (marketplace.OrderBestätigungsMethode == OrderBestätigung.BeiVersand || marketplace.OrderBestätigungsMethode == OrderBestätigung.LagerbestandVerfuegbar)
                    marketplace.SetAuftragsbestätigung(new BestellungsInfo(info.Bestellung), confirmed => { },
                        errors => Log.Warning("order {0} not confirmed: {1}", shop, info.Bestellung.ShopId, errors.AsString()));
                marketplace.SetVersendet(info, versand =>
                {
                    info.Success = true;
                    count++;
                    var row = UBestellung.GetByShopId(unicorn, shop, info.Bestellung);
                    if (row == null)
                        return;
                    row.Send = true;
                    row.Finished = row.Canceled || row.Paid;
                    unicorn.Save(row);
                }, errors => Log.Warning("order {0} not set sent: {1}", shop, info.Bestellung.ShopId, errors.AsString()));
            }
            marketplace.Finish();
            return count;
        }
    }
}
