/*
 * Connects the shop's articles to the Wish marketplace in batches. The constructor declares the
 * features, languages, currencies and payment type on offer, and OnCreate loads the shop settings
 * and access data. The add and set methods first reject items whose name in the shop language, or
 * the plain name if that is missing, still contains the raw prefix. They then refresh images and
 * create or update the product, sending vako items that pass IsWishVako to separate vako calls.
 * Every batch except vako deletion runs under a copy of the thread culture with a dot decimal
 * separator and restores the original afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Globalization;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;
using System.Linq.Expressions;
using System.Web;

namespace Draderel.Marketplace.Wish
{
    public partial class WishConnector : BatchMarketplaceConnector
    {

        /// <summary>
        /// Only OnCreate assigns this in the code here, and the add and set batches read its
        /// ShopLanguage for the name check, so OnCreate has to run before those batches.
        /// </summary>
        private WishShopSettings _wishShopSettings;
        private readonly string APIVERSION = "2";

        private WishAccess _access;
        /// <summary>
        /// Derived as the access token's expiration minus six hours. For example, an expiration at
        /// 18:00 gives a renewal time of 12:00 on the same day.
        /// </summary>
        private DateTime _tokenRenewalTime;

        /// <summary>
        /// Country codes kept as Land values, with the country name given in each trailing comment.
        /// </summary>
        private readonly List<Land> _allowedCountries = new List<Land>
        {
            Land.AE, //VAE
            Land.AL, //Albanien
            Land.AR, //Argentinien
            Land.AT, //Österreich
            Land.AU, //Australien
            Land.BA, //Bosnien & Herzegowina
            Land.BB, //Barbados
            Land.BE, //Belgien
            Land.BG, //Bulgarien
            Land.BM, //Bermuda
            Land.BR, //Brasilien
            Land.CA, //Kanada
            Land.CH, //Schweiz
            Land.CL, //Chile
            Land.CO, //Kolumbien
            Land.CR, //Costa Rica
            Land.CZ, //Tschechien
            Land.DE, //Deutschland
            Land.DK, //Dänemark
            Land.DO, //Dominikanische Republik
            Land.EC, //Ecuador
            Land.EE, //Estland
            Land.EG, //Ägypten
            Land.ES, //Spanien
            Land.FI, //Finnland
            Land.FR, //Frankreich
            Land.GB, //Vereinigtes Königreich
            Land.GR, //Griechenland
            Land.HK, //Hongkong
            Land.HR, //Kroatien
            Land.HU, //Ungarn
            Land.ID, //Indonesien
            Land.IE, //Irland
            Land.IL, //Israel
            Land.IN, //Indien
            Land.IT, //Italien
            Land.JM, //Jamaika
            Land.JO, //Jordan
            Land.JP, //Japan
            Land.KR, //Republik Korea
            Land.KW, //Kuwait
            Land.LI, //Liechtenstein
            Land.LT, //Litauen
            Land.LU, //Luxemburg
            Land.LV, //Lettland
            Land.MA, //Marokko
            Land.MC, //Monaco
            Land.MD, //Moldawien
            Land.MK, //Macedonia
            Land.MX, //Mexico
            Land.MY, //Malaysia
            Land.NL, //Niederlande
            Land.NO, //Norwegen
            Land.NZ, //Neuseeland
            Land.PE, //Peru
            Land.PH, //Philippinen
            Land.PK, //Pakistan
            Land.PL, //Polen
            Land.PR, //Puerto Rico
            Land.PT, //Portugal
            Land.RO, //Rumänien
            Land.RS, //Serbien
            Land.RU, //Russland
            Land.SA, //Saudi-Arabien
            Land.SE, //Schweden
            Land.SG, //Singapur
            Land.SI, //Slowenien
            Land.SK, //Slowakei
            Land.TH, //Thailand
            Land.TR, //Turkey
            Land.TW, //Taiwan
            Land.UA, //Ukraine
            Land.US, //USA
            Land.VE, //Venezuela
            Land.VG, //Virgin Islands
            Land.VI, //UNITED STATES VIRIN ISLANDS
            Land.VN, //Vietnam
            Land.ZA, //Südafrika
            Land.HN, //Honduras
            Land.CY, //Zypern
        };

        /// <summary>
        /// Passes the marketplace name and this connector's feature flags to the base class. It
        /// then replaces whatever language, currency and payment lists the base holds with the ones
        /// set below.
        /// </summary>
        public WishConnector(UShop shop)
            : base(shop, "Wish", Features.MarketplaceCreate, Features.MarketplaceInventory, Features.MarketplacePriceAttribute,
                Features.MarketplaceGenericBrand, Features.MarketplaceShipping, Features.MarketplaceName, Features.MarketplaceVako, Features.MarketplaceTokenExchange, Features.ShippingCost)
        {
            // Clearing first means only the languages added below are offered, and none that were
            // already in the list.
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Englisch);
            SupportedLanguages.Add(Sprache.Daenisch);
            SupportedLanguages.Add(Sprache.Finnisch);
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedLanguages.Add(Sprache.Georgisch);
            SupportedLanguages.Add(Sprache.Griechisch);
            SupportedLanguages.Add(Sprache.Irisch);
            SupportedLanguages.Add(Sprache.Islaendisch);
            SupportedLanguages.Add(Sprache.Italienisch);
            SupportedLanguages.Add(Sprache.Kroatisch);
            SupportedLanguages.Add(Sprache.Niederlaendisch);
            SupportedLanguages.Add(Sprache.Norwegisch);
            SupportedLanguages.Add(Sprache.Polnisch);
            SupportedLanguages.Add(Sprache.Portugiesisch);
            SupportedLanguages.Add(Sprache.Rumaenisch);
            SupportedLanguages.Add(Sprache.Russisch);
            SupportedLanguages.Add(Sprache.Schwedisch);
            SupportedLanguages.Add(Sprache.Slowakisch);
            SupportedLanguages.Add(Sprache.Spanisch);
            SupportedLanguages.Add(Sprache.Tschechisch);
            SupportedLanguages.Add(Sprache.Tuerkisch);
            SupportedLanguages.Add(Sprache.Ukrainisch);
            SupportedLanguages.Add(Sprache.Ungarisch);
            SupportedLanguages.Add(Sprache.Weissrussisch);

            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EUR);
            SupportedWaehrungen.Add(Waehrung.USD);

            // Credit card is left as the only payment type.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.Kreditkarte);
        }

        /// <summary>
        /// Chains to the shop-only constructor for the feature and list setup. It then takes the
        /// settings and database connector from the caller instead of loading them, which is what
        /// OnCreate does.
        /// </summary>
        public WishConnector(UShop shop, DatabaseConnector wawiConnector, ShopSettings settings) : this(shop)
        {
            zb = settings;

            wawi = wawiConnector;
            _access = zb.Access.To<WishAccess>();
            // Uses the same six-hour margin as OnCreate, so both ways of building the connector
            // give the same renewal time for the same access data.
            _tokenRenewalTime = _access.TokenExpirationDate.AddHours(-6);
        }

        /// <summary>
        /// The base setup runs first, then UpdateKurse, and only then are the settings loaded.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            UpdateKurse();

            // The Wish settings, the access data and the renewal time are all taken from this
            // freshly loaded object, so they cannot disagree with each other.
            zb = SettingsConnector.LoadSettings(unicorn, Shop);
            _wishShopSettings = zb.To<WishShopSettings>();
            _access = zb.Access.To<WishAccess>();
            _tokenRenewalTime = _access.TokenExpirationDate.AddHours(-6);
        }

        public override void AddArtikel(List<ResultTask<Artikel>> artikelList)
        {
            // The current culture is cloned because predefined culture objects can be read-only.
            // Working on a copy also leaves the original object untouched so it can be put back.
            // With the dot separator, any number the thread formats through the current culture,
            // such as 12.5, comes out as "12.5" and not "12,5" under a comma culture like German.
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;

            foreach (var resultTask in artikelList)
            {
                // The name check works like this. If a name exists for the shop language, only
                // that name is tested and Name is ignored. If there is none, Name is tested
                // instead. For example, a shop-language name without the prefix passes even when
                // Name contains it.
                if (resultTask.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (resultTask.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains(Artikel.RawPrefix))
                    {
                        // A rejected item gets the no-name error through its task and is skipped.
                        // The loop then moves on, so one bad item does not stop the rest of the
                        // batch.
                        resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (resultTask.Item.Name.Contains(Artikel.RawPrefix))
                {
                    resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                // Only items that passed the name check get their images refreshed and are sent
                // for creation.
                UpdateBilder(resultTask.Item.ArtikelBilder);
                
                CreateNewProduct(resultTask, true);
            }

            // The culture is restored only after the loop, so every item in the batch is processed
            // with the dot separator.
            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }

        /// <summary>
        /// Applies the same name check as AddArtikel to each item. The parent is passed on only
        /// when an item is created as a vako product.
        /// </summary>
        public override void AddVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;

            foreach (var resultTask in vakoArtikelList)
            {
                if (resultTask.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (resultTask.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains(Artikel.RawPrefix))
                    {
                        resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (resultTask.Item.Name.Contains(Artikel.RawPrefix))
                {
                    resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                UpdateBilder(resultTask.Item.ArtikelBilder);

                // An item goes the vako route only when it is flagged IsVako and IsWishVako also
                // accepts it. Any other item, including a vako that IsWishVako rejects, is created
                // as a standalone product without the parent.
                if (resultTask.Item.IsVako && IsWishVako(resultTask.Item))
                {
                    CreateNewVakoProduct(resultTask, parent, true);
                }
                else
                {
                    CreateNewProduct(resultTask, true);
                }
            }

            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }

        public override void SetArtikel(List<ResultTask<Artikel>> artikelList)
        {
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;
            foreach (var resultTask in artikelList)
            {
                if (resultTask.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (resultTask.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains(Artikel.RawPrefix))
                    {
                        resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (resultTask.Item.Name.Contains(Artikel.RawPrefix))
                {
                    resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                UpdateBilder(resultTask.Item.ArtikelBilder);

                // The item is updated first and then enabled, so enabling always follows the
                // update call for the same item.
                UpdateProduct(resultTask, true);
                
                EnableProduct(resultTask.Item);
            }

            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }


        /// <summary>
        /// The quick path skips both the raw-prefix name check and the image refresh. Every item in
        /// the list goes straight to UpdateProductQuick and is then enabled.
        /// </summary>
        public override void SetArtikelQuick(List<ResultTask<Artikel>> artikelList)
        {
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;
            foreach (var resultTask in artikelList)
            {
                UpdateProductQuick(resultTask, true);

                EnableProduct(resultTask.Item);
            }

            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }

        public override void SetVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;
            foreach (var resultTask in vakoArtikelList)
            {
                if (resultTask.Item.Bezeichnungen.ContainsKey(_wishShopSettings.ShopLanguage))
                {
                    if (resultTask.Item.Bezeichnungen[_wishShopSettings.ShopLanguage].Contains(Artikel.RawPrefix))
                    {
                        resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                        continue;
                    }
                }
                else if (resultTask.Item.Name.Contains(Artikel.RawPrefix))
                {
                    resultTask.OnError(ItemError.Artikel.Allgemeines.ArticleHasNoName.ToList());
                    continue;
                }

                UpdateBilder(resultTask.Item.ArtikelBilder);

                // The branch uses the same IsVako and IsWishVako test as AddVako, so an item is
                // updated the same way it would have been created.
                if (resultTask.Item.IsVako && IsWishVako(resultTask.Item))
                {
                    UpdateVakoProduct(resultTask, parent, true);

                }
                else
                {
                    UpdateProduct(resultTask, true);
                }

                // EnableVakoProduct runs after either branch, including for items that were
                // updated as standalone products.
                EnableVakoProduct(resultTask.Item);
            }

            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }

        public override void DeleteArtikel(List<ResultTask<Artikel>> artikelList)
        {
            var originalCultureInfo = Thread.CurrentThread.CurrentCulture;
            var cloneCultureInfo = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            cloneCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = cloneCultureInfo;
            foreach (var resultTask in artikelList)
            {
                // Articles are removed by sending a disable request for each one. The task's
                // success and error callbacks are passed along so the outcome is reported to that
                // task.
                SendDisableRequest(resultTask.Item, resultTask.OnSuccess, resultTask.OnError, true);
            }

            Thread.CurrentThread.CurrentCulture = originalCultureInfo;
        }


        /// <summary>
        /// This batch sends one disable request per vako item. Unlike the other batches, it does
        /// not change the thread culture.
        /// </summary>
        public override void DeleteVako(Artikel parent, List<ResultTask<VakoArtikel>> vakoArtikelList)
        {
            foreach (var resultTask in vakoArtikelList)
            {
                SendDisableVakoRequest(resultTask.Item, resultTask.OnSuccess, resultTask.OnError, true);
            }
        }

        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            // The whole product list is fetched before any callback runs, so onArtikel only starts
            // receiving articles after the listing has finished.
            var artikelList = ListAllProducts();

            foreach (var artikel in artikelList)
            {
                onArtikel(artikel);
            }
        }
    }
}
