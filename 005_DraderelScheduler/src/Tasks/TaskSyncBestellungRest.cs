/*
 * Syncs cancellations both ways within the last StornoDays days, unless OnlyRetour is set.
 * Marketplace cancellations are written into the Wawi, and Wawi cancellations are sent to the
 * marketplace and marked canceled in unicorn once it accepts them. Unless OnlyCancellations is
 * set, the returns part only logs when the marketplace allows no return states. Finish is called
 * in every case. The result counts the cancellations written to the Wawi plus those the
 * marketplace accepted.
 */
using System;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Cancellations both ways (the marketplace's into the Wawi, the Wawi's to the marketplace)
    /// and returns; OnlyRetour or OnlyCancellations limit the run to one part.
    /// </summary>
    public class TaskSyncBestellungRest : SyncTask
    {
        /// <summary>
        /// The same window is passed for both directions.
        /// </summary>
        private const int StornoDays = 30;

        public bool OnlyRetour { get; set; }
        public bool OnlyCancellations { get; set; }

        public TaskSyncBestellungRest(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings) { }

        protected override int DoWork()
        {
            var shop = marketplace.Shop;
            var count = 0;
            if (!OnlyRetour)
            {
                var licenceKey = Lic.GetLicence(licence);
                var licenceMail = Lic.GetEMail(licence);
                foreach (var storno in marketplace.GetStorno(StornoDays))
                {
                    CheckForInterruptFlag();
                    jtl.SetStorno(wawi, unicorn, storno, licenceKey, shopSettings, licenceMail);
                    // Counted after SetStorno returns without throwing.
                    count++;
                }
                foreach (var storno in jtl.GetStorno(wawi, unicorn, StornoDays))
                {
                    CheckForInterruptFlag();
                    // Counted only in the success callback, together with the unicorn cancel mark.
                    marketplace.SetStorno(storno, ok => { UBestellung.SetCanceled(unicorn, shop, storno.Bestellung); count++; },
                        errors => Log.Warning("cancellation of {0} not sent: {1}", shop, storno.Bestellung.ShopId, errors.AsString()));
                }
            }
            if (!OnlyCancellations && marketplace.AllowedRetourenZustände.Count == 0)
                Log.Info("{0}: the marketplace takes no returns", shop);
            marketplace.Finish();
            return count;
        }

        /// <summary>
        /// Tasks for the same shop with different flags are different tasks.
        /// </summary>
        public override bool Equals(object obj) => base.Equals(obj) && obj is TaskSyncBestellungRest other && other.OnlyRetour == OnlyRetour && other.OnlyCancellations == OnlyCancellations;

        /// <summary>
        /// Equal tasks already agree in base.Equals, so sharing the base hash keeps Equals and
        /// GetHashCode consistent.
        /// </summary>
        public override int GetHashCode() => base.GetHashCode();
    }
}
