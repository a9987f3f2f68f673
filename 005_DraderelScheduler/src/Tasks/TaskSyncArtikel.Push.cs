/*
 * All three send paths go through Push, which hands the article to a marketplace send delegate
 * together with a success callback and an error callback. On success the returned shop id and the
 * article's hash are stored in unicorn. Full pushes then send the article's dependent data, while
 * the quick update stops there. While the marketplace supports ReplaceShopId, the raw prefix is
 * stripped from the shop id before sending and put back on error, so a failed article stays marked
 * until a push succeeds.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        // Sends the article itself; once the marketplace took it, its categories, attributes,
        // cross-sellings, pictures and variants follow (the quick update sends stock and price only).
        private void AddArtikel(Artikel artikel, ActionValue action) => Push(artikel, action, marketplace.AddArtikel, true, "Added");

        private void SetArtikel(Artikel artikel, ActionValue action) => Push(artikel, action, marketplace.SetArtikel, true, "Updated");

        private void SetArtikelQuick(Artikel artikel, ActionValue action) => Push(artikel, action, marketplace.SetArtikelQuick, false, "Quick updated");

        /// <summary>
        /// `rest` picks whether categories, attributes, cross-sellings, pictures and variants
        /// follow a successful send; `done` is the verb used in the logs and the job text.
        /// </summary>
        private void Push(Artikel artikel, ActionValue action, Action<Artikel, Action<string>, Action<List<ItemError>>> send, bool rest, string done)
        {
            CheckForInterruptFlag();
            if (marketplace.Supports(Features.ReplaceShopId) && artikel.ShopId != null)
            {
                artikel.ShopId = artikel.ShopId.Replace(Artikel.RawPrefix, string.Empty);
            }

            // Runs before sending, so whatever it changes on the article is part of what the
            // marketplace receives.
            CheckNoStockPolicyDefaultStock(artikel);

            send(artikel, shopId =>
            {
                // A null id from the marketplace keeps the shop id the article already had.
                if (shopId != null)
                {
                    artikel.ShopId = shopId;
                }

                // When the hash check is disabled, an empty hash is stored instead of the computed
                // one.
                var hash = marketplace.Supports(Features.DisableArtikelHashCheck) ? string.Empty : HashUtils.CalculateUnicornHash(artikel);
                UArtikel.Success(unicorn, marketplace.Shop, artikel, hash, action, true, $"TaskSyncArtikel.Push({done})");
                Log.Info("Successfully {0} {1}", done, artikel);
                SetJob($"Successfully {done} {artikel}");
                // Quick updates end here with only stock and price recorded.
                if (!rest)
                {
                    return;
                }

                CheckKategorieLink(artikel);
                CheckAttribute(artikel);
                CheckCrossselling(artikel);
                // Loaded before the picture check walks the list: loading them inside its loop clears the list it walks.
                LoadArtikelBilder(artikel);
                CheckArtikelBilder(artikel, 0);
                if (artikel.IsVakoParent)
                {
                    CheckVakos(artikel, action);
                }
            }, errors =>
            {
                // The Contains check keeps repeated failures from stacking the prefix: "123"
                // becomes the prefix plus "123", and a second failure leaves it as it is.
                if (marketplace.Supports(Features.ReplaceShopId) && artikel.ShopId != null && !artikel.ShopId.Contains(Artikel.RawPrefix))
                {
                    artikel.ShopId = $"{Artikel.RawPrefix}{artikel.ShopId}";
                }

                UArtikel.Error(unicorn, marketplace.Shop, artikel, errors);
                SetJob($"Errors on {done} {artikel}: {errors.AsString()}");
                Log.Verbose("Errors on {0} {1}: {2}", done, artikel, errors.AsString());
            });
        }
    }
}
