/*
 * Validates articles against the marketplace's rules before syncing, deletes articles on the
 * marketplace and records the outcome in the database, and defines when two sync tasks count as
 * the same. The generic Assert runs the base check and then, if that passes, the article check.
 * Items with no errors go to the caller's onValid callback; items with errors get an error record
 * written through UVariant or UArtikel, depending on the generic type. Delete hands the article to
 * the marketplace with success and error callbacks, and both of them update the database record.
 * Equals and GetHashCode let tasks for the same shop and split match when their sync types
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    ///     Basisklasse: Abgleich von plentyMarkets- mit Marktplatz-Artikeln (Item)
    /// </summary>
    public partial class TaskSyncArtikel : TaskArtikel
    {
        #region Validierung

        /// <summary>
        /// Reports an item either by calling onValid or by writing one error record, never both.
        /// Exceptions from either assertion step are caught, logged and turned into error codes.
        /// </summary>
        protected void Assert<T>(DatabaseConnector unicorn, T t, Action<T> onValid) where T : Common.Artikel
        {
            // Stays false when the attribute is missing, empty or fails to decode, so child
            // listing stays on by default.
            var articleNoVakoChildListing = false;

            if (t.FunktionsAttribute != null && t.FunktionsAttribute.ContainsKey("novakochildlisting"))
            {
                try
                {
                    if (t.FunktionsAttribute["novakochildlisting"].HasContent())
                    {
                        articleNoVakoChildListing = t.FunktionsAttribute["novakochildlisting"].DecodeBool();
                    }
                }
                catch (Exception ex)
                {
                    // A value that fails to decode is only logged, and the flag keeps its false
                    // default.
                    Log.Warning(ex.Message, Shop);
                }
            }

            // A parent with variants goes to onValid here before any assertion runs. This happens
            // when the marketplace supports variations, or emulates them and the shop forces
            // emulated vakos, and neither NoVakoChildListing nor the item's novakochildlisting
            // attribute turns child listing off. Such an item then skips the assertion below.
            if (t.VakoArtikel != null && t.VakoArtikel.Count > 0 && !(t is VakoArtikel) &&
                (marketplace.Supports(Features.Variations) ||
                 (marketplace.Supports(Features.EmulateVakos) && shopSettings.ForceEmulatedVakos)) &&
                !shopSettings.NoVakoChildListing && !articleNoVakoChildListing)
            {
                onValid(t);
                return;
            }

            // Runs only for items that take the assertion path, not for the parents returned early
            // above.
            CheckForInterruptFlag();
            ProcessUtilsSettings.CheckAndThrottleCPU();

            bool ok;
            // These start out empty so that the catch block below can append to errorCodes and the
            // error branch always has lists to write.
            List<ItemError> errors = new List<ItemError>();
            string errorMessage = string.Empty;
            List<long> errorCodes = new List<long>();

            try
            {
                // Artikel assertieren (Basisdaten)
                errors = t.Assert(marketplace.AssertBase());
                errorMessage = errors.Map(error => error.Message).Implode("; ");
                errorCodes = errors.Map(error => (long)error.Code);
                ok = true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message, Shop);

                // Setting ok to false sends the item to the error branch even though errors is
                // still empty.
                ok = false;
                errorMessage = ex.ToString();
                // The marketplace's own errors are unknown here, so one generic ErrorOnAsserting
                // code is recorded, with the exception text as the message.
                errorCodes.Add(ItemError.Sonstiges.ErrorOnAsserting.Code);
            }

            // Both conditions are needed: ok catches a thrown assertion, and errors.Count catches
            // rule failures that were returned.
            if (ok && errors.Count == 0)
            {
                // The fallback portal is set only when the item has no portal of its own, before
                // the article-level checks run.
                if (!t.PortalId.HasContent())
                {
                    ExceptionUtils.DoCatched(() => { t.PortalFallbackId = shopSettings.FallbackPortalId; });
                }

                try
                {
                    // Artikel assertieren (Artikeldaten)
                    errors = t.Assert(marketplace.AssertArtikel());
                    errorMessage = errors.Map(error => error.Message).Implode("; ");
                    errorCodes = errors.Map(error => (long)error.Code);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message, Shop);

                    errorMessage = ex.ToString();
                    errorCodes.Add(ItemError.Sonstiges.ErrorOnAsserting.Code);
                }

                if (errors.Count == 0)
                {
                    onValid(t);
                }
                else
                {
                    // The branch follows the generic type T, not the runtime type of t. For
                    // example, a VakoArtikel passed as T = Common.Artikel is recorded through
                    // UArtikel.
                    if (typeof(VakoArtikel).IsAssignableFrom(typeof(T)))
                    {
                        Common.Database.Unicorn.UVariant.Error(unicorn, marketplace.Shop, t as VakoArtikel,
                            ErrorValue.Assert,
                            errorMessage, errorCodes);

                        Log.Transaction("Assert error: variant/vako {0}", t);
                    }
                    else
                    {
                        UArtikel.Error(unicorn, marketplace.Shop, t, ErrorValue.Assert, errorMessage, errorCodes);

                        Log.Transaction("Assert error: artikel {0}", t);
                    }
                }
            }
            else
            {
                if (typeof(VakoArtikel).IsAssignableFrom(typeof(T)))
                {
                    Common.Database.Unicorn.UVariant.Error(unicorn, marketplace.Shop, t as VakoArtikel,
                        ErrorValue.Assert,
                        errorMessage, errorCodes);

                    Log.Transaction("Assert error: variant/vako {0}", t);
                }
                else
                {
                    UArtikel.Error(unicorn, marketplace.Shop, t, ErrorValue.Assert, errorMessage, errorCodes);

                    Log.Transaction("Assert error: artikel {0}", t);
                }
            }
        }

        /// <summary>
        /// Variant overload that runs only the base assertion, with no article-level step and no
        /// try/catch, so an exception from Assert reaches the caller.
        /// </summary>
        protected void Assert(DatabaseConnector unicorn, Common.Artikel artikel, VakoArtikel vakoArtikel,
            Action<VakoArtikel> onValid)
        {
            CheckForInterruptFlag();
            ProcessUtilsSettings.CheckAndThrottleCPU();

            // Artikel assertieren (Basisdaten)
            var errors = vakoArtikel.Assert(marketplace.AssertBase());
            var errorMessage = errors.Map(error => error.Message).Implode("; ");
            var errorCodes = errors.Map(error => (long)error.Code);

            if (errors.Count == 0)
            {
                onValid(vakoArtikel);
            }
            else
            {
                Common.Database.Unicorn.UVariant.Error(unicorn, marketplace.Shop, vakoArtikel,
                    ErrorValue.Assert, errorMessage,
                    errorCodes);
                
                Draderel.Common.Logging.Log.Transaction("Assert error on {0}: {1}", vakoArtikel, errorMessage);
            }
        }

        #endregion

        #region Löschen

        /// <summary>
        /// Adds the counts from both checks. For example, 3 articles and 2 variants give 5.
        /// </summary>
        private int Check(ActionValue action, bool filterUnreleased = false) => CheckScheduledArtikel(action, filterUnreleased) + CheckScheduledVakos(action, filterUnreleased);

        /// <summary>
        /// Returns true when either check finds anything. For example, 0 articles and 2 variants
        /// give 2, so the result is true.
        /// </summary>
        private bool CheckScheduled(ActionValue action, bool filterUnreleased)
        {
            var result = 0;

            // Check Artikel (SKU)
            result += CheckScheduledArtikel(action, filterUnreleased);

            // Check Variante (VariantId)
            result += CheckScheduledVakos(action, filterUnreleased);

            return result > 0;
        }

#pragma warning disable CS0618 // Typ oder Element ist veraltet
        /// <summary>
        /// The outcome is handled only in the callbacks passed to DeleteArtikel. A missing article
        /// counts as a successful deletion.
        /// </summary>
        protected void Delete(Common.Artikel artikel)
#pragma warning restore CS0618 // Typ oder Element ist veraltet
        {
            marketplace.DeleteArtikel(artikel,
                deleted =>
                {
                    // A value of ShopInsteadOfTrigger that is zero or more removes the local
                    // record. A negative value keeps the record and marks it successful with
                    // ActionValue.None.
                    if (shopSettings.ShopInsteadOfTrigger >= 0)
                    {
                        UArtikel.Delete(unicorn, marketplace.Shop, artikel);
                    }
                    else
                    {
                        UArtikel.Success(unicorn, marketplace.Shop, artikel, string.Empty, ActionValue.None, true,
                            "TaskSyncArtikel.Delete().DeleteeArtikel().OnSuccess()");
                    }
                },
                errors =>
                {
                    // Artikel existiert bereits nicht mehr (wurde bereits gelöscht) => OnSuccess()
                    if (errors != null && errors.Count > 0 &&
                        (errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code) ||
                         errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code) ||
                         errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code) ||
                         errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdNotFound.Code)))
                    {
                        // Same rule as in the success callback, so an article that is already gone
                        // ends in the same state as one deleted now.
                        if (shopSettings.ShopInsteadOfTrigger >= 0)
                        {
                            UArtikel.Delete(unicorn, marketplace.Shop, artikel);
                        }
                        else
                        {
                            UArtikel.Success(unicorn, marketplace.Shop, artikel, string.Empty, ActionValue.None, true,
                                "TaskSyncArtikel.Delete().DeleteeArtikel().OnError()");
                        }
                    }
                    else
                    {
                        // Any other error list, including a null or empty one, is handed to
                        // CouldNotDelete.
                        CouldNotDelete(artikel, errors);
                    }
                });
        }

        #endregion

        #region Equals/HashCode

        /// <summary>
        /// Needs base equality and overlapping sync types. The sync type is compared through
        /// Collides, not with ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            var otherTaskSyncArtikel = obj as TaskSyncArtikel;
            return otherTaskSyncArtikel != null && base.Equals(obj) &&
                   Collides(syncType, otherTaskSyncArtikel.SyncType);
        }

        /// <summary>
        /// Checks CollidesWith in both argument orders, so the result does not depend on which task
        /// is compared first.
        /// </summary>
        private bool Collides(SyncType a, SyncType b)
        {
            return CollidesWith(a, b) || CollidesWith(b, a);
        }

        /// <summary>
        /// Full overlaps with every sync type. For example, Full against any other type gives true,
        /// while two different types other than Full give false.
        /// </summary>
        private bool CollidesWith(SyncType a, SyncType b)
        {
            return a == b || a == SyncType.Full || b == SyncType.Full;
        }

        /// <summary>
        /// The sync type is left out of the key, so tasks that differ only in sync type hash alike.
        /// Equals needs this, because a Full task equals a task of any type.
        /// </summary>
        public override int GetHashCode()
        {
            // The key joins type name, marketplace, shop id, split modulo and split id
            // with ":".
            return new object[] {GetType().Name, shop.Marketplace, shop.Id, split.Modulo, split.Id}.Implode(
                ":").GetHashCode();
        }

        /// <summary>
        /// For a task whose sync type is Full, with split modulo 4 and id 1, this gives "&lt;type
        /// name&gt; [Full] (id % 4 = 1)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} [{1}] (id % {2} = {3})", GetType().Name, syncType, split.Modulo, split.Id);
        }

        #endregion
    }
}
