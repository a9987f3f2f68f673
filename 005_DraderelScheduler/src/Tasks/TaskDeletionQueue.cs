/*
 * Turns one deletion queue row into a marketplace delete call and cleans up the unicorn rows from
 * its result. The constructor fixes the shop, the settings and the entry, and builds an identifier
 * from shop, type, WawiId and SubWawiId; Save and Delete keep the task record under shop, type and
 * WawiId. DoWork opens a marketplace connector and picks the delete call by entry.Type. It hands
 * that call a success callback that drops the row and counts it, and a failure callback that drops
 * the row only when Gone accepts the errors.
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
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Removes one object of the deletion queue (article, variant or category, as the database
    /// triggers filed it) from the marketplace and drops its row once it is gone there.
    /// </summary>
    public class TaskDeletionQueue : Task
    {
        private readonly UShop shop;
        private readonly ShopSettings shopSettings;
        private readonly ApplicationSettings appSettings;
        private readonly UDeletionQueue entry;

        public TaskDeletionQueue(UShop shop, ShopSettings shopSettings, ApplicationSettings appSettings, UDeletionQueue entry)
        {
            this.shop = shop;
            this.shopSettings = shopSettings;
            this.appSettings = appSettings;
            this.entry = entry;
            TaskIdentifierName = $"TaskDeletionQueue.shop={shop.Id}.type={entry.Type}.id={entry.WawiId}.sub={entry.SubWawiId}";
        }

        public override void Save(DatabaseConnector unicorn, string executor, string status)
        {
            lastExecutor = executor;
            UTask.Save(unicorn, shop, GetType(), entry.Type, (int)entry.WawiId, executor, status);
        }

        public override void Delete(DatabaseConnector unicorn)
        {
            UTask.Delete(unicorn, shop, GetType(), entry.Type, (int)entry.WawiId);
        }

        /// <summary>
        /// Treats these four error codes as proof that the object is already absent from the
        /// marketplace; a null list or any other code counts as a real failure.
        /// </summary>
        private static bool Gone(List<ItemError> errors) => errors != null && errors.Any(e =>
            e.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code || e.Code == ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code ||
            e.Code == ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code || e.Code == ItemError.Artikel.Allgemeines.ShopIdNotFound.Code);

        protected override int DoWork()
        {
            var count = 0;
            // OnCreate sits inside the try, so the OnDestroy in finally runs even when OnCreate
            // throws.
            var marketplace = MarketplaceConnectors.Create(shop);
            try
            {
                marketplace.OnCreate();
                DatabaseConnector.DoWithUnicorn(unicorn =>
                {
                    Action<List<ItemError>> failed = errors => Log.Warning("could not delete {0} {1}: {2}", shop, entry.Type, entry.WawiId, errors.AsString());
                    switch (entry.Type)
                    {
                        // Any Type other than the category and variant names falls through to the
                        // article branch. A Gone failure still drops the row but is not counted,
                        // so count only holds deletions the marketplace confirmed.
                        case nameof(Kategorie):
                            var kategorie = new Kategorie { WawiId = entry.WawiId, ShopId = entry.ShopArtId };
                            marketplace.DeleteeKategorie(kategorie, ok => { UKategorie.Delete(unicorn, shop, kategorie); count++; },
                                errors => { if (Gone(errors)) UKategorie.Delete(unicorn, shop, kategorie); else failed(errors); });
                            break;
                        case nameof(VakoArtikel):
                            // The entry's WawiId names the parent article, and SubWawiId names the
                            // variant itself.
                            var vako = new VakoArtikel(new Artikel { WawiId = entry.WawiId }) { WawiId = entry.SubWawiId, ShopId = entry.ShopArtId };
                            marketplace.DeleteeVako(vako.Parent, vako, ok => { UVariant.Delete(unicorn, shop, vako); count++; },
                                errors => { if (Gone(errors)) UVariant.Delete(unicorn, shop, vako); else failed(errors); });
                            break;
                        default:
                            var artikel = new Artikel { WawiId = entry.WawiId, ShopId = entry.ShopArtId };
                            // The article number comes from the existing row; with no row it stays
                            // null.
                            artikel.ArtikelNummer = UArtikel.GetFromWawiId(unicorn, shop, artikel)?.ArtNr;
                            Action removed = () =>
                            {
                                // With ShopInsteadOfTrigger zero or above, the row is deleted; a
                                // negative value keeps the row and records success with
                                // ActionValue.None instead.
                                if (shopSettings.ShopInsteadOfTrigger >= 0)
                                    UArtikel.Delete(unicorn, shop, artikel);
                                else
                                    UArtikel.Success(unicorn, shop, artikel, string.Empty, ActionValue.None, true, "TaskDeletionQueue");
                            };
                            marketplace.DeleteeArtikel(artikel, ok => { removed(); count++; }, errors => { if (Gone(errors)) removed(); else failed(errors); });
                            break;
                    }
                    // Finish runs inside the DoWithUnicorn callback, so the connection that the
                    // result callbacks captured is still in scope then.
                    marketplace.Finish();
                });
            }
            finally
            {
                marketplace.OnDestroy();
            }
            return count;
        }
    }
}
