/*
 * Syncs an article's images and its variants with a marketplace. CheckArtikelBilder may fold
 * variant images into the article, filters and sorts them, and passes each image, up to the
 * marketplace limit, to UArtikel.Filter, whose callbacks upload it or hand it to SetArtikelBild.
 * Unless SetArtikelBild sets the interrupt flag, it then deletes stored images and adds or removes
 * a placeholder image. CheckVakos collects variants whose stored state changed and hands each to
 * HandleVako. Nearly every step has its own try/catch that logs a numbered warning and goes on, so
 * one failing image or variant does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;
// ReSharper disable PossibleMultipleEnumeration

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        /// <summary>
        /// Brings the marketplace's images for one article in line with artikel.ArtikelBilder, and
        /// rewrites that list in place as a filtered, sorted copy. The count parameter is used only
        /// by being passed on to SetArtikelBild.
        /// </summary>
        private void CheckArtikelBilder(Artikel artikel, int count)
        {
            Log.Verbose("CheckArtikelBilder({0})", artikel);
            SetJob($"CheckArtikelBilder({artikel})");
            // A null list is replaced by an empty one, so the merge and filter steps below can add
            // to it and enumerate it without null checks. This happens even when the method
            // returns early on the next check.
            if (artikel.ArtikelBilder == null)
            {
                artikel.ArtikelBilder = new List<ArtikelBild>();
            }

            // Without image upload support nothing more is done: the list is neither merged,
            // filtered nor sorted, and no stored image records are touched.
            if (!marketplace.Supports(Features.AddArtikelBild))
            {
                return;
            }

            // When the marketplace cannot list variants itself, the images of each variant and of
            // each property value are copied into the parent article, so they still reach the
            // marketplace through the parent.
            if (!marketplace.Supports(Features.VakoSupport) && artikel.VakoArtikel != null)
            {
                foreach (var vakoArtikel in artikel.VakoArtikel)
                {
                    // If a variant's ArtikelBilder is null, the foreach throws and this catch (#4)
                    // skips that variant, including its property-value images.
                    try
                    {
                        ProcessUtilsSettings.CheckAndThrottleCPU();
                        foreach (var variantPictures in vakoArtikel.ArtikelBilder)
                        {
                            try
                            {
                                // Contains relies on ArtikelBild equality, so an image shared by
                                // several variants is added to the parent only once.
                                if (!artikel.ArtikelBilder.Contains(variantPictures))
                                {
                                    artikel.ArtikelBilder.Add(variantPictures);
                                }
                            }
                            catch (System.Exception exception)
                            {
                                Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #1");
                                Log.Warning(exception.Message, Shop);
                            }
                        }

                        if (vakoArtikel.Eigenschaften != null)
                        {
                            foreach (var wertEigenschaft in vakoArtikel.Eigenschaften)
                            {
                                try
                                {
                                    // Property values without a Wert or without images are skipped
                                    // by the null-conditional check rather than ending up in the
                                    // catch.
                                    if (wertEigenschaft.Wert?.ArtikelBilder != null)
                                    {
                                        foreach (var ableitungsPictures in wertEigenschaft.Wert.ArtikelBilder)
                                        {
                                            try
                                            {
                                                if (!artikel.ArtikelBilder.Contains(ableitungsPictures))
                                                {
                                                    artikel.ArtikelBilder.Add(ableitungsPictures);
                                                }
                                            }
                                            catch (System.Exception exception)
                                            {
                                                Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #2");
                                                Log.Warning(exception.Message, Shop);
                                            }
                                        }
                                    }
                                }
                                catch (System.Exception exception)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #3");
                                    Log.Warning(exception.Message, Shop);
                                }
                            }
                        }
                    }
                    catch (System.Exception exception)
                    {
                        Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #4");
                        Log.Warning(exception.Message, Shop);
                    }
                }
            }

            // Set only by the change callback through SetArtikelBild. Once it is true, later
            // images are still counted but skipped, and the deletion and placeholder phase after
            // the loop is skipped too.
            var interrupt = false;
            // Records without a WawiId, URL or image bytes are dropped, and Distinct removes
            // repeats. An article left without images gets an empty list.
            var bilderToUse = artikel.ArtikelBilder.Where(b => b.WawiId != 0 || b.Url.HasContent() || b.Image?.Length > 0).Distinct();

            // Only the two listed orders are valid. Any other setting throws
            // ArgumentOutOfRangeException, which no try in this method catches, so it reaches the
            // caller before anything is uploaded. Within equal Source values, images are ordered
            // by DefaultImage in descending order.
            switch (this.shopSettings.VarkombiBildReihenfolge)
            {
                case ShopSettings.VarkombiBildReihenfolgeEnum.AscendingByStatus:
                    bilderToUse = bilderToUse.OrderBy(b => b.Source).ThenByDescending(b => b.DefaultImage);
                    break;
                case ShopSettings.VarkombiBildReihenfolgeEnum.DescendingByStatus:
                    bilderToUse = bilderToUse.OrderByDescending(b => b.Source).ThenByDescending(b => b.DefaultImage);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // ToList runs the deferred Where, Distinct and OrderBy now and replaces the article's
            // list. The loop below and FilterDeleted work on this sorted copy.
            artikel.ArtikelBilder = bilderToUse.ToList();

            // Maps an image hash to the article hash for uploads started during this call. A key
            // is added before the upload. Its value is updated on success. On failure the key is
            // removed, so a later image with the same content is tried again.
            Dictionary<string, string> alreadyUploadedImages = new Dictionary<string, string>();

            // Counts images seen, including ones skipped after an interrupt. For example, with
            // MaxPicturesOnMarketplace 3 and five images, the first three are handled and the loop
            // breaks on the fourth.
            int internalCount = 0;
            foreach (var artikelBild in artikel.ArtikelBilder)
            {
                try
                {
                    // The check comes before the increment, so exactly MaxPicturesOnMarketplace
                    // images pass. A limit of zero or less handles none.
                    if (internalCount >= this.marketplace.MaxPicturesOnMarketplace)
                    {
                        break;
                    }
                    ++internalCount;
                    this.SetJob($"Check ArtikelBild from Artikel {artikel}: {artikelBild}");
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    if (interrupt)
                    {
                        continue;
                    }
                    // Filter receives two callbacks. The first uploads the image passed to it as a
                    // new picture. The second hands it to SetArtikelBild, whose return value
                    // becomes the interrupt flag for the rest of the loop.
                    UArtikel.Filter(unicorn, marketplace.Shop, artikel, artikelBild, add =>
                    {
                        try
                        {
                            LoadArtikelBilder(artikel);
                            // The hash comes from the first available source: the image bytes,
                            // then the URL, then the WawiId as text. For example, an image with no
                            // bytes and URL "a.jpg" is keyed by the MD5 of "a.jpg".
                            string bildHash = string.Empty;
                            try
                            {
                                if (add.Image != null && add.Image.Length > 0)
                                {
                                    bildHash = MediaUploadTask.GetFileHash(add.Image);
                                }

                                if (!bildHash.HasContent() && add.Url.HasContent())
                                {
                                    bildHash = HashUtils.CalculateMd5Hash(add.Url);
                                }

                                if (!bildHash.HasContent())
                                {
                                    bildHash = HashUtils.CalculateMd5Hash(add.WawiId.ToString());
                                }

                                // The article hash is computed only when the marketplace lacks
                                // VakoHash. Otherwise an empty string is stored with the result.
                                string artikelHash = String.Empty;
                                if (!marketplace.Supports(Features.VakoHash))
                                {
                                    artikelHash = HashUtils.CalculateUnicornHash(artikel);
                                }

                                // A second image in this call with the same hash is not uploaded.
                                // Its stored record is marked with the PictureAlreadyUploaded
                                // error instead.
                                if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                {
                                    UArtikel.Error(unicorn, marketplace.Shop, artikel, add, ItemError.Artikel.Bilder.PictureAlreadyUploaded.ToList());
                                    Log.Info("Bild was already uploaded.");
                                    this.SetJob($"Bild was already uploaded.");
                                }
                                else
                                {
                                    // The record is marked in progress and the hash is reserved
                                    // before the upload call. A duplicate that comes later in the
                                    // same loop then hits the branch above while this upload is
                                    // still pending or after it has succeeded.
                                    UArtikel.InProgress(unicorn, marketplace.Shop, artikel, add);

                                    try
                                    {
                                        if (bildHash.HasContent() && !alreadyUploadedImages.ContainsKey(bildHash))
                                        { alreadyUploadedImages.Add(bildHash, artikelHash); }
                                    }
                                    catch (System.Exception exception)
                                    {
                                        Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #8");
                                        Log.Warning(exception.Message, Shop);
                                    }

                                    this.SetJob($"AdddArtikelBild({artikel}: {artikelBild})");
                                    // AdddArtikelBild reports its outcome through the callbacks: a
                                    // shop id on success, or a list of errors.
                                    marketplace.AdddArtikelBild(artikel, add, shopId =>
                                    {
                                        // The article hash is computed again inside the success
                                        // callback, so the stored value reflects the article as it
                                        // is when the upload completes.
                                        artikelHash = String.Empty;
                                        if (!marketplace.Supports(Features.VakoHash))
                                        {
                                            artikelHash = HashUtils.CalculateUnicornHash(artikel);
                                        }
                                        // A null shop id leaves the image's existing ShopId
                                        // unchanged.
                                        if (shopId != null)
                                        {
                                            add.ShopId = shopId;
                                        }

                                        try
                                        {
                                            // Replaces the empty or earlier article hash reserved
                                            // before the upload with the one just computed. The
                                            // key stays, so later duplicates are still rejected.
                                            if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                            { alreadyUploadedImages[bildHash] = artikelHash; }
                                        }
                                        catch (System.Exception exception)
                                        {
                                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #9");
                                            Log.Warning(exception.Message, Shop);
                                        }

                                        UArtikel.Success(unicorn, marketplace.Shop, artikel, add, artikelHash);
                                        Log.Info("Successfully addet Artikelbild({0}: {1})", artikel, artikelBild);
                                        this.SetJob($"Successfully addet Artikelbild({artikel}: {artikelBild})");
                                    }, errors =>
                                    {
                                        try
                                        {
                                            // Dropping the reservation on failure lets a later
                                            // image with the same hash try the upload again
                                            // instead of being marked as already uploaded.
                                            if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                            { alreadyUploadedImages.Remove(bildHash); }
                                        }
                                        catch (System.Exception exception)
                                        {
                                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #10");
                                            Log.Warning(exception.Message, Shop);
                                        }

                                        // The final false argument is passed on to UArtikel.Error.
                                        // What it controls is decided by UArtikel.
                                        UArtikel.Error(unicorn, marketplace.Shop, artikel, add, errors, false);
                                        Log.Verbose("Errors on adding Artikelbild({0}: {1}): {2}", artikel, artikelBild, errors.AsString());
                                        this.SetJob($"Errors on adding Artikelbild({artikel}: {artikelBild}): {errors.AsString()}");
                                    });
                                }
                            }
                            catch (System.Exception exception)
                            {
                                // An exception thrown while hashing or uploading also frees the
                                // hash reservation, as the error callback does, before the failure
                                // is logged.
                                try
                                {
                                    if (bildHash.HasContent() && alreadyUploadedImages.ContainsKey(bildHash))
                                    { alreadyUploadedImages.Remove(bildHash); }
                                }
                                catch (System.Exception exception1)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #11");
                                    Log.Warning(exception1.Message, Shop);
                                }
                                Log.Warning("Could not add ArtikelBild {0} to Artikel {1}", Shop, artikelBild, artikel);
                                Log.Warning(exception.Message, Shop);
                                this.SetJob($"Could not add ArtikelBild {artikelBild} to Artikel {artikel}");
                            }
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #12");
                            Log.Warning(exception.Message, Shop);
                        }
                    }, change =>
                    {
                        try
                        {
                            // The image list is reloaded before SetArtikelBild. Its boolean result
                            // overwrites interrupt on every change, so only the last changed
                            // image's result counts for the rest of the loop.
                            LoadArtikelBilder(artikel);
                            interrupt = SetArtikelBild(artikel, change, count);
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #13");
                            Log.Warning(exception.Message, Shop);
                        }
                    });
                }
                catch (System.Exception exception)
                {
                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #14");
                    Log.Warning(exception.Message, Shop);
                }
            }

            // Lösche jetzt nur noch Bilder aus der Datenbank, die im Marktplatz gelösch werden müssen
            if (!interrupt)
            {
                try
                {
                    // FilterDeleted gets the current list and calls back for each image to remove.
                    // Each image is first removed on the marketplace, and its stored record is
                    // deleted only after that succeeds. Failures go to CouldNotDelete, and the
                    // record is kept.
                    UArtikel.FilterDeleted(unicorn, marketplace.Shop, artikel, artikel.ArtikelBilder, delete =>
                    {
                        try
                        {
                            LoadArtikelBilder(artikel);
                            marketplace.DeleteeArtikelBild(artikel, delete, ignore =>
                            {
                                try
                                {
                                    UArtikel.Delete(unicorn, marketplace.Shop, artikel, delete);
                                    SetJob($"Successfully deleted Artikel Bild for artikel {artikel}: {delete}");
                                }
                                catch (System.Exception exception)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #15");
                                    Log.Warning(exception.Message, Shop);
                                }
                            }, error =>
                            {
                                try
                                {

                                    CouldNotDelete(artikel, delete, error);
                                }
                                catch (System.Exception exception)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #16");
                                    Log.Warning(exception.Message, Shop);
                                }
                            });
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #17");
                            Log.Warning(exception.Message, Shop);
                        }
                    });

                    // An image counts as present when a stored record in Synced (just uploaded),
                    // Online or HasChanged status has a WawiId above zero. That rule excludes the
                    // placeholder image, as long as its WawiId is not positive.
                    bool hasPictureOnline = false;
                    // ForAll is limited to the Synced, Online and HasChanged statuses, so records
                    // in error or in progress do not count as a picture online.
                    try
                    {
                        UArtikel.ForAll<ArtikelBild>(unicorn, marketplace.Shop, artikel, uArtikel =>
                        {
                            try
                            {
                                if (uArtikel.ToSubArtikel<ArtikelBild>().WawiId > 0)
                                {
                                    hasPictureOnline = true;
                                }
                            }
                            catch (System.Exception exception)
                            {
                                Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #18");
                                Log.Warning(exception.Message, Shop);
                            }
                        }, StatusValue.Synced, StatusValue.Online, StatusValue.HasChanged);
                    }
                    catch (System.Exception exception)
                    {
                        Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #19");
                        Log.Warning(exception.Message, Shop);
                    }

                    // Looks up whether a placeholder image is stored. Stored and a real image
                    // present means the placeholder is deleted. Not stored and no real image means
                    // it is uploaded. In the other two cases nothing happens.
                    ArtikelBild dummyArtikelBild = ArtikelBild.CreateDummyImage();
                    var status = UArtikel.GetFromWawiId(unicorn, marketplace.Shop, artikel, dummyArtikelBild);
                    if (status != null)
                    {
                        try
                        {
                            // The stored ShopArtId is copied onto the freshly created placeholder,
                            // so the marketplace delete can address the image that was uploaded
                            // earlier.
                            dummyArtikelBild.ShopId = status.ShopArtId;
                            if (hasPictureOnline)
                            {
                                LoadArtikelBilder(artikel);
                                marketplace.DeleteeArtikelBild(artikel, dummyArtikelBild, ignore =>
                                {
                                    try
                                    {
                                        UArtikel.Delete(unicorn, marketplace.Shop, artikel, dummyArtikelBild);
                                        SetJob($"Successfully deleted Dummyartikelbild for artikel {artikel}: {dummyArtikelBild}");
                                    }
                                    catch (System.Exception exception)
                                    {
                                        Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #20");
                                        Log.Warning(exception.Message, Shop);
                                    }
                                }, error => { CouldNotDelete(artikel, dummyArtikelBild, error); });
                            }
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #21");
                            Log.Warning(exception.Message, Shop);
                        }
                    }
                    else if (!hasPictureOnline)
                    {
                        try
                        {
                            LoadArtikelBilder(artikel);
                            // The placeholder is uploaded directly, not through Filter, and is not
                            // entered in alreadyUploadedImages. Its stored record is written by
                            // the success or error callback below.
                            marketplace.AdddArtikelBild(artikel, dummyArtikelBild, shopId =>
                            {
                                try
                                {
                                    // As with real images, the article hash is left empty when the
                                    // marketplace supports VakoHash.
                                    string artikelHash = String.Empty;
                                    if (!marketplace.Supports(Features.VakoHash))
                                    {
                                        artikelHash = HashUtils.CalculateUnicornHash(artikel);
                                    }
                                    if (shopId != null)
                                    {
                                        dummyArtikelBild.ShopId = shopId;
                                    }
                                    UArtikel.Success(unicorn, marketplace.Shop, artikel, dummyArtikelBild, artikelHash);
                                    SetJob($"Successfully addet Dummyartikelbild for artikel {artikel}: {dummyArtikelBild}");
                                }
                                catch (System.Exception exception)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #22");
                                    Log.Warning(exception.Message, Shop);
                                }
                            }, errors =>
                            {
                                try
                                {
                                    UArtikel.Error(unicorn, marketplace.Shop, artikel, dummyArtikelBild, errors, false);
                                    SetJob($"Errors on adding Dummyartikelbild for artikel {artikel}: {dummyArtikelBild}: {errors.AsString()}");
                                }
                                catch (System.Exception exception)
                                {
                                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #23");
                                    Log.Warning(exception.Message, Shop);
                                }
                            });
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #24");
                            Log.Warning(exception.Message, Shop);
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    Log.Warning($"{nameof(TaskSyncArtikel)}::{nameof(CheckArtikelBilder)}() #25");
                    Log.Warning(exception.Message, Shop);
                }
            }
        }

        /// <summary>
        /// Passes the article's variants on to HandleVako when the marketplace can handle variants.
        /// The action is recorded on each variant's stored state before that state is tested for
        /// changes.
        /// </summary>
        private void CheckVakos(Artikel artikel, ActionValue action)
        {
            // Checked once before any work and again for each variant inside the loop.
            CheckForInterruptFlag();
            Log.Verbose("CheckVakos({0})", artikel);
            SetJob($"CheckVakos({artikel})");
            // The per-article function attribute "novakochildlisting" can switch off variant
            // listing. A value that is missing, empty or cannot be decoded leaves it false, and a
            // decoding exception is only logged.
            bool noVakoChildListing = false;
            if (artikel.FunktionsAttribute != null)
            {
                if (artikel.FunktionsAttribute.ContainsKey("novakochildlisting"))
                {
                    try
                    {
                        if (artikel.FunktionsAttribute["novakochildlisting"].HasContent())
                        { noVakoChildListing = artikel.FunktionsAttribute["novakochildlisting"].DecodeBool(false); }
                    }
                    catch (System.Exception exception)
                    {
                        Log.Warning(exception.Message, Shop);
                    }
                }
            }

            // Variant work needs native AddVako or ChangeVako support, or emulated variants when
            // the shop forces them. Otherwise the method does nothing.
            if (marketplace.SupportsSome(Features.AddVako, Features.ChangeVako) || (marketplace.Supports(Features.EmulatedVakos) && shopSettings.ForceEmulatedVakos))
            {

                // Either the shop-wide setting or the article attribute is enough to skip all
                // variants of this article.
                if (!shopSettings.NoVakoChildListing && !noVakoChildListing)
                {
                    // Schritweise machen damit wir neue Sachen auch im Online synced bekommen und nicht erst wenn das gesamte Artikel fertig ist
                    List<VakoArtikel> vakos = new List<VakoArtikel>();
                    // A null VakoArtikel list is treated as having no variants.
                    foreach (var vakoArtikel in artikel.VakoArtikel ?? Enumerable.Empty<VakoArtikel>())
                    {
                        try
                        {
                            // The interrupt check runs inside the per-variant try, so anything it
                            // throws is handled by the catch below like any other per-variant
                            // error.
                            CheckForInterruptFlag();
                            ProcessUtilsSettings.CheckAndThrottleCPU();
                            // A variant with WawiId -1 is handled only if it has properties or
                            // property names. For example, WawiId -1 with empty Eigenschaften and
                            // empty EigenschaftenNamen is skipped.
                            if (vakoArtikel.WawiId != -1 || (vakoArtikel.Eigenschaften != null && vakoArtikel.Eigenschaften.Count > 0) || (vakoArtikel.EigenschaftenNamen != null && vakoArtikel.EigenschaftenNamen.Count > 0))
                            {
                                // CheckAction runs before HasChanged, so HasChanged sees the
                                // stored state after the action has been applied.
                                UVariant.CheckAction(unicorn, Shop, vakoArtikel, action, false);
                                if (UVariant.HasChanged(unicorn, shop, vakoArtikel))
                                {
                                    vakos.Add(vakoArtikel);
                                }
                            }
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning(exception.Message, Shop);
                        }
                    }

                    // HandleVako runs only after every variant has been checked. A failure in one
                    // variant is logged, and the remaining variants still run.
                    foreach (var vakoArtikel in vakos)
                    {
                        try
                        {
                            HandleVako(vakoArtikel);
                        }
                        catch (System.Exception exception)
                        {
                            Log.Warning(exception.Message, Shop);
                        }
                    }
                }
            }
        }
    }
}
