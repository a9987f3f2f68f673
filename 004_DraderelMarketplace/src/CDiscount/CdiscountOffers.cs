/*
 * Builds offer XML for the marketplace from article data, uploads it as packages, reads back
 * online offers and package results, and stores a package id per article.
 * CreateXElementOfferFromArtikel and CreateXElementQuickUpdate share GetPrices to choose the sale
 * and struck price. The three Send methods collect those elements together with the matching
 * articles and hand both lists to the upload helper under the connector's shared lock.
 * CreateXmlOffersFile and CreateXmlStockAndPriceFile wrap a finished list in the package document
 * and write it to disk. GetOffers pages through the online offers, then resolves product details
 * by EAN in parallel batches, while CheckOfferTransmissionStatus maps a package submission result
 * to an article flag and suspends the shop for three hours when the result is missing or shows
 * quota errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using TextUtils = Draderel.Utils.TextUtils;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Holds only static members, so every call gets its state through parameters, the article
    /// options in the database, the temp files, or the connector's shared lock.
    /// </summary>
    public class CdiscountOffers
    {
        /// <summary>
        /// Keys of the dictionary that GetPrices returns; both element builders read it back with
        /// these same constants, so renaming one key in only one place would make the lookups throw
        /// KeyNotFoundException.
        /// </summary>
        private const string PriceString = "price";
        private const string StrikedPriceString = "strikedPrice";

        /// <summary>
        /// Selects which attribute set CreateXElementOfferFromArtikel writes for an offer.
        /// </summary>
        public enum OfferCreationModeEnum
        {
            StockAndPrice,
            Delete,
            AddSet,
            Purge
        }

        public static void PurgeShop(DatabaseConnector unicorn, HeaderMessage header, string licenceKey, UShop shop)
        {
        }

        /// <summary>
        /// Reads the PackageId stored in the article's option and returns it as a long. A null
        /// article returns -1 at once, and so does an empty PackageId, which also logs a warning
        /// with the option; an exception while loading the option is logged and the value reached
        /// so far is returned.
        /// </summary>
        public static long GetOffersPackageId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
        {
            if (artikel == null)
            {
                return -1;
            }
            long retVal = -1;
            var success = false;
            try
            {
                var option = UArtikel.GetOption<CdiscountOption>(new CdiscountOption(), unicorn, shop, artikel,
                    UArtikel.OptionNumber.Cdiscount);
                if (!string.IsNullOrEmpty(option.PackageId))
                {
                    // TryParse writes its out value even when parsing fails, so a non-numeric
                    // PackageId leaves retVal at 0 rather than -1 before the warning below is
                    // logged.
                    success = long.TryParse(option.PackageId, out retVal);
                }

                if (!success)
                {
                    Log.Warning($"Incorrect Cdiscount Offers PackageId format: {option}",
                        shop);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return retVal;
        }

        /// <summary>
        /// Builds one Offer element for an article in the given mode. The article is first mapped
        /// to the marketplace model, which supplies SKU, EAN, stock, taxes, condition, shipping
        /// list and discount, while prices come from the raw article through GetPrices. Every mode
        /// uses the same SellerProductId rule: ShopSku when it has content, otherwise
        /// ArtikelNummer, otherwise an empty string.
        /// </summary>
        private static XElement CreateXElementOfferFromArtikel(DatabaseConnector unicorn, UShop shop,
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, Artikel artikel, OfferCreationModeEnum offerCreationMode
            )
        {
            var cdiscArtikel = CdiscountConnector.AutoMapArtikelToCDiscountArtikel(unicorn, shop, shopSettings, marketplaceSettings, artikel);
            // The shipping entries are computed once and reused by each AddSet variant; their
            // count becomes the Capacity attribute of the nested ShippingInformationList.
            List<XElement> shippinglistCombi = CdiscountConnector.GetShippingInformationAsList(cdiscArtikel);
            XElement discountInformation = CdiscountConnector.GetDiscountInformationAsXElement(cdiscArtikel);
            // Create new offerElement
            var offerElement = new XElement("Dummy");

            // Sale and struck price follow the rules in GetPrices; for example Preis 20 with
            // PreisReduziert 15 gives price 15 and struck price 20.
            Dictionary<string, decimal> prices = GetPrices(artikel);
            decimal actPrice = prices[PriceString];
            decimal striketPrice = prices[StrikedPriceString];

            // A zero price becomes 9999.99 only when the warehouse stock LagerbestandWawi is also
            // zero; a zero price with stock on hand is sent as 0.00.
            if (actPrice.Equals(decimal.Zero))
            {
                if (artikel.LagerbestandWawi.Equals(decimal.Zero))
                {
                    actPrice = 9999.99M;
                }
            }

            //check for striked prices
            XAttribute strikedPrice = null;
            // The struck price is written only when it is strictly above the price actually sent,
            // so after the 9999.99 substitution a lower struck price is dropped. Passing a null
            // attribute as content to XElement adds nothing, which is how the attribute disappears
            // when unset.
            if (striketPrice > actPrice)
            {
                strikedPrice = (new XAttribute("StrikedPrice",
                    $"{striketPrice:F2}".Replace(',', '.')));
            }

            // Purge, and any value without a case here, leaves the placeholder element created
            // above, to which only the discount block can still be added.
            switch (offerCreationMode)
            {
                case OfferCreationModeEnum.StockAndPrice:
                    // Sends only identity, price, stock and the optional struck price. Prices are
                    // formatted with F2 and the comma is replaced by a dot, so a culture that
                    // prints 12,50 still yields 12.50; stock is cast to int, which truncates 3.7
                    // to 3.
                    offerElement = new XElement("Offer",
                       new XAttribute("SellerProductId",
                            cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku : cdiscArtikel.ArtikelNummer
                            ?? ""),
                        new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                        new XAttribute("Price", $"{actPrice:F2}".Replace(',', '.')),
                        new XAttribute("Stock", $"{(int)cdiscArtikel.Lagerbestand}".Replace(',', '.')),
                        strikedPrice
                    );
                    break;
                case OfferCreationModeEnum.Delete:
                    // Ignores the computed prices and stock and always sends stock 0 with the
                    // fixed prices 9999.99 and 10000.00.
                    offerElement = new XElement("Offer",
                        new XAttribute("SellerProductId",
                            cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku : cdiscArtikel.ArtikelNummer
                            ?? ""),
                        new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                        new XAttribute("Price", "9999.99"),
                        new XAttribute("Stock", "0"),
                        new XAttribute("StrikedPrice", "10000.00")
                    );
                    break;
                case OfferCreationModeEnum.AddSet:
                    // Without a usable base-price quantity, meaning Grundpreis is null or its
                    // volume is zero or below, the full offer is sent without packaging
                    // attributes.
                    if (cdiscArtikel.Grundpreis == null || cdiscArtikel.Grundpreis.Volume <= 0)
                    {
                        // Full offer: condition code, EcoPart, DeaTax and Vat taken from the Satz
                        // of each tax, the Anmerkung attribute as Comment only when HasContent
                        // accepts it, preparation time and the shipping list nested under
                        // Offer.ShippingInformationList.
                        offerElement = new XElement("Offer",
                            new XAttribute("SellerProductId",
                                cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku : cdiscArtikel.ArtikelNummer
                                ?? ""),
                            new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                            new XAttribute("ProductCondition", (int)CdiscountConverters.ConvertToCdiscountProductCondition(cdiscArtikel.Condition)),
                            new XAttribute("Price", $"{actPrice:F2}".Replace(',', '.')),
                            new XAttribute("EcoPart", $"{cdiscArtikel.EcoTax.Satz}".Replace(',', '.')),
                            new XAttribute("DeaTax", $"{cdiscArtikel.DeaTax.Satz}".Replace(',', '.')),
                            new XAttribute("Vat", $"{cdiscArtikel.MwSt.Satz}".Replace(',', '.')),
                            new XAttribute("Stock", $"{(int)cdiscArtikel.Lagerbestand}".Replace(',', '.')),
                            strikedPrice,
                            new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung"), true) ? artikel.FindAttribute("Anmerkung") : string.Empty),
                            new XAttribute("PreparationTime", $"{cdiscArtikel.PreparationTime}"),
                            new XElement("Offer.ShippingInformationList",
                                new XElement("ShippingInformationList",
                                    new XAttribute("Capacity",
                                        $"{shippinglistCombi.Count}"),
                                shippinglistCombi)
                                )
                        );
                        break;
                    }

                    // Stays empty unless the base-price unit ends up as liter, kilogram, square
                    // meter or cubic meter; an empty value leads to the final fallback without
                    // packaging attributes.
                    var unit = string.Empty;

                    // Each group first converts the smaller units into its base unit and only then
                    // tests for the base unit, so the order of these ifs matters: 5 deciliters
                    // become 0.5 liters and then match Liter. The assignments change the
                    // Grundpreis of the mapped object itself, not a copy made here.
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Deciliter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Liter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 10.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Centiliter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Liter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 100.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Liter)
                    {
                        unit = "Liter";
                    }

                    // Milligrams divide by one million and grams by 1000, so 250000 mg and 250 g
                    // both become 0.25 kilograms.
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Milligram)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Kilogram;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Gram)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Kilogram;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Kilogram)
                    {
                        unit = "Kilogram";
                    }

                    // Areas are brought to square meters, since one square meter is 1,000,000 mm²,
                    // 10,000 cm² or 100 dm²; for example 5000 cm² becomes 0.5.
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Square_Millimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Square_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Square_Centimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Square_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 10000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Square_Decimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Square_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 100.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Square_Meter)
                    {
                        unit = "SquareMeter";
                    }

                    // Volumes are brought to cubic meters with divisors of 10^9, 10^6 and 10^3, so
                    // 2000 cm³ becomes 0.002.
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Cubic_Millimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Cubic_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000000000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Cubic_Centimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Cubic_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Cubic_Decimeter)
                    {
                        cdiscArtikel.Grundpreis.Unit = Unit.Cubic_Meter;
                        cdiscArtikel.Grundpreis.Volume = cdiscArtikel.Grundpreis.Volume / 1000.0;
                    }
                    if (cdiscArtikel.Grundpreis.Unit == Unit.Cubic_Meter)
                    {
                        unit = "CubicMeter";
                    }




                    // Packaging unit and value are inserted between EcoPart and DeaTax; the value
                    // is the converted double in default formatting with the comma turned into a
                    // dot, for example 0.5 for 5 deciliters.
                    if (unit.HasContent())
                    {
                        offerElement = new XElement("Offer",
                            new XAttribute("SellerProductId",
                                cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku :
                                cdiscArtikel.ArtikelNummer
                                ?? ""),
                            new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                            new XAttribute("ProductCondition", (int)CdiscountConverters.ConvertToCdiscountProductCondition(cdiscArtikel.Condition)),
                            new XAttribute("Price", $"{actPrice:F2}".Replace(',', '.')),
                            new XAttribute("EcoPart", $"{cdiscArtikel.EcoTax.Satz}".Replace(',', '.')),
                            new XAttribute("ProductPackagingUnit", unit ?? ""),
                            new XAttribute("ProductPackagingValue", $"{cdiscArtikel.Grundpreis.Volume}".Replace(',', '.')),
                            new XAttribute("DeaTax", $"{cdiscArtikel.DeaTax.Satz}".Replace(',', '.')),
                            new XAttribute("Vat", $"{cdiscArtikel.MwSt.Satz}".Replace(',', '.')),
                            new XAttribute("Stock", $"{(int)cdiscArtikel.Lagerbestand}".Replace(',', '.')),
                            strikedPrice,
                            new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung"), true) ? artikel.FindAttribute("Anmerkung") : string.Empty),
                            new XAttribute("PreparationTime", $"{cdiscArtikel.PreparationTime}"),
                            new XElement("Offer.ShippingInformationList",
                                new XElement("ShippingInformationList",
                                    new XAttribute("Capacity",
                                        $"{shippinglistCombi.Count}"),
                                shippinglistCombi)
                                )
                        );
                        break;
                    }

                    // Reached when the unit is none of the handled ones; the element then matches
                    // the branch used without a base price.
                    offerElement = new XElement("Offer",
                        new XAttribute("SellerProductId",
                            cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku :
                            cdiscArtikel.ArtikelNummer
                            ?? ""),
                        new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                        new XAttribute("ProductCondition", (int)CdiscountConverters.ConvertToCdiscountProductCondition(cdiscArtikel.Condition)),
                        new XAttribute("Price", $"{actPrice:F2}".Replace(',', '.')),
                        new XAttribute("EcoPart", $"{cdiscArtikel.EcoTax.Satz}".Replace(',', '.')),
                        new XAttribute("DeaTax", $"{cdiscArtikel.DeaTax.Satz}".Replace(',', '.')),
                        new XAttribute("Vat", $"{cdiscArtikel.MwSt.Satz}".Replace(',', '.')),
                        new XAttribute("Stock", $"{(int)cdiscArtikel.Lagerbestand}".Replace(',', '.')),
                        strikedPrice,
                        new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung"), true) ? artikel.FindAttribute("Anmerkung") : string.Empty),
                        new XAttribute("PreparationTime", $"{cdiscArtikel.PreparationTime}"),
                        new XElement("Offer.ShippingInformationList",
                            new XElement("ShippingInformationList",
                                new XAttribute("Capacity",
                                    $"{shippinglistCombi.Count}"),
                            shippinglistCombi)
                            )
                    );
                    break;
            }

            // The discount block is attached in every mode, Delete included, whenever the mapped
            // article yields discount information; Capacity is fixed at 1 because exactly one
            // component is added.
            if (discountInformation != null)
            {
                offerElement.Add(
                    new XElement("Offer.PriceAndDiscountList",
                        new XElement("DiscountComponentList",
                            new XAttribute("Capacity", "1"),
                                discountInformation))
                );
            }

            return offerElement;
        }

        /// <summary>
        /// Builds a full AddSet offer for each task item and uploads them as an Offers package.
        /// offerList and items are filled in the same order, one element per article, and both
        /// lists go to CreateAndUploadZipPackage. Returns false when the upload directories cannot
        /// be created or the upload reports failure.
        /// </summary>
        internal static bool SendOfferUpdateRequest(DatabaseConnector unicorn, UShop shop,
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> updateOffers)
        {
            bool success = false;

            var offerList = new List<XElement>();
            List<Artikel> items = new List<Artikel>();

            foreach (var item in updateOffers)
            {
                offerList.Add(CreateXElementOfferFromArtikel(unicorn, shop, shopSettings, marketplaceSettings, item.Item, OfferCreationModeEnum.AddSet));
                items.Add(item.Item);
            }

            //CreateNewDirectories
            lock (CdiscountConnector.LockObject)
            {
                // Directory creation and upload run under the connector's shared lock, so they are
                // serialized with all other code locking that object, including the other Send
                // methods and the open-updates file writer.
                if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Offers, shop.Id.ToString(), shop))
                {
                    //Create and Upload ZipFile
                    success = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, items, licenceKey, shop, offerList, CdiscountUpload.PackageTypeEnum.Offers);
                }
            }

            return success;
        }


        /// <summary>
        /// Follows the same steps as SendOfferUpdateRequest, with AddSet elements and the Offers
        /// package type, for articles whose offers are to be created.
        /// </summary>
        internal static bool SendNewOfferCreationRequest(DatabaseConnector unicorn, UShop shop,
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> uploadOffers
            )
        {
            bool success = false;
            var offerList = new List<XElement>();
            List<Artikel> items = new List<Artikel>();

            foreach (var item in uploadOffers)
            {
                offerList.Add(CreateXElementOfferFromArtikel(unicorn, shop, shopSettings, marketplaceSettings, item.Item, OfferCreationModeEnum.AddSet));
                items.Add(item.Item);
            }

            //CreateNewDirectories
            lock (CdiscountConnector.LockObject)
            {
                if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Offers, shop.Id.ToString(), shop))
                {
                    //Create and Upload ZipFile
                    success = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, items, licenceKey, shop, offerList, CdiscountUpload.PackageTypeEnum.Offers);
                }
            }

            return success;
        }


        /// <summary>
        /// Sending a new set of offers to update on the shop
        /// </summary>
        internal static bool SendUpdateStockAndPriceRequest(DatabaseConnector unicorn, UShop shop,
            MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> updateOfferList, CdiscountShopSettings shopSettings)
        {
            // Unlike the full-offer methods, each element comes from CreateXElementQuickUpdate and
            // the package type passed for both directory creation and upload is StockAndPrice.
            bool success = false;

            var quickOfferList = new List<XElement>();
            List<Artikel> items = new List<Artikel>();

            foreach (var item in updateOfferList)
            {
                quickOfferList.Add(CreateXElementQuickUpdate(unicorn, shop, shopSettings, marketplaceSettings, item.Item));
                items.Add(item.Item);
            }

            //CreateNewDirectories
            lock (CdiscountConnector.LockObject)
            {
                if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString(), shop))
                {
                    //Create and Upload ZipFile
                    success = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, items, licenceKey, shop, quickOfferList, CdiscountUpload.PackageTypeEnum.StockAndPrice);
                }
            }

            return success;
        }

        /// <summary>
        /// Each line of the file must hold one complete element, because XElement.Parse throws on
        /// anything else and the exception is not caught here.
        /// </summary>
        private static List<XElement> GetAllOpenUpdates(UShop shop)
        {
            List<XElement> openUpdatesList = new List<XElement>();

            // This reads the file "openUpdates.dat" that SaveOpenUpdates writes into the folder
            // "openUpdates" of the base temp path; without that file there are no open updates.
            var openUpdatesFile = Path.Combine(CdiscountUpload.GetTempPath(CdiscountUpload.TempPathEnum.Base, CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString()), "openUpdates", "openUpdates.dat");
            var openUpdates = File.Exists(openUpdatesFile) ? File.ReadAllLines(openUpdatesFile).ToList() : new List<string>();

            foreach (var updateArtikel in openUpdates)
            {
                openUpdatesList.Add(XElement.Parse(updateArtikel));
            }

            return openUpdatesList;
        }

        /// <summary>
        /// Merges new elements into the stored open updates and rewrites the file. A stored entry
        /// whose SellerProductId matches a new element is dropped, so each such SKU keeps its
        /// newest element, and the remaining stored entries are appended after the new ones. The
        /// list passed in is changed in place by that AddRange.
        /// </summary>
        private static void SaveOpenUpdates(List<XElement> list, UShop shop)
        {
            var tempPath = Path.Combine(CdiscountUpload.GetTempPath(CdiscountUpload.TempPathEnum.Base, CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString()), "openUpdates");

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            //Read current Updates
            var currentOpenUpdates = GetAllOpenUpdates(shop);
            var sku = (XName)"SellerProductId";
            foreach (var element in list)
            {
                // For each new element only the first stored element with an equal SellerProductId
                // is removed; string.Equals compares ordinally and is case-sensitive.
                var found = currentOpenUpdates.FirstOrDefault(o => o?.Attribute(sku).Value.Equals(element.Attribute(sku).Value) == true);
                if (found != null)
                {
                    currentOpenUpdates.Remove(found);
                }
            }

            // Add the remaining open updates
            list.AddRange(currentOpenUpdates);

            var stringlist = GetStringListFromXelements(list);

            lock (CdiscountConnector.LockObject)
            {
                var path = Path.Combine(tempPath, "openUpdates.dat");
                // The file is deleted, recreated empty and then filled, so afterwards it holds
                // exactly the merged list. Dispose closes the handle that File.Create returns, so
                // AppendAllLines can open the file again.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                File.Create(path).Dispose();

                File.AppendAllLines(path, stringlist);
            }
        }


        /// <summary>
        /// DisableFormatting writes each element on one line, which GetAllOpenUpdates relies on
        /// when it parses the file line by line.
        /// </summary>
        private static List<string> GetStringListFromXelements(List<XElement> list)
        {
            var result = new List<string>();
            foreach (var xElement in list)
            {
                result.Add(xElement.ToString(SaveOptions.DisableFormatting));
            }
            return result;
        }

        /// <summary>
        /// creates the logistics data stocks and price only
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="unicorn"></param>
        /// <param name="shopSettings"></param>
        /// <param name="marketplaceSettings"></param>
        /// <param name="artikel"></param>
        /// <returns></returns>
        private static XElement CreateXElementQuickUpdate(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, Artikel artikel)
        {
            // Uses the same mapping and price rules as the full offer, but the element carries
            // only SKU, EAN, price, stock, the optional struck price and the discount block, with
            // no shipping, tax or condition data.
            var cdiscArtikel = CdiscountConnector.AutoMapArtikelToCDiscountArtikel(unicorn, shop, shopSettings, marketplaceSettings, artikel);
            XElement discountInformation = CdiscountConnector.GetDiscountInformationAsXElement(cdiscArtikel);

            Dictionary<string, decimal> prices = GetPrices(artikel);
            decimal actPrice = prices[PriceString];
            decimal striketPrice = prices[StrikedPriceString];

            // As in the full offer, a zero price together with zero warehouse stock becomes
            // 9999.99.
            if (actPrice.Equals(decimal.Zero))
            {
                if (artikel.LagerbestandWawi.Equals(decimal.Zero))
                {
                    actPrice = 9999.99M;
                }
            }

            //check for striked prices
            XAttribute strikedPrice = null;
            if (striketPrice > actPrice)
            {
                strikedPrice = (new XAttribute("StrikedPrice",
                    $"{striketPrice:F2}".Replace(',', '.')));
            }

            // As in the full offer, the SKU falls back to ArtikelNummer when ShopSku is null or
            // has no content.
            var offerElement = new XElement("Offer",
                new XAttribute("SellerProductId",
                    cdiscArtikel.ShopSku?.HasContent() == true ? cdiscArtikel.ShopSku : cdiscArtikel.ArtikelNummer
                    ?? ""),
                new XAttribute("ProductEan", cdiscArtikel.Ean ?? ""),
                new XAttribute("Price", $"{actPrice:F2}".Replace(',', '.')),
                new XAttribute("Stock", $"{(int)cdiscArtikel.Lagerbestand}".Replace(',', '.')),
                strikedPrice
            );

            // The discount list is added in the same shape as in the full offer, with Capacity 1
            // for the single component.
            if (discountInformation != null)
            {
                offerElement.Add(
                    new XElement("Offer.PriceAndDiscountList",
                        new XElement("DiscountComponentList",
                            new XAttribute("Capacity", "1"),
                                discountInformation))
                );
            }

            return offerElement;
        }

        /// <summary>
        /// Chooses the sale price and struck price, both starting at Preis. A reduced price wins
        /// only when it is more than 0.01 below Preis; otherwise PreisUvp becomes the struck price
        /// only when it is more than 0.01 above Preis. For example Preis 20, PreisReduziert 19.995
        /// and PreisUvp 25 give price 20 and struck price 25.
        /// </summary>
        private static Dictionary<string, decimal> GetPrices(Artikel art)
        {
            var prices = new Dictionary<string, decimal>() { { PriceString, art.Preis }, { StrikedPriceString, art.Preis } };

            if (art.PreisReduziert > decimal.Zero)
            {
                // The margin is strict: PreisReduziert 19.99 against Preis 20 gives 20.00 < 20,
                // which is false, so that reduction is ignored.
                if (art.PreisReduziert + 0.01M < art.Preis)
                {
                    prices[PriceString] = art.PreisReduziert;
                    prices[StrikedPriceString] = art.Preis;
                }
                else
                {
                    // When the reduction is rejected and PreisUvp is positive but not more than
                    // 0.01 above Preis, neither branch assigns anything and the initial Preis pair
                    // stays.
                    if (art.PreisUvp > decimal.Zero)
                    {
                        if (art.PreisUvp > art.Preis + 0.01M)
                        {
                            prices[StrikedPriceString] = art.PreisUvp;
                            prices[PriceString] = art.Preis;
                        }
                    }
                    else
                    {
                        prices[PriceString] = art.Preis;
                        prices[StrikedPriceString] = art.Preis;
                    }
                }
            }
            else if (art.PreisUvp > decimal.Zero)
            {
                // Preis 20 with PreisUvp 20.01 fails the test, since 20.01 is not above 20.01, and
                // both values stay 20.
                if (art.PreisUvp > art.Preis + 0.01M)
                {
                    prices[StrikedPriceString] = art.PreisUvp;
                    prices[PriceString] = art.Preis;
                }
                else
                {
                    prices[StrikedPriceString] = art.Preis;
                    prices[PriceString] = art.Preis;
                }
            }
            else
            {
                prices[StrikedPriceString] = art.Preis;
                prices[PriceString] = art.Preis;
            }


            // These verbose logs carry no shop, unlike the warnings elsewhere in this class.
            Log.Verbose($"StrikedPrice set to {prices[StrikedPriceString]}");
            Log.Verbose($"Price set to {prices[PriceString]}");
            
            return prices;
        }

        /// <summary>
        /// Wraps the offer elements in an OfferPackage document with PackageType Full and
        /// PurgeAndReplace false and saves it to tempPath. The root lies in the namespace given
        /// below, declares the x prefix, and Capacity equals the number of elements. A null or
        /// empty path is logged and nothing is written; save errors are logged, not thrown.
        /// </summary>
        public static void CreateXmlOffersFile(List<XElement> offersList, string tempPath, UShop shop)
        {
            if (string.IsNullOrEmpty(tempPath))
            {
                Log.Warning("Ciscount Error: File path null or empty.", shop);
                return;
            }

            XNamespace actRootNamespace = XNamespace.Get("clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration");
            XNamespace actXmlnsNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

            var xDoc = new XDocument(
                new XElement(actRootNamespace + "OfferPackage",
                    new XAttribute("Name", "OfferPackage"),
                    new XAttribute("PackageType", "Full"),
                    new XAttribute("PurgeAndReplace", "false"),
                    new XAttribute(XNamespace.Xmlns + "x", actXmlnsNamespace),
                    new XElement("OfferPackage.Offers",
                        new XElement("OfferCollection",
                            new XAttribute("Capacity",
                                $"{offersList.Count}"),
                            offersList))));

            try
            {
                if (xDoc.Root != null)
                {
                    // Children are created without a namespace; each one is moved into its
                    // parent's namespace, so the saved file carries no xmlns="" declarations.
                    // Descendants yields parents before children, so the root namespace passes
                    // down level by level, from OfferPackage.Offers to OfferCollection to each
                    // Offer. Any explicit xmlns attribute is removed first, and attributes stay
                    // unqualified.
                    foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        element.Attributes("xmlns").Remove();
                        if (element.Parent != null)
                        {
                            element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                        }
                    }
                }

                xDoc.Save(tempPath, SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// Builds the same document shape and namespace handling as CreateXmlOffersFile, but with
        /// Name OffersCreation and PackageType StockAndPrice. There is no path check: a null or
        /// empty path makes Save throw, and the catch only logs it.
        /// </summary>
        public static void CreateXmlStockAndPriceFile(List<XElement> stockPriceList, string tempPath, UShop shop)
        {

            XNamespace actRootNamespace = XNamespace.Get("clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration");
            XNamespace actXmlnsNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

            var xDoc = new XDocument(
                new XElement(actRootNamespace + "OfferPackage",
                    new XAttribute("Name", "OffersCreation"),
                    new XAttribute("PackageType", "StockAndPrice"),
                    new XAttribute("PurgeAndReplace", "false"),
                    new XAttribute(XNamespace.Xmlns + "x", actXmlnsNamespace),
                    new XElement("OfferPackage.Offers",
                        new XElement("OfferCollection",
                            new XAttribute("Capacity",
                                $"{stockPriceList.Count}"),
                            stockPriceList))));

            try
            {
                if (xDoc.Root != null)
                {
                    foreach (var element in xDoc.Root.Descendants().Where(n => n.Name.NamespaceName == ""))
                    {
                        element.Attributes("xmlns").Remove();
                        if (element.Parent != null)
                        {
                            element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                        }
                    }
                }

                xDoc.Save(tempPath, SaveOptions.OmitDuplicateNamespaces);
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }
        }

        /// <summary>
        /// Asks the API for the offer with the article's SKU, which is ShopSku when it has content
        /// and ArtikelNummer otherwise. productId comes from the first returned offer whenever the
        /// list is non-empty, even if OperationSuccess is false, while the method returns true only
        /// when both hold. Exceptions from the service call are not caught here.
        /// </summary>
        internal static bool OfferExists(HeaderMessage header, Artikel artikel, out string productId)
        {
            productId = string.Empty;

            var service = new MarketplaceAPIServiceClient();
            var filter = new OfferFilter
            {
                SellerProductIdList = new[] { artikel.ShopSku?.HasContent() == true ? artikel.ShopSku : artikel.ArtikelNummer }
            };

            var result = service.GetOfferList(header, filter);
            if (result.OfferList.Length > 0)
            {
                productId = result.OfferList[0].ProductId;
            }

            return result.OperationSuccess && result.OfferList.Length > 0;
        }

        /// <summary>
        /// Collects all online offers page by page, then turns them into articles through product
        /// lookups by EAN. Any exception is logged and whatever articles were gathered so far are
        /// returned, so an empty list can mean either no offers or a failure.
        /// </summary>
        internal static List<Artikel> GetOffers(HeaderMessage header, UShop shop)
        {
            var result = new List<Artikel>();

            try
            {
                var service = new MarketplaceAPIServiceClient();
                // create request filter
                var offerFilter = new OfferFilterPaginated();

                // get online offers
                var offerListMsg = service.GetOfferListPaginated(header, offerFilter);

                Log.Verbose($"Cdiscount: Received first package of online offers. ({offerListMsg.OfferList.Length} offers found)");
                if (offerListMsg.OfferList.Length == 0) { return result; }

                // eanList and fullOfferList grow together, page by page, so every EAN has its
                // offer in the same position.
                var eanList = offerListMsg.OfferList.Select(offer => offer.ProductEan).ToList();
                var fullOfferList = offerListMsg.OfferList.ToList();

                // Pages 2 up to NumberOfPages are requested with a new filter that sets only
                // PageNumber; an empty page is skipped and the loop goes on.
                if (offerListMsg.NumberOfPages > 1)
                {
                    for (var i = 2; i <= offerListMsg.NumberOfPages; i++)
                    {
                        offerListMsg = service.GetOfferListPaginated(header, new OfferFilterPaginated() { PageNumber = i });
                        Log.Verbose($"Cdiscount: Received package {i} of online offers. ({offerListMsg.OfferList.Length} offers found)");

                        if (offerListMsg.OfferList.Length == 0) { continue; }
                        fullOfferList.AddRange(offerListMsg.OfferList);

                        eanList.AddRange(offerListMsg.OfferList.Select(offer => offer.ProductEan));
                    }
                }

                Log.Verbose($"Cdiscount: Finished search for online offers. ({fullOfferList.Count} offers found)");

                // Only when no page held an offer is there nothing to look up; an empty last page
                // keeps the offers of the earlier pages.
                if (fullOfferList.Count == 0) { return result; }

                // EANs are sent in lists of at most 100; 250 EANs become lists of 100, 100 and 50.
                List<List<string>> splitEanList = new List<List<string>>();
                if (eanList.Count > 100)
                {
                    splitEanList = SplitList(eanList, 100);
                }
                else
                {
                    splitEanList.Add(eanList);
                }

                // At most four lookups run at once. outer is one more than the number of full
                // groups of four, and inner is the remainder used in the last round. With 9 lists,
                // outer is 3 and inner 1, so the rounds run 4, 4 and 1 tasks; with 8 lists the
                // third round starts no tasks.
                int batchsize = 4;
                int outer = (int)(splitEanList.Count / batchsize) + 1;
                int inner = splitEanList.Count % batchsize;
                for (int i = 0; i < outer; i++)
                {
                    List<Task> tasks = new List<Task>();
                    int actBatchsize = (i + 1) != outer ? batchsize : inner;
                    for (int o = 0; o < actBatchsize; o++)
                    {
                        // The loop variables are copied so each task keeps its own indices and
                        // reads splitEanList[i1 * 4 + o1].
                        var i1 = i;
                        var o1 = o;
                        tasks.Add(new Task(() =>
                        {
                            var products = GetProductInformation(header, fullOfferList, splitEanList[(int)(i1 * batchsize) + o1]);
                            // Tasks of a round run in parallel, so appends to the shared result
                            // are made under a lock on the list itself.
                            lock (result)
                            {
                                result.AddRange(products);
                            }
                            Log.Verbose("Cdiscount: Finishing Task...");
                        }
                        ));
                    }
                    for (int t = 0; t < tasks.Count; t++)
                    {
                        Log.Verbose($"Cdiscount: Started Task {t}, searching for Product information on cdiscount.");
                        tasks[t].Start();
                    }

                    // Each round waits for all its tasks before the next starts; an exception
                    // inside a task surfaces here as an AggregateException and ends the search
                    // through the outer catch.
                    Task.WaitAll(tasks.ToArray());
                    Log.Verbose($"Cdiscount: Finished searching for Product information on cdiscount. {result.Count} Marketplace products found.");
                } 
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return result;
        }

        /// <summary>
        /// Queries products by EAN for one batch and builds a minimal article for each: name, EAN,
        /// brand, and ShopId and ShopSku from the first offer with the same EAN. When no SKU is
        /// found and the product is Standard, the SKU of the offer whose ProductId equals
        /// FatherProductId is used; variants and any other type keep the empty SKU.
        /// </summary>
        private static List<Artikel> GetProductInformation(HeaderMessage header, List<Offer> offers, List<string> list)
        {
            var service = new MarketplaceAPIServiceClient();
            var result = new List<Artikel>();
            var identifierRequest = new IdentifierRequest()
            {
                IdentifierType = IdentifierTypeEnum.EAN,
                ValueList = list.ToArray()
            };

            var data = service.GetProductListByIdentifier(header, identifierRequest);

            foreach (ProductByIdentifier item in data.ProductListByIdentifier)
            {
                Artikel actArtikel = new Artikel()
                {
                    Name = item.Name,
                    Ean = item.Ean,
                    ShopId = offers.FirstOrDefault(o => o.ProductEan.Equals(item.Ean))?.ProductId,
                    Hersteller = new Hersteller(item.BrandName),
                    ShopSku = offers.FirstOrDefault(o => o.ProductEan.Equals(item.Ean))?.SellerProductId
                };

                if (String.IsNullOrEmpty(actArtikel.ShopSku))
                {
                    switch (item.ProductType)
                    {
                        case ProductTypeEnum.Standard:
                            actArtikel.ShopSku = offers.FirstOrDefault(o => o.ProductId.Equals(item.FatherProductId))?.SellerProductId;
                            break;
                        case ProductTypeEnum.Variant:
                            break;
                    }
                }

                result.Add(actArtikel);
            }

            return result;
        }

        /// <summary>
        /// Cuts the list into consecutive ranges of nSize items, the last range holding the
        /// remainder; for 250 items and size 100 that is 100, 100 and 50.
        /// </summary>
        private static List<List<string>> SplitList(List<string> fullList, int nSize)
        {
            List<List<string>> list = new List<List<string>>();
            for (int i = 0; i < fullList.Count; i += nSize)
            {
                list.Add(fullList.GetRange(i, Math.Min(nSize, fullList.Count - i)));
            }

            return list;
        }

        /// <summary>
        /// Stores the same PackageId on each listed article, writing a new option object that
        /// carries only PackageId. A failure for one article is logged and the loop continues with
        /// the next.
        /// </summary>
        public static void SetOfferPackageId(DatabaseConnector unicorn, UShop shop, List<Artikel> artikelList,
            CdiscountOption newOfferState)
        {
            foreach (var artikel in artikelList)
            {
                try
                {
                    UArtikel.SetOption(unicorn, shop, artikel, UArtikel.OptionNumber.Cdiscount,
                        new CdiscountOption()
                        {
                            PackageId = newOfferState.PackageId
                        });
                }
                catch (Exception e)
                {
                    Log.Warning(e, shop);
                }
            }
        }

        /// <summary>
        /// Maps the submission result of a package to a flag for one article. Checks run in order:
        /// missing result or quota, still processing, the article's log entry, integrated status,
        /// and finally an error report. The default flag ExportJobAdded is also what the processing
        /// case returns, statusError is set only on the last path, and an exception is logged and
        /// returns the status built so far.
        /// </summary>
        public static CdiscountOfferStatus CheckOfferTransmissionStatus(DatabaseConnector unicorn, UShop shop, HeaderMessage header, long packageId, CdiscountArtikel cdiscountArtikel, ResultTask<Artikel> resultTask, out ItemError statusError)
        {
            var retVal = new CdiscountOfferStatus(null)
            {
                Flag = ArtikelFlag.ExportJobAdded
            };

            statusError = null;

            try
            {
                var client = new MarketplaceAPIServiceClient();
                var filter = new PackageFilter
                {
                    PackageID = packageId
                };

                var result = client.GetOfferPackageSubmissionResult(header, filter);
                if (result == null)
                {
                    Log.Warning(
                        $"client.GetOfferPackageSubmissionResult returned null for WawiId '{cdiscountArtikel.WawiId}' in package '{packageId}'",
                        shop);
                }

                var quotaError = result?.ErrorList?.FirstOrDefault(
                    error => error.ErrorType.Equals(ErrorTypeEnum.Quota));

                // Counted as a quota case: no result, a quota error in ErrorList, errors counted
                // without a message, or a message containing "not enough quota" in any letter
                // case. QuoteReached is set on the connector, the shop's settings are suppressed
                // for three hours from now, and the article gets ExportSuspended.
                if (result == null || quotaError != null ||
                    (result.ErrorMessage == null && result.NumberOfErrors > 0) ||
                    (result.ErrorMessage != null && result.ErrorMessage.ToLower().Contains("not enough quota")))
                {
                    try
                    {
                        CdiscountConnector.QuoteReached = true;
                        var settings = SettingsConnector.LoadSettings(unicorn, shop);
                        if (settings != null)
                        {
                            settings.ShopSuppressUntil = DateTime.Now.AddHours(3.0);
                            SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, settings);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e, shop);
                    }

                    retVal.Flag = ArtikelFlag.ExportSuspended;
                    return retVal;
                }

                if (result != null && result.PackageIntegrationStatus.HasContent())
                {
                    // Statuses are compared in lower case; submitting, submitted and
                    // integrationpending return the default ExportJobAdded so the check can be
                    // repeated later.
                    if (result.PackageIntegrationStatus.ToLower().Equals("submitting") ||
                        result.PackageIntegrationStatus.ToLower().Equals("submitted") ||
                        result.PackageIntegrationStatus.ToLower().Equals("integrationpending"))
                    {
                        // Package is being processed, retry later...
                        return retVal;
                    }
                }

                if (result != null && result.OfferLogList != null && result.OfferLogList.Length != 0)
                {
                    // The log entry is matched by comparing its Sku with the article's ShopId, and
                    // the first match replaces the default status object; an exception for one
                    // entry is logged and the search goes on.
                    foreach (var log in result.OfferLogList)
                    {
                        try
                        {
                            if (log.Sku.Equals(cdiscountArtikel.ShopId))
                            {
                                retVal = new CdiscountOfferStatus(log);
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e, shop);
                        }
                    }
                }

                // Once the package is integrated, a log status of rejected gives ErrorExport, and
                // everything else, including no matching log entry, gives DeleteExport.
                if (result != null && result.PackageIntegrationStatus.HasContent() &&
                    result.PackageIntegrationStatus.ToLower().Equals("integrated"))
                {
                    if (retVal.Status?.ToLower().Equals("rejected") == true)
                    {
                        retVal.Flag = ArtikelFlag.ErrorExport;
                        return retVal;
                    }

                    retVal.Flag = ArtikelFlag.DeleteExport;
                    return retVal;
                }

                // Any other case builds a multi-line report with the article, the package, the
                // OfferNotFound message, the integration status and each non-empty error message
                // of the matched log. The report is logged and returned as statusError with
                // trailing line breaks trimmed; an empty integration status yields ReExport, and
                // any other status yields ErrorExport.
                var sb = new StringBuilder();
                var packageStatus = false;
                sb.AppendLine(
                    $"Ciscount Offer Package Submission Error for WawiId '{cdiscountArtikel.WawiId}' in package '{packageId}':");
                sb.AppendLine(ItemError.Sonstiges.OfferNotFound.Message);
                if (result?.PackageIntegrationStatus.HasContent() != true)
                {
                    sb.AppendLine("Package Integration Status was null or empty");
                    packageStatus = true;
                }
                else
                {
                    sb.AppendLine("Package Integration Status: " + result.PackageIntegrationStatus.ToLower());
                }

                if (retVal.ErrorList != null && retVal.ErrorList.Count > 0)
                {
                    sb.AppendLine("Errors:");
                    foreach (var error in retVal.ErrorList)
                    {
                        if (error.ErrorMessage.HasContent())
                        {
                            sb.AppendLine(error.ErrorMessage);
                        }
                    }
                }

                var errorMessage = sb.ToString().TrimEnd('\r', '\n');
                Log.Warning(errorMessage, shop);

                statusError = new ItemError(errorMessage, true);

                if (packageStatus)
                {
                    retVal.Flag = ArtikelFlag.ReExport;
                }
                else
                {
                    retVal.Flag = ArtikelFlag.ErrorExport;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return retVal;
        }
    }
}
