/*
 * Pushes article picture changes to a marketplace and mirrors the outcome in the local Unicorn
 * database. When the marketplace supports single-picture execution, SetArtikelBild goes through
 * all of the article's pictures and deletes those marked for removal. Each one is removed locally
 * on success or on a set of error codes treated as final. If every picture was deleted, control
 * passes to CheckArtikelBilder with count raised by one. Otherwise it sends the one change and
 * records either success, with an optional hash and shop id, or the returned errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

using Draderel.Marketplace;
using Draderel.Common;
using Draderel.Common.Enums;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskSyncArtikel : TaskArtikel
    {
        #region ArtikelBild

        /// <summary>
        /// Returns true only on the single-picture path, whatever the per-picture outcomes. The
        /// single-change path returns false even when the marketplace reports success. count grows
        /// by one each time this method calls CheckArtikelBilder.
        /// </summary>
        private bool SetArtikelBild(Artikel artikel, ArtikelBild change, int count)
        {
            // Above a depth of 50 the stack trace is logged for diagnosis, but execution carries
            // on normally.
            if (count > 50)
            {
                Log.Error("Recursive loop detected:");
                Log.Error(new StackTrace().ToString());
            }

            if (marketplace.Supports(Features.ExecuteSingleArtikelBild))
            {
                // Counts pictures removed locally, whether the marketplace confirmed the delete or
                // returned one of the error codes accepted as final below.
                int deleteSuccessed = 0;
                foreach (ArtikelBild bild in artikel.ArtikelBilder)
                {
                    SetJob(string.Format("Delete Artikel Bild for artikel {0}: {1}", artikel, bild));
                    ProcessUtilsSettings.CheckAndThrottleCPU();

                    try
                    {
                        // Only pictures queued for deletion, or already exported and flagged for
                        // delete or cascading delete, are sent. All others are skipped and never
                        // raise deleteSuccessed.
                        if (bild.Status == StatusValue.ExportToBeDeleted ||
                            (
                                bild.Status == StatusValue.ExportOk &&
                                (bild.Action == ActionValue.Delete || bild.Action == ActionValue.DeleteCascading)))
                        {
                            LoadArtikelBilder(artikel);
                            marketplace.DeleteeArtikelBild(artikel, bild, 
                                (string ignore) =>
                                {
                                    UArtikel.Delete(unicorn, marketplace.Shop, artikel, bild);
                                    SetJob($"Successfully deleted Artikel Bild for artikel {artikel}: {bild}");
                                    deleteSuccessed++;
                                },
                                (List<ItemError> errors) =>
                                {
                                    // These codes mean the picture or article can't be found or
                                    // handled on the shop side. The local record is then dropped
                                    // as if the delete had succeeded; any other error goes to
                                    // CouldNotDelete.
                                    if (errors.Any(error => error.Code == ItemError.Sonstiges.Kommunikation.ParameterHasInvalidValue.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureCouldntBeStored.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureCouldntBeLoadetFromUrl.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdNotFound.Code) ||
                                        errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureNotFound.Code))
                                    {
                                        UArtikel.Delete(unicorn, marketplace.Shop, artikel, bild);
                                        SetJob($"Successfully deleted Artikel Bild for artikel {artikel}: {bild}");
                                        deleteSuccessed++;
                                    }
                                    else
                                    {
                                        CouldNotDelete(artikel, bild, errors);
                                    }
                                });
                        }
                    }
                    catch(Exception ex)
                    {
                        // An exception on one picture is logged, and the loop moves on to the next
                        // picture.
                        Log.Warning(ex.Message, Shop);
                    }
                }

                // Holds only when every picture was deleted. With an empty picture list 0 equals
                // 0, so the follow-up check still runs. Example: three pictures, two marked and
                // both removed, gives 2 against 3, so there is no follow-up.
                if(deleteSuccessed == artikel.ArtikelBilder.Count)
                {
                    CheckArtikelBilder(artikel, count + 1);
                }

                return true;
            }

            try
            {
                LoadArtikelBilder(artikel);
                marketplace.SettArtikelBild(artikel, change,
                    (string shopId) =>
                    {
                        string hash = string.Empty;
                        // Marketplaces that export their own hash leave it empty. For all others
                        // the hash is computed locally from the article and stored with the
                        // success.
                        if (!marketplace.Supports(Features.ExportArtikelHash))
                        {
                            hash = HashUtils.CalculateUnicornHash(artikel);
                        }

                        // A null shop id keeps the ShopId the change already holds.
                        if (shopId != null)
                        {
                            change.ShopId = shopId;
                        }

                        SetJob($"Successfully set Artikel Bild for artikel {artikel}: {change}");
                        UArtikel.Success(unicorn, marketplace.Shop, artikel, change, hash, true);
                    },
                    (List<ItemError> errors) =>
                    {
                        // Same code set as the delete path. If any of these codes is present, the
                        // flag passed to UArtikel.Error is true.
                        bool noRetryIfMissing = 
                            errors.Any(error => error.Code == ItemError.Sonstiges.Kommunikation.ParameterHasInvalidValue.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureCouldntBeStored.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureCouldntBeLoadetFromUrl.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ArticleNotFound.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsInvalid.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdIsMissing.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Allgemeines.ShopIdNotFound.Code) ||
                            errors.Any(error => error.Code == ItemError.Artikel.Bilder.PictureNotFound.Code);

                        UArtikel.Error(unicorn, marketplace.Shop, artikel, change, errors, noRetryIfMissing);
                        SetJob($"Error on setting Artikel Bild for artikel {artikel}: {change}: {errors.AsString()}");
                    });
            }
            catch(Exception ex)
            {
                // An exception from the call is logged as a warning, and the method still returns
                // false.
                Log.Warning("Could not set ArtikelBild {0} to Artikel {1}", Shop, change, artikel);
                Log.Warning(ex.Message, Shop);
            }

            return false;
        }

        #endregion
    }
}
