/*
 * Builds per-shop zip packages for the marketplace, uploads them to blob storage, submits their
 * URL to the marketplace API and records the returned package id on the articles.
 * CreateAndUploadZipPackage drives the whole flow. It writes the content XML for the package type
 * into a Content folder, adds a _rels/.rels file and a [Content_Types].xml, zips the type folder,
 * uploads the zip and calls SendLinkToCdiscount. All steps share the temp folder tree laid out by
 * GetTempPath, and the shop's base folder is deleted afterwards. A quota error sets the static
 * CdiscountConnector.QuoteReached flag and suppresses the shop for three hours through its saved
 * settings.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
    public class CdiscountUpload
    {
        private const string ZipExtension = ".zip";
        /// <summary>
        /// Selects which level of the per-shop temp tree GetTempPath returns.
        /// </summary>
        public enum TempPathEnum
        {
            Base,
            UploadType,
            Rels,
            Content
        }
        /// <summary>
        /// File name prefixes; CreateAndUploadZipPackage appends a Unix timestamp and ".zip", e.g.
        /// draderelOffersIntegration1700000000.zip.
        /// </summary>
        public const string StockAndPriceFileName = "draderelStockAndPrice";
        public const string OffersZipFileName = "draderelOffersIntegration";
        public const string ProductsZipFileName = "draderelProductsIntegration";
        /// <summary>
        /// Relative paths are resolved against this URI with new Uri(base, relative), so a trailing
        /// slash decides whether its last segment is kept or replaced.
        /// </summary>
        private static readonly Uri BlobBasePath = new Uri(System.Configuration.ConfigurationManager.AppSettings["CdiscountBlobBaseUrl"] ?? "https://storage.example/cdiscount/");

        /// <summary>
        /// Layout is TEMP/Draderel/cdiscount/{shopId}/{type}/Content and .../{type}/_rels. Base
        /// ignores type, so every package type of a shop shares one base folder.
        /// </summary>
        public static string GetTempPath(TempPathEnum name, PackageTypeEnum type, string shopId)
        {
            // shopId becomes a folder name under the user's temp directory.
            var shopPath = Path.Combine(Path.GetTempPath(), "Draderel", "cdiscount", shopId);
            switch (name)
            {
                case TempPathEnum.Base:
                    return shopPath;
                case TempPathEnum.UploadType:
                    return Path.Combine(shopPath, type.ToString());
                case TempPathEnum.Rels:
                    return Path.Combine(shopPath, type.ToString(), "_rels");
                case TempPathEnum.Content:
                    return Path.Combine(shopPath, type.ToString(), "Content");
                default:
                    // Reached only for values outside the declared enum members.
                    return "";
            }
        }

        /// <summary>
        /// Purge reuses the Offers file names and goes through the offer submission call.
        /// </summary>
        public enum PackageTypeEnum
        {
            Offers, Products, StockAndPrice, Purge
        }

        /// <summary>
        /// Creates Base, Content and _rels for the type if missing; if any creation throws, it logs
        /// against the shop and returns false.
        /// </summary>
        public static bool CreateUploadDirectories(PackageTypeEnum type, string shopId, UShop shop)
        {
            string shopPath = GetTempPath(TempPathEnum.Base, type, shopId), contentsPath = GetTempPath(TempPathEnum.Content, type, shopId),
                relsPath = GetTempPath(TempPathEnum.Rels, type, shopId);

            try
            {
                if (!Directory.Exists(shopPath))
                    Directory.CreateDirectory(shopPath);
                if (!Directory.Exists(contentsPath))
                    Directory.CreateDirectory(contentsPath);
                if (!Directory.Exists(relsPath))
                    Directory.CreateDirectory(relsPath);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
                return false;
            }

            return true;
        }

        public static bool CreateAndUploadZipPackage(DatabaseConnector unicorn, HeaderMessage header, List<Common.Artikel> artikelList, string licenceKey,
            UShop shop, List<XElement> list, PackageTypeEnum type)
        {
            // The Unix timestamp makes zip names differ between runs in different seconds.
            PackageTypeEnum uploadType = type;
            var sucess = true;
            var contentPath = GetTempPath(TempPathEnum.Content, uploadType, shop.Id.ToString());
            string zipFileName = "", tempPath = "";
            string updatedAtUnix = DateTime.Now.DateTimeToUnix().ToString();
            var shopPath = GetTempPath(TempPathEnum.Base, uploadType, shop.Id.ToString());

            // The Content folder must exist before any XML file is written into it.
            ExceptionUtils.DoCatched(() => DirectoryUtils.CreateIfNotExists(contentPath, recreate: true));

            // Example: licence hash H and shop 42 give base/H/42. It has no trailing slash, so the
            // later resolution replaces "42".
            var completeUploadPath = new Uri(BlobBasePath,
                Path.Combine(HashUtils.CalculateMd5Hash(licenceKey), shop.Id.ToString()));
            try
            {
                // An empty element list builds and uploads nothing and returns false; the finally
                // block still runs.
                if (list.Count > 0)
                {
                    // Purge, Offers and StockAndPrice all write Content/Offers.xml, and Products
                    // writes Content/Products.xml. The zip goes in the base folder, outside the
                    // type folder that gets zipped.
                    switch (uploadType)
                    {
                        case PackageTypeEnum.Purge:
                            CreatePurgeFile(list, Path.Combine(contentPath, "Offers.xml"), shop);
                            zipFileName = Path.Combine(shopPath, OffersZipFileName + updatedAtUnix + ZipExtension);
                            tempPath = GetTempPath(TempPathEnum.UploadType, uploadType, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.Products:
                            CdiscountProducts.CreateXmlProductsFile(list, Path.Combine(contentPath, "Products.xml"), shop);
                            zipFileName = Path.Combine(shopPath, ProductsZipFileName + updatedAtUnix + ZipExtension);
                            tempPath = GetTempPath(TempPathEnum.UploadType, uploadType, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.Offers:
                            CdiscountOffers.CreateXmlOffersFile(list, Path.Combine(contentPath, "Offers.xml"), shop);
                            zipFileName = Path.Combine(shopPath, OffersZipFileName + updatedAtUnix + ZipExtension);
                            tempPath = GetTempPath(TempPathEnum.UploadType, uploadType, shop.Id.ToString());
                            break;
                        case PackageTypeEnum.StockAndPrice:
                            CdiscountOffers.CreateXmlStockAndPriceFile(list, Path.Combine(contentPath, "Offers.xml"), shop);
                            zipFileName = Path.Combine(shopPath, StockAndPriceFileName + updatedAtUnix + ZipExtension);
                            tempPath = GetTempPath(TempPathEnum.UploadType, uploadType, shop.Id.ToString());
                            break;
                    }

                    // Continuing the example: resolving
                    // "Offers/draderelOffersIntegration1700000000.zip" against base/H/42 yields
                    // base/H/Offers/draderelOffersIntegration1700000000.zip. This matches the blob
                    // path used for the upload below.
                    completeUploadPath = new Uri(completeUploadPath,
                        Path.Combine(Enum.GetName(typeof(PackageTypeEnum), uploadType) ?? uploadType.ToString(),
                            Path.GetFileName(zipFileName)));

                    // Guards against a type with no case above, which would leave both paths
                    // empty.
                    if (string.IsNullOrEmpty(tempPath) || string.IsNullOrEmpty(zipFileName))
                    {
                        throw new Exception("File Paths faulty: " + tempPath + ", " + zipFileName);
                    }
                    // The relationship target is built from the type name as
                    // "/Content/{type}.xml".
                    CreateRelsFile(uploadType.ToString(), GetTempPath(TempPathEnum.Rels, uploadType, shop.Id.ToString()), shop);
                    CreateContentFile(GetTempPath(TempPathEnum.UploadType, uploadType, shop.Id.ToString()), shop);

                    // Packs the type folder (Content, _rels and [Content_Types].xml) into the zip
                    // file.
                    Zip.ZipIt(zipFileName, "", tempPath);

                    // The blob name is hash/type/file, the same path that completeUploadPath
                    // points at, so the submitted URL refers to this upload.
                    if (!AzureUtils.UploadFileToMarcosstorage1(zipFileName, "cdiscount",
                            Path.Combine(HashUtils.CalculateMd5Hash(licenceKey), uploadType.ToString(),
                                Path.GetFileName(zipFileName)), true))
                    {
                        sucess = false;
                    }


                    // The package is submitted only after a successful upload. Otherwise 0 is
                    // used, and it falls into the failure branch below.
                    var packageId = sucess ? SendLinkToCdiscount(header, completeUploadPath, uploadType, shop) : 0;
                    Log.ReleaseVerbose($"Got package id: {packageId} for {uploadType} and package url: {completeUploadPath} ({shop})");

                    // SendLinkToCdiscount returns -9999 on a reported error, so any non-positive
                    // id counts as failure.
                    if (packageId <= 0)
                    {
                        sucess = false;
                    }
                    else
                    {
                        // The package id is stored as a string on the articles. Purge has no case
                        // here, so purge package ids are not recorded.
                        var option = new CdiscountOption { PackageId = packageId.ToString() };
                        switch (uploadType)
                        {
                            case PackageTypeEnum.Offers:
                            case PackageTypeEnum.StockAndPrice:
                                CdiscountOffers.SetOfferPackageId(unicorn, shop, artikelList, option);
                                break;
                            case PackageTypeEnum.Products:
                                CdiscountProducts.SetProductPackageId(unicorn, shop, artikelList, option);
                                break;
                        }
                    }
                }
                else
                {
                    sucess = false;
                }
            }
            catch (Exception e)
            {
                // A quota message from any step sets the global flag and pushes ShopSuppressUntil
                // three hours ahead. A failure to save that setting is only logged, and the method
                // still returns false.
                if (e.Message.HasContent() && e.Message.ToLower().Contains("quota"))
                {
                    CdiscountConnector.QuoteReached = true;

                    try
                    {
                        var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                        if (shopSettings != null)
                        {
                            shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);
                            SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, shopSettings);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, shop);
                    }

                }
                Log.Warning(e, shop);
                sucess = false;
            }
            finally
            {
                // Removes the entire shop base folder, including the zip and every package type's
                // folder, on success and on failure. A delete error is only logged.
                try
                {
                    if (Directory.Exists(shopPath))
                    {
                        Directory.Delete(shopPath, true);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning($"Trying to delete temp files threw an exception: {ex}", shop);
                }
            }

            return sucess;
        }

        /// <summary>
        /// Writes a full offer package with PurgeAndReplace set, putting the given elements into
        /// one OfferCollection whose Capacity is their count.
        /// </summary>
        private static void CreatePurgeFile(List<XElement> dummyElement, string path, UShop shop)
        {
            var nsDefault = XNamespace.Get(
                "clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration");
            var nsX = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

            var xDoc = new XDocument(
                new XElement(nsDefault + "OfferPackage",
                    new XAttribute("Name", "OfferPackage"),
                    new XAttribute("PackageType", "Full"),
                    new XAttribute("PurgeAndReplace", "true"),
                    new XAttribute(XNamespace.Xmlns + "x", nsX),
                    new XElement("OfferPackage.Offers",
                        new XElement("OfferCollection",
                            new XAttribute("Capacity", string.Format("{0}", dummyElement.Count)),
                            dummyElement))));

            try
            {
                if (xDoc.Root != null)
                {
                    // Descendants are visited in document order, so each parent is renamed before
                    // its children. The default namespace therefore spreads down the tree, e.g.
                    // OfferPackage.Offers, then OfferCollection, then each unnamespaced offer
                    // element. Stray xmlns attributes are removed so they don't conflict with the
                    // new names on save.
                    foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        element.Attributes("xmlns").Remove();
                        if (element.Parent != null)
                            element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                    }
                }
                // A save error is only logged, so the caller goes on to zip whatever files exist.
                xDoc.Save(path, SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// Returns the marketplace package id, or -9999 when an error is reported. Offer-type
        /// errors always return -9999. Products retries once on a quota error (retry is false on
        /// the second call). Other product errors are only logged, and PackageId is returned
        /// anyway.
        /// </summary>
        private static long SendLinkToCdiscount(HeaderMessage header, Uri uri, PackageTypeEnum type, UShop shop, bool retry = true)
        {
            // A new service client is created for each call, including the retry.
            var client = new MarketplaceAPIServiceClient();
            var packageId = (long)0;

            switch (type)
            {
                case PackageTypeEnum.Offers:
                case PackageTypeEnum.StockAndPrice:
                case PackageTypeEnum.Purge:                    
var report = client.SubmitOfferPackage(header,
                        new OfferPackageRequest { ZipFileFullPath = uri.ToString() });
                    if (!string.IsNullOrEmpty(report.ErrorMessage))
                    {
                        if (report.ErrorMessage.ToLower().Contains("quota"))
                        {
                            try
                            {
                                CdiscountConnector.QuoteReached = true;
                                // No database connection is passed in, so the settings update runs
                                // inside DoWithUnicorn.
                                DatabaseConnector.DoWithUnicorn((unicorn) =>
                                {
                                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                                    if (shopSettings != null)
                                    {
                                        shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);
                                        SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, shopSettings);
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, shop);
                            }

                        }
                        Log.Warning("Cdiscount OfferIntegrationReportMessage: " + report.ErrorMessage, shop);
                        return -9999;
                    }

                    packageId = report.PackageId;
                    break;
                case PackageTypeEnum.Products:
                    var xxx = client.SubmitProductPackage(header,
                        new ProductPackageRequest { ZipFileFullPath = uri.ToString() });
                    if (!string.IsNullOrEmpty(xxx.ErrorMessage))
                    {
                        if (xxx.ErrorMessage.ToLower().Contains("quota"))
                        {
                            try
                            {
                                CdiscountConnector.QuoteReached = true;
                                DatabaseConnector.DoWithUnicorn((unicorn) =>
                                {
                                    var shopSettings = SettingsConnector.LoadSettings(unicorn, shop);
                                    if (shopSettings != null)
                                    {
                                        shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);
                                        SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, shopSettings);
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, shop);
                            }

                            // The recursive call passes retry false, which caps product submission
                            // at two attempts.
                            if (retry)
                            {
                                return SendLinkToCdiscount(header, uri, type, shop, false);
                            }
                            else
                            {
                                return -9999;
                            }
                        }

                        Log.Warning("Cdiscount ProductsIntegrationReportMessage: " + xxx.ErrorMessage, shop);
                    }

                    // Non-quota product errors fall through to here after being logged.
                    packageId = xxx.PackageId;
                    break;
            }

            return packageId;
        }

        /// <summary>
        /// Writes the package relationships file, pointing one document relationship at
        /// /Content/{content}.xml. Child elements are moved into the relationships namespace the
        /// same way as in CreatePurgeFile.
        /// </summary>
        private static void CreateRelsFile(string content, string tempPath, UShop shop)
        {
            var nsDefault = XNamespace.Get("http://schemas.openxmlformats.org/package/2006/relationships");
            var xDoc = new XDocument(
                new XElement(nsDefault + "Relationships",
                    new XElement("Relationship",
                        new XAttribute("Type", "http://cdiscount.com/uri/document"),
                        new XAttribute("Target", "/Content/" + content + ".xml"))));
            try
            {
                if (xDoc.Root != null)
                {
                    foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        element.Attributes("xmlns").Remove();
                        if (element.Parent != null)
                            element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                    }
                }
                // tempPath is the _rels folder, so this yields _rels/.rels inside the type folder.
                xDoc.Save(Path.Combine(tempPath, ".rels"), SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// Declares content types for the .xml and .rels extensions and saves them at the root of
        /// the type folder as [Content_Types].xml.
        /// </summary>
        private static void CreateContentFile(string tempPath, UShop shop)
        {
            XNamespace nsDefault =
                XNamespace.Get("http://schemas.openxmlformats.org/package/2006/content-types");
            var xDoc = new XDocument(
                new XElement(nsDefault + "Types",
                    new XElement("Default",
                        new XAttribute("Extension", "xml"),
                        new XAttribute("ContentType", "text/xml")),
                    new XElement("Default",
                        new XAttribute("Extension", "rels"),
                        new XAttribute("ContentType",
                            "application/vnd.openxmlformats-package.relationships+xml"))));
            try
            {
                if (xDoc.Root != null)
                {
                    foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        element.Attributes("xmlns").Remove();
                        if (element.Parent != null)
                            element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                    }
                }
                xDoc.Save(Path.Combine(tempPath, "[Content_Types].xml"), SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

        }
    }
}
