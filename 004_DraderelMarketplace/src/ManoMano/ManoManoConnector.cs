/*
 * Connects a shop to the ManoMano marketplace in two ways: products go into a CSV feed, and orders
 * go through a parameter-based web API. Products pass through AddSetArtikelOrVako, which checks
 * them, uploads any missing images and renders them through the shared DotLiquid template into
 * feed rows sent by FeedUploadTask. Orders are fetched, accepted, refused and shipped through
 * Request, which adds the stored login to every call and returns XML that is deserialized into
 * ManoManoResult. OnCreate must run first, because it loads _settings, _manoManoShopSettings and
 * _access, which nearly every other member reads.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Authentication;
using System.Xml.Serialization;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Marketplace.Enums;
using Draderel.Marketplace.ManoMano.Models;
using Draderel.Marketplace.ManoMano.Upload;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Licence;

namespace Draderel.Marketplace.ManoMano
{
    /// <summary>
    /// Plugs into the MarketplaceConnector base, which calls these overrides; state loaded in
    /// OnCreate is kept in instance fields and reused by every later call.
    /// </summary>
    public class ManoManoConnector : MarketplaceConnector
    {
        /// <summary>
        /// Static template shared by all instances: the first string renders one CSV row per
        /// product and the second is the header line, matched by position, so {{Sku}} falls under
        /// sku and {{ProductPriceVatInc}} under product_price_vat_inc. Adding or reordering a
        /// column in one string needs the same change in the other, and it changes HeaderHash,
        /// which OnCreate uses to rebuild the feed.
        /// </summary>
        private static readonly DotLiquid DotLiquid = new DotLiquid(@"{{Sku}};{{SkuManufacturer}};{{Manufacturer}};{{Ean}};{{Title}};{{Description}};{{ProductPriceVatInc}};{{ShippingPriceVatInc}};{{Quantity}};{{Brand}};{{MerchantCategory}};{{ProductUrl}};{{Image1}};{{Image2}};{{Image3}};{{Image4}};{{Image5}};{{RetailPriceVatInc}};{{ProductVatRate}};{{ShippingVatRate}};{{ManufacturerPdf}};{{ParentSku}};{{ParentTitle}};{{CrossSellSku}};{{ManufacturerWarrantyTime}};{{Carrier}};{{ShippingTime}};{{UseGrid}};{{CarrierGrid1}};{{ShippingTimeCarrierGrid1}};{{DisplayWeight}};{{CarrierGrid2}};{{ShippingTimeCarrierGrid2}};{{CarrierGrid3}};{{ShippingTimeCarrierGrid3}};{{CarrierGrid4}};{{ShippingTimeCarrierGrid4}};{{FreeReturn}};{{MinQuantity}};{{Increment}};{{Sales}};{{EcoParticipation}};{{PricePerM2VatInc}};{{ShippingPriceSupplementVatInc}};{{Feature1}};{{Color}};{{SpecialPriceType}};{{SampleSku}};{{Style}};{{UnitCount}};{{UnitCountType}}", @"sku;sku_manufacturer;manufacturer;ean;title;description;product_price_vat_inc;shipping_price_vat_inc;quantity;brand;merchant_category;product_url;image_1;image_2;image_3;image_4;image_5;retail_price_vat_inc;product_vat_rate;shipping_vat_rate;manufacturer_pdf;ParentSKU;parent_title;Cross_Sell_SKU;ManufacturerWarrantyTime;carrier;shipping_time;use_grid;carrier_grid_1;shipping_time_carrier_grid_1;DisplayWeight;carrier_grid_2;shipping_time_carrier_grid_2;carrier_grid_3;shipping_time_carrier_grid_3;carrier_grid_4;shipping_time_carrier_grid_4;free_return;min_quantity;increment;sales;eco_participation;Price_per_m2_vat_inc;shipping_price_supplement_vat_inc;feature_1;Color;special_price_type;Sample_SKU;Style;Unit_count;Unit_count_type");
        /// <summary>
        /// Read once per process from the ManoManoBaseUrl app setting, with the built-in host used
        /// when that setting is absent.
        /// </summary>
        private static readonly Uri BaseUrl = new Uri(System.Configuration.ConfigurationManager.AppSettings["ManoManoBaseUrl"] ?? "https://ws.monechelle.com");
        /// <summary>
        /// Set only in OnCreate, when no access object exists yet, and used there to register the
        /// feed; GetFeedUrl reads the FeedName constant instead.
        /// </summary>
        private string _feedName;

        private const string FeedName = "manomano.csv";
        /// <summary>
        /// Typed view of _settings, or null if loading failed; the language checks and the order
        /// conversion read it.
        /// </summary>
        private ManoManoShopSettings _manoManoShopSettings;
        /// <summary>
        /// Credentials sent by Request; OnCreate fills it, and ValidateCredentials also overwrites
        /// its Login and Password with the values being tested.
        /// </summary>
        private ManoManoAccess _access;

        /// <summary>
        /// Created lazily on the first Request and reused for every later call.
        /// </summary>
        private RestClient _restClient;

        public ManoManoConnector(UShop shop) : base(shop, name: "ManoMano", features: new[]
        {
            Features.UpdateStock,
            Features.UpdatePrice,
            Features.UpdateProduct,
            Features.CreateProduct,
            Features.DeleteProduct,
            Features.ProductVariations,
            Features.SetShipped,
            Features.CreateOrders,
            Features.RefuseOrder,
            Features.ProductImages,
            Features.Purge, Features.ShippingCost,
        })
        {
            // The inherited payment and currency lists are cleared so that only ManoMano payment
            // and euro remain.
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.ManoMano);
            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EuroDbId);

            // Order matters: Deutsch must stay first, because AddSetArtikelOrVako treats
            // SupportedLanguages[0] as the main language whose plain Name and Beschreibung are
            // used.
            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedLanguages.Add(Sprache.Englisch);
            SupportedLanguages.Add(Sprache.Italienisch);
            SupportedLanguages.Add(Sprache.Spanisch);

            // This sets a flag on the static template, so it applies to every connector instance
            // in the process.
            DotLiquid.EscapeStrings = true;
        }

        /// <summary>
        /// Tells the base class which order confirmation mode this marketplace uses.
        /// </summary>
        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.LagerbestandVerfuegbar;

        public override void OnCreate()
        {
            // The base setup runs first so that unicorn, Shop and licenceKey are available to the
            // steps below.
            base.OnCreate();

            // If loading fails the error is only logged; _settings then stays as the base left it,
            // and access falls back to an empty ManoManoAccess.
            try
            {
                _settings = SettingsConnector.LoadSettings(unicorn, Shop);
                _manoManoShopSettings = _settings.To<ManoManoShopSettings>();
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            if (_access == null)
            {
                // Uses the stored credentials when settings hold an Access block; otherwise it
                // keeps an empty object, so Request does not throw for a null access.
                if (_settings?.Access != null)
                {
                    _access = _settings.Access.To<ManoManoAccess>();
                }
                else
                {
                    _access = new ManoManoAccess();
                }

                _feedName = FeedName;
            }

            try
            {
                // The feed is registered once per shop; the flag is saved only in the success
                // callback, so a failed registration is tried again on the next OnCreate.
                if (!_settings.FeedNameUploaded)
                {
                    FeedUploadTask.Sync(FeedAction.Create, _feedName, licenceKey, Shop.Id, success =>
                    {
                        _settings.FeedNameUploaded = true;
                        // A failed save is caught so it cannot break setup; the flag is then lost
                        // and registration runs again next time.
                        ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(unicorn, nameof(ManoManoConnector), Shop, _settings, true); });
                    }, Log.Warning);
                }

                // A stored hash that differs from the template's header means the CSV columns
                // changed, so existing rows no longer fit and the feed must be rebuilt.
                if (!_settings.HeaderHash.Equals(DotLiquid.HeaderHash))
                {
                    // Each step sets its flag only in its success callback, and the flag is
                    // checked right after Sync returns; the next step therefore runs only if that
                    // callback already ran.
                    var purgeSuccessed = false;
                    FeedUploadTask.Sync(FeedAction.Purge, licenceKey, Shop.Id, success =>
                    {
                        purgeSuccessed = true;
                    }, Log.Warning);

                    // Purge first, then set the new header, so old rows are never listed under new
                    // columns.
                    if (purgeSuccessed)
                    {
                        var newHeaderSuccessed = false;
                        FeedUploadTask.Sync(FeedAction.SetHeader, DotLiquid.Header, licenceKey, Shop.Id, success =>
                        {
                            newHeaderSuccessed = true;
                            // The new hash is saved only after the header was accepted; if this
                            // fails, the whole rebuild runs again on the next start.
                            _settings.HeaderHash = DotLiquid.HeaderHash;
                            ExceptionUtils.DoCatched(() => { SettingsConnector.SaveSettings(unicorn, nameof(ManoManoConnector), Shop, _settings, true); });
                        }, Log.Warning);

                        if (newHeaderSuccessed)
                        {
                            // After a header change, every article for this shop is queued for an
                            // update so the emptied feed is filled again in the new layout.
                            ExceptionUtils.DoCatched(() => { UArtikel.ReSchedule(unicorn, Shop, ActionValue.Update, "HeaderHasChanged"); });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A feed error here is logged and not rethrown, so the connector still starts with
                // the old feed state.
                Log.Warning(ex, Shop);
            }
        }

        public override void Purge()
        {
            // Empties the whole shop feed and only logs the result; failures go to Log.Warning.
            FeedUploadTask.Sync(FeedAction.Purge, licenceKey, Shop.Id, success =>
            {
                Log.Info($"Purge successed for shop {Shop}");
            }, Log.Warning);
        }

        public override string GetFeedUrl(bool force = false, string feedName = null)
        {
            // Builds the URL from licence and shop id; the force flag is not used, and without a
            // name the constant manomano.csv is used.
            return FeedUploadTask.BuildFeedUrl(licenceKey, Shop.Id, feedName ?? FeedName);
        }

        /// <summary>
        /// All four add and update entry points share one path, because a feed row is simply
        /// written again whether the item is new or changed.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Adding artikel {artikel}");
            AddSetArtikelOrVako(artikel, onSuccess, onError);
        }

        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Updating artikel {artikel}");
            AddSetArtikelOrVako(artikel, onSuccess, onError);
        }

        public override void AddVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Adding vako {artikel}::{vako}");
            // A variation child is passed on as an Artikel, so it becomes its own feed row keyed
            // by its own WawiId.
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }

        public override void SetVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Updating vako {artikel}::{vako}");
            AddSetArtikelOrVako(vako, onSuccess, onError);
        }


        /// <summary>
        /// Runs every check first and collects all problems, so the caller gets one error list
        /// instead of failing on the first fault; only items that pass every check are rendered and
        /// sent.
        /// </summary>
        private void AddSetArtikelOrVako(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Variation parents have no row of their own and are rejected before any other check
            // or image upload.
            if (artikel.IsVakoParent)
            {
                onError(ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
                return;
            }

            // Starts the error list with the shop assignment, sellability and price checks.
            var errors = CheckArtikelPricing(artikel);

            ExceptionUtils.DoCatched(() =>
            {
                // Fills in URLs for images already uploaded before, so the loop below does not
                // upload them again.
                UArtikel.CheckAlreadyUploadedImages(unicorn, Shop, artikel);
            });

            if (!artikel.Mpn.HasContent())
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoMPN);
            }

            if (artikel.Hersteller == null || !artikel.Hersteller.Name.HasContent())
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoManufacturer);
            }

            // The limit is a decimal cent, so 0.005 is rejected and 0.01 passes.
            if (artikel.FinalPreis < 0.01M)
            {
                errors.Add(ItemError.Artikel.Preise.PriceMustBeGreater0);
            }

            // Items with zero or negative stock are rejected.
            if (artikel.Lagerbestand <= 0)
            {
                errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoStock);
            }

            // The plain Name and Beschreibung are used when no shop language is set or when it
            // equals the first supported language; any other language needs its own translated
            // texts.
            if (_manoManoShopSettings?.ShopLanguage == null || _manoManoShopSettings == null || SupportedLanguages.Count == 0 || SupportedLanguages[0].Iso == _manoManoShopSettings.ShopLanguage.Iso)
            {
                // shop language is main language (normally german)
                if (!artikel.Name.HasContent())
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);
                }
                if (!artikel.Beschreibung.HasContent())
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoDescription);
                }
            }
            else
            {
                // shop language is foreign language
                if (!artikel.Bezeichnungen.ContainsKey(_manoManoShopSettings.ShopLanguage) || !artikel.Bezeichnungen[_manoManoShopSettings.ShopLanguage].HasContent() || artikel.Bezeichnungen[_manoManoShopSettings.ShopLanguage].IsDefaultText())
                {
                    // With the shop language French, for example, the French entry in
                    // Bezeichnungen must exist, must have content and must not be the default
                    // text, or the name counts as missing.
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoName);
                }
                if (!artikel.Beschreibungen.ContainsKey(_manoManoShopSettings.ShopLanguage) || !artikel.Beschreibungen[_manoManoShopSettings.ShopLanguage].HasContent() || artikel.Beschreibungen[_manoManoShopSettings.ShopLanguage].IsDefaultText())
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoDescription);
                }
            }

            // Only images that have a WawiId count, and at most the first five, to match the
            // image_1 to image_5 columns; this is a deferred query, so each loop below walks it
            // again.
            var images = artikel.ArtikelBilder.Where(b => b.WawiId > 0).Take(5);
            var imageCount = 0;

            bool uploadedAnything = false;

            foreach (var image in images)
            {
                // An image that already has a URL counts at once and is not uploaded.
                if (image.Url.HasContent())
                {
                    imageCount++;
                }
                else
                {
                    if (image.Image == null)
                    {
                        // Image bytes are loaded from the wawi only when they are not already in
                        // memory.
                        TArtikelBildContent.LoadImageData(wawi, Shop, image);
                    }

                    if (image.Image != null)
                    {
                        // Uploads the image; it counts only if the upload left a URL on it.
                        new ArtikelBildUploadTask(image, licenceKey).OnCreate();
                        uploadedAnything = true;
                        if (image.Url.HasContent())
                        {
                            imageCount++;
                        }
                    }
                }
            }

            // After any upload the URLs are read again from the store and the count is rebuilt.
            // For example, with three images where one had a URL and two were uploaded, the count
            // is 3 if all three now show URLs.
            if (uploadedAnything)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    UArtikel.CheckAlreadyUploadedImages(unicorn, Shop, artikel);
                });
                imageCount = 0;
                foreach (var image in images)
                {
                    if (image.Url.HasContent())
                    {
                        imageCount++;
                    }
                }
            }

            // An item with no usable image is rejected, even when every other check passed.
            if (imageCount == 0)
            {
                errors.Add(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture);
            }

            // All collected errors go out in one call, and nothing is written to the feed.
            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            ManoManoArtikel manoArtikel = null;

            try
            {
                // Conversion errors are logged here and then reported below as a single general
                // error.
                manoArtikel = new ManoManoArtikel(artikel, _manoManoShopSettings, Shop, unicorn, _settings, _marketplaceAttributes, SupportedLanguages);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            if (manoArtikel == null)
            {
                onError(new ItemError("Could not convert Artikel to ManoManoArtikel", true).ToList());
                return;
            }

            // The row is keyed by the WawiId as a string, the same key DeleteArtikel uses, so a
            // later add with the same id replaces that row.
            FeedUploadTask.Sync(FeedAction.Add, DotLiquid.Render(manoArtikel), artikel.WawiId.ToString(), licenceKey, Shop.Id, successUrl =>
            {
                // The marketplace id is the WawiId, so an item with WawiId 1234 gets ShopId
                // "1234".
                artikel.ShopId = artikel.WawiId.ToString();
                onSuccess(artikel.ShopId);
            }, error => onError(new ItemError(error.FullMessage(), true).ToList()));
        }

        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Deleting artikel {artikel}");
            // Removes the feed row by its WawiId key; on success it reports the stored ShopId.
            FeedUploadTask.Sync(FeedAction.Delete, artikel.WawiId.ToString(), licenceKey, Shop.Id, success =>
            {
                onSuccess(artikel.ShopId);
            }, error => onError(new ItemError(error.FullMessage(), true).ToList()));
        }

        public override void DeleteVako(Artikel artikel, VakoArtikel vako, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Deleting vako {artikel}::{vako}");
            // Same as DeleteArtikel, but the variation child's own WawiId is the feed key.
            FeedUploadTask.Sync(FeedAction.Delete, vako.WawiId.ToString(), licenceKey, Shop.Id, success =>
            {
                onSuccess(vako.ShopId);
            }, error => onError(new ItemError(error.FullMessage(), true).ToList()));
        }

        public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError)
        {
            // The order's ShopId is the marketplace order reference; the return value is not used,
            // and the result is reported only through the callbacks.
            AcceptOrder(info.Bestellung.ShopId, suc =>
            {
                onSuccess(info.Bestellung);
            }, onError);
        }

        /// <summary>
        /// Sends every tracking entry of the order and succeeds if at least one was accepted.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Set {info.Bestellung} versendet");
            try
            {
                var orderRef = info.Bestellung.ShopId;

                VersandInfo validvInfo = null;
                List<ItemError> itemErrors = new List<ItemError>();
                // Each entry is one create_shipping call, so an order with several parcels sends
                // several requests.
                foreach (var vInfo in info.GetAllVersandInfos())
                {
                    try
                    {
                        var result = CreateShipping(orderRef, vInfo.TrackingNummer, vInfo.TrackingUrl, vInfo.Versanddienstleister);
                        if (result.Code == 0)
                        {
                            // The first accepted entry is kept; later accepted ones do not replace
                            // it.
                            validvInfo = validvInfo ?? vInfo;
                        }
                        else if (result.Message.HasContent() && result.Message.ToLower().Contains("already in package"))
                        {
                            // A reply saying the package already exists counts as success and
                            // replaces any entry kept before, so a repeated send does not become
                            // an error.
                            validvInfo = vInfo;
                        }
                        else
                        {
                            itemErrors.Add(new ItemError(result.Message, true));
                        }

                    }
                    catch (Exception ex)
                    {
                        // An exception here is only logged and is not added to itemErrors, so
                        // onError can receive an empty list when every call threw.
                        Log.Warning(ex, Shop);
                    }
                }

                // One accepted entry is enough; errors from the other entries are then dropped.
                if (validvInfo != null)
                {
                    onSuccess(validvInfo);
                }
                else
                {
                    onError(itemErrors);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                onError(new ItemError(ex.FullMessage(), true).ToList());
            }
        }

        public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Verbose($"Set {info.Bestellung} storniert");
            try
            {
                var orderRef = info.Bestellung.ShopId;

                // Refusing is the only cancel action: code 0 counts as success and any other code,
                // including -1 for an HTTP failure, reports the service's message.
                var result = RefuseOrder(orderRef);

                if (result.Code == 0)
                {
                    onSuccess(orderRef);
                }
                else
                {
                    onError(new ItemError(result.Message, true).ToList());
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
                onError(new ItemError(ex.FullMessage(), true).ToList());
            }
        }

        /// <summary>
        /// Each read of this property calls the service again; it does not cache.
        /// </summary>
        public override List<Bestellung> Bestellungen => GetBestellungen();

        /// <summary>
        /// Merges two requests into one list: open orders, then orders from the last few days. Each
        /// order is added only once by ShopId, and each order is converted on its own, so one bad
        /// order does not drop the rest.
        /// </summary>
        private List<Bestellung> GetBestellungen()
        {
            List<Bestellung> result = new List<Bestellung>();
            try
            {
                // The lookback is capped at 14 days: a setting of 30 becomes 14, 7 stays 7, and no
                // setting means 14.
                int zeitraum = Math.Min((int)(_settings?.BestellungZeitraum ?? 14), 14);

                // Throws on an invalid login or an unknown code; the outer catch then logs it and
                // returns whatever orders were collected so far.
                var orders = GetOrders();
                if (orders.Code == 0)
                {
                    foreach (var order in orders.Data)
                    {
                        // Skips orders already added, using the raw OrderRef before conversion.
                        if (!result.Exists(b => b.ShopId == order.OrderRef))
                        {
                            try
                            {
                                var x = order.ToBestellung(this, unicorn, Shop, _manoManoShopSettings);
                                // Only orders whose conversion gives a non-empty ShopId are added.
                                if (x != null && x.ShopId.HasContent())
                                {
                                    if (!result.Any(res => res.ShopId.Equals(x.ShopId)))
                                    {
                                        result.Add(order.ToBestellung(this, unicorn, Shop, _manoManoShopSettings));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Could not convert order", Shop);
                                Log.Warning(ex, Shop);
                            }
                        }
                    }
                }

                var lastOrderDate = DateTime.Today;
                lastOrderDate = lastOrderDate.AddDays(-zeitraum);
                // The date is sent as yyyy-MM-dd, today minus the lookback; orders already taken
                // from the first request are skipped.
                var lastOrders = GetLastOrders(lastOrderDate.ToString("yyyy-MM-dd"));
                if (lastOrders.Code == 0)
                {
                    foreach (var order in lastOrders.Data)
                    {
                        if (!result.Exists(b => b.ShopId == order.OrderRef))
                        {
                            try
                            {
                                var x = order.ToBestellung(this, unicorn, Shop, _manoManoShopSettings);
                                if (x != null && x.ShopId.HasContent())
                                {
                                    if (!result.Any(res => res.ShopId.Equals(x.ShopId)))
                                    {
                                        result.Add(order.ToBestellung(this, unicorn, Shop, _manoManoShopSettings));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning("Could not convert order", Shop);
                                Log.Warning(ex, Shop);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            // Always returns a list, empty when both requests failed.
            return result;
        }

        /// <summary>
        /// None of these three checks asks for any required field; each returns an empty list.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }

        /// <summary>
        /// Returns the errors that concern shop assignment, sellability and price; a null article
        /// gives an empty list.
        /// </summary>
        private List<ItemError> CheckArtikelPricing(Artikel artikel)
        {
            var errors = new List<ItemError>();
            if (artikel == null)
            {
                return errors;
            }

            try
            {
                // When ShopInsteadOfTrigger is set, the item must be assigned to a shop with that
                // WawiId; with trigger 5 and shops 3 and 7, the item is reported as not active.
                if (artikel.Shops != null && _settings.ShopInsteadOfTrigger > 0 && artikel.Shops.TrueForAll(s => !(s.WawiId == _settings.ShopInsteadOfTrigger)))
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
                }

                if (artikel.Unverkaeuflich)
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);
                }

                if (!artikel.HasPrice)
                {
                    errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return errors;
        }

        public override bool ValidateCredentials(ShopSettings shopSettings)
        {
            if (shopSettings == null) return false;

            // Converts the stored Access block and checks its Login and Password with the overload
            // below.
            var access = shopSettings.Access.To<ManoManoAccess>();
            if (access == null) return false;

            if (!ValidateCredentials(access.Login, access.Password)) return false;

            return true;
        }

        public override bool ValidateCredentials(object param1, object param2 = null, object param3 = null, object param4 = null)
        {
            // Both values must have content; param3 and param4 are ignored.
            if (param1?.ToString().HasContent() != true || param2?.ToString().HasContent() != true)
            {
                Log.Warning("param1 and/or param2 was null or empty", Shop);
                return false;
            }

            if (_access == null)
            {
                _access = new ManoManoAccess();
            }

            // The tested values replace the connector's credentials, so later requests use them
            // even if the test fails.
            _access.Login = param1.ToString();
            _access.Password = param2.ToString();

            var result = true;
            try
            {
                var dateOrderFrom = DateTime.Today;
                dateOrderFrom = dateOrderFrom.AddDays(-1);
                // A cheap probe: it asks for orders from yesterday on, and the result is not used,
                // only whether the call throws.
                var lastOrders = GetLastOrders(dateOrderFrom.ToString("yyyy-MM-dd"));
            }
            catch (InvalidCredentialException)
            {
                // Only an invalid-credential reply gives false; network or other errors are logged
                // and still give true.
                result = false;
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }

            return result;
        }

        /// <summary>
        /// Fetches the open orders; the switch below throws for code 1 and any unknown code, and
        /// the exception leaves both Request and this method.
        /// </summary>
        private ManoManoResult<order> GetOrders()
        {
            ManoManoResult<order> result = new ManoManoResult<order>();
            var dic = new Dictionary<string, object>
            {
                { "method", "get_orders" },
            };

            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The reply is XML, so it is deserialized straight into the result type.
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<order>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<order>)manoSerializer.Deserialize(reader);
                        switch (result.Code)
                        {
                            case 1: // invalid credentials
                                throw new InvalidCredentialException();
                            default:
                                // Any code other than 0, 1, 2 or 3 throws; codes 2 and 3 are
                                // accepted like 0.
                                throw new InvalidEnumArgumentException($"result.Code {result.Code} is not valid.");
                            case 0:
                            case 2:
                            case 3:
                                // all ok
                                break;
                        }
                    }
                }
                else
                {
                    // On an HTTP failure nothing is thrown: the result keeps its default Code and
                    // only holds the message.
                    string message = $"GetOrders failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    result = new ManoManoResult<order>() { Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Fetches orders placed since the given yyyy-MM-dd date and uses the same code rules as
        /// GetOrders.
        /// </summary>
        private ManoManoResult<order> GetLastOrders(string date)
        {
            ManoManoResult<order> result = null;
            var dic = new Dictionary<string, object>
            {
                { "method", "get_last_orders" },
                { "date_order_from", date },
            };

            // ValidateCredentials relies on this call throwing InvalidCredentialException for code
            // 1.
            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<order>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<order>)manoSerializer.Deserialize(reader);
                        switch (result.Code)
                        {
                            case 1: // invalid credentials
                                throw new InvalidCredentialException();
                            default:
                                throw new InvalidEnumArgumentException($"result.Code {result.Code} is not valid.");
                            case 0:
                            case 2:
                            case 3:
                                // all ok
                                break;
                        }
                    }
                }
                else
                {
                    string message = $"GetLastOrders failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    // As in GetOrders, an HTTP failure gives a result with only a message and no
                    // code.
                    result = new ManoManoResult<order>() { Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Accept an order
        /// </summary>
        /// <param name="orderRef">References to a specific order (mandatory)</param>
        public ManoManoResult<object> AcceptOrder(string orderRef, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Returned to the caller, but SetAuftragsbestätigung reads only the callbacks.
            ManoManoResult<object> result = null;
            var dic = new Dictionary<string, object>
            {
                { "method", "accept_order" },
                { "order_ref", orderRef },
            };

            // Only this call reports through callbacks as well as its return value; an OK
            // response calls onSuccess only with result code 0, otherwise onError with its message.
            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<object>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)manoSerializer.Deserialize(reader);
                        if (result.Code == 0)
                        {
                            onSuccess(result.Message);
                        }
                        else
                        {
                            onError(new ItemError(result.Message, true).ToList());
                        }
                    }
                }
                else
                {
                    string message = $"AcceptOrder failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    // Code -1 marks an HTTP-level failure, so it never looks like the success code
                    // 0.
                    result = new ManoManoResult<object>() { Code = -1, Message = message };

                    onError(new ItemError(message, true).ToList());
                }
            });
            return result;
        }

        /// <summary>
        /// Refuse an order
        /// </summary>
        /// <param name="orderRef">References to a specific order (mandatory)</param>
        public ManoManoResult<object> RefuseOrder(string orderRef)
        {
            ManoManoResult<object> result = null;
            var dic = new Dictionary<string, object>
            {
                { "method", "refuse_order" },
                { "order_ref", orderRef },
            };

            // Unlike the order reads, no code is checked here; the caller reads Code and Message.
            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<object>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)manoSerializer.Deserialize(reader);
                    }
                }
                else
                {
                    string message = $"RefuseOrder failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    result = new ManoManoResult<object>() { Code = -1, Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Manage the order tracking and close it
        /// </summary>
        /// <param name="orderRef">References to a specific order (mandatory)</param>
        /// <param name="trackingNumber">Tracking Number managing the order (mandatory)</param>
        /// <param name="trackingUrl">Tracking Url managing the order (optional)</param>
        public ManoManoResult<object> CreateShipping(string orderRef, string trackingNumber, string trackingUrl = null, string carrier = null, ShippingRequest items = null)
        {
            // Filled by the callback, which Request runs before it returns.
            ManoManoResult<object> result = null;
            var dic = new Dictionary<string, object>
            {
                { "method", "create_shipping" },
                { "order_ref", orderRef },
                { "tracking_number", trackingNumber },
            };

            // Optional values are left out of the request entirely when null, rather than sent
            // empty.
            if (trackingUrl != null)
            {
                dic["tracking_url"] = trackingUrl;
            }

            if (carrier != null)
            {
                dic["carrier"] = carrier;
            }

            if (items != null)
            {
                // Lets the items object add its own item parameters to the same set.
                items.AddParams(dic);
            }

            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<object>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        result = (ManoManoResult<object>)manoSerializer.Deserialize(reader);
                    }
                }
                else
                {
                    string message = $"CreateShipping failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    // The same -1 convention lets SetVersendet treat an HTTP failure as a non-zero
                    // code and collect its message.
                    result = new ManoManoResult<object>() { Code = -1, Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Add an invoice to an order
        /// </summary>
        /// <param name="orderRef">References to a specific order (mandatory)</param>
        /// <param name="invoice">Url of the invoice managing the order</param>
        public ManoManoResult<object> AddInvoice(string orderRef, string invoice)
        {
            ManoManoResult<object> result = null;
            var dic = new Dictionary<string, object>
            {
                { "method", "add_invoice" },
                { "order_ref", orderRef },
                { "invoice", invoice },
            };

            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<object>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        // Returns the service's code and message without checking them.
                        result = (ManoManoResult<object>)manoSerializer.Deserialize(reader);
                    }
                }
                else
                {
                    string message = $"AddInvoice failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    result = new ManoManoResult<object>() { Code = -1, Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Create a refund for manomano to reimburse an order
        /// </summary>
        /// <param name="orderRef">References to a specific order (mandatory)</param>
        /// <param name="sku">The refunded item sku (mandatory)</param>
        /// <param name="quantity">The refunded qty (mandatory)</param>
        public ManoManoResult<object> CreateRefund(string orderRef, string sku, string quantity, string shippingPrice = null)
        {
            ManoManoResult<object> result = null;
            // The shippingPrice argument is not added to these parameters.
            var dic = new Dictionary<string, object>
            {
                { "method", "create_refund" },
                { "order_ref", orderRef },
                { "sku", sku },
                { "quantity", quantity },
            };

            Request(dic, response =>
            {
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var manoSerializer = new XmlSerializer(typeof(ManoManoResult<object>));
                    using (TextReader reader = new StringReader(response.Content))
                    {
                        // Returns the service's code and message; the caller must check Code.
                        result = (ManoManoResult<object>)manoSerializer.Deserialize(reader);
                    }
                }
                else
                {
                    string message = $"CreateRefund failed: {(response.Content.HasContent() ? response.Content : response.StatusDescription)}";
                    Console.WriteLine(message);
                    result = new ManoManoResult<object>() { Code = -1, Message = message };
                }
            });
            return result;
        }

        /// <summary>
        /// Base Request
        /// </summary>
        private void Request(Dictionary<string, object> parameters, Action<IRestResponse> restResponse)
        {
            // Fails at once if OnCreate or ValidateCredentials has not yet set the credentials.
            if (_access == null)
            {
                throw new Exception("ManoMano Access is null");
            }

            if (_restClient == null)
            {
                _restClient = new RestClient(BaseUrl);
            }

            var request = new RestRequest();
            // Login and password go with every call, ahead of the method and its own parameters.
            request.AddParameter("login", _access.Login);
            request.AddParameter("password", _access.Password);

            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    // Each entry becomes a request parameter under its key, such as method or
                    // order_ref.
                    request.AddParameter(item.Key, item.Value);
                }
            }

            // The call returns when the response arrives, and the handler runs right away;
            // exceptions thrown in the handler reach the public method that called Request.
            var response = _restClient.Execute(request);
            restResponse(response);
        }
    }
}
