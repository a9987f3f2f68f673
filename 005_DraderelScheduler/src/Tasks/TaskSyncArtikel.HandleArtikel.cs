/*
 * Runs the per-article step of an article sync for one shop and marketplace. Depending on the
 * task's syncType, an article is deleted, sent to the inactive path, or loaded, enriched,
 * validated and then added, updated or quick-updated. HandleArtikel chains callbacks:
 * FilterInactive picks either the active branch or HandleInactiveArtikel. The active branch loads
 * variation details, addons and modifiers, then Assert and ErrorsHandled decide whether Next runs,
 * in some cases after CheckKategorien. Next decides whether a variation parent goes through
 * CheckVakos or is handled as a single article. The picture, default-stock and stock-tier
 * (Bestandsstaffelung) helpers read shop and application settings and change the article in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// The TaskSyncArtikel class.
    /// </summary>
    public partial class TaskSyncArtikel : TaskArtikel
    {
        /// <summary>
        /// Handle Article
        /// </summary>
        /// <param name="artikel">
        /// The Article
        /// </param>
        /// <param name="action">
        /// The Action.
        /// </param>
        private void HandleArtikel(Artikel artikel, ActionValue action)
        {
            // A null article is only logged as a warning for the shop, and nothing else is done or
            // thrown.
            if (artikel == null)
            {
                Log.Warning("Could not handle article, articleobject was null", this.Shop);
                return;
            }

            string jobMessage = $"HandleArtikel({artikel})";
            Log.Verbose(jobMessage);
            this.SetJob(jobMessage);

            // Both delete sync types skip all loading and validation and go straight to Delete.
            // Because of this return, the QuickDelete case further down is never reached.
            if (this.syncType == SyncType.QuickDelete || this.syncType == SyncType.Delete)
            {
                jobMessage = $"HandleArtikel QuickDelete ({artikel})";
                Log.ReleaseVerbose(jobMessage);
                this.SetJob(jobMessage);
                this.Delete(artikel);
                return;
            }

            // An article with no categories takes its parent's category list, but only when the
            // parent has a positive WawiId. Otherwise the list stays null or empty, and the
            // category check later is skipped.
            if (artikel.Kategorien == null || artikel.Kategorien.Count == 0)
            {
                if (artikel.Parent?.WawiId > 0)
                {
                    artikel.Kategorien = artikel.Parent.Kategorien;
                }
            }

            // The allowed languages are the marketplace's supported languages minus the shop's
            // disallowed ones. The list is built as a separate list so that removing languages
            // does not touch the marketplace's own collection.
            List<Sprache> allowedLanguages = new List<Sprache>();
            try
            {
                foreach (Sprache sprache in this.marketplace.SupportedLanguages)
                {
                    allowedLanguages.Add(sprache);
                }

                try
                {
                    foreach (Sprache sprache in this.shopSettings.DisallowedLanguages)
                    {
                        if (allowedLanguages.Contains(sprache))
                        {
                            allowedLanguages.Remove(sprache);
                        }
                    }
                }
                catch (Exception exx)
                {
                    Log.Warning(exx.Message, this.Shop);
                    // If filtering fails, the step falls back to every supported language. This
                    // assigns the marketplace's own list rather than a filtered one.
                    allowedLanguages = this.marketplace.SupportedLanguages;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message, this.Shop);
                allowedLanguages = this.marketplace.SupportedLanguages;
            }

            // A marketplace with no feature set counts as supporting nothing, so the later feature
            // checks see an empty list instead of null.
            List<Features> features = (this.marketplace.SupportedFeatures ?? new HashSet<Features>()).ToList();

            // FilterInactive takes two continuations. The lambda below handles an active article,
            // and HandleInactiveArtikel handles an inactive one. All further work for this article
            // happens inside these callbacks.
            this.FilterInactive(
                artikel,
                active =>
                    {
                        Log.Transaction("active => {0}", artikel);
                        this.SetJob($"{this.Shop.Marketplace}: Load VakoDetails for {active} on {action}");
                        // Variation details are loaded with a new, empty dictionary on each call,
                        // so nothing cached from other articles is passed in. The picture limit
                        // and tax-relevant country come from the marketplace.
                        TArtikel.LoadVakoDetails(
                            this.wawi,
                            this.unicorn,
                            this.shop,
                            allowedLanguages,
                            new Dictionary<long, Artikel>(),
                            active,
                            features,
                            this.shopSettings,
                            this.marketplace.MaxPicturesOnMarketplace,
                            this.marketplace.SteuerRelevantesLand);
                        
                        // Addon and modifier failures are logged and swallowed one by one. A
                        // broken addon does not stop the modifiers, and neither stops validation.
                        try
                        {
                            this.SetJob($"{this.Shop.Marketplace}: Apply Addons for {active} on {action}");
                            this.ApplyAddons(active, false);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex);
                        }

                        try
                        {
                            this.SetJob($"{this.Shop.Marketplace}: Load Modifier for {active} on {action}");
                            this.ApplyModifier(active);
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex);
                        }

                        if (active.VakoArtikel != null)
                        {
                            // Modifiers are applied to each variation child except those whose
                            // WawiId is 0 or -1. Each child has its own try block, so one failing
                            // child does not skip the rest.
                            foreach (VakoArtikel vakoArtikel in from a in active.VakoArtikel where a.WawiId != -1 && a.WawiId != 0 select a)
                            {
                                try
                                {
                                    this.SetJob($"{this.Shop.Marketplace}: Load Modifier (VaKo) for {vakoArtikel} on {action}");
                                    this.ApplyModifier(vakoArtikel);
                                }
                                catch (Exception ex)
                                {
                                    Log.Error(ex);
                                }
                            }
                        }

                        // Assert checks the original artikel, not the active object handed to this
                        // lambda, and runs the valid callback only for an article it accepts.
                        this.Assert(
                            this.unicorn,
                            artikel,
                            valid =>
                                {
                                    Log.Transaction("valid => {0}", artikel);
                                    // Unhandled errors end processing here. The article's state is
                                    // only rechecked and stored through UArtikel, and Next is not
                                    // called.
                                    if (!this.ErrorsHandled(this.unicorn, this.shop, artikel))
                                    {
                                        Log.Transaction("{0} has unhandled errors", artikel);
                                        UArtikel.CheckAndSetState(this.unicorn, this.Shop, artikel);
                                        return;
                                    }

                                    // Every listed sync type continues to Next. Sync types not
                                    // listed here do nothing at this point.
                                    switch (this.syncType)
                                    {
                                        case SyncType.Artikel:
                                        case SyncType.Add:
                                        case SyncType.Update:
                                        case SyncType.Mod:
                                        case SyncType.Manual:
                                        case SyncType.UpdatePartial:
                                        case SyncType.Big:
                                        case SyncType.Full:
                                        case SyncType.Quick:
                                        {
                                            // Categories are checked first only when the
                                            // marketplace supports categories and the article has
                                            // at least one. Next is then run as the continuation
                                            // of the CountDownAction started at 0. Otherwise Next
                                            // is called directly.
                                            if (this.marketplace.Supports(Features.Kategorie) && artikel.Kategorien.Count > 0)
                                            {
                                                this.CheckKategorien(artikel, new CountDownAction(0, () => { this.Next(artikel, action); }));
                                            }
                                            else
                                            {
                                                this.Next(artikel, action);
                                            }
                                        }
                                            break;
                                        case SyncType.QuickDelete:
                                            throw new ArgumentOutOfRangeException();
                                    }
                                });
                    },
                this.HandleInactiveArtikel);

            Log.Verbose("~HandleArtikel({0})", artikel);
        }

        /// <summary>
        /// Loads ArtikelBild from database.
        /// </summary>
        /// <param name="artikel">
        /// The artikel.
        /// </param>
        public void LoadArtikelBilder(Artikel artikel)
        {
            // PicturesLoaded makes repeat calls return at once. It is set only at the very end, so
            // an exception thrown midway leaves the flag false and the next call starts over.
            if (artikel.PicturesLoaded)
            {
                return;
            }

            bool threads = true;

            this.SetJob($"clear invalid pictures for Artikel: {artikel}");
            // Pictures without a positive WawiId are dropped from the article and from every
            // variation child before any image data is loaded.
            artikel.ArtikelBilder.RemoveAll(b => b.WawiId <= 0);

            if (artikel.VakoArtikel != null)
            {
                if (threads)
                {
                    artikel.VakoArtikel.ForEach(vakoArtikel =>
                    {
                        this.SetJob($"clear invalid pictures for Artikel: {artikel} - VakoArtikel {vakoArtikel}");
                        vakoArtikel.ArtikelBilder.RemoveAll(b => b.WawiId <= 0);
                    });
                }
                else
                {
                    foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel)
                    {
                        this.SetJob($"clear invalid pictures for Artikel: {artikel} - VakoArtikel {vakoArtikel}");
                        vakoArtikel.ArtikelBilder.RemoveAll(b => b.WawiId <= 0);
                    }
                }
            }

            this.SetJob($"Load ArtikelBilder for Artikel: {artikel}");

            // Both flags are read once and passed to every LoadImageData call, so each picture is
            // loaded with the same upload and transparency settings.
            bool supportsImageUpload = this.marketplace.Supports(Features.ImageUpload);
            bool removeTransparency = this.shopSettings.RemoveTransparency;

            if (threads)
            {
                // List<T>.ForEach calls the action for each picture in list order on the current
                // thread.
                artikel.ArtikelBilder.ForEach(artikelBild =>
                {
                    this.SetJob($"Load ArtikelBild {artikelBild.WawiId} for Artikel: {artikel}");
                    TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                });
            }
            else
            {
                foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                {
                    this.SetJob($"Load ArtikelBild {artikelBild.WawiId} for Artikel: {artikel}");
                    TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                }
            }

            if (artikel.VakoArtikel != null)
            {
                if (threads)
                {
                    artikel.VakoArtikel.ForEach(vakoArtikel =>
                    {
                        this.SetJob($"Load ArtikelBilder for Artikel: {vakoArtikel} - VakoArtikel");
                        vakoArtikel.ArtikelBilder.ForEach(artikelBild =>
                        {
                            this.SetJob($"Load ArtikelBild {artikelBild.WawiId} for Artikel: {artikel} - VakoArtikel: {vakoArtikel}");
                            TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                        });
                    });
                }
                else
                {
                    foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel)
                    {
                        this.SetJob($"Load ArtikelBilder for Artikel: {vakoArtikel} - VakoArtikel");
                        foreach (ArtikelBild artikelBild in vakoArtikel.ArtikelBilder)
                        {
                            this.SetJob($"Load ArtikelBild {artikelBild.WawiId} for Artikel: {artikel} - VakoArtikel: {vakoArtikel}");
                            TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                        }
                    }
                }
            }

            try
            {
                if (this.applicationSettings.SortImages)
                {
                    this.SetJob($"Sort ArtikelBilder for Artikel: {artikel}");
                    // Sorting replaces the article's list with the list SortImages returns. Errors
                    // are caught by DoCatched and by the surrounding InvalidOperationException
                    // handler, and the unsorted list is then kept.
                    ExceptionUtils.DoCatched(() => { artikel.ArtikelBilder = TArtikelBildContent.SortImages(this.wawi, this.Shop, this.shopSettings, artikel.ArtikelBilder, artikel); }, false, Log.LogLevel.Release);
                }
            }
            catch (InvalidOperationException)
            {
            }

            try
            {
                // Pictures are grouped by WawiId so that duplicates of one picture can be merged
                // into a single entry. Pictures without a positive WawiId are left out of the
                // result.
                Dictionary<long, List<ArtikelBild>> dict = new Dictionary<long, List<ArtikelBild>>();
                foreach (ArtikelBild artikelBild in artikel.ArtikelBilder)
                {
                    if (artikelBild.WawiId > 0)
                    {
                        if (!dict.ContainsKey(artikelBild.WawiId))
                        {
                            dict[artikelBild.WawiId] = new List<ArtikelBild>();
                        }

                        dict[artikelBild.WawiId].Add(artikelBild);
                    }
                }

                {
                    List<ArtikelBild> newArtikelBild = new List<ArtikelBild>();
                    foreach (KeyValuePair<long, List<ArtikelBild>> pair in dict)
                    {
                        // The first picture in each group is kept. Later duplicates only fill its
                        // empty Url, Hash or Image. For example, two pictures with WawiId 7, the
                        // first with only a Url and the second with a Hash and image bytes, become
                        // one picture with all three.
                        ArtikelBild firstArtikelBild = null;
                        foreach (ArtikelBild artikelBild in pair.Value)
                        {
                            if (firstArtikelBild == null)
                            {
                                firstArtikelBild = artikelBild;
                            }
                            else
                            {
                                if (!firstArtikelBild.Url.HasContent() && artikelBild.Url.HasContent())
                                {
                                    firstArtikelBild.Url = artikelBild.Url;
                                }

                                if (!firstArtikelBild.Hash.HasContent() && artikelBild.Hash.HasContent())
                                {
                                    firstArtikelBild.Hash = artikelBild.Hash;
                                }

                                if (firstArtikelBild.Image == null || firstArtikelBild.Image.Length == 0)
                                {
                                    if (artikelBild.Image != null && artikelBild.Image.Length > 0)
                                    {
                                        firstArtikelBild.Image = artikelBild.Image;
                                    }
                                }
                            }
                        }

                        if (firstArtikelBild != null)
                        {
                            // A merged picture is kept only if it has a Url or non-empty image
                            // bytes. A picture with only a Hash is dropped.
                            if (firstArtikelBild.Url.HasContent() || (firstArtikelBild.Image != null && firstArtikelBild.Image.Length > 0))
                            {
                                newArtikelBild.Add(firstArtikelBild);
                            }
                        }
                    }

                    // The article's list is replaced only when at least one picture survives the
                    // merge. If none does, the earlier list, duplicates included, stays on the
                    // article.
                    if (newArtikelBild.Count > 0)
                    {
                        artikel.ArtikelBilder.Clear();
                        artikel.ArtikelBilder = null;
                        artikel.ArtikelBilder = new List<ArtikelBild>();
                        artikel.ArtikelBilder = newArtikelBild;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message, this.Shop);
            }

            try
            {
                // Variation children are sorted after the parent's merge, and each child is sorted
                // on its own. An InvalidOperationException for one child is swallowed, and the
                // remaining children are still sorted.
                if (this.applicationSettings.SortImages)
                {
                    ExceptionUtils.DoCatched(
                        () =>
                            {
                                artikel.VakoArtikel.ForEach(vakoArtikel =>
                                    {
                                        try
                                        {
                                            this.SetJob($"Sort ArtikelBilder for Artikel: {artikel} - VakoArtikel: {vakoArtikel}");
                                            List<ArtikelBild> sortedBilder = TArtikelBildContent.SortImages(this.wawi, this.Shop, this.shopSettings, vakoArtikel.ArtikelBilder, vakoArtikel);

                                            // The child's existing list object is cleared and
                                            // refilled with the sorted pictures instead of being
                                            // replaced, so the child keeps the same list instance.
                                            vakoArtikel.ArtikelBilder.Clear();
                                            vakoArtikel.ArtikelBilder.AddRange(sortedBilder);
                                        }
                                        catch (InvalidOperationException)
                                        {
                                        }
                                    });
                            },
                        false,
                        Log.LogLevel.Release);
                }
            }
            catch (InvalidOperationException)
            {
            }

            // The flag is set only after loading, sorting and merging have all run.
            artikel.PicturesLoaded = true;
        }

        /// <summary>
        /// Loads image data for a single variation child and sorts it when SortImages is enabled.
        /// It has its own PicturesLoaded guard. Unlike LoadArtikelBilder, it neither drops pictures
        /// with a non-positive WawiId nor merges duplicates.
        /// </summary>
        private void LoadVakoBilder(VakoArtikel vako)
        {
            if (vako.PicturesLoaded)
            {
                return;
            }

            bool threads = true;

            this.SetJob($"Load VakoArtikelBilder for VakoArtikel: {vako}");

            bool supportsImageUpload = this.marketplace.Supports(Features.ImageUpload);
            bool removeTransparency = this.shopSettings.RemoveTransparency;

            if (threads)
            {
                vako.ArtikelBilder.ForEach(artikelBild =>
                {
                    this.SetJob($"Load VakoArtikelBilder {artikelBild.WawiId} for VakoArtikel: {vako}");
                    TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                });
            }
            else
            {
                foreach (ArtikelBild artikelBild in vako.ArtikelBilder)
                {
                    this.SetJob($"Load VakoArtikelBilder {artikelBild.WawiId} for VakoArtikel: {vako}");
                    TArtikelBildContent.LoadImageData(this.wawi, this.Shop, artikelBild, supportsImageUpload, removeTransparency);
                }
            }

            if (this.applicationSettings.SortImages)
            {
                this.SetJob($"Sort VakoArtikelBilder for VakoArtikel: {vako}");
                ExceptionUtils.DoCatched(() => { vako.ArtikelBilder = TArtikelBildContent.SortImages(this.wawi, this.Shop, this.shopSettings, vako.ArtikelBilder, vako); }, false, Log.LogLevel.Release);
            }

            vako.PicturesLoaded = true;
        }

        /// <summary>
        /// Called by FilterInactive for inactive articles. In a Delete sync the article is deleted.
        /// In every other sync, a Delete action is recorded through UArtikel.CheckAction, and the
        /// categories are then checked.
        /// </summary>
        private void HandleInactiveArtikel(Artikel artikel)
        {
            if (this.syncType == SyncType.Delete)
            {
                this.Delete(artikel);
                return;
            }

            string jobMessage = $"inactive => {artikel}";
            Log.Transaction(jobMessage);
            this.SetJob(jobMessage);
            // The boolean before true in this call holds only for a variation parent with
            // ShopInsteadOfTrigger above 0 and no HideInvalidVako support. It also needs either
            // SimpleProducts, or EmulatedVariationsIfNotSupported together with
            // ForceEmulatedVakos, because && binds tighter than ||.
            UArtikel.CheckAction(
                this.unicorn,
                this.shop,
                artikel,
                false,
                ActionValue.Delete,
                this.shopSettings.ShopInsteadOfTrigger > 0,
                artikel.IsVako && this.shopSettings.ShopInsteadOfTrigger > 0 && (this.marketplace.Supports(Features.SimpleProducts) || this.marketplace.Supports(Features.EmulatedVariationsIfNotSupported) && this.shopSettings.ForceEmulatedVakos) && !this.marketplace.Supports(Features.HideInvalidVako),
                true,
                null,
                "TaskSyncArtikel.HandleInactiveArtikel",
                true,
                false);
            
            // The CountDownAction continuation only does extra work for variation parents. Other
            // articles finish after the category check.
            this.CheckKategorien(
                artikel,
                new CountDownAction(
                    0,
                    () =>
                        {
                            if (artikel.IsVako)
                            {
                                // By operator precedence, emulated variations count here only when
                                // ForceEmulatedVakos is set. This is the opposite of the condition
                                // in Next, where ForceEmulatedVakos turns that route off.
                                if (this.marketplace.Supports(Features.Variations) || this.marketplace.Supports(Features.SimpleProducts) || this.marketplace.Supports(Features.EmulatedVariationsIfNotSupported) && this.shopSettings.ForceEmulatedVakos)
                                {
                                    if (!this.marketplace.Supports(Features.HideInvalidVako))
                                    {
                                        jobMessage = $"Parent vako: artikel {artikel}";
                                        Log.Transaction(jobMessage);
                                        this.SetJob(jobMessage);
                                        // The parent itself is marked successful, and its children
                                        // are then processed through CheckVakos with a Delete
                                        // action.
                                        UArtikel.Success(
                                            this.unicorn,
                                            this.marketplace.Shop,
                                            artikel,
                                            string.Empty,
                                            ActionValue.Success,
                                            true,
                                            "TaskSyncArtikel.HandleInactiveArtikel().CheckKategorien()");

                                        this.CheckVakos(artikel, ActionValue.Delete);
                                        return;
                                    }
                                }
                            }
                        }));
        }

        /// <summary>
        /// The next step after article asserted.
        /// </summary>
        /// <param name="artikel">
        /// The Artikel.
        /// </param>
        /// <param name="action">
        /// The action.
        /// </param>
        private void Next(Artikel artikel, ActionValue action)
        {
            string jobMessage = $"Next({artikel}){(artikel.IsVako ? "IsVaKo" : string.Empty)}";
            Log.Verbose(jobMessage);
            this.SetJob(jobMessage);

            if (artikel.IsVako)
            {
                Log.Verbose("IsVako: {0}", artikel);
            }

            // The article's novakochildlisting function attribute can turn child listing off for
            // this article only. A value that fails to decode is logged, and the flag then stays
            // false.
            bool novakochildlisting = false;
            if (artikel.FunktionsAttribute != null)
            {
                if (artikel.FunktionsAttribute.ContainsKey("novakochildlisting"))
                {
                    try
                    {
                        if (artikel.FunktionsAttribute["novakochildlisting"].HasContent())
                        {
                            novakochildlisting = artikel.FunktionsAttribute["novakochildlisting"].DecodeBool();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message, this.Shop);
                    }
                }
            }

            if (artikel.IsVako)
            {
                // && binds tighter than ||, so this reads: Variations, or SimpleProducts or
                // EmulatedVariationsIfNotSupported without ForceEmulatedVakos. For example, a
                // marketplace with only SimpleProducts and ForceEmulatedVakos set fails this test,
                // and the parent is handled as a normal article below.
                if (this.marketplace.Supports(Features.Variations)
                    || (this.marketplace.Supports(Features.SimpleProducts)
                    || this.marketplace.Supports(Features.EmulatedVariationsIfNotSupported)) && !this.shopSettings.ForceEmulatedVakos)
                {
                    // The parent goes through CheckVakos unless the marketplace hides invalid
                    // variations, or child listing is turned off by the shop setting or by the
                    // article attribute.
                    if (!this.marketplace.Supports(Features.HideInvalidVako) && !this.shopSettings.NoVakoChildListing && !novakochildlisting)
                    {
                        Log.Transaction("Parent vako: artikel {0}", artikel);
                        // The parent is marked successful before its children are handled, and the
                        // method returns without adding or updating the parent as an article.
                        UArtikel.Success(
                            this.unicorn,
                            this.marketplace.Shop,
                            artikel,
                            string.Empty,
                            ActionValue.Success,
                            true,
                            "TaskSyncArtikel.Next()");

                        this.CheckVakos(artikel, action);
                        return;
                    }
                }
            }

            // article
            double ms;
            // The sync type chooses a full add, a full update or a quick update. Profiler measures
            // the time of each call, and that time is logged and shown in the job text.
            switch (this.syncType)
            {
                case SyncType.Artikel:
                case SyncType.Add:
                    ms = Profiler.Profile(() => { this.AddArtikel(artikel, action); }).TotalMilliseconds;
                    Log.Info("{0}: Added {1} in {2} ms", this.Shop.Marketplace, artikel, ms);
                    this.SetJob($"{this.Shop.Marketplace}: Added {artikel} in {ms} ms");
                    break;
                case SyncType.Full:
                case SyncType.Update:
                case SyncType.Mod:
                case SyncType.Manual:
                    ms = Profiler.Profile(() => { this.SetArtikel(artikel, action); }).TotalMilliseconds;
                    Log.Info("{0}: Updated {1} in {2} ms", this.Shop.Marketplace, artikel, ms);
                    this.SetJob($"{this.Shop.Marketplace}: Updated {artikel} in {ms} ms");
                    break;
                case SyncType.Big:
                case SyncType.Quick:
                case SyncType.UpdatePartial:
                    double d = Profiler.Profile(() => { this.SetArtikelQuick(artikel, action); }).TotalMilliseconds;
                    Log.Info("{0}: Quick Updated {1} in {2} ms", this.Shop.Marketplace, artikel, d);
                    this.SetJob($"{this.Shop.Marketplace}: Quick Updated {artikel} in {d} ms");
                    break;
                // QuickDelete does nothing here, since delete syncs return early in HandleArtikel.
                // Types that are not listed also do nothing.
                case SyncType.QuickDelete:
                    break;
            }
        }

        /// <summary>
        /// Without a stock policy, an article whose stock rounds down to 0 gets the shop's
        /// NoStockPolicyDefaultStock as its Wawi stock. For example, 0.7 floors to 0 and is
        /// replaced, while -0.5 floors to -1 and is left as it is.
        /// </summary>
        private void CheckNoStockPolicyDefaultStock(Artikel artikel)
        {
            if (!artikel.StockPolicy && (long)Math.Floor(artikel.Lagerbestand) == 0)
            {
                artikel.LagerbestandWawi = this.shopSettings.NoStockPolicyDefaultStock;
            }

            // Variation children get the same default only after their details are loaded.
            // Overload resolution sends each child to the VakoArtikel overload below.
            if (artikel.VakoDetailsLoaded && artikel.VakoArtikel != null && artikel.VakoArtikel.Count > 0)
            {
                foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel)
                {
                    this.CheckNoStockPolicyDefaultStock(vakoArtikel);
                }
            }
        }

        /// <summary>
        /// Same rule as for the parent: no stock policy and stock that floors to 0 means the Wawi
        /// stock becomes the shop default. Its children are not looked at.
        /// </summary>
        private void CheckNoStockPolicyDefaultStock(VakoArtikel vakoArtikel)
        {
            if (!vakoArtikel.StockPolicy && (long)Math.Floor(vakoArtikel.Lagerbestand) == 0)
            {
                vakoArtikel.LagerbestandWawi = this.shopSettings.NoStockPolicyDefaultStock;
            }
        }

        /// <summary>
        /// Returns the stock tier matching the article's current stock. It returns null when tiers
        /// are turned off, none are configured, or none matches.
        /// </summary>
        private BestandsstaffelungStep CalculateBestandsstaffelung(Artikel artikel)
        {
            if (!this.applicationSettings.BestandsstaffelungActive)
            {
                return null;
            }

            if (this.applicationSettings.BestandsstaffelungSteps.Count == 0)
            {
                return null;
            }

            BestandsstaffelungStep currentStaffel = null;

            foreach (BestandsstaffelungStep staffel in this.applicationSettings.BestandsstaffelungSteps)
            {
                // Only positive stock is matched. The chosen tier has the smallest UpTo that is
                // still at least the stock. For example, with tiers UpTo 5, 10 and 50 and stock 7,
                // tiers 10 and 50 match, and 10 is chosen. Stock 0 or 60 matches none. If two
                // tiers have the same UpTo, the first is kept.
                if (artikel.Lagerbestand > 0 && staffel.UpTo >= artikel.Lagerbestand)
                {
                    if (currentStaffel == null || staffel.UpTo < currentStaffel.UpTo)
                    {
                        currentStaffel = staffel;
                    }
                }
            }

            if (currentStaffel == null)
            {
                Log.ReleaseVerbose("No staffel found for lagerbestand: " + artikel.LagerbestandWawi);
                return null;
            }
            else
            {
                // The tier stock is only applied when the stock after the buffers differs from it
                // by 0.0001 or more, so an article already at the tier value is left as it is.
                if (!artikel.Lagerbestand.IsApproximatelyEqual(currentStaffel.Stock, 0.0001m))
                {
                    Log.ReleaseVerbose("Successfully set Lagerbestand to staffel.stock: " + currentStaffel.Stock + " (from original: " + artikel.LagerbestandWawi + ")");
                    // The buffers go onto this call's copy of the tier (the settings hand out a
                    // fresh list on each read), so the stored tiers stay as they are and the
                    // article's stock after its buffers is the tier stock.
                    currentStaffel.Stock += (artikel.GlobalPuffer + (artikel.ArtikelPuffer ?? 0));
                    // For example, with a tier Stock of 3, a GlobalPuffer of 2 and a null
                    // ArtikelPuffer, the tier's Stock becomes 5, and LagerbestandWawi is set to 5.
                    artikel.LagerbestandWawi = currentStaffel.Stock;
                }
            }

            return currentStaffel;
        }

        /// <summary>
        /// Returns true when a stock tier applies and the stored UArtikel already has the article's
        /// final price and stock, so there is nothing new to send.
        /// </summary>
        private bool SuppressedByBestandsstaffelung(Artikel artikel, UArtikel uArtikel)
        {
            // CalculateBestandsstaffelung is called for its side effect as well. When a tier
            // applies, it may already have changed the article's Wawi stock before the comparison
            // below.
            if (this.CalculateBestandsstaffelung(artikel) == null)
            {
                return false;
            }

            // The no-stock-policy default is applied after the tier calculation, so for an article
            // without a stock policy whose stock floors to 0, the default overrides the tier
            // value.
            this.CheckNoStockPolicyDefaultStock(artikel);

            // The price must match within 0.0001. The stock is compared after Convert.ToInt64,
            // which rounds to the nearest whole number with halves going to the even one. For
            // example, 2.5 becomes 2 and 3.5 becomes 4, and that result must equal the stored
            // Bestand.
            if (uArtikel.FinalPreis.IsApproximatelyEqual(artikel.FinalPreis, 0.0001m) && uArtikel.Bestand == Convert.ToInt64(artikel.Lagerbestand))
            {
                return true;
            }

            return false;
        }
    }
}
