/*
 * Synchronises a single variant (VakoArtikel) and the categories of its article with a
 * marketplace, keeping the local unicorn records in step with each marketplace result. HandleVako
 * is the entry point: it resolves a stored shop id and handles Delete and no-longer-needed LazyAdd
 * early. Otherwise it loads details, applies addons and modifiers and validates the variant before
 * Next dispatches to Add or Set according to the shared syncType field. For Add and LazyAdd with
 * categories, CheckKategorien first walks each category and its parent chain, creating or updating
 * them, and Next is handed to a CountDownAction instead of being called directly. Each marketplace
 * call reports through a success and an error callback, and those callbacks write Success, Error
 * or Delete into the UArtikel, UVariant and UKategorie stores.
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
using Draderel.Wawi;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        /// <summary>
        /// Entry point for one variant. syncType, marketplace, shopSettings, unicorn and shop are
        /// instance state shared with every other method here, so they must already be set for the
        /// current shop when this runs.
        /// </summary>
        private void HandleVako(VakoArtikel vako)
        {
            if (vako == null)
            {
                Log.Warning("Could not handle vako, vakoobject was null", Shop);
                return;
            }

            // Marketplaces with full multi-variant support keep variants as article records, so
            // the stored id is looked up in UArtikel. All others, including those with
            // LimitedMultiVariants, use UVariant.
            if (marketplace.Supports(Features.MultiVariants) && !marketplace.Supports(Features.LimitedMultiVariants))
            {
                try
                {
                    // A shop id that still contains RawPrefix has not been replaced by a
                    // marketplace id yet. If a stored record exists, its ShopArtId replaces it;
                    // otherwise the prefixed id stays. Lookup exceptions are swallowed and the
                    // variant continues with its current id.
                    if (vako.ShopId.Contains(Artikel.RawPrefix) || vako.ShopId.Contains(Artikel.RawPrefix))
                    {
                        var tmp = UArtikel.GetFromWawiId(unicorn, shop, vako);
                        if (tmp != null)
                        {
                            vako.ShopId = tmp.ShopArtId;
                        }
                    }
                }
                catch
                {
                    //empty
                }
            }
            else
            {
                try
                {
                    if (vako.ShopId.Contains(Artikel.RawPrefix) || vako.ShopId.Contains(Artikel.RawPrefix))
                    {
                        var tmp = UVariant.GetFromWawiId(unicorn, shop, vako);
                        if (tmp != null)
                        {
                            vako.ShopId = tmp.ShopArtId;
                        }
                    }
                }
                catch
                {
                    //empty
                }
            }

            var jobMessage = $"HandleVako({vako})";
            Log.Verbose(jobMessage);
            SetJob(jobMessage);

            // Delete bypasses detail loading and validation entirely and returns, so the switch
            // statements below never see SyncType.Delete.
            if (syncType == SyncType.Delete)
            {
                Delete(vako);
                return;
            }

            // A lazy add is dropped when the store reports that the Add action is no longer
            // required. The store is chosen the same way as for the id lookup above, article store
            // or variant store.
            if (syncType == SyncType.LazyAdd)
            {
                if (marketplace.Supports(Features.MultiVariants) && !marketplace.Supports(Features.LimitedMultiVariants))
                {
                    if (UArtikel.ActionNotNeedetAnymore(unicorn, Shop, vako, ActionValue.Add))
                    {
                        Log.ReleaseVerbose("HandleVako()syncType == LazyAdd not needet anymore");
                        Log.Verbose("~HandleArtikel({0})", vako);
                        return;
                    }
                }
                else
                {
                    if (UVariant.ActionNotNeededAnymore(unicorn, Shop, vako, ActionValue.Add))
                    {
                        Log.ReleaseVerbose("HandleVako()syncType == LazyAdd not needet anymore");
                        Log.Verbose("~HandleArtikel({0})", vako);
                        return;
                    }
                }

            }

            // The language list starts as every marketplace language minus the shop's disallowed
            // ones; for example, supported de, en, fr with disallowed fr gives de, en. An
            // exception in either loop falls back to the marketplace's full list.
            var allowedLanguages = new List<Sprache>();
            try
            {
                foreach (var language in marketplace.SupportedLanguages)
                {
                    allowedLanguages.Add(language);
                }
                try
                {
                    foreach (var language in shopSettings.DisallowedLanguages)
                    {
                        if (allowedLanguages.Contains(language))
                        {
                            allowedLanguages.Remove(language);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message, Shop);
                    allowedLanguages = marketplace.SupportedLanguages;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e.Message, Shop);
                allowedLanguages = marketplace.SupportedLanguages;
            }

            // A null feature set becomes an empty list, so LoadVakoDetails always receives a
            // collection.
            var features = (marketplace.SupportedFeatures ?? new HashSet<Features>()).ToList();
            // FilterInactive routes the variant to the first callback when it is active and to
            // HandleInactiveVako otherwise. Inside, details are loaded with a fresh empty article
            // dictionary, then addons and modifiers are applied before Assert validates the
            // result.
            FilterInactive(vako, active =>
            {
                Log.Transaction("active => {0}", vako);
                SetJob($"{Shop.Marketplace}: Load VakoDetails for {active} on {syncType}");
                TArtikel.LoadVakoDetails(wawi, unicorn, shop, allowedLanguages, new Dictionary<long, Artikel>(), active, features, shopSettings, marketplace.MaxPicturesOnMarketplace, marketplace.SteuerRelevantesLand);
                ApplyAddons(active, false);
                ApplyModifier(active);
                Assert(unicorn, active, valid =>
                {
                    Log.Verbose("valid => {0}", valid);
                    // The check is made on the vako passed in, not on valid. When errors are still
                    // unhandled, nothing is sent and only the job message is updated.
                    if (!ErrorsHandled(unicorn, shop, vako))
                    {
                        jobMessage = $"{valid} has unhandled errors";
                        Log.Verbose(jobMessage);
                        SetJob(jobMessage);
                        return;
                    }
                    switch (syncType)
                    {
                        case SyncType.LazyAdd:
                        case SyncType.Add:
                            // Categories are checked before the variant is added, so Next becomes
                            // the action of a CountDownAction created with 0, and CheckKategorien
                            // arms it after every category has been checked. Without categories,
                            // or without category support, Next runs immediately.
                            if (marketplace.Supports(Features.Kategorien) && valid.Kategorien.Count > 0)
                            {
                                CheckKategorien(valid, new CountDownAction(0, () => Next(valid)));
                                break;
                            }
                            Next(valid);
                            break;
                        case SyncType.Variant:
                        case SyncType.Update:
                        case SyncType.Mod:
                        case SyncType.Manual:
                        case SyncType.UpdatePartial:
                        case SyncType.Full:
                            Next(valid);
                            break;
                        case SyncType.Additional:
                            Next(valid);
                            break;
                        case SyncType.Modifier:
                            Next(valid);
                            break;
                        // Any sync type not listed throws. Delete cannot arrive here because it
                        // returned earlier.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                });
            }, HandleInactiveVako);
            Log.Verbose("~HandleArtikel({0})", vako);
        }

        /// <summary>
        /// Dispatches a validated variant by syncType: both add types go to Add, every update-like
        /// type goes to Set, and Delete does nothing. The interrupt check comes first, so a
        /// cancelled task stops before any marketplace call.
        /// </summary>
        private void Next(VakoArtikel vako)
        {
            CheckForInterruptFlag();

            var jobMessage = $"Next({vako})";
            Log.Verbose(jobMessage);
            SetJob(jobMessage);
            switch (syncType)
            {
                case SyncType.LazyAdd:
                case SyncType.Add:
                    Add(vako);
                    break;
                case SyncType.Variant:
                case SyncType.Additional:
                case SyncType.Modifier:
                case SyncType.Update:
                case SyncType.Mod:
                case SyncType.Manual:
                case SyncType.UpdatePartial:
                case SyncType.Full:
                    Set(vako);
                    break;
                case SyncType.Delete:
                    break;
            }

        }

        /// <summary>
        /// Inactive variants are not sent to the marketplace; instead, a Delete action is checked
        /// against the variant store, with false as the last argument.
        /// </summary>
        private void HandleInactiveVako(VakoArtikel vako)
        {
            var jobMessage = $"inactive => {vako}";
            Log.Verbose(jobMessage);
            SetJob(jobMessage);
            UVariant.CheckAction(unicorn, shop, vako, ActionValue.Delete, false);
        }

        /// <summary>
        /// Sends a new variant under its parent. With ReplaceShopId, RawPrefix is stripped before
        /// the call and restored in the error callback, so the stored id stays prefixed until the
        /// marketplace accepts the variant.
        /// </summary>
        private void Add(VakoArtikel vako)
        {
            if (marketplace.Supports(Features.ReplaceShopId))
            {
                vako.ShopId = vako.ShopId.Replace(Artikel.RawPrefix, string.Empty);
            }

            CheckNoStockPolicyDefaultStock(vako);

            // The success callback adopts a non-null returned shop id before recording success, so
            // the variant record stores the marketplace id. A null id keeps the current one.
            marketplace.AdddVako(vako.Parent, vako, shopId =>
            {
                if (shopId != null)
                {
                    vako.ShopId = shopId;
                }
                Log.Info("Successfully addet Vako {0}", vako);
                SetJob($"Successfully addet Vako {vako}");
                UVariant.Success(unicorn, marketplace.Shop, vako);

                // When variants are also stored as articles (multi-variants, or emulated variants
                // forced by the shop settings), the parent and the variant's own article record
                // are marked successful if they are not uploaded yet. Each step has its own try,
                // so a failure on the parent still lets the variant record be written, and a
                // failure only logs a warning.
                if (marketplace.Supports(Features.MultiVariants) || (marketplace.Supports(Features.EmulateVakos) && shopSettings.ForceEmulatedVakos))
                {
                    try
                    {
                        var parent = UArtikel.GetFromWawiId(unicorn, marketplace.Shop, vako.Parent);
                        if (parent != null && !parent.IsUploaded())
                        {
                            // The parent's shop id is set to the EmulatedVakoChilds marker before
                            // its success is recorded, so the parent record carries that marker
                            // instead of a marketplace id.
                            vako.Parent.ShopId = Artikel.EmulatedVakoChilds;

                            // With DisableArtikelHashCheck the hash stays empty, so Success
                            // receives an empty string instead of a content hash.
                            var hash = string.Empty;
                            if (!marketplace.Supports(Features.DisableArtikelHashCheck))
                            {
                                hash = HashUtils.CalculateUnicornHash(vako.Parent);
                            }
                            UArtikel.Success(unicorn, marketplace.Shop, vako.Parent, hash, ActionValue.Add, true, "TaskSyncArtikel.Add().AdddVako().OnSuccess().VakoParent");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message, Shop);
                    }
                    
                    try
                    {
                        // GetOrCreate makes sure an article record exists for the variant. It is
                        // only written when not yet uploaded, so a repeated add leaves an uploaded
                        // record unchanged.
                        var artikel = UArtikel.GetOrCreate(unicorn, marketplace.Shop, vako);
                        if (artikel != null && !artikel.IsUploaded())
                        {
                            var hash = string.Empty;
                            if (!marketplace.Supports(Features.DisableArtikelHashCheck))
                            {
                                hash = HashUtils.CalculateUnicornHash(vako.Parent);
                            }
                            UArtikel.Success(unicorn, marketplace.Shop, vako, hash, ActionValue.Add, true, "TaskSyncArtikel.Add().AdddVako().OnSuccess().Vako");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message, Shop);
                    }
                }
                return;
            }, errors =>
            {
                // Re-adding the prefix marks the id as unresolved again. For example, an id
                // stripped from RawPrefix followed by 42 down to 42 goes back to RawPrefix
                // followed by 42 before the error is stored. The Contains check keeps the prefix
                // from being added twice.
                if (marketplace.Supports(Features.ReplaceShopId) &&
                    !vako.ShopId.Contains(Artikel.RawPrefix))
                {
                    vako.ShopId = $"{Artikel.RawPrefix}{vako.ShopId}";
                }
                UVariant.Error(unicorn, marketplace.Shop, vako, errors, false);
                SetJob($"Errors on adding Vako {vako}: {errors.AsString()}");
                Log.Verbose("Errors on adding Vako {0}: {1}", vako, errors.AsString());
            });
        }

        /// <summary>
        /// Updates an existing variant. Prefix handling follows Add, but the variant's pictures are
        /// loaded first, and on success the parent is updated whether or not variants are stored as
        /// articles.
        /// </summary>
        private void Set(VakoArtikel vako)
        {
            if (marketplace.Supports(Features.ReplaceShopId))
            {
                vako.ShopId = vako.ShopId.Replace(Artikel.RawPrefix, string.Empty);
            }

            LoadVakoBilder(vako);

            CheckNoStockPolicyDefaultStock(vako);

            marketplace.SettVako(vako.Parent, vako, shopId =>
            {
                if (shopId != null)
                {
                    // A returned shop id of deleted ends the callback at once, so no success is
                    // written to any store for this variant.
                    if (shopId.Equals("deleted"))
                    {
                        return;
                    }
                    vako.ShopId = shopId;
                }
                UVariant.Success(unicorn, marketplace.Shop, vako);
                Log.Info("Successfully set Vako {0}", vako);
                SetJob($"Successfully set Vako {vako}");
                try
                {
                    // The parent is recorded with an Edit action when its record exists but is not
                    // uploaded yet. This step is outside the multi-variant check below.
                    var parent = UArtikel.GetFromWawiId(unicorn, marketplace.Shop, vako.Parent);
                    if (parent != null && !parent.IsUploaded())
                    {
                        vako.Parent.ShopId = Artikel.EmulatedVakoChilds;

                        var hash = string.Empty;
                        if (!marketplace.Supports(Features.DisableArtikelHashCheck))
                        {
                            hash = HashUtils.CalculateUnicornHash(vako.Parent);
                        }
                        UArtikel.Success(unicorn, marketplace.Shop, vako.Parent, hash, ActionValue.Edit, true, "TaskSyncArtikel.Set().SettVako().VakoParent");
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e.Message, Shop);
                }

                if (marketplace.Supports(Features.MultiVariants) || (marketplace.Supports(Features.EmulateVakos) && shopSettings.ForceEmulatedVakos))
                {
                    try
                    {
                        var artikel = UArtikel.GetOrCreate(unicorn, marketplace.Shop, vako);
                        // Unlike Add, the variant's article record is written on every successful
                        // set, whether or not it was already uploaded.
                        if (artikel != null)
                        {
                            var hash = string.Empty;
                            if (!marketplace.Supports(Features.DisableArtikelHashCheck))
                            {
                                hash = HashUtils.CalculateUnicornHash(vako.Parent);
                            }
                            UArtikel.Success(unicorn, marketplace.Shop, vako, hash, ActionValue.Edit, true, "TaskSyncArtikel.Set().SettVako().Vako");
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e.Message, Shop);
                    }
                }
                return;
            }, errors =>
            {
                // Whether a VariantNotFound code is among the errors is passed to UVariant.Error
                // as its last argument, separately from the error list itself.
                var notFound = errors.Any(error => error.Code == ItemError.Artikel.Varianten.VariantNotFound.Code);
                if (marketplace.Supports(Features.ReplaceShopId)
                    && !vako.ShopId.Contains(Artikel.RawPrefix))
                {
                    vako.ShopId = $"{Artikel.RawPrefix}{vako.ShopId}";
                }


                UVariant.Error(unicorn, marketplace.Shop, vako, errors, notFound);
                SetJob($"Errors on adding Vako {vako}: {errors.AsString()}");
                Log.Verbose("Errors on adding Vako {0}: {1}", vako, errors.AsString());
            });

            
        }

        /// <summary>
        /// Removes a variant from the marketplace. The error callback hands everything to
        /// CouldNotDelete. On success, the variant record is deleted before any article or parent
        /// record is touched.
        /// </summary>
        private void Delete(VakoArtikel vako)
        {

            if (marketplace.Supports(Features.ReplaceShopId))
            {
                vako.ShopId = vako.ShopId.Replace(Artikel.RawPrefix, string.Empty);
            }

            marketplace.DeleteeVako(vako.Parent, vako, ignore =>
            {
                UVariant.Delete(unicorn, marketplace.Shop, vako);

                if (marketplace.Supports(Features.MultiVariants) || (marketplace.Supports(Features.EmulateVakos) && shopSettings.ForceEmulatedVakos))
                {
                    // With a negative ShopInsteadOfTrigger, the variant's article record is kept
                    // and marked Success with ActionValue.None and an empty hash; otherwise that
                    // record is deleted.
                    if (shopSettings.ShopInsteadOfTrigger < 0)
                    {
                        UArtikel.Success(unicorn, marketplace.Shop, vako, string.Empty, ActionValue.None, true, "TaskSyncArtikel.Delete().DeleteeVako().OnSuccess()");
                    }
                    else
                    {
                        UArtikel.Delete(unicorn, marketplace.Shop, vako);
                    }
                }
                // When no variant of the parent is left with status Unavailable or Available, the
                // parent's own variant record is deleted too; for example, deleting the only
                // remaining variant leaves a count of 0 and triggers this.
                if (UVariant.Count(unicorn, marketplace.Shop, vako.Parent, StatusValue.Unavailable, StatusValue.Available) == 0)
                {
                    UVariant.Delete(unicorn, marketplace.Shop, vako.Parent);
                }
                Log.Info("Successfully deleted Vako {0}", vako);
                SetJob($"Successfully deleted Vako {vako}");
                return;
            }, error =>
            {
                CouldNotDelete(vako, error);
                return;
            });
        }

        /// <summary>
        /// Creates all categories that are connected to the artikel
        /// </summary>
        private void CheckKategorien(Artikel artikel, CountDownAction countDownAction)
        {
            // Categories are checked in list order, with an interrupt check and CPU throttling
            // before each one. Arm is called only after the loop, once every CheckKategorie call
            // has made its CountUp calls.
            var jobMessage = $"CheckKategorien({artikel})";
            Log.Verbose(jobMessage);
            SetJob(jobMessage);
            foreach (var kategorie in artikel.Kategorien)
            {
                CheckForInterruptFlag();
                ProcessUtilsSettings.CheckAndThrottleCPU();
                CheckKategorie(kategorie, countDownAction);
            }
            countDownAction.Arm();
        }

        /// <summary>
        /// Filters and checks the Kategorie and its ObersKategorie
        /// </summary>
        private void CheckKategorie(Kategorie kategorie, CountDownAction countDownAction)
        {
            // A category with unhandled stored errors is skipped together with its parent chain,
            // and nothing is counted for it.
            if (!ErrorsHandled(unicorn, shop, kategorie))
            {
                Log.Warning("{0} has unhandled errors", Shop, kategorie);
                return;
            }
            SetJob($"{Shop.Marketplace}: Check kategorie {kategorie}");
            CheckForInterruptFlag();
            ProcessUtilsSettings.CheckAndThrottleCPU();
            // Parents are checked before the category itself, recursively up the chain. This way,
            // a parent handled here already has its stored record when the child looks up its
            // parent's shop id below.
            if (kategorie.OberKategorie != null)
            {
                // With a root category configured, an inactive child clears the user value of its
                // parent's MultiAktiv before the parent is checked, so the parent is filtered with
                // that value.
                if (shopSettings.RootKategorie > 0 && !kategorie.Aktiv)
                {
                    kategorie.OberKategorie.MultiAktiv.ValueUser = false;
                }
                CheckKategorie(kategorie.OberKategorie, countDownAction);
            }
            FilterInactiveKategorien(kategorie, active =>
            {
                Assert(active, valid =>
                {
                    // Filter answers through two callbacks, add and change. Only add, change and
                    // the inactive delete below make marketplace calls.
                    UKategorie.Filter(unicorn, marketplace.Shop, valid, add =>
                    {
                        // Before creating, the marketplace is asked whether the category already
                        // exists. If it does, its shop id is adopted and success is stored without
                        // any count.
                        var co = marketplace.GetKategorie(kategorie);
                        if (co != null)
                        {
                            kategorie.ShopId = co.ShopId;
                            UKategorie.Success(unicorn, marketplace.Shop, kategorie);
                        }
                        else
                        {
                            // CountUp happens before the add call, and each callback calls
                            // CountDown, with true on success and false on error.
                            countDownAction.CountUp();
                            var missing = true;
                            if (add.OberKategorie != null)
                            {
                                // The parent's shop id is taken from its stored record, and only
                                // when that record has status Available, so the add is sent under
                                // the parent's marketplace id.
                                var unicornKategorie = UKategorie.GetFromWawiId(unicorn, Shop, add.OberKategorie, StatusValue.Available);
                                if (unicornKategorie != null)
                                {
                                    add.OberKategorie.ShopId = unicornKategorie.ShopKatId;
                                }
                            }
                            
                            SetJob($"{Shop.Marketplace}: Add Kategorie {add}");
                            marketplace.AdddKategorie(add, shopId =>
                            {
                                if (shopId != null)
                                {
                                    kategorie.ShopId = shopId;
                                }
                                UKategorie.Success(unicorn, marketplace.Shop, kategorie);
                                countDownAction.CountDown(true);
                                missing = false;
                            }, errors =>
                            {
                                // Errors that include CategoryTryLaterAgain store nothing.
                                // Otherwise the marketplace is queried again: a found category is
                                // stored as a success, and a missing one is stored as an error
                                // with all error codes.
                                if (errors.All(error => error.Code != ItemError.Kategorien.CategoryTryLaterAgain.Code))
                                {
                                    var tmp = marketplace.GetKategorie(kategorie);
                                    if (tmp != null)
                                    {
                                        kategorie.ShopId = tmp.ShopId;
                                        UKategorie.Success(unicorn, marketplace.Shop, kategorie);
                                    }
                                    else
                                    {
                                        var intErrors = new List<long>();
                                        foreach (var itemError in errors)
                                        {
                                            intErrors.Add(itemError.Code);
                                        }
                                        UKategorie.Error(unicorn, marketplace.Shop, kategorie, ErrorValue.NotTriggered, errors.AsString(), intErrors);
                                    }
                                }
                                countDownAction.CountDown(false);
                                missing = false;
                            });
                            // Either callback clears missing. If neither has run by the time
                            // AdddKategorie returns, a warning is logged that the add gave no
                            // result.
                            if (missing)
                            {
                                Log.Warning("AdddKategorie {0} has no result", Shop, add);
                            }
                        }
                    }, change =>
                    {
                        // A change is only sent when UpdateFromWawiId returns true; otherwise
                        // nothing is counted or sent.
                        if (UKategorie.UpdateFromWawiId(unicorn, marketplace.Shop, change))
                        {
                            var missing = true;
                            countDownAction.CountUp();
                            SetJob($"{Shop.Marketplace}: Set Kategorie {change}");
                            marketplace.SettKategorie(change, shopId =>
                            {
                                if (shopId != null)
                                {
                                    kategorie.ShopId = shopId;
                                }
                                UKategorie.Success(unicorn, marketplace.Shop, kategorie);
                                countDownAction.CountDown(true);
                                missing = false;
                            }, errors =>
                            {
                                var intErrors = new List<long>();

                                foreach (var itemError in errors)
                                {
                                    intErrors.Add(itemError.Code);
                                }

                                // Whether CategoryNotFound is among the errors is passed to
                                // UKategorie.Error as its last argument, alongside the full list
                                // of codes.
                                var notFound = errors.Any(error =>
                                    error.Code == ItemError.Kategorien.CategoryNotFound.Code);
                                UKategorie.Error(unicorn, marketplace.Shop, kategorie,
                                    ErrorValue.NotTriggered, errors.AsString(), intErrors,
                                    notFound);
                                countDownAction.CountDown(false);
                                missing = false;
                            });
                            if (missing)
                            {
                                Log.Warning("SettKategorie {0} has no result", Shop, change);
                            }
                        }
                    });
                });
            }, inactive =>
            {
                // An inactive category is deleted from the marketplace only when UpdateFromWawiId
                // returns true. This path makes no CountUp or CountDown calls.
                if (UKategorie.UpdateFromWawiId(unicorn, marketplace.Shop, inactive))
                {
                    SetJob($"{Shop.Marketplace}: Delete Kategorie {inactive}");
                    marketplace.DeleteeKategorie(inactive, ignored =>
                    {
                        UKategorie.Delete(unicorn, marketplace.Shop, kategorie);
                    }, errors =>
                    {
                        // CategoryNotFound is treated as already deleted, so the stored record is
                        // removed; any other error goes to CouldNotDelete.
                        if (errors.Any(error => error.Code == ItemError.Kategorien.CategoryNotFound.Code))
                        {
                            UKategorie.Delete(unicorn, marketplace.Shop, kategorie);
                        }
                        else
                        {
                            CouldNotDelete(kategorie, errors);
                        }
                    });
                }
            });
        }
    }
}
