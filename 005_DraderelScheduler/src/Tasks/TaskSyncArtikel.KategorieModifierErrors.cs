/*
 * Keeps the marketplace's categories and article-to-category links in step with the Wawi and the
 * local unicorn store. It also prepares an article's stock, descriptions and add-ons, and decides
 * whether stored error codes still block an article, variant or category. Deleting a category or
 * link removes the local record only after the marketplace call reports success; a failed category
 * delete also removes it when the error is CategoryNotFound. Link checking first adds links for
 * the article's active, asserted categories, then hands that active list on so that stored links
 * outside it are deleted. The methods share the class fields wawi, unicorn, marketplace,
 * shopSettings and template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Addon;
using Draderel.Addon.Katalogdaten;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Addon.TextSpinning.ASW2;
using Draderel.Addon.Translator;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Utils;
using Draderel.Wawi;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
  public partial class TaskSyncArtikel : TaskArtikel
  {
    #region Kategorie
    /// <summary>
    /// Walks every stored category of the shop and asks the marketplace to delete each one the Wawi
    /// no longer holds, so the marketplace and the unicorn store lose it together.
    /// </summary>
    private void CheckDeletedKategorien(DatabaseConnector wawi)
    {
      var message = "CheckDeletedKategorien";
      Log.Verbose(message);
      SetJob(message);

      // The lambda reassigns the captured message variable, so each found deletion overwrites the
      // text used for logging and SetJob.
      UKategorie.ForAll(unicorn, marketplace.Shop, uKategorie =>
      {
        Kategorie kategorie = uKategorie.ToKategorie();
        if (!jtl.Exists(wawi, unicorn, kategorie))
        {
          message = $"Found deleted Kategorie: {kategorie.WawiId}";
          Log.Verbose(message);
          SetJob(message);

          marketplace.DeleteeKategorie(kategorie,
            ignore =>
            {
              UKategorie.Delete(unicorn, marketplace.Shop, kategorie);
            },
            errors =>
            {
              // A category the marketplace reports as not found counts as already gone, so the
              // local record is dropped as on success. Any other error goes to CouldNotDelete and
              // leaves the local record in place.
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
    #endregion

    #region KategorieLink
    /// <summary>
    /// Adds missing links for each category of the article, then removes stored links that are no
    /// longer wanted. The loop must run before FilterDeleted because it fills activeKategorien,
    /// which FilterDeleted uses to pick the links to delete.
    /// </summary>
    private void CheckKategorieLink(Artikel artikel)
    {
      var message =
        $"CheckkategorieLink from artikel {artikel}";
      Log.Verbose(message);
      SetJob(message);

      var activeKategorien = new List<Kategorie>();
      foreach (Kategorie kategorie in artikel.Kategorien)
      {
        CheckKategorieLink(artikel, kategorie, activeKategorien);
      }

      // Each link passed to the callback is deleted on the marketplace first. The unicorn link
      // record is removed only in the success callback, so after a failure it stays stored and is
      // only logged.
      UArtikel.FilterDeleted(unicorn, marketplace.Shop, artikel, activeKategorien, delete =>
      {
        marketplace.DeleteeKategorieLink(artikel, delete,
          shopId =>
          {
            UArtikel.Delete(unicorn, marketplace.Shop, artikel, delete);
            SetJob($"Successfully deleted Kategorielink from {artikel} to {delete}");
          },
          error =>
          {
            Log.Warning("Could not delete Kategorielink from {0} to {1}", Shop, artikel, delete);
            Log.Warning(error.AsString(), Shop);
            SetJob($"Could not delete Kategorielink from {artikel} to {delete}: {error.AsString()}");
          });
      });
    }

    /// <summary>
    /// Only active categories are added to activeKategorien. Inactive ones fall into the empty
    /// branch, so their stored links become candidates for deletion in the outer method.
    /// </summary>
    private void CheckKategorieLink(Artikel artikel, Kategorie kategorie, List<Kategorie> activeKategorien)
    {
      var message =
        $"CheckkategorieLink from artikel {artikel}, kategorie {kategorie}";
      Log.Verbose(message);
      SetJob(message);

      FilterInactiveKategorien(kategorie,
        active =>
        {
          activeKategorien.Add(active);
          // hashNew stays empty when the marketplace supports LinkingByHash. Otherwise the
          // article's unicorn hash is computed once and stored with every successful link.
          var hashNew = string.Empty;

          if (!marketplace.Supports(Features.LinkingByHash))
          {
            hashNew = HashUtils.CalculateUnicornHash(artikel);
          }

          Assert(active, valid =>
          {
            // UArtikel.Filter decides whether the link still has to be added. Only links it passes
            // on reach AdddKategorieLink, whose outcome is recorded through UArtikel.Success or
            // UArtikel.Error.
            UArtikel.Filter(unicorn, marketplace.Shop, artikel, valid, add =>
            {
              marketplace.AdddKategorieLink(artikel, add,
                shopId =>
                {
                  UArtikel.Success(unicorn, marketplace.Shop, artikel, add, hashNew, true);
                  SetJob($"Successfully addet Kategorielink from {artikel} to {add}");
                },
                errors =>
                {
                  UArtikel.Error(unicorn, marketplace.Shop, artikel, add, errors);
                  SetJob($"Could not add Kategorielink from {artikel} to {add}: {errors.AsString()}");
                });
            });
          });
        },
        inactive =>
        {
        });
    }

    /// <summary>
    /// Subcategories are loaded before the check so that Assert validates the category with its
    /// full subtree. onAdd runs only when there are no assert errors. Otherwise the messages are
    /// joined with "; ", for example "A; B", and stored with their fault ids as a Data error on the
    /// category.
    /// </summary>
    private void Assert(Kategorie kategorie, Action<Kategorie> onAdd)
    {
      TKategorie.LoadSubcategories(wawi, unicorn, shop, kategorie, shopSettings);

      var assertErrors = kategorie.Assert(marketplace.AssertKategorien());
      var error = assertErrors.Map(e => e.Message).Implode("; ");
      var ids = assertErrors.Map(e => (long)e.FaultId);
      if (assertErrors.Count == 0)
      {
        Log.Transaction("Assert success: kategorie {0}", kategorie);
        onAdd(kategorie);
      }
      else
      {
        Log.Transaction("Assert error: kategorie {0}", kategorie);
        UKategorie.Error(unicorn, marketplace.Shop, kategorie, ErrorValue.Data, error, ids);
        Log.Verbose("Assert error on {0}: {1}", kategorie, error);
      }
    }

    /// <summary>
    /// Routes the category to exactly one of the two callbacks based on its Aktiv flag.
    /// </summary>
    private void FilterInactiveKategorien(Kategorie kategorie, Action<Kategorie> onActive, Action<Kategorie> onInActive)
    {
      if (kategorie.Aktiv)
      {
        Log.Transaction("Aktiv: kategorie {0}", kategorie);
        onActive(kategorie);
      }
      else
      {
        Log.Transaction("Inaktiv: kategorie {0}", kategorie);
        onInActive(kategorie);
      }
    }
    #endregion

    #region apply to artikel
    protected void ApplyModifier(Artikel artikel, bool quick = false)
    {
      CheckForInterruptFlag();
      ProcessUtilsSettings.CheckAndThrottleCPU();

      Log.Verbose("ApplyModifier({0}, {1})", artikel, quick);
      SetJob(string.Format("ApplyModifier({0}, {1})", artikel, quick));

      // MaxMenge is the per-article stock cap, and zero means no cap is set for the article. Only
      // then does the shop-wide MaximumStock apply. A negative MaxMenge matches neither branch, so
      // no cap is applied.
      var articleModifier = SettingsConnector.LoadSettings(unicorn, marketplace.Shop, artikel).MaxMenge;
      if (articleModifier == 0 && shopSettings.MaximumStock > 0 && artikel.Lagerbestand > shopSettings.MaximumStock)
      {
        // Example: MaxMenge 0, MaximumStock 10, Lagerbestand 25, GlobalPuffer 2, ArtikelPuffer
        // null gives LagerbestandWawi = 10 + 2 + 0 = 12.
        artikel.LagerbestandWawi = shopSettings.MaximumStock + artikel.GlobalPuffer + (artikel.ArtikelPuffer ?? 0L);
      }
      // With a per-article cap of 5 and Lagerbestand 8, LagerbestandWawi becomes 5 plus both
      // buffers. The check compares against Lagerbestand, not LagerbestandWawi.
      if (articleModifier > 0 && artikel.Lagerbestand > articleModifier)
      {
        artikel.LagerbestandWawi = articleModifier + artikel.GlobalPuffer + (artikel.ArtikelPuffer ?? 0L);
      }

      //Tidy html
      artikel.Beschreibung = HtmlUtils.TidyHtml(artikel.Beschreibung);
      // A new dictionary is built because entries cannot be replaced while the original is being
      // enumerated. Null descriptions are kept as null rather than passed to TidyHtml.
      if (artikel.Beschreibungen != null && artikel.Beschreibungen.Count > 0)
      {
        var tmpBes = new Dictionary<Sprache, string>();
        foreach (var kvp in artikel.Beschreibungen)
        {
          if (kvp.Value == null)
          {
            tmpBes.Add(kvp.Key, null);
            continue;
          }
          tmpBes.Add(kvp.Key, HtmlUtils.TidyHtml(kvp.Value));
        }
        artikel.Beschreibungen = tmpBes;
      }

      var configNoVakoChildListings = false;
      var configNoVakoChildListingsKey = "novakochildlisting";

      if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey(configNoVakoChildListingsKey))
      {
        try
        {
          // The per-article attribute can request a variant list in the description. If decoding
          // throws, the warning is logged and the flag stays false.
          configNoVakoChildListings = artikel.FunktionsAttribute[configNoVakoChildListingsKey].DecodeBool(false);
        }
        catch (Exception ie)
        {
          Log.Warning(ie.Message, Shop);
        }
      }

      //Vako
      if (artikel.IsVako)
      {
        if (marketplace.Supports(Features.Vako) || (marketplace.Supports(Features.EmulatedVako) && shopSettings.ForceEmulatedVakos))
        {
          // A variant list is added to the description only when NoVakoChildListingDescAdd is set,
          // together with either the shop's NoVakoChildListing or the per-article attribute.
          if ((shopSettings.NoVakoChildListing && shopSettings.NoVakoChildListingDescAdd) || (configNoVakoChildListings && shopSettings.NoVakoChildListingDescAdd))
          {
            var addition = string.Empty;
            if (artikel.VakoArtikel != null)
            {
              foreach (var vako in artikel.VakoArtikel)
              {
                var set = true;
                var line = string.Empty;
                // Builds one line per variant from properties that have both a name and a value,
                // joined by " | ", for example "Farbe: Rot | Größe: M". The set flag keeps a
                // separator from being placed before the first pair.
                foreach (var eigenschaft in vako.Eigenschaften)
                {
                  try
                  {
                    if (eigenschaft.Name.HasContent() && eigenschaft.Wert != null && eigenschaft.Wert.Wert.HasContent())
                    {
                      if (!set)
                      {
                        line += " | ";
                      }
                      line += eigenschaft.Name + ": " + eigenschaft.Wert.Wert;
                      set = false;
                    }
                  }
                  catch { }
                }

                if (line.HasContent())
                {
                  try
                  {
                    //calc preis
                    if (vako.FinalPreis > (artikel.FinalPreis + 0.01m))
                    {
                      var preisDifference = vako.FinalPreis - artikel.FinalPreis;
                      line += $" ({Constants.Aufpreis}: {preisDifference:F} {artikel.OriginalWaehrung})";
                    }
                  }
                  catch { }

                  // Each variant line starts with a line break, so the list renders one variant
                  // per row below the header constant.
                  addition += "<br />" + line.Trim();
                }
              }
            }

            try
            {
              if (addition.HasContent())
              {
                // The German entry in Beschreibungen gets the same prefix only when it exists and
                // has content. Other languages keep their text unchanged.
                artikel.Beschreibung = Constants.ArtikelHatVarianten + addition + "<br /><br />" + artikel.Beschreibung;
                if (artikel.Beschreibungen != null && artikel.Beschreibungen.ContainsKey(Sprache.Deutsch) &&
                    artikel.Beschreibungen[Sprache.Deutsch].HasContent())
                {
                  artikel.Beschreibungen[Sprache.Deutsch] = Constants.ArtikelHatVarianten + addition + "<br /><br />" +
                                                            artikel.Beschreibungen[Sprache.Deutsch];
                }
              }
            }
            catch { }
          }
        }
      }

      //Html kill
      if ((marketplace.Supports(Features.ArikelDescHtml) || marketplace.Supports(Features.ProduktDescHtml)) && !shopSettings.NoHtml)
      {
        // The template is stored in the shared template field. When no template is configured, the
        // tidied description is kept as it is.
        template = UTemplate.GetTemplate(unicorn, marketplace.Shop);
        if (template != null)
        {
          template.Allowed = marketplace.Supports(Features.ArikelDescHtml);
          LoadArtikelBilder(artikel);
          try
          {
            // Only the body of the rendered template is used, with tags filtered by the
            // marketplace's disallowed and only-allowed lists. If rendering or stripping throws,
            // the warning is logged and the previous description remains.
            artikel.Beschreibung = HtmlUtils.StripTagsExtension(template.GetDescription(artikel).ExtractBody(), marketplace.DisallowedTags, marketplace.OnlyAllowedTags).Trim();
          }
          catch (Exception e)
          {
            Log.Warning(e);
          }
        }

        // The main description is prepared as German, and each entry of Beschreibungen is prepared
        // with its own language key.
        if (!marketplace.Supports(Features.ProduktKommentarPlain))
        {
          artikel.Beschreibung = Lic.PrepareCommentHtml(licence, artikel.Beschreibung, Sprache.Deutsch);
          try
          {
            if (artikel.Beschreibungen != null && artikel.Beschreibungen.Count > 0)
            {
              var tmp = new Dictionary<Sprache, string>();
              foreach (var sprache in artikel.Beschreibungen)
              {
                try
                {
                  tmp[sprache.Key] = Lic.PrepareCommentHtml(licence, sprache.Value, sprache.Key);
                }
                catch (Exception e)
                {
                  Log.Warning(e.Message, Shop);
                }
              }

              // The prepared texts replace the originals only if every language succeeded. A
              // single failure keeps all the original per-language texts.
              if (tmp.Count > 0 && tmp.Count == artikel.Beschreibungen.Count)
              {
                artikel.Beschreibungen = tmp;
              }
            }
          }
          catch (Exception e)
          {
            Log.Warning(e.Message, Shop);
          }
        }
      }
      else
      {
        //Plain text
        if (!marketplace.Supports(Features.ProduktKommentarPlain))
        {
          artikel.Beschreibung = Lic.PrepareCommentPlain(licence, artikel.Beschreibung, Sprache.Deutsch);
          try
          {
            if (artikel.Beschreibungen != null && artikel.Beschreibungen.Count > 0)
            {
              var tmp = new Dictionary<Sprache, string>();
              foreach (var sprache in artikel.Beschreibungen)
              {
                try
                {
                  tmp[sprache.Key] = Lic.PrepareCommentPlain(licence, sprache.Value, sprache.Key);
                }
                catch (Exception e)
                {
                  Log.Warning(e.Message, Shop);
                }
              }

              // The same all-or-nothing rule as in the HTML branch applies to the plain-text
              // preparation.
              if (tmp.Count > 0 && tmp.Count == artikel.Beschreibungen.Count)
              {
                artikel.Beschreibungen = tmp;
              }
            }
          }
          catch (Exception e)
          {
            Log.Warning(e.Message, Shop);
          }
        }

        // Only the main description is converted to plain text here. The entries in Beschreibungen
        // are not passed to ToPlainText.
        artikel.Beschreibung = HtmlUtils.ToPlainText(artikel.Beschreibung);
      }
    }

    protected void ApplyAddons(Artikel artikel, bool quick)
    {
      // Starts from a copy of the marketplace languages and removes those the shop disallows. If
      // either step throws, the full marketplace list is used instead.
      var supportedLanguages = new List<Sprache>();
      try
      {
        foreach (var sprache in marketplace.SupportedLanguages)
        {
          supportedLanguages.Add(sprache);
        }

        try
        {
          foreach (var shopSprache in shopSettings.DisallowedLanguages)
          {
            if (supportedLanguages.Contains(shopSprache))
            {
              supportedLanguages.Remove(shopSprache);
            }
          }
        }
        catch (Exception e)
        {
          Log.Warning(e.Message, Shop);
          supportedLanguages = marketplace.SupportedLanguages;
        }
      }
      catch (Exception e)
      {
        Log.Warning(e.Message, Shop);
        supportedLanguages = marketplace.SupportedLanguages;
      }

      CheckForInterruptFlag();
      ProcessUtilsSettings.CheckAndThrottleCPU();

      Log.ReleaseVerbose("ApplyAddons({0}, {1})", artikel, quick);
      SetJob(string.Format("ApplyAddons({0}, {1})", artikel, quick));

      // AddRange appends to whatever the article's lists already contain.
      artikel.SupportedLanguages.AddRange(supportedLanguages);
      artikel.SupportedWaehrungen.AddRange(marketplace.SupportedWaehrungen);

      try
      {
        foreach (var addon in addons)
        {
          ProcessUtilsSettings.CheckAndThrottleCPU();

          //these have to be applied not on validation
          if (addon is EanPortalCollector)
          {
            continue;
          }
          if (addon is KatalogDatenConnector)
          {
            continue;
          }
          if (addon is TextSpinner)
          {
            continue;
          }
          if (addon is GoogleTranslator)
          {
            continue;
          }
          // In quick mode, only add-ons flagged Quick run.
          if (quick && !addon.Quick)
          {
            continue;
          }

          // Each add-on has its own try block, so one failing add-on is logged and the remaining
          // ones still run.
          try
          {
            Log.ReleaseVerbose("{0}.Apply({1})", addon.GetType().Name, artikel);
            SetJob(string.Format("{0}.Apply({1})", addon.GetType().Name, artikel));
            addon.Apply(wawi, unicorn, artikel);
          }
          catch (Exception e)
          {
            Log.Error(e);
          }
        }
      }
      catch (Exception e)
      {
        Log.Error(e);
      }
    }
    #endregion

    #region Validation
    /// <summary>
    /// Tells whether a single stored error code still blocks the article. Three codes always pass,
    /// and codes not listed here also pass. The others pass only once the article carries the data
    /// the check looks at: EAN, PortalId, an active category, a positive weight or an ISBN.
    /// </summary>
    private bool HandleError(Artikel artikel, long errorCode)
    {
      if (errorCode == 14024)
      {
        return true;
      }
      if (errorCode == 52012)
      {
        return true;
      }
      if (errorCode == 52013)
      {
        return true;
      }

      if (errorCode == 11017)
      {
        return artikel.Ean.HasContent();
      }
      if (errorCode == 13012)
      {
        // Example: a UVP of 0 passes. A UVP of 20 with a Preis of 25 fails, and a UVP of 30 with a
        // Preis of 25 passes.
        if (artikel.PreisUvp <= 0)
        {
          return true;
        }

        return artikel.PreisUvp > artikel.Preis;
      }
      if (errorCode == 11012)
      {
        return artikel.PortalId.HasContent();
      }
      if (errorCode == 11020)
      {
        // A null category list fails. A list with no active category also fails, because the count
        // is 0.
        if (artikel.Kategorien == null)
        {
          return false;
        }

        return artikel.Kategorien.Count(k => k.Aktiv) > 0;
      }
      if (errorCode == 11021)
      {
        // This code passes only while the article's EAN is not found by UArtikel.EanExists for
        // this shop.
        return !UArtikel.EanExists(unicorn, Shop, artikel);
      }
      if (errorCode == 11051)
      {
        return artikel.ArtikelGewicht > 0;
      }
      if (errorCode == 11052)
      {
        return artikel.Isbn.HasContent();
      }

      return true;
    }

    /// <summary>
    /// Articles with an ErrorCount of 2 or less always pass. Above that, every stored code must
    /// pass both the marketplace's check and the local HandleError. Example: an ErrorCount of 3
    /// with stored code 11051 and a weight of 0 returns false.
    /// </summary>
    private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, Artikel artikel)
    {
      CheckForInterruptFlag();
      ProcessUtilsSettings.CheckAndThrottleCPU();

      var artikelDb = UArtikel.GetOrCreate(unicorn, shop, artikel);
      if (artikelDb.ErrorCount <= 2)
      {
        return true;
      }
      foreach (var errorCode in artikelDb.ErrorCodes)
      {
        if (!marketplace.HandleError(artikel, errorCode))
        {
          return false;
        }

        if (!HandleError(artikel, errorCode))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// For variants, only the marketplace's HandleError is consulted, and the same ErrorCount
    /// threshold of 2 applies.
    /// </summary>
    private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, VakoArtikel vako)
    {
      CheckForInterruptFlag();
      ProcessUtilsSettings.CheckAndThrottleCPU();

      var vakoDb = UVariant.GetOrCreate(unicorn, shop, vako);
      if (vakoDb.ErrorCount <= 2)
      {
        return true;
      }
      var errorCodes = vakoDb.ErrorCodes;
      foreach (var errorMessage in errorCodes)
      {
        if (!marketplace.HandleError(vako, errorMessage))
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Always returns true, so for categories only the marketplace's check can block.
    /// </summary>
    private bool HandleError(Kategorie kategorie, long errorCode)
    {
      return true;
    }

    /// <summary>
    /// Unlike articles and variants, categories have no ErrorCount threshold: every stored code is
    /// checked, and an empty code list passes.
    /// </summary>
    private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
    {
      CheckForInterruptFlag();
      ProcessUtilsSettings.CheckAndThrottleCPU();

      var kategorieDb = UKategorie.GetOrCreate(unicorn, shop, kategorie);
      foreach (var errorMessage in kategorieDb.ErrorCodes)
      {
        if (!marketplace.HandleError(kategorie, errorMessage))
        {
          return false;
        }

        if (!HandleError(kategorie, errorMessage))
        {
          return false;
        }
      }
      return true;
    }
    #endregion
  }
}
