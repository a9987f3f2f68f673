/*
 * Builds product-data CSV files for the Hitmeister ("real") marketplace and a product-data batch
 * for Cdiscount, from articles and variants flagged in the Unicorn database, and hands them to the
 * marketplace connectors. DoWork loads the licence key and application settings once, then visits
 * every active shop with article sync enabled and calls the Real and Cdiscount routines in turn.
 * Each routine returns early unless the shop's connector is of its type. Article data is read from
 * the JTL Wawi database, completed by Prepare (image loading, sorting, image upload tasks) and
 * turned into CSV rows by CreateCsvHeader and ArtikelToCsv, whose columns must stay aligned.
 * Progress is written as a task job text through SetJob, and callers that set ExplicitArticle are
 * notified through OnUploadedExplicitArticle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Marketplace.CDiscount;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.Hitmeister;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Utils;
using TArtikelBildContent = Draderel.Wawi.JTL.NewTable.TArtikelBildContent;

namespace Draderel.Scheduler.Tasks.Tasks
{
  /// <summary>
  /// Scheduler task that runs one pass of product-data uploads per DoWork call, optionally narrowed
  /// to one shop (ExplicitUShopId) and one article (ExplicitArticle).
  /// </summary>
  public class TaskUploadEan : Draderel.Scheduler.Executor.Task
  {
    /// <summary>
    /// Upper bound on the images a single article contributes, used both for the "picture" header
    /// columns and for the image rows, and as the cut-off in Prepare.
    /// </summary>
    private const int MAXIMUMIMAGECOUNT = 100;
    /// <summary>
    /// The first fifteen CSV columns, in this exact order; ArtikelToCsv builds its fixed values in
    /// the same order, so reordering or adding a name here requires the matching change there. The
    /// names are lower case because custom properties are compared against this list after
    /// ToLower().Trim().
    /// </summary>
    private static readonly List<string> standardProperties = ListExtension.ToList<string>((IEnumerable<string>) new string[15]
    {
      "id_category",
      "category",
      "ean",
      "title",
      "short_description",
      "description",
      "manufacturer",
      "mpn",
      "content_volume",
      "weight",
      "length",
      "width",
      "area",
      "quantity",
      "isbn"
    });
    /// <summary>
    /// When set, both upload routines skip the flag queries and the time gates and process only
    /// this article.
    /// </summary>
    public Draderel.Common.Database.Unicorn.UArtikel explicitArticle;
    public Draderel.Common.Database.Unicorn.UShop explicitShop;
    /// <summary>
    /// Receives the marketplace URL after each successful Real upload, "successed" after a
    /// successful Cdiscount upload, and null when DoWork finishes or is aborted; it is only invoked
    /// when explicitArticle is set, so a handler must be attached whenever an explicit article is.
    /// </summary>
    public Action<string> onUploadedExplicitArticle;
    /// <summary>
    /// Setting the id replaces explicitShop with a new UShop carrying only that id; DoWork compares
    /// only the Id, so no other shop data is needed. An id of 0 or less disables the shop filter.
    /// </summary>
    public long ExplicitUShopId { get => explicitShop?.Id ?? 0L; set => explicitShop = new Draderel.Common.Database.Unicorn.UShop { Id = value }; }
    public Draderel.Common.Database.Unicorn.UArtikel ExplicitArticle { get => explicitArticle; set => explicitArticle = value; }
    public event Action<string> OnUploadedExplicitArticle { add => onUploadedExplicitArticle += value; remove => onUploadedExplicitArticle -= value; }
    /// <summary>
    /// Batch size for Real uploads; each inner list produced by splitting with this value becomes
    /// one CSV upload. The slow limits replace these values when SlowUpstream is on, and because
    /// the fields are static the replacement stays in effect for the rest of the process, across
    /// instances.
    /// </summary>
    private static int REALCSVLIMIT = 350;
    private static int REALSLOWCSVLIMIT = 35;
    private static int CDISCOUNTCSVLIMIT = 350;
    private static int CDISCOUNTSLOWCSVLIMIT = 35;

    /// <summary>
    /// The identifier is assigned through DoCatched so the constructor itself does not throw if the
    /// assignment fails.
    /// </summary>
    public TaskUploadEan()
    {
      ExceptionUtils.DoCatched((Action) (() => this.TaskIdentifierName = "TaskUploadEan"), false, ~Log.LogLevel.Info);
    }

    /// <summary>
    /// Writes a progress text for this task type to the task table. The shop parameter is not
    /// forwarded: the job is stored under a new empty UShop with null and -1, the same arguments
    /// DeleteJob uses, so both address the same task record. Failures are logged as warnings and
    /// never propagate, so progress reporting cannot stop an upload.
    /// </summary>
    private void SetJob(DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop shop, string job)
    {
      try
      {
        UTask.SetJob(unicorn, new Draderel.Common.Database.Unicorn.UShop(), this.GetType(), null, -1, this.lastExecutor, job);
      }
      catch (Exception ex)
      {
        Log.Warning("Could not save task job {0} to database", job);
        Log.Warning(ex);
      }
    }

    /// <summary>
    /// Removes the task record written by SetJob, opening its own Unicorn connection; errors are
    /// logged and swallowed.
    /// </summary>
    public override void DeleteJob()
    {
      try
      {
        DatabaseConnector.DoWithUnicorn(new Action<DatabaseConnector>(delegate(DatabaseConnector unicorn)
        {
          UTask.Delete(unicorn, new Draderel.Common.Database.Unicorn.UShop(), this.GetType(), null, -1);
        }), (ILogin) null);
      }
      catch (Exception ex)
      {
        Log.Warning("Could not delete task from database");
        Log.Warning(ex);
      }
    }

    /// <summary>
    /// Returns 0 in every path, including errors and thread aborts. Exceptions inside one shop are
    /// caught per shop so the remaining shops still run; ArgumentException is swallowed without
    /// logging at both levels.
    /// </summary>
    protected override int DoWork()
    {
      try
      {
        Log.Method();
        try
        {
          // The licence key comes from the licence database through its own login and is fetched
          // once for all shops; it is passed down to Prepare for image upload tasks.
          var licenceKey = DatabaseConnector.DoWith<string>(licence => Lic.GetLicence(licence), (ILogin) new LicenceLogin());
          DatabaseConnector.DoWithUnicorn(delegate(DatabaseConnector unicorn)
          {
            var appSettings = SettingsConnector.LoadSettings(unicorn);

            // The explicit-shop filter comes first so that, with an explicit shop, settings are
            // only loaded for that one shop.
            foreach (var uShop in Draderel.Common.Database.Unicorn.UShop.GetShops(unicorn, false))
            {
              try
              {
                if (this.explicitShop != null && this.explicitShop.Id > 0L && this.explicitShop.Id != uShop.Id)
                  continue;
                var shopSettings = ShopSettings.Load(unicorn, uShop);
                // A shop is processed only when it is active and article sync is enabled; both
                // flags must be true.
                if (!shopSettings.ShopAktiv || !shopSettings.SyncArtikel)
                  continue;
                // Both calls are made for every shop; each creates the shop's marketplace
                // connector and does nothing unless it is of its own type, so at most one of them
                // uploads for a given shop.
                this.UploadRealProductData(unicorn, uShop, shopSettings, appSettings, licenceKey);
                this.UploadCdiscountProductData(unicorn, uShop, shopSettings, appSettings, licenceKey);
              }
              catch (ArgumentException ex)
              {
              }
              catch (Exception ex)
              {
                Log.Error("Inner error during product data creation");
                Log.Error(ex);
              }
            }
          }, null);
        }
        catch (ArgumentException ex)
        {
        }
        catch (Exception ex)
        {
          Log.Error("Outer error during product data creation");
          Log.Error(ex);
        }
        // Final notification with null after all shops are done, so an explicit caller learns the
        // run has ended even when no upload callback fired.
        if (this.explicitArticle != null)
          this.onUploadedExplicitArticle(null);
        return 0;
      }
      catch (ThreadAbortException ex)
      {
        // ResetAbort cancels the pending abort so the thread can leave normally and still send the
        // closing null notification.
        Thread.ResetAbort();
        if (this.explicitArticle != null)
          this.onUploadedExplicitArticle(null);
        return 0;
      }
    }

    /// <summary>
    /// Uploads Hitmeister product data as semicolon-separated CSV: first the article batches, then
    /// the variant batches, each batch building its own header from the properties and image counts
    /// of the articles in it. Without an explicit article it runs at most once per 12 hours per
    /// shop, measured from LastProductDataUpload, which is updated after the Wawi work regardless
    /// of how many uploads succeeded.
    /// </summary>
    private void UploadRealProductData(DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop uShop, ShopSettings shopSettings, ApplicationSettings appSettings, string licenceKey)
    {
      var hitmeisterConnector = MarketplaceConnectors.Create(uShop) as HitmeisterConnector;
      if (hitmeisterConnector != null)
      {
        if (!hitmeisterConnector.Supports(Features.ProductsUploadEan))
          return;
        // Assigns the static field, so once a shop's settings have SlowUpstream on, every later
        // Real batch in this process uses the slow limit.
        if (appSettings.SlowUpstream)
          TaskUploadEan.REALCSVLIMIT = TaskUploadEan.REALSLOWCSVLIMIT;
        var shopSettings1 = shopSettings.To<HitmeisterShopSettings>();
        if (shopSettings1.NoCsvListing)
          return;
        var num = 0;
        // num is 0, so the gate is 12 hours: with a last upload at 08:00, any run before 20:00
        // returns here unless an explicit article is set.
        if (this.explicitArticle == null && DateTime.Now < shopSettings1.LastProductDataUpload.AddHours(12 + num))
          return;
        this.SetJob(unicorn, uShop, "Start uploading CSV for real");
        hitmeisterConnector.OnCreate();
        // Set by the upload error callback when the marketplace reports DailyCSVLimitReached; once
        // set, remaining batches are skipped, later success callbacks no longer swap flags, and
        // all collected items are suppressed for the rest of the day at the end.
        var stopBecauseCsvLimitReached = false;
        DatabaseConnector.DoWithWawi(unicorn, uShop, (Action<DatabaseConnector>) (wawi =>
        {
          var uArtikelListList1 = new List<List<Draderel.Common.Database.Unicorn.UArtikel>>();
          var uArtikelListList2 = new List<List<Draderel.Common.Database.Unicorn.UArtikel>>();
          var uVariantListList1 = new List<List<UVariant>>();
          var uVariantListList2 = new List<List<UVariant>>();
          // Without an explicit article, two sources are queried for both articles and variants:
          // items flagged ProductData and items carrying an "item with ean" error, both split by
          // REALCSVLIMIT. With an explicit article there is a single batch holding only it and no
          // variant batches.
          if (this.explicitArticle == null)
          {
            uArtikelListList1 = ListExtension.Split<Draderel.Common.Database.Unicorn.UArtikel>((IList<Draderel.Common.Database.Unicorn.UArtikel>) Draderel.Common.Database.Unicorn.UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.ProductData, true, -1), TaskUploadEan.REALCSVLIMIT);
            uArtikelListList2 = ListExtension.Split<Draderel.Common.Database.Unicorn.UArtikel>((IList<Draderel.Common.Database.Unicorn.UArtikel>) Draderel.Common.Database.Unicorn.UArtikel.WithError(unicorn, uShop, "item with ean", true), TaskUploadEan.REALCSVLIMIT);
            uVariantListList1 = ListExtension.Split<UVariant>((IList<UVariant>) UVariant.WithFlag(unicorn, uShop, UVariant.Flag.ProductData, true), TaskUploadEan.REALCSVLIMIT);
            uVariantListList2 = ListExtension.Split<UVariant>((IList<UVariant>) UVariant.WithError(unicorn, uShop, "item with ean", true), TaskUploadEan.REALCSVLIMIT);
          }
          else
            uArtikelListList1.Add(new List<Draderel.Common.Database.Unicorn.UArtikel>()
            {
              this.explicitArticle
            });
          // The error-based batches are appended after the flag-based ones; the appends run
          // through DoCatched so a failure here is logged and the flag-based batches are still
          // processed.
          if (uArtikelListList2 != null)
            ExceptionUtils.DoCatched((Action)(() => uArtikelListList1.AddRange((IEnumerable<List<Draderel.Common.Database.Unicorn.UArtikel>>)uArtikelListList2)), false, ~Log.LogLevel.Info);
          if (uVariantListList2 != null)
            ExceptionUtils.DoCatched((Action)(() => uVariantListList1.AddRange((IEnumerable<List<UVariant>>)uVariantListList2)), false, ~Log.LogLevel.Info);
          this.SetJob(unicorn, uShop, string.Format("Found {0} articleLists to upload", uArtikelListList1.Count));
          var counter1 = 0;
          var count1 = uArtikelListList1.Count;
          // With more than one batch the order is shuffled, so which batches get uploaded before a
          // daily limit stop differs between runs.
          if (count1 > 1)
            ListExtension.Shuffle<List<Draderel.Common.Database.Unicorn.UArtikel>>((IList<List<Draderel.Common.Database.Unicorn.UArtikel>>) uArtikelListList1);
          foreach (var collection1 in uArtikelListList1)
          {
            if (stopBecauseCsvLimitReached)
              break;
            try
            {
              var taskUploadEan1 = this;
              var unicorn1 = unicorn;
              var shop1 = uShop;
              var str1 = string.Format("Create artikelListPre {0} / {1}", counter1, count1);
              counter1++;
              var job1 = str1;
              taskUploadEan1.SetJob(unicorn1, shop1, job1);
              var artikelList = new List<Draderel.Common.Artikel>();
              var count2 = collection1.Count;
              var counter2 = 1;
              // Wawi versions below JtlConnector.MinVersion are read through the TArtikel2 table
              // and the overload without a picture limit; newer versions use TArtikel and the
              // connector's MaxPicturesOnMarketplace. The old-version loop has no per-article
              // catch, so one failing article ends this batch through the outer catch, while the
              // newer loop skips just that article.
              if (TVersion.GetVersion(wawi, uShop) < JtlConnector.MinVersion)
              {
                foreach (var uArtikel in collection1)
                {
                  this.SetJob(unicorn, uShop, string.Format("Create artikelListPre {0} / {3}, Artikel {1} / {2}", counter1, counter2++, count2, count1));
                  var tarticel = wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, uArtikel.WawiArtId).ExecuteFirst();
                  if (tarticel != null)
                  {
                    var artikel = TaskUploadEan.CreateArtikel(wawi, unicorn, uShop, tarticel, hitmeisterConnector.SupportedLanguages);
                    if (artikel != null)
                    {
                      TaskUploadEan.Prepare(wawi, shopSettings, licenceKey, artikel, uShop, appSettings);
                      artikelList.Add(artikel);
                    }
                  }
                }
              }
              else
              {
                foreach (var uArtikel in collection1)
                {
                  try
                  {
                    this.SetJob(unicorn, uShop, string.Format("Create artikelListPre {0} / {3}, Artikel {1} / {2}", counter1, counter2++, count2, count1));
                    var tarticel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, uArtikel.WawiArtId).ExecuteFirst();
                    if (tarticel != null)
                    {
                      var artikel = TaskUploadEan.CreateArtikel(wawi, unicorn, uShop, tarticel, hitmeisterConnector.MaxPicturesOnMarketplace, hitmeisterConnector.SupportedLanguages);
                      if (artikel != null)
                      {
                        TaskUploadEan.Prepare(wawi, shopSettings, licenceKey, artikel, uShop, appSettings);
                        artikelList.Add(artikel);
                      }
                    }
                  }
                  catch
                  {
                  }
                }
              }
              // artikelList is never null here; an empty batch (all rows missing or failing) is
              // reported as empty and skipped without upload.
              if (artikelList != null && artikelList.Count > 0)
              {
                this.SetJob(unicorn, uShop, string.Format("Check EAN on artikelListPre {0}", counter1));
                var list = new List<Draderel.Common.Artikel>();
                foreach (var artikel in artikelList)
                {
                  // Articles without an EAN are removed from the batch and get an ArticleHasNoEan
                  // error on their Unicorn record, so they are not part of any row or of the flag
                  // swap after upload.
                  if (TextUtils.HasContent(artikel.Ean ?? string.Empty, false))
                  {
                    list.Add(artikel);
                  }
                  else
                  {
                    Draderel.Common.Database.Unicorn.UArtikel.Error(unicorn, uShop, artikel, ((ItemError) ItemError.Artikel.Allgemeines.ArticleHasNoEan).ToList());
                  }
                }
                this.SetJob(unicorn, uShop, string.Format("Create propertiesPre {0}", counter1));
                // Collects the titles of all attributes and characteristics (Merkmale) across the
                // batch, dropping titles that AttributMapping maps to Constants.NoMapping; the
                // resulting set defines the extra CSV columns.
                var source = list.Select(artikel => artikel.ArtikelAttribute.Concat(artikel.ArtikelMerkmale).ToList()).SelectMany(i => i).Select(attribut => attribut.Titel).Where(titel => !Equals(shopSettings.AttributMapping.Get(titel, (string)null), Constants.NoMapping)).ToHashSet();
                var propertiesHashset = new HashSet<string>();

                foreach (var property in source)
                {
                    // "zustand" and "condition" are excluded case-insensitively after trimming;
                    // the set itself compares case-sensitively, so "Color" and "color" would both
                    // remain.
                    if (!propertiesHashset.Contains(property) && !property.ToLower().Trim().Equals("zustand") && !property.ToLower().Trim().Equals("condition"))
                        propertiesHashset.Add(property);
                }

                this.SetJob(unicorn, uShop, string.Format("Create CSV body {0}", counter1));
                // Turns a row of values into one CSV line: each value is HTML-decoded, semicolons
                // become commas so they cannot open a new column, line breaks are removed, and
                // values are joined with ";". A null value becomes an empty cell, e.g. ["a;b",
                // null, "c\n"] gives "a,b;;c".
                var func1 = new Func<IEnumerable<string>, string>(i => ListExtension.Implode<string>(Enumerable.ToList<string>(Enumerable.Select<string, string>(i, (Func<string, string>) (s => HttpUtility.HtmlDecode(s ?? string.Empty).Replace(";", ",").Replace("\n", string.Empty).Replace("\r", string.Empty)))), ";", false));
                this.SetJob(unicorn, uShop, string.Format("Check images {0}", counter1));
                // The dummy image's URL is used to leave placeholder images out of the
                // picture-column count.
                var bild = ArtikelBild.CreateDummyImage();
                var num1 = 0;
                // Finds the largest number of real image URLs on any article in the batch;
                // articles with 3 and 5 images give 5 "picture" columns. Images are re-sorted here
                // first when SortImages is on.
                foreach (var artikel in list)
                {
                  if (appSettings.SortImages)
                    artikel.ArtikelBilder = TArtikelBildContent.SortImages(wawi, uShop, shopSettings, artikel.ArtikelBilder, artikel);
                  var num2 = 0;
                  foreach (var artikelBild in artikel.ArtikelBilder)
                  {
                    if (TextUtils.HasContent(artikelBild.Url, true) && artikelBild.Url != bild.Url)
                      ++num2;
                  }
                  if (num2 > num1)
                    num1 = num2;
                }
                this.SetJob(unicorn, uShop, string.Format("Write CSV header {0}", counter1));
                // The header line uses the same joiner as the rows; CreateCsvHeader caps the
                // picture columns at MAXIMUMIMAGECOUNT.
                var str2 = func1(CreateCsvHeader(propertiesHashset, num1));
                var stringList1 = new List<string>();
                var count3 = list.Count;
                var num3 = 1;
                this.SetJob(unicorn, uShop, string.Format("Write CSV {0}", counter1));
                foreach (var artikel in list)
                {
                  try
                  {
                    this.SetJob(unicorn, uShop, string.Format("Write artikel {1} / {2} to CSV {0}", counter1, num3++, count3));
                    // An empty list from ArtikelToCsv (no EAN or internal failure) fails the Any
                    // check, so no line is written for that article.
                    var values = TaskUploadEan.ArtikelToCsv(artikel, propertiesHashset, shopSettings, num1);
                    if (values != null && Enumerable.Any<string>(values))
                    {
                      var flag = false;
                      if (TextUtils.HasContent(artikel.Ean ?? string.Empty, false))
                      {
                        // A row counts as a duplicate if any earlier line of this batch contains
                        // the EAN as a substring, in any column; the duplicate is skipped and only
                        // reported in the job text.
                        foreach (var str3 in stringList1)
                        {
                          if (str3.Contains(artikel.Ean))
                          {
                            flag = true;
                            break;
                          }
                        }
                      }
                      else
                        Log.Info("skip artikel because no ean");
                      if (!flag)
                      {
                        var line = func1(values);
                        if (line != null && TextUtils.HasContent(line, false))
                          stringList1.Add(line);
                      }
                      else
                        this.SetJob(unicorn, uShop, string.Format("artikel already exist {1} / {2} on CSV {0}", counter1, num3, count3));
                    }
                  }
                  catch (Exception ex)
                  {
                    Log.Warning(ex.Message, uShop);
                  }
                }
                // Upload happens only if at least one line was produced; CountLines is applied to
                // the joined body as a second check.
                if (Enumerable.Any<string>((IEnumerable<string>) stringList1) && TextUtils.CountLines(ListExtension.Implode<string>(stringList1, "\r\n", true)) > 0)
                {
                  this.SetJob(unicorn, uShop, string.Format("Upload CSV and send URL to marketplace {0}", counter1));
                  // The file is the header, "\n", then the rows joined with "\r\n". The first
                  // callback receives the URL on success, the second a list of errors.
                  hitmeisterConnector.UploadEan(str2 + "\n" + ListExtension.Implode<string>(stringList1, "\r\n", true), (Action<string>) (url =>
                  {
                    try
                    {
                      if (this.explicitArticle != null)
                        this.onUploadedExplicitArticle(url);
                    }
                    catch (Exception ex)
                    {
                      Log.Warning(ex.Message, uShop);
                    }
                    Log.Info("Successfully uploaded CSV to marketplace: {0}", url);
                    this.SetJob(unicorn, uShop, "Successfully uploaded CSV to marketplace: " + url);
                    // After a daily-limit error the batch keeps its ProductData flag, so it is
                    // picked up again on a later run.
                    if (stopBecauseCsvLimitReached)
                      return;
                    this.SetJob(unicorn, uShop, string.Format("Remove upload flag {0}", counter1));
                    // On success every article of the batch is moved from ProductData to
                    // ProductDataInProcess with a time one hour ahead, which takes it out of the
                    // ProductData query for the next run.
                    list.ForEach((Action<Draderel.Common.Artikel>) (artikel => Draderel.Common.Database.Unicorn.UArtikel.ReplaceFlag(unicorn, uShop, artikel, ArtikelFlag.ProductData, ArtikelFlag.ProductDataInProcess, new DateTime?(DateTime.Now.AddHours(1.0)))));
                  }), (Action<List<ItemError>>) (errorList =>
                  {
                    // DailyCSVLimitReached only sets the stop flag and is not logged; every other
                    // error is logged and written as job text.
                    foreach (var itemError in errorList)
                    {
                      if (itemError.Equals(ItemError.Sonstiges.Kommunikation.DailyCSVLimitReached))
                      {
                        stopBecauseCsvLimitReached = true;
                      }
                      else
                      {
                        Log.Warning("Error occured on uploading CSV to marketplace: {0}", (Draderel.Common.Database.Unicorn.UShop)uShop, new object[1]
                        {
                          itemError.Message
                        });
                        this.SetJob(unicorn, uShop, "Error occured on uploading CSV to marketplace: " + itemError.Message);
                      }
                    }
                  }));
                }
                else
                {
                  this.SetJob(unicorn, uShop, "linelist was empty, skip CSV");
                  Log.ReleaseVerbose("linelist was empty, skip CSV");
                }
              }
              else
              {
                this.SetJob(unicorn, uShop, "artikelListPre was null or empty");
                Log.ReleaseVerbose(string.Format("artikelListPre was null or empty"));
              }
            }
            catch (Exception ex)
            {
              Log.Warning(ex.Message, uShop);
            }
          }
          this.SetJob(unicorn, uShop, string.Format("Found {0} variantLists to upload", uVariantListList1.Count));
          var counter3 = 1;
          var count4 = uVariantListList1.Count;
          if (count4 > 1)
            ListExtension.Shuffle<List<UVariant>>((IList<List<UVariant>>) uVariantListList1);
          // Same flow as the article batches, with variant rows; the counter starts at 1 here, so
          // job texts count batches from 1.
          foreach (var collection2 in uVariantListList1)
          {
            if (stopBecauseCsvLimitReached)
              break;
            try
            {
              var taskUploadEan1 = this;
              var unicorn1 = unicorn;
              var shop1 = uShop;
              var str1 = string.Format("Create variantListPre {0} / {1}", counter3, count4);
              counter3++;
              var job1 = str1;
              taskUploadEan1.SetJob(unicorn1, shop1, job1);
              var artikelList = new List<Draderel.Common.Artikel>();
              var count2 = collection2.Count;
              var counter2 = 1;
              if (TVersion.GetVersion(wawi, uShop) < JtlConnector.MinVersion)
              {
                foreach (var uvariant in collection2)
                {
                  this.SetJob(unicorn, uShop, string.Format("Create variantListPre {0} / {3}, Artikel {1} / {2}", counter3, counter2++, count2, count4));
                  // The Wawi article id is taken from SubWawiArtId if positive, else
                  // SubSubWawiArtId if positive, else WawiArtId; with Sub 0 and SubSub 42 the row
                  // for article 42 is loaded.
                  var tarticel = wawi.Select<TArtikel2>().Where(TArtikel2.Columns.ID, (uvariant.SubWawiArtId > 0L ? uvariant.SubWawiArtId : (uvariant.SubSubWawiArtId > 0L ? uvariant.SubSubWawiArtId : uvariant.WawiArtId))).ExecuteFirst();
                  if (tarticel != null)
                  {
                    var artikel = TaskUploadEan.CreateArtikel(wawi, unicorn, uShop, tarticel, hitmeisterConnector.SupportedLanguages);
                    if (artikel != null)
                    {
                      TaskUploadEan.Prepare(wawi, shopSettings, licenceKey, artikel, uShop, appSettings);
                      artikelList.Add(artikel);
                    }
                  }
                }
              }
              else
              {
                foreach (var uvariant in collection2)
                {
                  try
                  {
                    this.SetJob(unicorn, uShop, string.Format("Create variantListPre {0} / {3}, Artikel {1} / {2}", counter3, counter2++, count2, count4));
                    var tarticel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, (uvariant.SubWawiArtId > 0L ? uvariant.SubWawiArtId : (uvariant.SubSubWawiArtId > 0L ? uvariant.SubSubWawiArtId : uvariant.WawiArtId))).ExecuteFirst();
                    if (tarticel != null)
                    {
                      var artikel = TaskUploadEan.CreateArtikel(wawi, unicorn, uShop, tarticel, hitmeisterConnector.MaxPicturesOnMarketplace, hitmeisterConnector.SupportedLanguages);
                      if (artikel != null)
                      {
                        TaskUploadEan.Prepare(wawi, shopSettings, licenceKey, artikel, uShop, appSettings);
                        artikelList.Add(artikel);
                      }
                    }
                  }
                  catch
                  {
                  }
                }
              }
              if (artikelList != null && artikelList.Count > 0)
              {
                this.SetJob(unicorn, uShop, string.Format("Check EAN on variantListPre {0}", counter3));
                var artikelList1 = new List<Draderel.Common.Artikel>();
                foreach (var artikel in artikelList)
                {
                  if (TextUtils.HasContent(artikel.Ean ?? string.Empty, false))
                  {
                    artikelList1.Add(artikel);
                  }
                  else
                  {
                    // Variants without an EAN get the ArticleHasNoEan error on their UVariant
                    // record instead of the article record.
                    UVariant.Error(unicorn, uShop, (VakoArtikel) artikel, ((ItemError) ItemError.Artikel.Allgemeines.ArticleHasNoEan).ToList(), false);
                  }
                }
                this.SetJob(unicorn, uShop, string.Format("Create propertiesPre {0}", counter3));
                var source = artikelList1.Select(artikel => artikel.ArtikelAttribute.Concat(artikel.ArtikelMerkmale).ToList()).SelectMany(i => i).Select(attribut => attribut.Titel).Where(titel => !Equals(shopSettings.AttributMapping.Get(titel, (string)null), Constants.NoMapping)).ToHashSet();
                var propertiesHashset = new HashSet<string>();

                foreach (var property in source)
                {
                    if (!propertiesHashset.Contains(property) && !property.ToLower().Trim().Equals("zustand") && !property.ToLower().Trim().Equals("condition"))
                        propertiesHashset.Add(property);
                }
                this.SetJob(unicorn, uShop, string.Format("Create CSV body {0}", counter3));
                // Same joiner as in the article path except that only carriage returns are
                // removed; line feeds inside values are kept.
                var func1 = new Func<IEnumerable<string>, string>(i => ListExtension.Implode<string>(Enumerable.ToList<string>(Enumerable.Select<string, string>(i, (Func<string, string>) (s => HttpUtility.HtmlDecode(s ?? string.Empty).Replace(";", ",").Replace("\r", string.Empty)))), ";", false));
                this.SetJob(unicorn, uShop, string.Format("Check images {0}", counter3));
                // Picture columns for variants count every image with a URL, including the dummy
                // image, and images are not re-sorted here.
                var num1 = 0;
                foreach (var artikel in artikelList1)
                {
                  var num2 = 0;
                  foreach (var artikelBild in artikel.ArtikelBilder)
                  {
                    if (TextUtils.HasContent(artikelBild.Url, true))
                      ++num2;
                  }
                  if (num2 > num1)
                    num1 = num2;
                }
                this.SetJob(unicorn, uShop, string.Format("Write CSV header {0}", counter3));
                var str2 = func1(CreateCsvHeader(propertiesHashset, num1));
                var stringList1 = new List<string>();
                this.SetJob(unicorn, uShop, string.Format("Write CSV {0}", counter3));
                var count3 = artikelList1.Count;
                var num3 = 1;
                foreach (var artikel in artikelList1)
                {
                  try
                  {
                    this.SetJob(unicorn, uShop, string.Format("Write artikel {0} / {1} to CSV {2}", num3++, count3, counter3));
                    var values = TaskUploadEan.ArtikelToCsv(artikel, propertiesHashset, shopSettings, num1);
                    if (values != null && Enumerable.Any<string>(values))
                    {
                      var flag = false;
                      if (TextUtils.HasContent(artikel.Ean ?? string.Empty, false))
                      {
                        foreach (var str3 in stringList1)
                        {
                          if (str3.Contains(artikel.Ean))
                          {
                            flag = true;
                            break;
                          }
                        }
                      }
                      if (!flag)
                      {
                        var line = func1(values);
                        if (line != null && TextUtils.HasContent(line, false))
                          stringList1.Add(line);
                      }
                      else
                        this.SetJob(unicorn, uShop, string.Format("artikel already exist {0} / {1} on CSV {2}", num3, count3, counter3));
                    }
                  }
                  catch (Exception ex)
                  {
                    Log.Warning(ex.Message, uShop);
                  }
                }
                if (Enumerable.Any<string>((IEnumerable<string>) stringList1) && TextUtils.CountLines(ListExtension.Implode<string>(stringList1, "\r\n", true)) > 0)
                {
                  this.SetJob(unicorn, uShop, string.Format("Upload CSV and send URL to marketplace {0}", counter3));
                  hitmeisterConnector.UploadEan(str2 + "\n" + ListExtension.Implode<string>(stringList1, "\r\n", true), (Action<string>) (url =>
                  {
                    try
                    {
                      if (this.explicitArticle != null)
                        this.onUploadedExplicitArticle(url);
                    }
                    catch (Exception ex)
                    {
                      Log.Warning(ex.Message, uShop);
                    }
                    Log.Info("Successfully uploaded CSV to marketplace: {0}", url);
                    this.SetJob(unicorn, uShop, "Successfully uploaded CSV to marketplace: " + url);
                    if (stopBecauseCsvLimitReached)
                      return;
                    this.SetJob(unicorn, uShop, string.Format("Remove upload flag {0}", counter3));
                    // For the flag swap the UVariant is looked up by the Wawi id of the uploaded
                    // row, trying three columns in turn.
                    foreach (var artikel in artikelList1)
                    {
                      try
                      {
                        UVariant uvariant = null;
                        // kArtikel and kArtikelElter are accepted only with exactly one match, so
                        // zero or several matches fall through to the next column; for
                        // kArtikelKind the first of any matches is taken. A variant found by none
                        // of the three keeps its flag.
                        var uvariantList = unicorn.Select<UVariant>().Where(UVariant.Columns.kShop, uShop.Id).Where(UVariant.Columns.kArtikel, artikel.WawiId).Execute();
                        if (uvariantList != null && uvariantList.Count == 1)
                          uvariant = uvariantList[0];
                        if (uvariant == null)
                        {
                          uvariantList = unicorn.Select<UVariant>().Where(UVariant.Columns.kShop, uShop.Id).Where(UVariant.Columns.kArtikelElter, artikel.WawiId).Execute();
                          if (uvariantList != null && uvariantList.Count == 1)
                            uvariant = uvariantList[0];
                        }
                        if (uvariant == null)
                        {
                          uvariantList = unicorn.Select<UVariant>().Where(UVariant.Columns.kShop, uShop.Id).Where(UVariant.Columns.kArtikelKind, artikel.WawiId).Execute();
                          if (uvariantList != null && uvariantList.Count > 0)
                            uvariant = uvariantList[0];
                        }
                        if (uvariant != null)
                        {
                          try
                          {
                            // Same swap as for articles: ProductData becomes ProductDataInProcess
                            // with a time one hour ahead; failures for one variant are logged and
                            // the rest continue.
                            UVariant.ReplaceFlag(unicorn, uShop, uvariant.ToVakoArtikel(artikel), UVariant.Flag.ProductData, UVariant.Flag.ProductDataInProcess, new DateTime?(DateTime.Now.AddHours(1.0)));
                          }
                          catch (Exception ex)
                          {
                            Log.Warning(ex.Message, uShop);
                          }
                        }
                      }
                      catch (Exception ex)
                      {
                        Log.Warning(ex.Message, uShop);
                      }
                    }
                  }), (Action<List<ItemError>>) (errorList =>
                  {
                    foreach (var itemError in errorList)
                    {
                      if (itemError.Equals(ItemError.Sonstiges.Kommunikation.DailyCSVLimitReached))
                      {
                        stopBecauseCsvLimitReached = true;
                      }
                      else
                      {
                        Log.Warning("Error occured on uploading CSV to marketplace: {0}", (Draderel.Common.Database.Unicorn.UShop)uShop, new object[1]
                        {
                          itemError.Message
                        });
                        this.SetJob(unicorn, uShop, "Error occured on uploading CSV to marketplace: " + itemError.Message);
                      }
                    }
                  }));
                }
                else
                {
                  this.SetJob(unicorn, uShop, "linelist was empty, skip CSV");
                  Log.ReleaseVerbose("linelist was empty, skip CSV");
                }
              }
              else
              {
                this.SetJob(unicorn, uShop, string.Format("artikelListPre was null or empty"));
                Log.ReleaseVerbose(string.Format("artikelListPre was null or empty"));
              }
            }
            catch (Exception ex)
            {
              Log.Warning(ex.Message, uShop);
            }
          }
          // Only a daily-limit stop leads to suppression; otherwise the Wawi work ends here.
          if (!stopBecauseCsvLimitReached)
            return;
          // Every article from all batches, uploaded or not, is suppressed until 23:59:59 of the
          // current day and saved; a stop at 14:10 suppresses them until 23:59:59 of that date.
          foreach (var uArtikel in uArtikelListList1.SelectMany(artikel => artikel).ToList())
          {
            var uArtikel1 = uArtikel;
            var now = DateTime.Now;
            var date = now.Date;
            date = date.AddHours(23.0);
            date = date.AddMinutes(59.0);
            DateTime? nullable = new DateTime?(date.AddSeconds(59.0));
            uArtikel1.SuppressUntil = nullable;
            unicorn.Save<Draderel.Common.Database.Unicorn.UArtikel>(uArtikel);
          }
          // Variants are suppressed the same way, including those in batches that were skipped
          // after the stop.
          foreach (var uVariant in uVariantListList1.SelectMany(variant => variant).ToList())
          {
            var uVariant1 = uVariant;
            var now = DateTime.Now;
            var date = now.Date;
            date = date.AddHours(23.0);
            date = date.AddMinutes(59.0);
            DateTime? nullable = new DateTime?(date.AddSeconds(59.0));
            uVariant1.SuppressUntil = nullable;
            unicorn.Save<UVariant>(uVariant);
          }
        }));
        try
        {
          // The 12-hour gate is reset only for regular runs, so an explicit-article upload does
          // not delay the next scheduled one.
          if (this.explicitArticle == null)
          {
            shopSettings1.LastProductDataUpload = DateTime.Now;
            SettingsConnector.SaveSettings(unicorn, "TaskUploadEan", uShop, shopSettings1, true);
          }
        }
        catch (Exception ex)
        {
          Log.Warning(ex.Message, uShop);
        }
      }
    }

    /// <summary>
    /// Uploads Cdiscount product data as one list per run instead of CSV files. Without an explicit
    /// article it is gated to once a day per shop and takes at most CDISCOUNTCSVLIMIT articles
    /// flagged CdiscountProductData; no version check is made, and the TArtikel table with the
    /// picture limit is always used.
    /// </summary>
    private void UploadCdiscountProductData(DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop uShop, ShopSettings shopSettings, ApplicationSettings appSettings, string licenceKey)
    {
      var cdiscountConnector = MarketplaceConnectors.Create(uShop) as CdiscountConnector;
      if (cdiscountConnector != null)
      {
        if (!cdiscountConnector.Supports(Features.ProductsUploadEan))
          return;
        var cdiscountSettings = shopSettings.To<CdiscountShopSettings>();
        if (cdiscountSettings.NoProductDataListing)
          return;
        var num = 0;
        // num is 0, so the gate is one day: with a last upload at 08:00, runs before 08:00 the
        // next day return here.
        if (this.explicitArticle == null && DateTime.Now < cdiscountSettings.LastProductDataUpload.AddDays(1 + num))
          return;
        // As with the Real limit, this changes the static field for the rest of the process.
        if (appSettings.SlowUpstream)
          TaskUploadEan.CDISCOUNTCSVLIMIT = TaskUploadEan.CDISCOUNTSLOWCSVLIMIT;
        this.SetJob(unicorn, uShop, "Start uploading batched productdata for cdiscount");
        cdiscountConnector.OnCreate();
        List<Draderel.Common.Database.Unicorn.UArtikel> uArtikelList;
        // Unlike the Real query, which passes -1, the flag query here is limited to
        // CDISCOUNTCSVLIMIT rows.
        if (this.explicitArticle == null)
          uArtikelList = Draderel.Common.Database.Unicorn.UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.CdiscountProductData, true, TaskUploadEan.CDISCOUNTCSVLIMIT);
        else
          uArtikelList = new List<Draderel.Common.Database.Unicorn.UArtikel>()
          {
            this.explicitArticle
          };
        var count = uArtikelList.Count;
        this.SetJob(unicorn, uShop, string.Format("Found {0} products on database marked for uploading productdata", count));
        // With nothing flagged the routine returns before opening the Wawi connection, and
        // LastProductDataUpload is left unchanged.
        if (count <= 0)
          return;

        DatabaseConnector.DoWithWawi(uShop, wawi =>
        {
            var artikelCounter = 1;
            var artikelList = new List<Draderel.Common.Artikel>();

            // Articles missing in the Wawi, returning null from CreateArtikel or throwing are
            // skipped; the rest are prepared and collected for the single upload.
            foreach (var uArtikel in uArtikelList)
            {
                try
                {
                    SetJob(unicorn, uShop, string.Format("Prepare product {0} / {1}", artikelCounter++, count));
                    var Artikel = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, uArtikel.WawiArtId).ExecuteFirst();
                    if (Artikel == null)
                    {
                        continue;
                    }
                    var artikel = CreateArtikel(wawi, unicorn, uShop, Artikel, cdiscountConnector.MaxPicturesOnMarketplace, cdiscountConnector.SupportedLanguages);
                    if (artikel == null)
                    {
                        continue;
                    }
                    Prepare(wawi, shopSettings, licenceKey, artikel, uShop, appSettings);
                    artikelList.Add(artikel);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message, uShop);
                }
            }

            SetJob(unicorn, uShop, string.Format("Successfully prepared {0} products", artikelList.Count));

            try
            {
                // The explicit caller is notified with "successed" only when the connector reports
                // success.
                if (cdiscountConnector.UploadProductDataList(artikelList))
                {
                    try
                    {
                        if (explicitArticle != null)
                            onUploadedExplicitArticle("successed");
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex.Message, uShop);
                    }
                }
                // The daily gate is reset whether the upload reported success or not, as long as
                // no exception was thrown.
                if (explicitArticle == null)
                {
                    cdiscountSettings.LastProductDataUpload = DateTime.Now;
                    SettingsConnector.SaveSettings(unicorn, "TaskUploadEan", uShop, cdiscountSettings, true);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message, uShop);
            }
        });
      }
    }

    /// <summary>
    /// Builds the marketplace article for the newer Wawi schema for Germany (Land.DE) with an empty
    /// feature list; an ArgumentException gives null, which callers treat as "skip this article",
    /// while other exceptions propagate.
    /// </summary>
    public static Draderel.Common.Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop shop, TArtikel tArtikel, int maxPictures, List<Sprache> supportedLanguages)
    {
      try
      {
        return TArtikel.CreateArtikel(wawi, unicorn, shop, tArtikel, supportedLanguages, new List<Features>(), maxPictures, Land.DE);
      }
      catch (ArgumentException ex)
      {
      }
      return null;
    }

    /// <summary>
    /// Same for the older TArtikel2 schema, without a picture limit or country; ArgumentException
    /// again gives null.
    /// </summary>
    public static Draderel.Common.Artikel CreateArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, Draderel.Common.Database.Unicorn.UShop shop, TArtikel2 tArtikel, List<Sprache> supportedLanguages)
    {
      try
      {
        return TArtikel2.CreateArtikel(wawi, unicorn, shop, tArtikel, supportedLanguages, new List<Features>());
      }
      catch (ArgumentException ex)
      {
      }
      return null;
    }

    /// <summary>
    /// Completes an article before CSV or list creation: loads image data for the article and its
    /// VakoArtikel entries, optionally sorts images, and starts upload tasks for images that have
    /// data but no URL, skipping duplicates within the article.
    /// </summary>
    private static void Prepare(DatabaseConnector wawi, ShopSettings shopSettings, string licenceKey, Draderel.Common.Artikel artikel, Draderel.Common.Database.Unicorn.UShop uShop, ApplicationSettings appSettings)
    {
        // PicturesLoaded keeps a second call from reloading image data; the duplicate check below
        // runs on every call.
        if (!artikel.PicturesLoaded)
        {
            // Each image load is wrapped separately, so one failing image does not stop the others
            // or the article.
            ExceptionUtils.DoCatched(() => artikel.ArtikelBilder.ForEach(b => ExceptionUtils.DoCatched(() => TArtikelBildContent.LoadImageData(wawi, uShop, b, true, shopSettings.RemoveTransparency), false, ~Log.LogLevel.Info)), false, ~Log.LogLevel.Info);
            ExceptionUtils.DoCatched(() => artikel.VakoArtikel.ForEach(vakoArtikel =>
            {
                try
                {
                    vakoArtikel.ArtikelBilder.ForEach(b => ExceptionUtils.DoCatched(() => TArtikelBildContent.LoadImageData(wawi, uShop, b, true, shopSettings.RemoveTransparency), false, ~Log.LogLevel.Info));
                    vakoArtikel.PicturesLoaded = true;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message, uShop);
                }
                    }), false, ~Log.LogLevel.Info);

            if (appSettings.SortImages)
            {
                ExceptionUtils.DoCatched(() => artikel.ArtikelBilder = TArtikelBildContent.SortImages(wawi, uShop, shopSettings, artikel.ArtikelBilder, artikel), false, ~Log.LogLevel.Info);
                ExceptionUtils.DoCatched(() => artikel.VakoArtikel.ForEach(vakoArtikel => ExceptionUtils.DoCatched(() => vakoArtikel.ArtikelBilder = TArtikelBildContent.SortImages(wawi, uShop, shopSettings, vakoArtikel.ArtikelBilder, vakoArtikel), false, ~Log.LogLevel.Info)), false, ~Log.LogLevel.Info);
            }
            // Set even if some loads failed, since the failures were caught above.
            artikel.PicturesLoaded = true;
        }
        var uploadedHashes = new List<string>();
        var uploadedUrls = new List<string>();
        var counter = 0;
        foreach (var bild in artikel.ArtikelBilder)
        {
            // counter is incremented for every image, so only the first MAXIMUMIMAGECOUNT (100)
            // images are considered; from the 101st on the loop only continues.
            if (counter++ >= MAXIMUMIMAGECOUNT)
            {
                continue;
            }

            // The duplicate key is chosen in order: file hash of the image bytes, else MD5 of the
            // URL, else MD5 of the Wawi id as text.
            var text = string.Empty;
            if (bild.Image != null && bild.Image.Length > 0)
            {
                text = MediaUploadTask.GetFileHash(bild.Image);
            }

            if (!TextUtils.HasContent(text, false) && TextUtils.HasContent(bild.Url, false))
            {
                text = HashUtils.CalculateMd5Hash(bild.Url);
            }

            if (!TextUtils.HasContent(text, false))
            {
                text = HashUtils.CalculateMd5Hash(bild.WawiId.ToString());
            }

            // An image is a duplicate if its key or its URL was already seen for this article;
            // duplicates are only logged.
            if (TextUtils.HasContent(text, false) && uploadedHashes.Contains(text))
            {
                Log.Info("Bild was already uploaded.");
            }
            else if (TextUtils.HasContent(bild.Url, false) && uploadedUrls.Contains(bild.Url))
            {
                Log.Info("Bild was already uploaded.");
            }
            else
            {
                // Only images with data but no URL get an upload task; images that already have a
                // URL are recorded but not uploaded again.
                if (bild.Image != null && !TextUtils.HasContent(bild.Url, false))
                {
                    new ArtikelBildUploadTask(bild, licenceKey).OnCreate();
                }

                try
                {
                    if (TextUtils.HasContent(text, false) && !uploadedHashes.Contains(text))
                    {
                        uploadedHashes.Add(text);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message, uShop);
                }

                try
                {
                    if (TextUtils.HasContent(bild.Url, false) && !uploadedUrls.Contains(bild.Url))
                    {
                        uploadedUrls.Add(bild.Url);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex.Message, uShop);
                }
            }
        }
    }

    /// <summary>
    /// Header order is the fifteen standard columns, then the custom properties, then "picture"
    /// repeated once per image column. For properties {"Color", "EAN"} and 3 images: "EAN" matches
    /// "ean" after ToLower, so the header is the 15 standard names, "Color" and three "picture"
    /// columns, 19 in all.
    /// </summary>
    private static IEnumerable<string> CreateCsvHeader(HashSet<string> properties, int imageCount)
    {
        var list = TaskUploadEan.standardProperties;
        var source = new HashSet<string>();
      foreach (var str in properties)
      {
        // This filter must match the one in ArtikelToCsv, or the value columns shift against the
        // header.
        if (!str.ToLower().Trim().Equals("zustand") && !str.ToLower().Trim().Equals("condition") && !list.Contains(str.ToLower().Trim()))
          source.Add(str);
      }
      if (imageCount > MAXIMUMIMAGECOUNT)
        imageCount = MAXIMUMIMAGECOUNT;
      return list.Concat<string>((IEnumerable<string>) source).Concat<string>(Enumerable.Repeat<string>("picture", imageCount));
    }

    /// <summary>
    /// Produces the cells of one CSV row in header order: the fifteen standard values, one value
    /// per custom property, then the reachable image URLs. Returns an empty list when the EAN is
    /// missing or building the row fails, which the callers treat as "no line".
    /// </summary>
    private static List<string> ArtikelToCsv(Draderel.Common.Artikel artikel, HashSet<string> properties, ShopSettings shopSettings, int imageCount)
    {
      try
      {
        if (!TextUtils.HasContent(artikel.Ean, true))
        {
          Log.Info("artikel has no ean!");
          return new List<string>();
        }
        // Values follow standardProperties exactly. Unit-based columns are filled from the base
        // price (Grundpreis) with up to four decimals, e.g. volume 250 in Milliliter gives "250ml"
        // and 1.5 in Liter gives "1.5l"; a unit that does not fit the column gives an empty cell.
        // Weight, length, width and quantity prefer a matching attribute, id_category falls back
        // to category_id and then PortalId, and an empty manufacturer becomes "Sonstige".
        var data = new List<string>()
        {
          TextUtils.HasContent(artikel.FindAttribute("id_category"), true) ? artikel.FindAttribute("id_category") : (TextUtils.HasContent(artikel.FindAttribute("category_id"), true) ? artikel.FindAttribute("category_id") : artikel.PortalId),
          TextUtils.HasContent(artikel.FindAttribute("category"), true) ? artikel.FindAttribute("category") : artikel.PortalName,
          artikel.Ean,
          (artikel.Name ?? string.Empty).Replace(Constants.NameFolgt(null), string.Empty),
          HtmlUtils.StripTag((artikel.KurzBeschreibung ?? string.Empty).Replace(Constants.KurzBeschreibungFolgt(null), string.Empty).Replace(Constants.BeschreibungFolgt(null), string.Empty), "xml").Replace("\n", string.Empty).Replace("\r", string.Empty),
          HtmlUtils.StripTag((artikel.Beschreibung ?? string.Empty).Replace(Constants.KurzBeschreibungFolgt(null), string.Empty).Replace(Constants.BeschreibungFolgt(null), string.Empty), "xml").Replace("\n", string.Empty).Replace("\r", string.Empty),
          artikel.Hersteller != null ? (TextUtils.HasContent(artikel.Hersteller.Name, false) ? artikel.Hersteller.Name : "Sonstige") : "Sonstige",
          artikel.Mpn,
          artikel.Grundpreis == null ? string.Empty : (artikel.Grundpreis.Unit == Unit.Milliliter ? artikel.Grundpreis.Volume.ToString("0.####") + "ml" : (artikel.Grundpreis.Unit == Unit.Liter ? artikel.Grundpreis.Volume.ToString("0.####") + "l" : (artikel.Grundpreis.Unit == Unit.Cups ? artikel.Grundpreis.Volume.ToString("0.####") + " fl oz" : (artikel.Grundpreis.Unit == Unit.Gallon ? artikel.Grundpreis.Volume.ToString("0.####") + "gal" : string.Empty)))),
          TextUtils.HasContent(artikel.FindAttribute("Weight"), true) ? artikel.FindAttribute("Weight") : (artikel.Grundpreis == null ? string.Empty : (artikel.Grundpreis.Unit == Unit.Gramm ? artikel.Grundpreis.Volume.ToString("0.####") + "g" : (artikel.Grundpreis.Unit == Unit.Kilogramm ? artikel.Grundpreis.Volume.ToString("0.####") + "kg" : (artikel.Grundpreis.Unit == Unit.Ounces ? artikel.Grundpreis.Volume.ToString("0.####") + "oz" : (artikel.Grundpreis.Unit == Unit.Pounds ? artikel.Grundpreis.Volume.ToString("0.####") + "lbs" : string.Empty))))),
          TextUtils.HasContent(artikel.FindAttribute("Length"), true) ? artikel.FindAttribute("Length") : (artikel.Grundpreis == null ? string.Empty : (artikel.Grundpreis.Unit == Unit.Millimeter ? artikel.Grundpreis.Volume.ToString("0.####") + "mm" : (artikel.Grundpreis.Unit == Unit.Centimeter ? artikel.Grundpreis.Volume.ToString("0.####") + "cm" : (artikel.Grundpreis.Unit == Unit.Meter ? artikel.Grundpreis.Volume.ToString("0.####") + "m" : (artikel.Grundpreis.Unit == Unit.Kilometer ? artikel.Grundpreis.Volume.ToString("0.####") + "km" : (artikel.Grundpreis.Unit == Unit.Yards ? artikel.Grundpreis.Volume.ToString("0.####") + " yard" : string.Empty)))))),
          TextUtils.HasContent(artikel.FindAttribute("width"), true) ? artikel.FindAttribute("width") : string.Empty,
          artikel.Grundpreis == null ? string.Empty : (artikel.Grundpreis.Unit == Unit.QuadratMeter ? artikel.Grundpreis.Volume.ToString("0.####") + "m2" : (artikel.Grundpreis.Unit == Unit.Kubikmeter ? artikel.Grundpreis.Volume.ToString("0.####") + "m3" : string.Empty)),
          TextUtils.HasContent(artikel.FindAttribute("quantity"), true) ? artikel.FindAttribute("quantity") : (artikel.Grundpreis == null ? (string) null : (artikel.Grundpreis.Unit == Unit.Piece ? artikel.Grundpreis.Volume.ToString("0.####") : string.Empty)),
          artikel.Isbn
        };
        if (data == null)
        {
          Log.Warning("data was null, return empty list!");
          return new List<string>();
        }
        // Stays empty if building the property values throws, so such a row has no property cells
        // while the header still has them.
        var propertyValues = new List<string>();
        try
        {
          if (properties != null && properties.Count > 0)
          {
            var attributNameList = new HashSet<string>();
            foreach (var property in properties)
            {
              if (!property.ToLower().Trim().Equals("zustand") && !property.ToLower().Trim().Equals("condition") && !TaskUploadEan.standardProperties.Contains(property.ToLower().Trim()))
                attributNameList.Add(property);
            }
            // Maps each property name to its attribute value passed through AttributMapping, with
            // the raw value as the fallback result.
            propertyValues = Enumerable.ToList<string>(Enumerable.Select<KeyValuePair<string, string>, string>(Enumerable.ToDictionary<string, string, string>((IEnumerable<string>) attributNameList, (Func<string, string>) (property => property), (Func<string, string>) (property => shopSettings.AttributMapping.Get(artikel.FindAttribute(property), artikel.FindAttribute(property)))), (Func<KeyValuePair<string, string>, string>) (pair =>
            {
              // A pair with an empty value yields null instead of being dropped, so each custom
              // column still gets one cell; the CSV joiner turns null into an empty cell.
              if (pair.Key != null && TextUtils.HasContent(pair.Key, false) && (pair.Value != null && TextUtils.HasContent(pair.Value, false)) && (!pair.Key.ToLower().Trim().Equals("zustand") && !pair.Key.ToLower().Trim().Equals("condition") && !Enumerable.Any<string>((IEnumerable<string>) TaskUploadEan.standardProperties, (Func<string, bool>) (prop => prop.ToLower().Trim().Equals(pair.Key.ToLower().Trim())))))
              {
                switch (pair.Key.ToLower())
                {
                  case "fsk":
                  case "usk":
                    // For fsk and usk the first run of digits is parsed, 0 if none, and formatted
                    // with FreigegebenAbFormat, e.g. "FSK 16" gives 16.
                    return string.Format(Constants.FreigegebenAbFormat, Option<string>.Create(pair.Value).Map<string>((Func<string, string>) (s => Regex.Match(s, "\\d+").Value)).ParseInt32().GetOrDefault(0));
                  default:
                    return pair.Value.Replace(";", ",");
                }
              }
              else
                return (string) null;
            })));
          }
        }
        catch (Exception ex)
        {
          Log.Warning("Exception #1 on article: " + artikel);
          Log.Warning(ex);
        }
        // Collects image URLs for the picture columns, capped at MAXIMUMIMAGECOUNT.
        var stringList = new List<string>();
        if (imageCount > TaskUploadEan.MAXIMUMIMAGECOUNT)
          imageCount = TaskUploadEan.MAXIMUMIMAGECOUNT;
        try
        {
          foreach (var bild in artikel.ArtikelBilder)
          {
            // The check allows adding while the list holds imageCount or fewer URLs; dummy-image
            // URLs and empty URLs are skipped.
            if (TextUtils.HasContent(bild.Url, true) && !(bild.Url == ArtikelBild.CreateDummyImage().Url) && stringList.Count <= imageCount)
            {
              bool? nullable = new bool?();
              // Reachability comes from ULinkCache; only when the cache has no answer is the URL
              // checked over the network, and the result is cached so later rows skip the check.
              DatabaseConnector.DoWithUnicorn((Action<DatabaseConnector>)(unicorn =>
              {
                nullable = ULinkCache.IsOnline(unicorn, bild.Url);
                if (nullable.HasValue)
                  return;
                nullable = new bool?(HtmlUtils.checkURL(bild.Url, true));
                ULinkCache.AddUrl(unicorn, bild.Url, nullable.HasValue && nullable.GetValueOrDefault(), false);
              }), (ILogin) null);
              // Unreachable or unknown URLs are left out, so an article can have fewer image cells
              // than the header has picture columns.
              if (nullable.HasValue && nullable.GetValueOrDefault())
                stringList.Add(bild.Url);
            }
          }
        }
        catch (Exception ex)
        {
          Log.Warning("Exception #2 on article: " + artikel);
          Log.Warning(ex);
        }
        // Property values and image URLs are appended separately, so a failure in one append still
        // keeps the cells built so far.
        var strings = Enumerable.AsEnumerable<string>((IEnumerable<string>) data);
        try
        {
          if (propertyValues != null && propertyValues.Count > 0)
            strings = Enumerable.Concat<string>(strings, (IEnumerable<string>) propertyValues);
        }
        catch (Exception ex)
        {
          Log.Warning("Exception on concating propertyValues on article: " + artikel);
          Log.Warning(ex);
        }
        try
        {
          if (stringList != null && stringList.Count > 0)
            strings = Enumerable.Concat<string>(strings, (IEnumerable<string>) stringList);
        }
        catch (Exception ex)
        {
          Log.Warning("Exception on concating images on article: " + artikel);
          Log.Warning(ex);
        }
        return Enumerable.ToList<string>(strings);
      }
      catch (Exception ex)
      {
        Log.Warning("Exception on #3 article: " + artikel);
        Log.Warning(ex);
        return new List<string>();
      }
    }
  }
}
