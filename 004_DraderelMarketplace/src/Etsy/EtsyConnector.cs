/*
 * Connects the batch marketplace framework to an Etsy v2 shop. Articles become listings with
 * attributes, translations, inventory and images; listings are read back into articles; receipts
 * yield orders, refunds and paid and shipped updates. OnCreate loads Settings, the Etsy shop
 * settings and the access that the item methods read. The add and set paths validate pricing and
 * the shipping class, derive listing fields from article attributes through the static Get
 * helpers, then call the Models wrappers, which return an error text in Item1 and a result in
 * Item2. Static caches for listings and taxonomy attributes, and a static quota cutoff, are shared
 * by every connector instance.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using RestSharp.Authenticators.OAuth;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Draderel.Common;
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
using Draderel.Marketplace.Etsy.Models;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Grundpreis = Draderel.Common.Interface.Grundpreis;

namespace Draderel.Marketplace.Etsy
{
    public partial class EtsyConnector : BatchMarketplaceConnector
    {
        #region Fields

        /// <summary>
        /// Read once when the type is initialised: the EtsyBaseUrl app setting if present,
        /// otherwise the public v2 endpoint. Both REST clients are built on it.
        /// </summary>
        public static readonly Uri BASE_URL = new Uri(System.Configuration.ConfigurationManager.AppSettings["EtsyBaseUrl"] ?? "https://openapi.etsy.com/v2/");

        private const string API_VERSION = "2";

        /// <summary>
        /// Consumer key. It signs every OAuth1 request in the other partial and is sent as the
        /// api_key parameter on unsigned requests.
        /// </summary>
        public const string APP_KEY = "YOUR_ETSY_APP_KEY";
        /// <summary>
        /// Consumer secret paired with APP_KEY when the OAuth1 authenticator is built.
        /// </summary>
        public const string SHARED_SECRET = "YOUR_ETSY_SHARED_SECRET";

        /// <summary>
        /// Permission scope names for listings, shops and transactions.
        /// </summary>
        public static readonly string[] PERMISSIONS = { "listings_r", "listings_w", "listings_d", "shops_rw", "transactions_r", "transactions_w" };

        /// <summary>
        /// Maps a taxonomy id to (day fetched, attribute list). FetchTaxonomyNodeAttributes reuses
        /// an entry while its day stamp is later than today minus three days. Being static, it is
        /// shared by every connector instance and every shop.
        /// </summary>
        private static readonly Dictionary<long, Tuple<DateTime, List<ArtikelAttribut>>> CacheGetTaxonomyNodeAttributes
            = new Dictionary<long, Tuple<DateTime, List<ArtikelAttribut>>>();

        /// <summary>
        /// Starts three days in the past, so the first FetchAllListings call always finds the
        /// ten-minute window expired and loads from the API.
        /// </summary>
        private static DateTime _fetchAllListingsCacheTime = DateTime.Today.AddDays(-3);
        /// <summary>
        /// Shop id whose listings are currently held in FetchAllListingsCache.
        /// </summary>
        private static long _fetchAllListingsCacheShopId;
        /// <summary>
        /// The same list instance is cleared and refilled in place. A list returned earlier by
        /// FetchAllListings therefore changes when another call refreshes it.
        /// </summary>
        private static readonly List<Listing> FetchAllListingsCache = new List<Listing>();

        /// <summary>
        /// SetArtikel refuses to work until this moment, and a quota error moves it two hours
        /// ahead. It starts at the current time, which means no suppression. Because it is static,
        /// one shop's quota error pauses updates in every instance.
        /// </summary>
        private static DateTime _suppressedByApiDailyLimitUntil = DateTime.Now;

        /// <summary>
        /// Etsy view of Settings, set in OnCreate or by GetEtsyShops. It holds the shop id, user
        /// id, shipping profile map, disallowed languages and the draft and custom-request switches
        /// read throughout.
        /// </summary>
        private EtsyShopSettings _etsyShopSettings;
        /// <summary>
        /// Token pair used by the signed requests. OnCreate fills it only when GetEtsyShops or
        /// ValidateCredentials has not already set it.
        /// </summary>
        private EtsyAccess _access;
        /// <summary>
        /// Created on first use by the signed request methods and then reused; its authenticator is
        /// replaced on every call.
        /// </summary>
        private RestClient _restClientWithAuth;
        /// <summary>
        /// Created on first use by Request for unsigned calls.
        /// </summary>
        private RestClient _restClient;

        /// <summary>
        /// Protocol setting captured at construction. RequestWithAuth restores it after each call,
        /// and OnDestroy restores it once more.
        /// </summary>
        private readonly SecurityProtocolType _originalSecurityProtocolType = ServicePointManager.SecurityProtocol;

        /// <summary>
        /// Titles of the article attributes mapped to the when_made, who_made, recipient and
        /// occasion fields and to the is_supply and is_customizable flags. GetArtikel writes
        /// attributes under the same titles, so read-back articles use the titles the write path
        /// looks up.
        /// </summary>
        private const string whenMadeAttrName = "Wann hergestellt";
        private const string whoMadeAttrName = "Wer hat es hergestellt";
        private const string recipientAttrName = "Zielgruppe";
        private const string occasionAttrName = "Anlass";
        private const string isSupplyAttrName = "is_supply";
        private const string isCustomizableAttrName = "is_customizable";

        /// <summary>
        /// Hours for which OnCreate suppresses the shop after Etsy answers with a quota-exceeded
        /// message.
        /// </summary>
        public const int QuotaWaitHours = 3;

        /// <summary>
        /// Characters besides letters and digits that CleanSuchbegriffe keeps in tags. They are
        /// also trimmed from both ends of tags and materials.
        /// </summary>
        private static readonly char[] AllowedChars = { '-', '_', '\'', ' ' };

        /// <summary>
        /// Display names of dimension properties. Values for these with a cm, mm or m suffix are
        /// sent as a bare number plus a matching scale instead of free text.
        /// </summary>
        private static readonly List<string> _masseinheitsAttribute = new List<string>
            {
                "Breite",
                "Länge",
                "Höhe",
                "Tiefe",
                "Durchmesser"
            };

        /// <summary>
        /// Matches one integer with an optional comma decimal part. Callers require exactly one
        /// match: "12,5 cm" gives "12,5", while "10 x 20 cm" gives two matches and is not sent with
        /// a scale.
        /// </summary>
        private static readonly Regex _numberRegex = new Regex(@"\d+(\,\d+)?", RegexOptions.Compiled);

        #endregion

        #region Ctor

        /// <summary>
        /// Registers the feature set, then replaces the inherited payment, currency and language
        /// lists with the ones handled here. OnCreate later removes the languages the shop has
        /// disallowed.
        /// </summary>
        public EtsyConnector(UShop shop)
            : base(shop, "Etsy",
                Features.Kategorien
                , Features.Deaktivieren
                , Features.Bestellungen
                , Features.Bestellungen_Bezahlt
                , Features.Versanddienstleister
                , Features.Stornos
                , Features.Currency_Europe
                , Features.UpdateQuick
                , Features.UpdateQuickVaKo
                , Features.AddArtikelBild)
        {
            SupportedZahlungsarten.Clear();
            SupportedZahlungsarten.Add(Zahlungsart.PayPal);
            SupportedZahlungsarten.Add(Zahlungsart.Vorkasse);
            SupportedZahlungsarten.Add(Zahlungsart.Bankeinzug);
            SupportedZahlungsarten.Add(Zahlungsart.Nachnahme);
            SupportedZahlungsarten.Add(Zahlungsart.Lastschrift);

            SupportedWaehrungen.Clear();
            SupportedWaehrungen.Add(Waehrung.EUR);
            SupportedWaehrungen.Add(Waehrung.USD);

            SupportedLanguages.Clear();
            SupportedLanguages.Add(Sprache.Deutsch);
            SupportedLanguages.Add(Sprache.Englisch);
            SupportedLanguages.Add(Sprache.Spanisch);
            SupportedLanguages.Add(Sprache.Franzoesisch);
            SupportedLanguages.Add(Sprache.Italienisch);
            SupportedLanguages.Add(Sprache.Niederlaendisch);
            SupportedLanguages.Add(Sprache.Polnisch);
            SupportedLanguages.Add(Sprache.Portugiesisch);
            SupportedLanguages.Add(Sprache.Russisch);
        }

        /// <summary>
        /// Matches the ten-image limit whose API error AddArtikelBild and SetArtikelBild map to
        /// Max10PicturesAllowed.
        /// </summary>
        public override int MaxPicturesOnMarketplace => 10;
        public override List<string> OnlyAllowedTags => new List<string>();

        /// <summary>
        /// Loads settings and access, then queries the Etsy shop once. The result is either a
        /// stored quota suppression or refreshed shop-derived settings.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            // Settings must be loaded first, because the language filter and the Etsy settings
            // below both derive from it.
            Settings = SettingsConnector.LoadSettings(unicorn, Shop);
            try
            {
                // Removes the languages an earlier run recorded as disallowed. A failure is only
                // logged, so start-up continues with the full list.
                if (Settings.DisallowedLanguages != null)
                {
                    foreach (var lang in Settings.DisallowedLanguages)
                    {
                        SupportedLanguages.Remove(lang);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop: Shop);
            }

            _etsyShopSettings =
                Settings.To<EtsyShopSettings>();

            // An access object supplied earlier by GetEtsyShops or ValidateCredentials is kept
            // instead of the stored one.
            if (_access == null)
            {
                _access =
                    Settings.Access.To<EtsyAccess>();
            }

            try
            {
                // The start-up shop call both detects quota trouble and refreshes the shop-derived
                // settings.
                Tuple<string, Models.Shop> resultShop = Models.Shop.GetShop(this, _etsyShopSettings.EtsyShopId);

                // Any API error ends OnCreate without throwing. A quota message suppresses the
                // shop for QuotaWaitHours and a 502 page for 30 seconds, and both persist the
                // settings. Other errors change nothing.
                if (resultShop.Item1 != null)
                {
                    if (resultShop.Item1.Contains("You have exceeded your quota of"))
                    {
                        _etsyShopSettings.ShopSuppressUntil = DateTime.Now.AddHours(QuotaWaitHours);
                        SettingsConnector.SaveSettings(unicorn, "EtsyConnector", Shop, _etsyShopSettings, true);
                    }

                    if (resultShop.Item1.Contains("<title>502 Server Error</title>") && resultShop.Item1.Contains("<p>Please try again in 30 seconds."))
                    {
                        _etsyShopSettings.ShopSuppressUntil = DateTime.Now.AddSeconds(30);
                        SettingsConnector.SaveSettings(unicorn, "EtsyConnector", Shop, _etsyShopSettings, true);
                    }

                    return;
                }

                Models.Shop shop = resultShop.Item2;
                if (shop != null)
                {
                    bool saveSettings = false;

                    if (_etsyShopSettings.AcceptsCustomRequests != shop.accepts_custom_requests)
                    {
                        _etsyShopSettings.AcceptsCustomRequests = shop.accepts_custom_requests;
                        saveSettings = true;
                    }

                    List<Sprache> langInShop = new List<Sprache>();
                    // Shop language codes are mapped to Sprache. en-US and en-GB collapse to "en",
                    // so both match Englisch.
                    foreach (string langCode in shop.languages)
                    {
                        string code = langCode;
                        if (code == "en-US" || code == "en-GB")
                        {
                            code = "en";
                        }

                        Sprache lang = Sprache.Find(code);
                        langInShop.Add(lang);
                    }

                    // Supported languages the shop does not offer are appended to
                    // DisallowedLanguages. Example: on a first run, shop languages de and en-US
                    // leave the other seven languages. These are saved and removed from
                    // SupportedLanguages on the next OnCreate; this instance keeps its current
                    // list.
                    var onlySupportedInShop =
                        SupportedLanguages.Where(l => !langInShop.Contains(l)).ToList();
                    if (onlySupportedInShop.Count > 0)
                    {
                        List<Sprache> newDisallowdLanguages = _etsyShopSettings.DisallowedLanguages;
                        newDisallowdLanguages.AddRange(onlySupportedInShop);
                        _etsyShopSettings.DisallowedLanguages =
                            newDisallowdLanguages;
                        saveSettings = true;
                    }

                    // Settings are written only when the custom-request flag or the language list
                    // changed.
                    if (saveSettings)
                    {
                        SettingsConnector.SaveSettings(unicorn, "EtsyConnector", Shop, _etsyShopSettings, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the API errors above, an exception from the shop lookup is rethrown after
                // being printed.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Puts the process-wide protocol setting back to its value at construction.
        /// </summary>
        public override void OnDestroy()
        {
            ServicePointManager.SecurityProtocol = _originalSecurityProtocolType;
            base.OnDestroy();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns Etsy shop id to shop name for the authorised user. Failures come back inside the
        /// dictionary instead of as exceptions: key -1 for a failed call or a user id not above
        /// zero, key -2 when the user owns no shops. The access and settings passed in are adopted
        /// only when the instance has none yet.
        /// </summary>
        public Dictionary<long, string> GetEtsyShops(EtsyAccess access, EtsyShopSettings etsyShopSettings)
        {
            Dictionary<long, string> ret = new Dictionary<long, string>();

            if (_access == null)
            {
                _access = access;
            }

            if (_etsyShopSettings == null)
            {
                _etsyShopSettings = etsyShopSettings;
            }

            // The user is looked up with whichever access and settings are now held, so this can
            // run before OnCreate.
            var resultUser = Models.User.GetUser(this);

            if (resultUser.Item1 != null)
            {
                Log.Warning("Etsy Connector GetUser failed " + resultUser.Item1, shop: Shop);
                ret[-1] = "Fehler in Etsy-API-call !";
                return ret;
            }

            Models.User user = resultUser.Item2;
            long userid = user.user_id;

            if (userid <= 0)
            {
                ret[-1] = "Keinen Benutzer gefunden !";
                return ret;
            }
            // The user id goes on the settings object but is not saved here. VersandKlassen later
            // reads it to fetch shipping profiles.
            _etsyShopSettings.EtsyUserid = userid;

            var resultShops = Etsy.Models.Shop.FindAllUserShops(this, _etsyShopSettings.EtsyUserid);

            if (resultShops.Item1 != null)
            {
                Log.Warning("Etsy Connector FindAllUserShops failed " + resultShops.Item1, shop: Shop);
                ret[-1] = "Fehler in Etsy-API-call !";
                return ret;
            }

            List<Models.Shop> shops = resultShops.Item2;
            if (shops.Count == 0)
            {
                ret[-2] = "Keine Shops gefunden !"; ;
                return ret;
            }

            // Duplicate shop ids overwrite each other through the indexer instead of throwing.
            foreach (Models.Shop shop in shops)
            {
                ret[shop.shop_id] = shop.shop_name;
            }

            return ret;
        }

        /// <summary>
        /// Creates a listing, or hands off to SetArtikel when ShopId already holds a numeric
        /// listing id without the raw prefix. Validation errors go to onError at once. Otherwise
        /// the listing is created, its attributes and translations are added, and the inventory is
        /// written: one product, or one per variant plus fillers. ShopId is set and onSuccess fires
        /// only after all of that succeeds.
        /// </summary>
        public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            long listingId = -1;
            if (!String.IsNullOrEmpty(artikel.ShopId) && !artikel.ShopId.Contains(Common.Artikel.RawPrefix))
            {
                if (Int64.TryParse(artikel.ShopId, out listingId))
                {
                    SetArtikel(artikel, onSuccess, onError);
                    return;
                }
            }
            Log.Transaction("Adding Artikel {0}", artikel);
            // Errors from pricing, the shipping class and the Etsy category are gathered and
            // reported together in one onError call.
            List<ItemError> errors = CheckArtikelPricing(artikel, Settings);
            long shippingTemplateId =
                GetShippingTemplateId(artikel, _etsyShopSettings, Settings, MarketplaceSettings);
            if (shippingTemplateId == -1)
            {
                errors.Add(ItemError.Versandklassen.ShippingClassNotFound);
            }

            long taxonomy_id = -1;
            if (!Int64.TryParse(artikel.PortalId, out taxonomy_id))
            {
                errors.Add(ItemError.Artikel.Allgemeines.PortalCategoryNotFound);
            }

            if (errors.Count > 0)
            {
                onError.Invoke(errors);
                return;
            }

            // Only value properties count toward the limit of two; free-text ones are excluded.
            // With IgnoreArtikel the article is dropped without calling either callback. Any other
            // setting continues.
            if (artikel.EigenschaftenNamen.Count(e => !(e is FreitextEigenschaft)) > 2)
            {
                Log.ReleaseVerbose("Artikel {0} has to many (> 2) Eigenschaften", artikel);
                if (_etsyShopSettings.HandleToManyEigenschaften ==
                    EtsyShopSettings.HandleToManyEigenschaftenEnum.IgnoreArtikel)
                {
                    Log.ReleaseVerbose("Setting HandleToManyEigenschaften = IgnoreArtikel, Artikel {0}, rejected!", artikel);
                    return;
                }
            }

            long shopSectionId = GetShopSectionId(artikel);

            // Without a when-made attribute, a new listing defaults to 2010-2019.
            var when_made = GetWhenMade(artikel, Models.when_made._2010_2019);
            var who_made = GetWhoMade(artikel, _etsyShopSettings);
            recipient recipient = GetRecipiant(artikel);
            occasion? occasion = GetOccasion(artikel);
            string[] tags = GetTags(artikel);
            string[] materials = GetMaterials(artikel);
            string[] style = GetStyle(artikel);
            bool isCustiomizeable = false;
            // The customizable flag is true only when the shop accepts custom requests and the
            // article's attribute decodes to true.
            if (_etsyShopSettings.AcceptsCustomRequests)
            {
                isCustiomizeable = TextUtils.DecodeBool(artikel.FindAttribute(isCustomizableAttrName));
            }

            bool is_supply = false;
            // Goods made by someone else are always sent as supplies; otherwise the is_supply
            // attribute decides.
            if (who_made == who_made.someone_else)
            {
                is_supply = true;
            }
            else
            {
                is_supply = TextUtils.DecodeBool(artikel.FindAttribute(isSupplyAttrName));
            }

            string prefix = String.Empty;
            // A base-price string built from the final price, plus a space, is put before the
            // name. The combined title is then cut to 140 characters.
            if (artikel.Grundpreis != null)
            {
                prefix = artikel.Grundpreis.GetCompleteString(artikel.FinalPreis) + " ";
            }

            string title = (prefix + artikel.Name).Left(140);

            string description = artikel.Beschreibung;
            // Processing days: a Lieferzeit of 0 becomes 1, and the maximum adds the
            // deliverydaytoaddition attribute (default 3). Example: Lieferzeit 0 with no attribute
            // gives 1 to 4 days; Lieferzeit 2 with attribute 1 gives 2 to 3.
            int processingMin = artikel.Lieferzeit;
            if (processingMin == 0)
            {
                processingMin = 1;
            }
            int lzbis = GetLieferZeitBisAddition(artikel);
            int processingMax = processingMin + lzbis;

            int quantity;
            state state;
            float price;
            List<VakoArtikel> vakoArtikels = GetVakoArtikels(artikel);
            // Variation listings start as drafts. Quantity is the stock sum, or 1 when there are
            // no variants or the sum is 0. Price is the highest final price among variants in
            // stock, or 10000 when none is in stock or that maximum is 0. Example: stocks 0, 3, 2
            // with prices 5, 8, 12 give quantity 5 and price 12. The inventory update below then
            // sets per-variant prices and stock.
            if (artikel.IsVako)
            {
                state = state.draft;
                if (vakoArtikels.Count == 0)
                {
                    quantity = 1;
                }
                else
                {
                    int sum =
                        vakoArtikels
                            .Sum(a => (int)a.Lagerbestand);
                    if (sum == 0)
                    {
                        quantity = 1;
                    }
                    else
                    {
                        quantity = sum;
                    }
                }

                var activeArtikels = vakoArtikels.FindAll(a => a.Lagerbestand > 0);
                if (activeArtikels.Count == 0)
                {
                    price = 10000;
                }
                else
                {
                    decimal maxPrice =
                        activeArtikels
                            .Max(a => a.FinalPreis);
                    if (maxPrice == 0)
                    {
                        price = 10000;
                    }
                    else
                    {
                        price = (float)maxPrice;
                    }
                }
            }
            else
            {
                // A single article goes live only with stock above zero and AlwasyDraft off;
                // otherwise it is created as a draft.
                quantity = (int)artikel.Lagerbestand;
                price = (float)artikel.FinalPreis;
                if (quantity > 0)
                {
                    state = _etsyShopSettings.AlwasyDraft ? state.draft : state.active;
                }
                else
                {
                    state = state.draft;
                }
            }

            // Quantity is capped at 999, here and in every inventory path below.
            if (quantity > 999)
            {
                quantity = 999;
            }

            // Listings are created in German, and translations follow separately. A taxonomy id of
            // zero or less is sent as -1.
            var resultAdd = Models.Listing.CreateListing(
                this,
                quantity,
                title,
                description,
                price,
                who_made,
                is_supply,
                when_made,
                shippingTemplateId,
                language.de,
                materials,
                shopSectionId,
                is_customizable: isCustiomizeable,
                non_taxable: artikel.MwSt == Steuer.NoMwSt,
                state: state,
                processing_min: processingMin,
                processing_max: processingMax,
                taxonomy_id: taxonomy_id > 0 ? taxonomy_id : -1,
                tags: tags,
                recipient: recipient,
                occasion: occasion,
                style: style
            );

            if (resultAdd.Item1 != null)
            {
                onError(new ItemError("Etsy AddArtikel failed " + resultAdd.Item1, true).ToList());
                return;
            }

            listingId = resultAdd.Item2.listing_id;

            // Etsy's answer may carry another taxonomy id. It replaces the parsed one, so
            // properties are read for the category actually set.
            if (resultAdd.Item2.taxonomy_id != null)
            {
                taxonomy_id = (long)resultAdd.Item2.taxonomy_id;
            }

            // Fills the category's attribute-capable properties from the article. Order: a
            // Grundpreis sets Länge from its volume; otherwise FunktionsAttribute by lower-cased
            // name, then ArtikelAttribute, then EigeneFelder, each by case-insensitive title. A
            // source whose UpdateAttribute returns false falls through to the next one.
            List<TaxonomyNodeProperty> etsyEigenschaften = new List<TaxonomyNodeProperty>();
            if (taxonomy_id > 0)
            {
                etsyEigenschaften = Etsy.Models.TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, taxonomy_id, Shop);
            }

            foreach (var attribut in etsyEigenschaften.Where(t => t.supports_attributes))
            {
                string keyName = attribut.display_name;
                if (artikel.Grundpreis != null && keyName.Equals("Länge", StringComparison.CurrentCultureIgnoreCase))
                {
                    UpdateAttributLaenge(listingId, artikel.Grundpreis, attribut);
                    continue;
                }

                if (artikel.FunktionsAttribute.ContainsKey(keyName.ToLower()))
                {
                    string val = artikel.FunktionsAttribute[keyName.ToLower()].Trim();
                    var ret = UpdateAttribute(listingId, attribut, val);
                    if (ret)
                    {
                        continue;
                    }
                }

                var toUse = artikel.ArtikelAttribute.Find(a => keyName.Equals(a.Titel, StringComparison.CurrentCultureIgnoreCase));
                if (toUse != null)
                {
                    var val = toUse.Wert.Trim();
                    var ret = UpdateAttribute(listingId, attribut, val);
                    if (ret)
                    {
                        continue;
                    }
                }

                toUse = artikel.EigeneFelder.Find(a => keyName.Equals(a.Titel, StringComparison.CurrentCultureIgnoreCase));
                if (toUse != null)
                {
                    var val = toUse.Wert.Trim();
                    UpdateAttribute(listingId, attribut, val);
                }
            }

            //AddTranslations
            AddTranslations(listingId, artikel, prefix);

            //VaKo
            if (artikel.IsVako)
            {
                // Ties each variant property to an Etsy property, using Custom slots for names
                // Etsy lacks.
                var dictVaKoEigenschaften =
                    GetEtsyVakoEigenschaften(artikel, etsyEigenschaften);

                // first and second collect the property ids and value sets of the first two
                // properties while products are built. The dummy step below uses them.
                var firstPropIdValues = new PropIdValues();
                var secondPropIdValues = new PropIdValues();
                List<ListingProduct> products = new List<ListingProduct>();
                foreach (VakoArtikel vakoArtikel in vakoArtikels)
                {
                    ListingProduct product = VaKoToListingProduct(vakoArtikel, dictVaKoEigenschaften, firstPropIdValues, secondPropIdValues);
                    products.Add(product);
                }

                // With two properties, every value combination gets a product, and missing pairs
                // are added as disabled zero-stock dummies. Example: colours red and blue with
                // sizes S and M, and variants red-S and blue-M, add red-M and blue-S.
                if (firstPropIdValues.PropertyId > 0 && secondPropIdValues.PropertyId > 0)
                {
                    IEnumerable<ListingProduct> dummies =
                        MakeDummyListingProducts(products, firstPropIdValues, secondPropIdValues);
                    products.AddRange(dummies);
                }

                // The same property ids are passed as the price, quantity and sku property lists,
                // so each of these can vary per variant value.
                List<long> propertyIds =
                    dictVaKoEigenschaften
                        .Select(kvp => kvp.Value.property_id)
                        .ToList();
                var resultInventory = Etsy.Models.ListingInventory.UpdateInventory(
                    this,
                    listingId,
                    products.ToJson(),
                    propertyIds,
                    propertyIds,
                    propertyIds
                );

                if (resultInventory.Item1 != null)
                {
                    onError(new ItemError("Etsy AddArtikel failed " + resultInventory.Item1, true).ToList());
                    return;
                }

                // Each returned product is matched to a variant in three steps: offering id
                // against ShopId, then sku against ArtikelNummer, then a numeric sku against
                // WawiId. A matched variant stores the offering id in Option1 and the product id
                // in Option2. The same pair is saved on its UVariant row, which
                // SetArtikelQuickVaKo reads later.
                foreach (var updatedProduct in resultInventory.Item2.products)
                {
                    long pid = updatedProduct.product_id;
                    long iid = updatedProduct.offerings[0].offering_id;
                    string sku = updatedProduct.sku;

                    var vak = vakoArtikels.Find(a => a.ShopId == iid.ToString());
                    if (vak == null)
                    {
                        vak = vakoArtikels.Find(a => a.ArtikelNummer == sku);
                    }

                    if (vak == null && long.TryParse(sku, out long lSku))
                    {
                        vak = vakoArtikels.Find(a => a.WawiId == lSku);
                    }

                    if (vak != null)
                    {
                        vak.Option1 = iid.ToString();
                        vak.Option2 = pid.ToString();

                        var variant =
                            Common.Database.Unicorn.UVariant.GetOrCreate(unicorn, Shop, vak);
                        variant.Option1 = iid.ToString();
                        variant.Option2 = pid.ToString();

                        unicorn.Save(variant);
                    }
                }
            }

            //EinzelArtikel
            else
            {
                // Etsy creates one product with the listing. That product is fetched, its offering
                // and product ids are kept in Option1 and Option2, and sku, price and quantity are
                // written back to it.
                var resultInventory = Models.ListingInventory.GetInventory(this, listingId, true);

                if (resultInventory.Item1 != null)
                {
                    onError(new ItemError("Etsy AddArtikel failed " + resultInventory.Item1, true).ToList());
                    return;
                }

                resultAdd.Item2.Inventory = resultInventory.Item2;

                ListingProduct tmpProduct = resultAdd.Item2.Inventory.products[0];
                artikel.Option1 = tmpProduct.offerings[0].offering_id.ToString();
                artikel.Option2 = tmpProduct.product_id.ToString();
                tmpProduct.sku = artikel.ArtikelNummer;
                tmpProduct.is_deleted = false;
                tmpProduct.offerings[0].price = (float)artikel.FinalPreis;
                tmpProduct.offerings[0].quantity = quantity;
                tmpProduct.offerings[0].is_deleted = false;
                ListingProduct[] inventoryProducts = { tmpProduct };
                resultInventory =
                    Models.ListingInventory.UpdateInventory(this, listingId, inventoryProducts.ToJson());

                if (resultInventory.Item1 != null)
                {
                    onError(new ItemError("Etsy AddArtikel failed " + resultInventory.Item1, true).ToList());
                    return;
                }
            }

            // ShopId is assigned only after every call above has succeeded.
            artikel.ShopId = listingId.ToString();
            onSuccess(artikel.ShopId);
        }

        /// <summary>
        /// Maps each non-free-text property name of the article to an Etsy taxonomy property. A
        /// property with the same display name is used when it supports variations. Otherwise the
        /// next Custom slot (Custom1, Custom2, ...) is taken and relabelled with the name cut to 20
        /// characters. Example: a variation-capable "Farbe" maps to itself, while an unknown
        /// "Gravur" maps to Custom1 shown as "Gravur". Dictionary.Add throws if two properties
        /// share a name.
        /// </summary>
        private static Dictionary<string, TaxonomyNodeProperty> GetEtsyVakoEigenschaften(Artikel artikel, List<TaxonomyNodeProperty> taxonomyNodeProperties)
        {
            Dictionary<string, TaxonomyNodeProperty> dictVaKoEigenschaften = new Dictionary<string, TaxonomyNodeProperty>();
            int index = 1;
            foreach (var eigenschaftBase in artikel.EigenschaftenNamen.Where(e => !(e is FreitextEigenschaft)))
            {
                var prop = taxonomyNodeProperties.Find(t => t.display_name == eigenschaftBase.Name);
                if (prop == null || !prop.supports_variations)
                {
                    prop = taxonomyNodeProperties.Find(t => t.name == "Custom" + index);
                    prop.display_name = eigenschaftBase.Name.Left(20);
                    index++;
                }
                dictVaKoEigenschaften.Add(eigenschaftBase.Name, prop);
            }
            return dictVaKoEigenschaften;
        }

        /// <summary>
        /// Streams every listing of the shop into onArtikel, fetching each listing's inventory. A
        /// listing is skipped when its inventory call fails or is empty, or when it throws; a throw
        /// is logged unless a debugger is attached. A one-product inventory becomes a single
        /// article with Option1, Option2 and sku. More products become one VakoArtikel per product.
        /// </summary>
        public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
        {
            foreach (Models.Listing listing in FetchAllListings())
            {
                try
                {
                    long listingId = listing.listing_id;
                    var resultInventory = Models.ListingInventory.GetInventory(this, listingId, true);

                    if (resultInventory.Item1 != null)
                    {
                        //error
                        continue;
                    }
                    listing.Inventory = resultInventory.Item2;

                    if (listing.Inventory == null)
                    {
                        continue;
                    }

                    // An unset taxonomy falls back to Etsy's suggested one. The last path segment
                    // becomes the category name.
                    long etsyTaxonomyId = listing.taxonomy_id ?? listing.suggested_taxonomy_id;
                    Artikel artikel =
                        new Artikel
                        {
                            ShopId = listingId.ToString(),
                            Name = listing.title,
                            Beschreibung = listing.description
                        };
                    if (listing.shop_section_id != null)
                    {
                        artikel.Kategorien.Add(new Kategorie { ShopId = listing.shop_section_id.ToString() });
                    }

                    if (etsyTaxonomyId > 0)
                    {
                        artikel.MultiPortalId.ValueUser = etsyTaxonomyId.ToString();
                        if (listing.taxonomy_path != null && listing.taxonomy_path.Length != 0)
                        {
                            artikel.MultiPortalName.ValueUser = listing.taxonomy_path.Last();
                        }

                        // Category attributes come first, so the listing values below overwrite
                        // matching titles instead of duplicating them.
                        List<ArtikelAttribut> artikelAttributs = FetchTaxonomyNodeAttributes(etsyTaxonomyId);
                        if (artikelAttributs != null)
                        {
                            artikel.ArtikelAttribute.AddRange(artikelAttributs);
                        }
                    }

                    //If there is one Product, there is no Variant
                    //attributes
                    var resultAttributes = Models.PropertyValue.GetAttributes(this, listingId);

                    if (resultInventory.Item1 == null)
                    {
                        listing.Attributes = resultAttributes.Item2;
                    }

                    // A listing value replaces the Wert of an attribute with the same title. A new
                    // title is added with all listed values as its options.
                    if (listing.Attributes != null)
                    {
                        foreach (var listingAttribute in listing.Attributes)
                        {
                            ArtikelAttribut artikelAttribut =
                                artikel.ArtikelAttribute.Find(x => x.Titel == listingAttribute.property_name);
                            if (artikelAttribut == null)
                            {
                                artikelAttribut = new ArtikelAttribut
                                {
                                    Titel = listingAttribute.property_name,
                                    Wert = listingAttribute.values.FirstOrDefault(),
                                    MöglicheWerte = listingAttribute.values.Length > 0 ? listingAttribute.values.ToList() : null
                                };
                                artikel.ArtikelAttribute.Add(artikelAttribut);
                            }
                            else
                            {
                                artikelAttribut.Wert = listingAttribute.values.FirstOrDefault();
                            }
                        }
                    }

                    //Wann hergestellt
                    ArtikelAttribut whenMadeArtikelAttribut =
                        artikel.ArtikelAttribute.Find(x => x.Titel == whenMadeAttrName);
                    // The when-made, who-made, recipient and occasion enums are exposed as
                    // attributes under the titles the write path reads, with every enum
                    // description as an option. Recipient and occasion appear only when set.
                    if (whenMadeArtikelAttribut == null)
                    {
                        whenMadeArtikelAttribut = new ArtikelAttribut
                        {
                            Titel = whenMadeAttrName,
                            Wert = listing.when_made.GetDescription(),
                            MöglicheWerte = listing.when_made.GetAllDescriptions().ToList()
                        };
                        artikel.ArtikelAttribute.Add(whenMadeArtikelAttribut);
                    }
                    else
                    {
                        whenMadeArtikelAttribut.Wert = listing.when_made.GetDescription();
                    }

                    //Wer hat es hergestellt
                    ArtikelAttribut whoMadeArtikelAttribut =
                        artikel.ArtikelAttribute.Find(x => x.Titel == whoMadeAttrName);
                    if (whoMadeArtikelAttribut == null)
                    {
                        whoMadeArtikelAttribut = new ArtikelAttribut
                        {
                            Titel = whoMadeAttrName,
                            Wert = listing.who_made.GetDescription(),
                            MöglicheWerte = listing.who_made.GetAllDescriptions().ToList()
                        };
                        artikel.ArtikelAttribute.Add(whoMadeArtikelAttribut);
                    }
                    else
                    {
                        whoMadeArtikelAttribut.Wert = listing.who_made.GetDescription();
                    }

                    //Zielgruppe
                    if (listing.recipient != null)
                    {
                        ArtikelAttribut recipientArtikelAttribut =
                            artikel.ArtikelAttribute.Find(x => x.Titel == recipientAttrName);
                        if (recipientArtikelAttribut == null)
                        {
                            recipientArtikelAttribut = new ArtikelAttribut
                            {
                                Titel = recipientAttrName,
                                Wert = listing.recipient.GetDescription(),
                                MöglicheWerte = listing.recipient.GetAllDescriptions().ToList()
                            };
                            artikel.ArtikelAttribute.Add(recipientArtikelAttribut);
                        }
                        else
                        {
                            recipientArtikelAttribut.Wert = listing.recipient.GetDescription();
                        }
                    }

                    if (listing.occasion != null)
                    {
                        ArtikelAttribut occasionArtikelAttribut =
                            artikel.ArtikelAttribute.Find(x => x.Titel == occasionAttrName);
                        if (occasionArtikelAttribut == null)
                        {
                            occasionArtikelAttribut = new ArtikelAttribut
                            {
                                Titel = occasionAttrName,
                                Wert = listing.occasion.GetDescription(),
                                MöglicheWerte = listing.occasion.GetAllDescriptions().ToList()
                            };
                            artikel.ArtikelAttribute.Add(occasionArtikelAttribut);
                        }
                        else
                        {
                            occasionArtikelAttribut.Wert = listing.occasion.GetDescription();
                        }
                    }

                    // is_supply is added as a new attribute each time, with "True" or "False" as
                    // the value.
                    artikel.ArtikelAttribute.Add(
                        new ArtikelAttribut
                        {
                            Titel = isSupplyAttrName,
                            Wert = listing.is_supply ? "True" : "False",
                            MöglicheWerte = new List<string> { "Ja", "Nein" }
                        });

                    //Images
                    artikel.ArtikelBilder = new List<ArtikelBild>();

                    // Images are listed only by id. Each becomes a dummy ArtikelBild whose ShopId
                    // is the Etsy image id and whose WawiId is that id negated. A failure here is
                    // logged, and the article is still delivered.
                    try
                    {
                        var tuple =
                            Etsy.Models.ListingImage.FindAllListingImages(this, listingId);

                        if (tuple.Item1 == null)
                        {
                            foreach (var image in tuple.Item2)
                            {
                                ArtikelBild artikelBild = ArtikelBild.CreateDummyImage();
                                artikelBild.WawiId = -image.listing_image_id;
                                artikelBild.ShopId = image.listing_image_id.ToString();
                                artikel.ArtikelBilder.Add(artikelBild);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Debugger.IsAttached)
                        {
                            throw;
                        }

                        Log.Warning(ex, shop: Shop);
                    }

                    // One product means a plain listing without variants.
                    if (listing.Inventory.products.Count == 1)
                    {
                        long productId = listing.Inventory.products[0].product_id;
                        long offeringId = listing.Inventory.products[0].offerings[0].offering_id;
                        artikel.Option1 = offeringId;
                        artikel.Option2 = productId;
                        artikel.ArtikelNummer = listing.Inventory.products[0].sku;
                    }
                    //VAKO
                    else
                    {
                        // For each product, the first offering gives Option1 and the product id
                        // gives Option2. Property names and first values become the variant's
                        // Eigenschaften.
                        artikel.VakoArtikel = new List<VakoArtikel>();
                        foreach (var product in listing.Inventory.products)
                        {
                            var offering = product.offerings[0];
                            VakoArtikel vako = new VakoArtikel(artikel, true)
                            {
                                ArtikelNummer = product.sku,
                                ShopId = listingId.ToString(),
                                Option1 = offering.offering_id,
                                Option2 = product.product_id
                            };

                            vako.Eigenschaften = new List<WertEigenschaft>();
                            for (var index = 0; index < product.property_values.Length; index++)
                            {

                                var attribute = product.property_values[index];
                                var name = attribute.property_name;
                                var value = attribute.values[0];
                                vako.Eigenschaften.Add(new WertEigenschaft(name, value));
                            }

                            artikel.VakoArtikel.Add(vako);
                        }
                    }
                    onArtikel(artikel);
                }
                catch (Exception ex)
                {
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }

                    Log.Warning(ex, shop: Shop);
                }

            }
        }

        /// <summary>
        /// Finds the Etsy listing for an article without a real ShopId; an article that has one is
        /// returned unchanged. Otherwise the first cached listing wins whose sku contains the
        /// article number or whose title equals the name. Null means no match, a failed inventory
        /// call, or a variant article whose property count differs from the listing's price and
        /// quantity property lists.
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel)
        {
            if (!String.IsNullOrEmpty(artikel.ShopId) && !artikel.ShopId.Contains(Common.Artikel.RawPrefix))
            {
                return artikel;
            }

            var listings = FetchAllListings();
            Listing foundlisting = null;
            foreach (var listing in listings)
            {
                if (!String.IsNullOrEmpty(artikel.ArtikelNummer) && listing.sku.Contains(artikel.ArtikelNummer))
                {
                    foundlisting = listing;
                    break;
                }
                else if (!String.IsNullOrEmpty(listing.title) && listing.title == artikel.Name)
                {
                    foundlisting = listing;
                    break;
                }
            }

            if (foundlisting == null)
            {
                return null;
            }

            long listingId = foundlisting.listing_id;
            artikel.ShopId = listingId.ToString();

            if (!artikel.IsVako)
            {
                return artikel;
            }

            //VaKo
            var resultInventory = Models.ListingInventory.GetInventory(this, listingId, true);

            if (resultInventory.Item1 != null)
            {
                Log.Warning("Etsy GetArtikel could not get the inventory because " + resultInventory.Item1, shop: Shop);
                return null;
            }
            foundlisting.Inventory = resultInventory.Item2;

            // Example: an article with two value properties needs both price_on_property and
            // quantity_on_property to have length 2; otherwise null is returned.
            int countVakoEigenschaften = artikel.EigenschaftenNamen.Count(e => !(e is FreitextEigenschaft));
            if (countVakoEigenschaften != foundlisting.Inventory.price_on_property.Length
                || countVakoEigenschaften != foundlisting.Inventory.quantity_on_property.Length)
            {
                return null;
            }

            VakoArtikel vkArtikel = null;
            List<VakoArtikel> vakoArtikeln = GetVakoArtikels(artikel);
            // Each product is matched by sku. Failing that, the candidates are narrowed to those
            // whose Eigenschaften contain every property name and value of the product, and a
            // single survivor is the match. The loop stops at the first matched product, so only
            // that variant receives its offering and product ids.
            foreach (var product in foundlisting.Inventory.products)
            {
                bool found = false;
                if (!String.IsNullOrEmpty(product.sku))
                {
                    vkArtikel = vakoArtikeln.Find(v => v.ArtikelNummer == product.sku);
                    if (vkArtikel != null)
                    {
                        found = true;
                    }
                }

                if (!found)
                {
                    foreach (var propertyValue in product.property_values)
                    {
                        string propertyName = propertyValue.property_name;
                        string property_value = propertyValue.values[0];

                        vakoArtikeln = vakoArtikeln
                            .FindAll(v => v.Eigenschaften.Any(e => e.Name == propertyName && e.Wert.Wert == property_value));
                    }

                    if (vakoArtikeln.Count == 1)
                    {
                        vkArtikel = vakoArtikeln[0];
                    }
                }

                if (vkArtikel != null)
                {
                    var tmpOffering = product.offerings[0];
                    vkArtikel.ShopId = tmpOffering.offering_id.ToString();
                    vkArtikel.Option1 = tmpOffering.offering_id;
                    vkArtikel.Option2 = product.product_id;
                    break;
                }
            }

            return artikel;
        }

        /// <summary>
        /// Returns the category's attribute-capable properties as ArtikelAttribut entries, cached
        /// by taxonomy id. A cached list is reused while its day stamp is later than today minus
        /// three days. Example: fetched on the 10th, it is still used on the 12th and refetched on
        /// the 13th. A null property list yields an empty list that is not cached.
        /// </summary>
        private List<ArtikelAttribut> FetchTaxonomyNodeAttributes(long taxonomyId)
        {
            if (CacheGetTaxonomyNodeAttributes.ContainsKey(taxonomyId))
            {
                if (CacheGetTaxonomyNodeAttributes[taxonomyId].Item1 > DateTime.Today.AddDays(-3))
                {
                    return CacheGetTaxonomyNodeAttributes[taxonomyId].Item2;
                }
            }

            List<ArtikelAttribut> ret = new List<ArtikelAttribut>();
            List<TaxonomyNodeProperty> taxonomyNodeProperties =
                Etsy.Models.TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, taxonomyId, Shop);
            if (taxonomyNodeProperties == null)
            {
                return ret;
            }

            foreach (TaxonomyNodeProperty taxonomyNodeProperty in
                                taxonomyNodeProperties.Where(p => p.supports_attributes))
            {
                // Titel is the display name, Wert the first selected value (null if none), and
                // ShopId the property id.
                string titel = taxonomyNodeProperty.display_name;
                string wert = taxonomyNodeProperty.selected_values.Select(x => x.name).FirstOrDefault();
                List<string> möglicheWerte =
                    taxonomyNodeProperty.possible_values.Select(x => x.name).DefaultIfEmpty().ToList();

                ret.Add(new ArtikelAttribut
                {
                    ShopId = taxonomyNodeProperty.property_id.ToString(),
                    Titel = titel,
                    Wert = wert,
                    MöglicheWerte = möglicheWerte.Count > 0 ? möglicheWerte : null
                });
            }

            CacheGetTaxonomyNodeAttributes[taxonomyId] = new Tuple<DateTime, List<ArtikelAttribut>>(DateTime.Today, ret);
            return ret;
        }

        /// <summary>
        /// Gathers active, draft, expired and inactive listings into the shared cache, which is
        /// valid for 10 minutes for the same shop. A failed status call is skipped and the cache
        /// is then not marked fresh.
        /// </summary>
        private List<Models.Listing> FetchAllListings()
        {
            if (_fetchAllListingsCacheTime > DateTime.Now.AddMinutes(-10) && _fetchAllListingsCacheShopId == _etsyShopSettings.EtsyShopId)
            {
                return FetchAllListingsCache;
            }

            FetchAllListingsCache.Clear();
            // Clearing first and resetting the time means a partly failed refresh stays marked
            // stale, so the next call loads again. The listings from the calls that succeeded are
            // still returned.
            _fetchAllListingsCacheTime = DateTime.MinValue;

            long shopId = _etsyShopSettings.EtsyShopId;

            var resultActive = Models.Listing.FindAllShopListingsActive(this, shopId);
            if (resultActive.Item2 != null)
            {
                FetchAllListingsCache.AddRange(resultActive.Item2);
            }

            var resultDraft = Models.Listing.FindAllShopListingsDraft(this, shopId);
            if (resultDraft.Item2 != null)
            {
                FetchAllListingsCache.AddRange(resultDraft.Item2);
            }

            var resultExpired = Models.Listing.FindAllShopListingsExpired(this, shopId);
            if (resultExpired.Item2 != null)
            {
                FetchAllListingsCache.AddRange(resultExpired.Item2);
            }

            var resultInactive = Models.Listing.FindAllShopListingsInactive(this, shopId);
            if (resultInactive.Item2 != null)
            {
                FetchAllListingsCache.AddRange(resultInactive.Item2);
            }

            // The cache is marked fresh, and tied to this shop, only when all four state queries
            // succeeded.
            if (resultActive.Item1 == null && resultDraft.Item1 == null && resultExpired.Item1 == null && resultInactive.Item1 == null)
            {
                _fetchAllListingsCacheTime = DateTime.Now;
                _fetchAllListingsCacheShopId = shopId;
            }
            return FetchAllListingsCache;
        }

        /// <summary>
        /// Updates an existing listing. It checks the quota suppression and the same validation as
        /// AddArtikel, reads the current listing and sends only the fields that differ. It then
        /// syncs attributes and translations and ends with SetArtikelQuick, which writes price and
        /// stock and reports the result.
        /// </summary>
        public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // While the static quota cutoff lies ahead, no API call is made. The article is
            // flagged through SetSuppressedByApiDailyLimit and the daily-limit error is returned.
            if (DateTime.Now < _suppressedByApiDailyLimitUntil)
            {
                UArtikel.SetSuppressedByApiDailyLimit(unicorn, Shop, 2);
                onError(new List<ItemError> { ItemError.Sonstiges.Kommunikation.DailyApiLimitReached });
                return;
            }

            Log.Verbose("Updating Artikel {0}", artikel);
            List<ItemError> errors = CheckArtikelPricing(artikel, Settings);
            long shippingTemplateId =
                GetShippingTemplateId(artikel, _etsyShopSettings, Settings, MarketplaceSettings);
            if (shippingTemplateId == -1)
            {
                errors.Add(ItemError.Versandklassen.ShippingClassNotFound);
            }

            long taxonomyId;
            if (!Int64.TryParse(artikel.PortalId, out taxonomyId))
            {
                errors.Add(ItemError.Artikel.Allgemeines.PortalCategoryNotFound);
            }

            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            // A non-numeric ShopId is reported as ArticleNotFound, and only after the validation
            // errors above have passed.
            if (!Int64.TryParse(artikel.ShopId, out long listingId))
            {
                onError(new List<ItemError> { ItemError.Artikel.Allgemeines.ArticleNotFound });
                return;
            }

            var resultListing = Models.Listing.GetListing(this, listingId);
            if (resultListing.Item1 != null)
            {
                // A quota message sets the static cutoff two hours ahead, so later SetArtikel
                // calls stop before reaching the API.
                if (resultListing.Item1.Contains("You have exceeded your quota of"))
                {
                    UArtikel.SetSuppressedByApiDailyLimit(unicorn, Shop, 2);
                    _suppressedByApiDailyLimitUntil = DateTime.Now.AddHours(2);
                    onError(new List<ItemError> { ItemError.Sonstiges.Kommunikation.DailyApiLimitReached });
                    return;
                }

                // A 502 page sets a one-minute SuppressUntil on the article's UArtikel row and is
                // reported with the same daily-limit error.
                if (resultListing.Item1.Contains("<title>502 Server Error</title>") && resultListing.Item1.Contains("<p>Please try again in 30 seconds."))
                {
                    UArtikel uArtikel = UArtikel.GetOrCreate(unicorn, Shop, artikel);
                    uArtikel.SuppressUntil = DateTime.Now.AddMinutes(1);
                    onError(new List<ItemError> { ItemError.Sonstiges.Kommunikation.DailyApiLimitReached });
                    return;
                }

                onError(new ItemError("Etsy SetArtikel failed " + resultListing.Item1, true).ToList());
                return;
            }

            Listing oldListing = resultListing.Item2;
            // A listing already in state removed cannot be updated and counts as not found.
            if (oldListing.state == state.removed.ToString())
            {
                onError(new List<ItemError> { ItemError.Artikel.Allgemeines.ArticleNotFound });
                return;
            }

            long shopSectionId = GetShopSectionId(artikel);
            when_made whenMade = GetWhenMade(artikel);
            who_made whoMade = GetWhoMade(artikel, _etsyShopSettings);
            recipient recipientValue = GetRecipiant(artikel);
            occasion? occasionValue = GetOccasion(artikel);
            string[] tags = GetTags(artikel);
            string[] materials = GetMaterials(artikel);
            string[] style = GetStyle(artikel);
            bool isCustomizable = false;
            if (_etsyShopSettings.AcceptsCustomRequests)
            {
                isCustomizable = TextUtils.DecodeBool(artikel.FindAttribute(isCustomizableAttrName));
            }

            bool isSupply;
            if (whoMade == who_made.someone_else)
            {
                isSupply = true;
            }
            else
            {
                isSupply = TextUtils.DecodeBool(artikel.FindAttribute(isSupplyAttrName));
            }

            // Each comparison below leaves its new value null or -1 when unchanged, and appends
            // the field name to changes when different. changes only decides whether UpdateListing
            // is called at all.
            string changes = String.Empty;

            long newTaxonomyId = -1;
            if (oldListing.taxonomy_id != taxonomyId)
            {
                newTaxonomyId = taxonomyId;
                changes += "taxonomy_id ";
            }

            long newShippingTemplateId = -1;
            if (oldListing.shipping_template_id != shippingTemplateId)
            {
                newShippingTemplateId = shippingTemplateId;
                changes += "shipping_template_id ";
            }

            when_made? newWhenMade = null;
            if (oldListing.when_made != whenMade)
            {
                newWhenMade = whenMade;
                changes += "when_made ";
            }

            long newShopSectionId = -1;
            // The shop section is sent only for a positive id. An article without a usable
            // category leaves the listing's section as it is.
            if (shopSectionId > 0 && oldListing.shop_section_id != shopSectionId)
            {
                newShopSectionId = shopSectionId;
                changes += "shop_section_id ";
            }

            recipient? newRecipient = null;
            // A listing without a recipient and an article with not_specified count as equal.
            // Example: null against not_specified sends nothing; null against a concrete recipient
            // sends it.
            if (oldListing.recipient != recipientValue
                && (oldListing.recipient != null || recipientValue != recipient.not_specified))
            {
                newRecipient = recipientValue;
                changes += "recipient ";
            }

            occasion? newOccasion = null;
            if (oldListing.occasion != occasionValue)
            {
                newOccasion = occasionValue;
                changes += "occasion ";
            }

            bool? newIsCustomizable = null;
            if (oldListing.is_customizable != isCustomizable)
            {
                newIsCustomizable = isCustomizable;
                changes += "is_customizable ";
            }

            bool? newIsSupply = null;
            if (oldListing.is_supply != isSupply)
            {
                newIsSupply = isSupply;
                changes += "is_supply ";
            }

            who_made? newWhoMade = null;
            if (oldListing.who_made != whoMade)
            {
                newWhoMade = whoMade;
                changes += "who_made ";
            }

            int processingMin = artikel.Lieferzeit;
            if (processingMin == 0)
            {
                processingMin = 1;
            }
            int lzbis = GetLieferZeitBisAddition(artikel);

            int newProcessingMin = -1;
            // Processing days are only ever lowered. Example: old minimum 5 and new 2 sends 2; old
            // 1 and new 2 sends nothing. The maximum follows the same rule, using the minimum plus
            // the addition.
            if (oldListing.processing_min > processingMin)
            {
                newProcessingMin = processingMin;
                changes += "processing_min ";
            }

            int newProcessingMax = -1;
            if (oldListing.processing_max > processingMin + lzbis)
            {
                newProcessingMax = processingMin + lzbis;
                changes += "processing_max ";
            }

            string prefix = String.Empty;
            if (artikel.Grundpreis != null)
            {
                prefix = artikel.Grundpreis.GetCompleteString(artikel.FinalPreis) + " ";
            }

            string fullTitle = prefix + artikel.Name;
            string newTitle = null;
            // The stored title is compared after turning &#39; and &quot; back into ' and ", so
            // titles containing apostrophes or quotes match the article text.
            if (oldListing.title.Replace("&#39;", "'").Replace("&quot;", "\"") != fullTitle)
            {
                newTitle = fullTitle.Left(140);
                changes += "title ";
            }

            string newDescription = null;
            if (oldListing.description.Replace("&#39;", "'").Replace("&quot;", "\"") != artikel.Beschreibung)
            {
                newDescription = artikel.Beschreibung;
                changes += "description ";
            }

            bool? newNonTaxable = null;
            if (oldListing.non_taxable != (artikel.MwSt == Steuer.NoMwSt))
            {
                newNonTaxable = artikel.MwSt == Steuer.NoMwSt;
                changes += "non_taxable ";
            }

            bool updateTags = false;
            // Tags, materials and style are compared case-insensitively through IsArrayEqualish.
            // Any difference resends the whole array.
            if (!IsArrayEqualish(oldListing.tags, tags, StringComparer.OrdinalIgnoreCase))
            {
                updateTags = true;
                changes += "tags ";
            }

            bool updateMaterials = false;
            if (!IsArrayEqualish(oldListing.materials, materials, StringComparer.OrdinalIgnoreCase))
            {
                updateMaterials = true;
                changes += "materials ";
            }

            bool updateStyle = false;
            if (!IsArrayEqualish(oldListing.style, style, StringComparer.OrdinalIgnoreCase))
            {
                updateStyle = true;
                changes += "style ";
            }

            List<VakoArtikel> vakoArtikels = GetVakoArtikels(artikel);
            // Sellable means stock and a price above zero. For a variation article, one such
            // variant with a positive WawiId is enough.
            bool sellable;
            if (artikel.IsVako)
            {
                sellable = vakoArtikels.Exists(a => a.WawiId > 0 && (int)a.Lagerbestand > 0 && a.FinalPreis > 0);
            }
            else
            {
                sellable = (int)artikel.Lagerbestand > 0 && (float)artikel.FinalPreis > 0;
            }

            // State transitions: draft becomes active when sellable, or stays draft with
            // AlwasyDraft. Active becomes inactive when not sellable. Inactive or edit returns to
            // active, or draft, when sellable. Other states leave newState null, and with a
            // debugger attached a message box shows the unexpected state.
            state? newState = null;
            if (oldListing.state == state.draft.ToString())
            {
                if (sellable)
                {
                    newState = _etsyShopSettings.AlwasyDraft ? state.draft : state.active;
                    changes += "state.active ";
                }
                else
                {
                    newState = state.draft;
                }
            }
            else if (oldListing.state == state.active.ToString())
            {
                if (sellable)
                {
                    newState = state.active;
                }
                else
                {
                    newState = state.inactive;
                    changes += "state.inactive ";
                }
            }
            else if (oldListing.state == state.inactive.ToString() || oldListing.state == "edit")
            {
                if (sellable)
                {
                    newState = _etsyShopSettings.AlwasyDraft ? state.draft : state.active;
                    changes += "state.active ";
                }
                else
                {
                    newState = state.inactive;
                }
            }
            else if (Debugger.IsAttached)
            {
                System.Windows.Forms.MessageBox.Show("CheckMe: listingOldValues.state ist " + oldListing.state);
            }

            if (!String.IsNullOrEmpty(changes))
            {
                // Positional call in which null and -1 stand for fields left untouched;
                // DeleteArtikel uses the same convention to change only the state. The language is
                // German.
                var resultUpdate = Models.Listing.UpdateListing(
                    this,
                    listingId,
                    null,
                    newTitle,
                    newDescription,
                    null,
                    null,
                    updateMaterials ? materials : null,
                    null,
                    newShippingTemplateId,
                    newShopSectionId,
                    newState,
                    null,
                    newIsCustomizable,
                    null,
                    null,
                    null,
                    null,
                    null,
                    newNonTaxable,
                    -1,
                    newTaxonomyId,
                    updateTags ? tags : null,
                    newWhoMade,
                    newIsSupply,
                    newWhenMade,
                    newRecipient,
                    newOccasion,
                    updateStyle ? style : null,
                    newProcessingMin > 0 ? newProcessingMin : -1,
                    newProcessingMax > 0 ? newProcessingMax : -1,
                    -1,
                    language.de);

                if (resultUpdate.Item1 != null)
                {
                    onError(new ItemError("Etsy SetArtikel failed " + resultUpdate.Item1, true).ToList());
                    return;
                }

                // The returned taxonomy id, when present, replaces the article's, so attributes
                // are matched against the category Etsy applied.
                listingId = resultUpdate.Item2.listing_id;
                if (resultUpdate.Item2.taxonomy_id != null)
                {
                    taxonomyId = (long)resultUpdate.Item2.taxonomy_id;
                }
            }

            List<TaxonomyNodeProperty> etsyEigenschaften = new List<TaxonomyNodeProperty>();
            if (taxonomyId > 0)
            {
                etsyEigenschaften = Etsy.Models.TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, taxonomyId, Shop);
            }

            // Current attribute values are read once, and a value already present is not sent
            // again. If the read fails the list stays empty, and every attribute is sent.
            List<PropertyValue> oldAttributes = new List<PropertyValue>();
            var resultAttributes = Models.PropertyValue.GetAttributes(this, listingId);
            if (resultAttributes.Item1 == null)
            {
                oldAttributes.AddRange(resultAttributes.Item2);
            }

            foreach (var attribut in etsyEigenschaften.Where(t => t.supports_attributes))
            {
                string keyName = attribut.display_name;
                PropertyValue oldValue = oldAttributes.Find(p => p.property_id == attribut.property_id);

                if (artikel.Grundpreis != null && keyName.Equals("Länge", StringComparison.CurrentCultureIgnoreCase))
                {
                    UpdateAttributLaenge(listingId, artikel.Grundpreis, attribut, oldValue);
                    continue;
                }

                if (artikel.FunktionsAttribute.ContainsKey(keyName.ToLower()))
                {
                    string val = artikel.FunktionsAttribute[keyName.ToLower()].Trim();
                    // && binds before ||. An equal existing value skips the call; otherwise
                    // UpdateAttribute runs, and a true result ends this property.
                    if (oldValue != null && oldValue.values.Contains(val) || UpdateAttribute(listingId, attribut, val))
                    {
                        continue;
                    }
                }

                var toUse = artikel.ArtikelAttribute.Find(a => keyName.Equals(a.Titel, StringComparison.CurrentCultureIgnoreCase));
                if (toUse != null)
                {
                    var val = toUse.Wert.Trim();
                    if (oldValue != null && oldValue.values.Contains(val) || UpdateAttribute(listingId, attribut, val))
                    {
                        continue;
                    }
                }

                toUse = artikel.EigeneFelder.Find(a => keyName.Equals(a.Titel, StringComparison.CurrentCultureIgnoreCase));
                if (toUse != null)
                {
                    var val = toUse.Wert.Trim();
                    if (oldValue == null || !oldValue.values.Contains(val))
                    {
                        UpdateAttribute(listingId, attribut, val);
                    }
                }
            }

            // Translation calls do not report back, so their failures do not affect the result.
            UpdateTranslations(listingId, artikel);
            // Success or failure is reported once, by SetArtikelQuick.
            SetArtikelQuick(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Variation articles go to the per-variant inventory update, others to the single-product
        /// update. Neither touches listing fields.
        /// </summary>
        public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            if (artikel.IsVako)
            {
                SetArtikelQuickVaKo(artikel, onSuccess, onError);
                return;
            }

            SetArtikelQuickEinzelArtikel(artikel, onSuccess, onError);
        }

        /// <summary>
        /// Writes price and stock of a single-product listing through one inventory update.
        /// </summary>
        private void SetArtikelQuickEinzelArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            // Zero stock without a price is reported as a success without an API call, as for a
            // variation article without any price; zero stock with a price is written as quantity 0.
            if ((int)artikel.Lagerbestand == 0 && (float)artikel.FinalPreis <= 0)
            {
                onSuccess(artikel.ShopId);
                UArtikel.Success(unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Update, true, null);
                return;
            }

            List<ItemError> errors = new List<ItemError>();
            if (!Int64.TryParse(artikel.ShopId, out long listingId))
            {
                errors.Add(new ItemError("SetArtikelQuickEinzelArtikel: TryParse failed on ShopId " + artikel.ShopId, true));
                onError(errors);
                return;
            }

            // Option2 holds the product id and Option1 the offering id. If either is missing or
            // not numeric, the inventory is fetched and must contain exactly one product.
            bool fetchInventory = false;
            long productId = -1;
            if (artikel.Option2 == null || !Int64.TryParse(artikel.Option2.ToString(), out productId))
            {
                fetchInventory = true;
            }

            long offeringId = -1;
            if (artikel.Option1 == null || !Int64.TryParse(artikel.Option1.ToString(), out offeringId))
            {
                fetchInventory = true;
            }

            if (fetchInventory)
            {
                var resultInventory = Models.ListingInventory.GetInventory(this, listingId, true);
                if (resultInventory.Item1 != null)
                {
                    errors.Add(new ItemError("Etsy SetArtikelQuickEinzelArtikel failed " + resultInventory.Item1, true));
                    onError(errors);
                    return;
                }

                if (resultInventory.Item2.products.Count != 1)
                {
                    errors.Add(new ItemError("Etsy SetArtikelQuickEinzelArtikel failed no product found " + resultInventory.Item1, true));
                    onError(errors);
                    return;
                }

                productId = resultInventory.Item2.products[0].product_id;
                offeringId = resultInventory.Item2.products[0].offerings[0].offering_id;
            }

            int quantity = (int)artikel.Lagerbestand;
            if (quantity > 999)
            {
                quantity = 999;
            }

            // Builds one product with one enabled offering carrying the price and capped stock.
            // property_values is empty because a single article has no variations.
            ListingProduct[] inventoryProducts =
            {
                new ListingProduct
                {
                    product_id = productId,
                    sku = artikel.ArtikelNummer,
                    offerings = new[]
                    {
                        new ListingOffering
                        {
                            offering_id = offeringId,
                            is_deleted = false,
                            is_enabled = true,
                            price = (float)artikel.FinalPreis,
                            quantity = quantity
                        }
                    },
                    is_deleted = false,
                    property_values = new PropertyValue[0]
                }
            };

            var resultUpdate = Models.ListingInventory.UpdateInventory(this, listingId, inventoryProducts.ToJson());
            if (resultUpdate.Item1 != null)
            {
                errors.Add(new ItemError("Etsy SetArtikelQuickEinzelArtikel failed " + resultUpdate.Item1, true));
                onError(errors);
                return;
            }

            // Etsy may answer with new product or offering ids, and the article keeps whichever it
            // returned.
            if (productId != resultUpdate.Item2.products[0].product_id)
            {
                artikel.Option2 = resultUpdate.Item2.products[0].product_id;
            }

            if (offeringId != resultUpdate.Item2.products[0].offerings[0].offering_id)
            {
                artikel.Option1 = resultUpdate.Item2.products[0].offerings[0].offering_id;
            }

            onSuccess(artikel.ShopId);
            // UArtikel.Success stores the article hash after onSuccess.
            UArtikel.Success(unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Update, true, null);
        }

        /// <summary>
        /// Writes price, stock and sku of every variant in one inventory update. Etsy products are
        /// reused where they can be found, and placeholder combinations are added.
        /// </summary>
        private void SetArtikelQuickVaKo(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            List<VakoArtikel> vakoArtikels = GetVakoArtikels(artikel);
            // If no variant has a price, nothing is sent and success is reported. Variants without
            // stock are sent with quantity 0.
            if (!vakoArtikels.Exists(a => a.FinalPreis > 0))
            {
                onSuccess(artikel.ShopId);
                UArtikel.Success(unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Update, true, null);
                return;
            }

            List<ItemError> errors = new List<ItemError>();
            if (!Int64.TryParse(artikel.ShopId, out long listingId))
            {
                errors.Add(new ItemError("SetArtikelQuickVaKo: TryParse failed on ShopId " + artikel.ShopId, true));
                onError(errors);
                return;
            }

            // The current inventory supplies the existing products and the price, quantity and sku
            // property lists that are sent back unchanged.
            var resultInventory = Models.ListingInventory.GetInventory(this, listingId, true);
            if (resultInventory.Item1 != null)
            {
                errors.Add(new ItemError($"{nameof(SetArtikelQuickVaKo)}: GetInventory failed on listingId {listingId}", true));
                onError(errors);
                return;
            }

            // A non-numeric PortalId stops the update before anything is written.
            if (!Int64.TryParse(artikel.PortalId, out long taxonomyId))
            {
                onError(new List<ItemError> { ItemError.Artikel.Allgemeines.PortalCategoryNotFound });
                return;
            }

            List<TaxonomyNodeProperty> etsyEigenschaften = new List<TaxonomyNodeProperty>();
            if (taxonomyId > 0)
            {
                etsyEigenschaften = Etsy.Models.TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, taxonomyId, Shop);
            }

            var dictVaKoEigenschaften = GetEtsyVakoEigenschaften(artikel, etsyEigenschaften);
            // Every mapped property must allow variations; the first one that does not fails the
            // whole update.
            foreach (var kvp in dictVaKoEigenschaften)
            {
                if (!kvp.Value.supports_variations)
                {
                    errors.Add(ItemError.Artikel.Varianten.PropertyNotAllowedOnArticleWithVariants);
                    onError(errors);
                    return;
                }
            }

            var firstPropIdValues = new PropIdValues();
            var secondPropIdValues = new PropIdValues();
            List<ListingProduct> products = new List<ListingProduct>();
            foreach (VakoArtikel vakoArtikel in vakoArtikels)
            {
                // The product id comes from Option2, or else from the UVariant row saved by
                // AddArtikel. When the row is used, its ids are copied onto the variant.
                long vakoProductId = -1;
                if (vakoArtikel.Option2 != null)
                {
                    Int64.TryParse(vakoArtikel.Option2.ToString(), out vakoProductId);
                }

                if (vakoProductId == -1)
                {
                    UVariant variant = UVariant.GetOrCreate(unicorn, Shop, vakoArtikel);
                    if (!String.IsNullOrEmpty(variant.Option2) && Int64.TryParse(variant.Option2, out vakoProductId))
                    {
                        vakoArtikel.Option1 = variant.Option1;
                        vakoArtikel.Option2 = variant.Option2;
                    }
                }

                int quantity = (int)vakoArtikel.Lagerbestand;
                if (quantity > 999)
                {
                    quantity = 999;
                }

                ListingProduct product;
                // Without a product id, the existing product is looked up by sku, first as
                // ArtikelNummer and then as WawiId text.
                if (vakoProductId == -1)
                {
                    product = resultInventory.Item2.products.Find(p => p.sku == vakoArtikel.ArtikelNummer);
                    if (product == null)
                    {
                        product = resultInventory.Item2.products.Find(p => p.sku == vakoArtikel.WawiId.ToString());
                    }
                }
                else
                {
                    product = resultInventory.Item2.products.Find(p => p.product_id == vakoProductId);
                }

                // A found product keeps its property values and ids and gets a new price, stock
                // and sku. An unmatched variant becomes a new product. Existing products that
                // match no variant are not part of the list sent.
                if (product != null)
                {
                    product.offerings[0].price = (float)vakoArtikel.FinalPreis;
                    product.offerings[0].quantity = quantity;
                    product.sku = vakoArtikel.ArtikelNummer;
                    products.Add(product);
                    PopulateFirstSecond(product, firstPropIdValues, secondPropIdValues);
                }
                else
                {
                    product = VaKoToListingProduct(vakoArtikel, dictVaKoEigenschaften, firstPropIdValues, secondPropIdValues);
                    products.Add(product);
                }
            }

            if (firstPropIdValues.PropertyId > 0 && secondPropIdValues.PropertyId > 0)
            {
                IEnumerable<ListingProduct> dummies =
                    MakeDummyListingProducts(products, firstPropIdValues, secondPropIdValues);
                products.AddRange(dummies);
            }

            // The inventory's own price, quantity and sku property lists are sent back, not the
            // mapped property ids used in AddArtikel.
            resultInventory = Models.ListingInventory.UpdateInventory(
                this,
                listingId,
                products.ToJson(),
                resultInventory.Item2.price_on_property,
                resultInventory.Item2.quantity_on_property,
                resultInventory.Item2.sku_on_property);

            if (resultInventory.Item1 != null)
            {
                onError(new ItemError("Etsy SetArtikelQuickVaKo: failed " + resultInventory.Item1, true).ToList());
                return;
            }

            // SingleOrDefault throws when two variants share an ArtikelNummer or a WawiId.
            foreach (ListingProduct updatedProduct in resultInventory.Item2.products)
            {
                VakoArtikel vak = vakoArtikels.SingleOrDefault(a => a.ArtikelNummer == updatedProduct.sku);
                if (vak == null && Int64.TryParse(updatedProduct.sku, out long lSku))
                {
                    vak = vakoArtikels.SingleOrDefault(a => a.WawiId == lSku);
                }

                if (vak != null)
                {
                    long oldProductId = -1;
                    if (vak.Option2 != null)
                    {
                        Int64.TryParse(vak.Option2.ToString(), out oldProductId);
                    }

                    long newProductId = updatedProduct.product_id;
                    // A stored product id is replaced only when one existed and differs.
                    if (oldProductId != -1 && oldProductId != newProductId)
                    {
                        vak.Option2 = newProductId;
                    }

                    long oldOfferingId = -1;
                    if (vak.Option1 != null)
                    {
                        Int64.TryParse(vak.Option1.ToString(), out oldOfferingId);
                    }

                    long newOfferingId = updatedProduct.offerings[0].offering_id;
                    if (oldOfferingId != -1 || oldOfferingId != newOfferingId)
                    {
                        vak.Option1 = newOfferingId;
                        vak.ShopId = newOfferingId.ToString();
                    }
                }
            }

            onSuccess(artikel.ShopId);
            UArtikel.Success(unicorn, Shop, artikel, HashUtils.CalculateUnicornHash(artikel), ActionValue.Update, true, null);
        }

        /// <summary>
        /// Drafts are deleted outright, and other live states are set inactive. Listings already
        /// removed or inactive need no call. Int64.Parse throws on a non-numeric ShopId.
        /// </summary>
        public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction("Inactivate Artikel {0}", artikel);
            long listingId = Int64.Parse(artikel.ShopId);
            var resultListing = Models.Listing.GetListing(this, listingId);
            if (resultListing.Item1 != null)
            {
                onError(new ItemError("Etsy Inactivate Artikel failed " + resultListing.Item1, true).ToList());
                return;
            }

            string listingState = resultListing.Item2.state;
            if (listingState != state.removed.ToString() && listingState != state.inactive.ToString())
            {
                if (listingState == state.draft.ToString())
                {
                    string error = Models.Listing.DeleteListing(this, listingId);
                    if (error != null)
                    {
                        onError(new ItemError("Etsy DeleteArtikel failed " + error, true).ToList());
                        return;
                    }
                }
                else
                {
                    // Only the state argument is set; every other null or -1 leaves its field
                    // unchanged.
                    resultListing = Models.Listing.UpdateListing(
                        this, listingId, null, null, null, null, null, null, null, -1, -1, state.inactive,
                        null, null, null, null, null, null, null, null, -1, -1, null, null, null, null, null,
                        null, null, -1, -1, -1, language.de);
                    if (resultListing.Item1 != null)
                    {
                        onError(new ItemError("Etsy Inactivate Artikel failed " + resultListing.Item1, true).ToList());
                        return;
                    }
                }
            }

            onSuccess(artikel.ShopId);
        }

        /// <summary>
        /// Removes one variant's product from the inventory and writes the rest back with the
        /// existing property lists. The product is found by a product id equal to the variant's
        /// ShopId, then by the Option2 and Option1 pair, then by sku. If none matches, the
        /// inventory is rewritten unchanged and success is reported.
        /// </summary>
        public override void DeleteVako(Artikel artikel, VakoArtikel vakoArtikel, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction("Deleting Vako {1} from Artikel {0}", artikel, vakoArtikel);
            long listingId = Int64.Parse(artikel.ShopId);
            var resultInventory = Models.ListingInventory.GetInventory(this, listingId, false);
            if (resultInventory.Item1 != null)
            {
                onError(new ItemError("Etsy DeleteVako failed " + resultInventory.Item1, true).ToList());
                return;
            }

            // Int64.Parse runs inside the predicates, so a non-numeric ShopId or Option value
            // throws as soon as the inventory has a product.
            ListingProduct product = resultInventory.Item2.products.Find(p => p.product_id == Int64.Parse(vakoArtikel.ShopId));
            if (product == null)
            {
                product = resultInventory.Item2.products.Find(p =>
                    p.product_id == Int64.Parse(vakoArtikel.Option2.ToString())
                    && p.offerings[0].offering_id == Int64.Parse(vakoArtikel.Option1.ToString()));
            }

            if (product == null)
            {
                product = resultInventory.Item2.products.Find(p => p.sku == vakoArtikel.ArtikelNummer);
            }

            if (product != null)
            {
                resultInventory.Item2.products.Remove(product);
            }

            resultInventory = Models.ListingInventory.UpdateInventory(
                this,
                listingId,
                resultInventory.Item2.products.ToJson(),
                resultInventory.Item2.price_on_property,
                resultInventory.Item2.quantity_on_property,
                resultInventory.Item2.sku_on_property);

            if (resultInventory.Item1 != null)
            {
                onError(new ItemError("Etsy DeleteVako failed " + resultInventory.Item1, true).ToList());
                return;
            }

            onSuccess(artikel.ShopId);
        }

        /// <summary>
        /// Uploads an image unless Etsy already holds one under the stored image id. A ShopId
        /// containing the ArtikelBild type name is not treated as an Etsy id. Missing image data is
        /// loaded through TArtikelBildContent; if it is still missing, the image is marked for
        /// deletion and reported as an error. The rank sent is Position when positive, otherwise
        /// Sort.
        /// </summary>
        public override void AddArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction("Adding ArtikelBild for Artikel {0}", artikel);
            ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(unicorn, Shop, artikel), false, Log.LogLevel.Warning);

            if (TextUtils.HasContent(artikelBild.ShopId) && !artikelBild.ShopId.Contains(typeof(ArtikelBild).Name))
            {
                var resultImage = Models.ListingImage.GetImage_Listing(this, Int64.Parse(artikelBild.ShopId), Int64.Parse(artikel.ShopId));
                if (resultImage.Item1 != null)
                {
                    onError(new ItemError("Etsy AddArtikelBild failed " + resultImage.Item1, true).ToList());
                    return;
                }

                if (resultImage.Item2 != null && resultImage.Item2.listing_image_id.ToString() == artikelBild.ShopId)
                {
                    onSuccess(artikelBild.ShopId);
                    return;
                }
            }

            if (artikelBild.Image == null)
            {
                TArtikelBildContent.LoadImageData(wawi, Shop, artikelBild, false, true);
            }

            if (artikelBild.Image == null)
            {
                onError(new ItemError("Keine Bilddateien vorhanden", true).ToList());
                UArtikel.SetToDelete(unicorn, Shop, artikel, artikelBild, "EtsyConnector.AddArtikelBild()");
                return;
            }

            var resultUpload = Models.ListingImage.UploadListingImage(
                this,
                Int64.Parse(artikel.ShopId),
                artikelBild.Image,
                artikelBild.ToFile()?.Type ?? MediaFileType.Jpeg,
                -1,
                artikelBild.Position > 0 ? artikelBild.Position : artikelBild.Sort,
                null,
                null);

            if (resultUpload.Item1 != null)
            {
                // The ten-image error text maps to Max10PicturesAllowed; other errors are wrapped
                // with their text.
                if (resultUpload.Item1.Contains("Listings are only allowed 10 images. Please delete one before trying to upload a new image."))
                {
                    onError(new List<ItemError> { ItemError.Artikel.Bilder.Max10PicturesAllowed });
                    return;
                }

                onError(new ItemError("Etsy SetArtikelBild failed " + resultUpload.Item1, true).ToList());
                return;
            }

            // The new Etsy image id becomes the image's ShopId.
            artikelBild.ShopId = resultUpload.Item2.listing_image_id.ToString();
            onSuccess(artikelBild.ShopId);
        }

        /// <summary>
        /// Replaces an image in place when Etsy has it, otherwise uploads it as new. Image data is
        /// loaded first, and a missing image is marked for deletion. An existing image is
        /// re-uploaded under its id. If that fails, the error is reported and the image is deleted
        /// on Etsy. DeleteArtikelBild always calls its success callback, so exists turns false and
        /// AddArtikelBild uploads the image again.
        /// </summary>
        public override void SetArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            ExceptionUtils.DoCatched(() => UArtikel.CheckAlreadyUploadedImages(unicorn, Shop, artikel), false, Log.LogLevel.Warning);

            if (artikelBild.Image == null)
            {
                TArtikelBildContent.LoadImageData(wawi, Shop, artikelBild, false, true);
                if (artikelBild.Image == null)
                {
                    onError(new ItemError("Keine Bilddateien vorhanden", true).ToList());
                    UArtikel.SetToDelete(unicorn, Shop, artikel, artikelBild, "EtsyConnector.SetArtikelBild()");
                    return;
                }
            }

            bool exists = false;
            if (TextUtils.HasContent(artikelBild.ShopId) && !artikelBild.ShopId.Contains(typeof(ArtikelBild).Name))
            {
                var resultImage = Models.ListingImage.GetImage_Listing(this, Int64.Parse(artikelBild.ShopId), Int64.Parse(artikel.ShopId));
                if (resultImage.Item1 != null)
                {
                    onError(new ItemError("Etsy SetArtikelBild failed " + resultImage.Item1, true).ToList());
                    return;
                }

                if (resultImage.Item2 != null)
                {
                    exists = true;
                    resultImage = Models.ListingImage.UploadListingImage(
                        this,
                        Int64.Parse(artikel.ShopId),
                        artikelBild.Image,
                        artikelBild.ToFile()?.Type ?? MediaFileType.Jpeg,
                        Int64.Parse(artikelBild.ShopId),
                        artikelBild.Position > 0 ? artikelBild.Position : artikelBild.Sort,
                        true,
                        null);

                    if (resultImage.Item1 != null)
                    {
                        if (resultImage.Item1 == "Listings are only allowed 10 images. Please delete one before trying to upload a new image.")
                        {
                            onError(new List<ItemError> { ItemError.Artikel.Bilder.Max10PicturesAllowed });
                        }
                        else
                        {
                            onError(new ItemError("Etsy SetArtikelBild failed " + resultImage.Item1, true).ToList());
                        }

                        DeleteArtikelBild(artikel, artikelBild, dummy => exists = false, onError);
                    }

                    if (exists)
                    {
                        artikelBild.ShopId = resultImage.Item2.listing_image_id.ToString();
                        onSuccess(artikelBild.ShopId);
                    }
                }
            }

            if (!exists)
            {
                AddArtikelBild(artikel, artikelBild, onSuccess, onError);
            }
        }

        /// <summary>
        /// Deletes the Etsy image when ShopId is a real id. The delete result is not checked, and
        /// onSuccess(null) is always called.
        /// </summary>
        public override void DeleteArtikelBild(Artikel artikel, ArtikelBild artikelBild, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Log.Transaction("Deleting ArtikelBild for Artikel {0}", artikel);
            if (TextUtils.HasContent(artikelBild.ShopId) && !artikelBild.ShopId.Contains(typeof(ArtikelBild).Name))
            {
                Models.ListingImage.DeleteListingImage(this, Int64.Parse(artikelBild.ShopId), Int64.Parse(artikel.ShopId));
            }

            onSuccess(null);
        }

        /// <summary>
        /// Each read queries Etsy again; nothing is cached.
        /// </summary>
        public override List<Bestellung> Bestellungen => GetBestellungen();

        /// <summary>
        /// Lazy form: the receipt query runs on first enumeration and yields orders one by one. It
        /// passes -1 where GetBestellungen passes its time bound.
        /// </summary>
        private IEnumerable<Bestellung> GetBestellungLazy()
        {
            var resultReceipts = Models.Receipt.FindAllShopReceipts(this, _etsyShopSettings.EtsyShopId, -1, -1, -1, -1, 25, 0, 1, null, null);
            if (resultReceipts.Item1 != null)
            {
                Log.Warning("Etsy Connector FindAllShopReceipts failed " + resultReceipts.Item1, shop: Shop);
            }

            foreach (Models.Receipt receipt in resultReceipts.Item2)
            {
                yield return receipt.ToBestellung(this, unicorn, Shop, _etsyShopSettings);
            }
        }

        /// <summary>
        /// Orders from the last BestellungZeitraum days, capped at 30, or 120 with a debugger
        /// attached. Example: a setting of 60 gives receipts since today minus 30 days, as a Unix
        /// timestamp in both bound positions. Receipts that fail to convert are logged and skipped.
        /// </summary>
        private List<Bestellung> GetBestellungen()
        {
            List<Bestellung> ret = new List<Bestellung>();
            int days = Math.Min((int)Settings.BestellungZeitraum, 30);
            if (Debugger.IsAttached)
            {
                days = 120;
            }

            int minCreated = TimeUtils.DateTimeToUnix(DateTime.Today.AddDays(-days));
            var resultReceipts = Models.Receipt.FindAllShopReceipts(this, _etsyShopSettings.EtsyShopId, minCreated, -1, minCreated, -1, 25, 0, 1, null, null);
            if (resultReceipts.Item1 != null)
            {
                Log.Warning("Etsy Connector FindAllShopReceipts failed " + resultReceipts.Item1, shop: Shop);
            }

            foreach (Models.Receipt receipt in resultReceipts.Item2)
            {
                try
                {
                    ret.Add(receipt.ToBestellung(this, unicorn, Shop, _etsyShopSettings));
                }
                catch (Exception ex)
                {
                    Log.Warning("Could not convert order");
                    Log.Warning(ex, shop: Shop);
                }
            }

            return ret;
        }

        public override List<Storno> GetStorno(int days)
        {
            return GetStorno(days, true);
        }

        /// <summary>
        /// Builds cancellations for unfinished orders of the last days. Orders with a non-numeric
        /// id are skipped, as are orders with any payment whose adjusted_gross is non-zero. For the
        /// rest, the first adjustment with status REFUNDED turns the stored order into a Storno
        /// with reason Refunded, at most one per order.
        /// </summary>
        private List<Storno> GetStorno(int days, bool retry)
        {
            List<Storno> ret = new List<Storno>();
            foreach (UBestellung bestellung in UBestellung.GetUnfinished(unicorn, Shop, days))
            {
                if (!Int64.TryParse(bestellung.MarketplaceOrderId, out long receiptId))
                {
                    continue;
                }

                List<Models.Payment> payments = Models.Payment.FindShopPaymentByReceipt(this, _etsyShopSettings.EtsyShopId, receiptId, Shop);
                bool found = false;
                // Example: payments with adjusted_gross 0 and 0 go on to the adjustment check,
                // while one payment at 12.50 skips the order. An empty payment list passes this
                // test but has nothing to check.
                if (!payments.TrueForAll(p => p.adjusted_gross == 0))
                {
                    continue;
                }

                foreach (Models.Payment payment in payments)
                {
                    if (found)
                    {
                        break;
                    }

                    // A failed adjustment lookup skips only that payment.
                    var resultAdjustments = Models.PaymentAdjustment.FindPaymentAdjustments(this, payment.payment_id, 25, 0, 1);
                    if (resultAdjustments.Item1 != null)
                    {
                        continue;
                    }

                    foreach (Models.PaymentAdjustment adjustment in resultAdjustments.Item2)
                    {
                        if (adjustment.status == "REFUNDED")
                        {
                            var storniert = bestellung.ToBestellung(unicorn, false);
                            storniert.BestellStatus = Draderel.Common.Enums.Status.Storno;
                            ret.Add(new Storno(storniert, StornoReason.Refunded));
                            found = true;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sends the order's paid flag to the receipt. ShopId must be a numeric receipt id, or
        /// Int64.Parse throws.
        /// </summary>
        public override void SetBezahlt(BestellungsInfo info, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            var resultReceipt = Models.Receipt.UpdateReceipt(this, Int64.Parse(info.Bestellung.ShopId), info.Bestellung.Bezahlt, null);
            if (resultReceipt.Item1 != null)
            {
                onError(new ItemError("Etsy SetBezahlt failed " + resultReceipt.Item1, true).ToList());
                return;
            }

            onSuccess(null);
        }

        /// <summary>
        /// For each shipment, tracking is submitted when both a tracking number and a carrier are
        /// present; otherwise the receipt is only marked shipped. All shipments are processed and
        /// their errors reported together. An order without shipment info succeeds without any
        /// call.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            List<ItemError> errors = new List<ItemError>();
            if (info.HasVersandInfo())
            {
                long receiptId = Int64.Parse(info.Bestellung.ShopId);
                long shopId = _etsyShopSettings.EtsyShopId;
                foreach (VersandInfo versandInfo in info.GetAllVersandInfos())
                {
                    if (versandInfo.TrackingNummer.HasContent() && versandInfo.Versanddienstleister.HasContent())
                    {
                        string error = Models.Receipt.SubmitTracking(this, shopId, receiptId, versandInfo.TrackingNummer, versandInfo.Versanddienstleister, false);
                        // The already-sent notice counts as success. A missing tracking code or a
                        // missing carrier name both map to TrackingIsMissing.
                        if (error != null && error != "Shipping notification email has already been sent for this receipt.")
                        {
                            if (error == "tracking_code not provided in request")
                            {
                                errors.Add(ItemError.Bestellungen.TrackingIsMissing);
                            }
                            else if (error == "carrier_name not provided in request")
                            {
                                errors.Add(ItemError.Bestellungen.TrackingIsMissing);
                            }
                            else
                            {
                                errors.Add(new ItemError("SubmitTracking failed " + error, true));
                            }
                        }
                    }
                    else
                    {
                        var resultReceipt = Models.Receipt.UpdateReceipt(this, receiptId, null, true);
                        if (resultReceipt.Item1 != null)
                        {
                            errors.Add(new ItemError("UpdateReceipt failed " + resultReceipt.Item1, true));
                        }
                    }
                }
            }

            if (errors.Count > 0)
            {
                onError(errors);
                return;
            }

            onSuccess(null);
        }

        /// <summary>
        /// Shop sections as id to title, fetched on every read. An API error is logged and yields
        /// an empty dictionary; ToDictionary throws on a duplicate id.
        /// </summary>
        public Dictionary<long, string> GetKategorien
        {
            get
            {
                var resultSections = Models.ShopSection.FindAllShopSections(this, _etsyShopSettings.EtsyShopId);
                if (resultSections.Item1 != null)
                {
                    Log.Warning("Etsy Connector GetKategorien failed " + resultSections.Item1, shop: Shop);
                    return new Dictionary<long, string>();
                }

                return resultSections.Item2.ToDictionary(k => k.shop_section_id, v => v.title);
            }
        }

        /// <summary>
        /// No section is created on Etsy; the WawiId is echoed as ShopId. GetShopSectionId skips
        /// categories whose ShopId equals their WawiId, so such categories never become a shop
        /// section.
        /// </summary>
        public override void AddKategorie(Kategorie kategorie, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            onSuccess(kategorie.WawiId.ToString());
        }

        /// <summary>
        /// Fetches the user's shipping profiles and returns their titles. The id-to-title map
        /// replaces the stored one only when non-empty, so an empty fetch keeps the old mapping.
        /// The settings are saved on every read, and GetShippingTemplateId resolves shipping
        /// classes against this map.
        /// </summary>
        public override List<string> VersandKlassen
        {
            get
            {
                List<string> ret = new List<string>();
                List<Models.ShippingTemplate> shippingTemplates =
                    Models.ShippingTemplate.FindAllUserShippingProfiles(this, _etsyShopSettings.EtsyUserid, Shop, 100, 0, 1);
                Dictionary<long, string> etsyVersandKlassen = new Dictionary<long, string>();
                foreach (Models.ShippingTemplate shippingTemplate in shippingTemplates)
                {
                    ret.Add(shippingTemplate.title);
                    etsyVersandKlassen[shippingTemplate.shipping_template_id] = shippingTemplate.title;
                }

                if (etsyVersandKlassen.Count > 0)
                {
                    _etsyShopSettings.EtsyVersandKlassen = etsyVersandKlassen;
                }

                SettingsConnector.SaveSettings(unicorn, "EtsyConnector", Shop, _etsyShopSettings, true);
                return ret;
            }
        }

        /// <summary>
        /// Checks a token pair by calling oauth/scopes. Missing access, token or secret returns
        /// false without a call. The access is stored on the instance before the call and stays
        /// even when invalid. RequestWithAuth runs the callback before returning, so valid is
        /// already set when read. Exceptions are logged and give false.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings valShopSettings)
        {
            try
            {
                EtsyAccess access = valShopSettings?.Access.To<EtsyAccess>();
                if (access == null)
                {
                    return false;
                }

                if (!access.PermanentToken.HasContent() || !access.PermanentSecret.HasContent())
                {
                    return false;
                }

                _access = access;
                bool valid = false;
                RequestWithAuth("oauth/scopes", Method.GET, null, restResponse =>
                {
                    if (restResponse == null || restResponse.StatusCode != HttpStatusCode.OK)
                    {
                        return;
                    }

                    if (!restResponse.Content.HasContent())
                    {
                        return;
                    }

                    dynamic scopes = JsonConvert.DeserializeObject<object>(restResponse.Content);
                    // The body is read dynamically; valid needs a non-null object whose count is
                    // above zero.
                    valid = scopes != null && scopes.count > 0;
                });
                return valid;
            }
            catch (Exception ex)
            {
                Log.Warning(ex.ToString(), shop: Shop);
            }

            return false;
        }

        /// <summary>
        /// Name and price are the base fields an article must have here; no article or category
        /// fields are required.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields> { ArtikelBaseFields.Name, ArtikelBaseFields.Preis };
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
        /// Title to possible values for a taxonomy id. An empty or non-numeric id gives an empty
        /// result, and Dictionary.Add throws if two attributes share a title.
        /// </summary>
        public override Dictionary<string, List<string>> GetAttributesOld(string taxonomyId = null)
        {
            Dictionary<string, List<string>> ret = new Dictionary<string, List<string>>();
            if (String.IsNullOrEmpty(taxonomyId))
            {
                return ret;
            }

            if (!Int64.TryParse(taxonomyId, out long id))
            {
                return ret;
            }

            List<ArtikelAttribut> attributes = FetchTaxonomyNodeAttributes(id);
            if (attributes == null)
            {
                return ret;
            }

            foreach (ArtikelAttribut attribut in attributes)
            {
                ret.Add(attribut.Titel, attribut.MöglicheWerte);
            }

            return ret;
        }

        /// <summary>
        /// Resolves the article's shipping class to an Etsy shipping profile id, or -1 when none
        /// fits. The name comes from the FunktionsAttribute versandgruppe, else
        /// versandkostengruppe, else the shop's mapping of VersandKlasse, else the marketplace
        /// mapping, else empty. An empty name takes the first entry of EtsyVersandKlassen; any
        /// other name is matched case-insensitively against profile titles. Example: versandgruppe
        /// "Paket" with profiles {5: "Brief", 7: "paket"} gives 7.
        /// </summary>
        private static long GetShippingTemplateId(Artikel artikel, EtsyShopSettings etsyShopSettings,
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            long shippingTemplateId = -1;
            if (artikel == null)
            {
                return shippingTemplateId;
            }

            string versandklasse = artikel.FunktionsAttribute.Get("versandgruppe",
                artikel.FunktionsAttribute.Get("versandkostengruppe",
                    shopSettings.VersandKlassenMapping.GetWithFallback((long)artikel.VersandKlasse, marketplaceSettings.VersandKlassenMapping.GetWithFallback((long)artikel.VersandKlasse, String.Empty)
                        )));

            if (String.IsNullOrEmpty(versandklasse))
            {
                //use first from list
                if (etsyShopSettings.EtsyVersandKlassen.Count > 0)
                {
                    shippingTemplateId = etsyShopSettings.EtsyVersandKlassen.First().Key;
                }
            }
            else
            {
                // The cast to a nullable pair lets FirstOrDefault return null on no match, instead
                // of a default pair with key 0.
                var entry =
                    etsyShopSettings.EtsyVersandKlassen
                                   .Where(v => String.Equals(v.Value, versandklasse, StringComparison.CurrentCultureIgnoreCase))
                                   .Select(v => (KeyValuePair<long, string>?)v)
                                   .FirstOrDefault();

                if (entry != null)
                {
                    shippingTemplateId = entry.Value.Key;
                }
            }

            return shippingTemplateId;
        }

        /// <summary>
        /// Returns the first active category whose ShopId is all digits and differs from its
        /// WawiId, or 0. Categories added through AddKategorie carry their WawiId as ShopId and
        /// fail that test.
        /// </summary>
        private static long GetShopSectionId(Artikel artikel)
        {
            long shopSectionId = 0;
            if (artikel == null)
            {
                return shopSectionId;
            }

            if (artikel.Kategorien == null)
            {
                return shopSectionId;
            }

            Kategorie kategorie =
                artikel.Kategorien.Find(k => k.Aktiv
                && k.HasShopId
                && k.ShopId.All(Char.IsDigit)
                && Int64.Parse(k.ShopId) != k.WawiId);
            if (kategorie != null)
            {
                shopSectionId = Int64.Parse(kategorie.ShopId);
            }

            return shopSectionId;
        }

        /// <summary>
        /// Collects pricing and availability errors. A ShopInsteadOfTrigger above zero requires the
        /// article to be assigned to that shop. A USD price must lie between 0.20 and 50000
        /// inclusive: 0.19 gives PriceTooLow and 50000.01 gives PriceTooHigh. A null article gives
        /// no errors.
        /// </summary>
        private static List<ItemError> CheckArtikelPricing(Artikel artikel, ShopSettings shopSettings)
        {
            List<ItemError> itemErrors = new List<ItemError>();
            if (artikel == null)
            {
                return itemErrors;
            }

            if (artikel.Shops != null
                && (shopSettings.ShopInsteadOfTrigger > 0)
                && (artikel.Shops.TrueForAll(s => s.WawiId != shopSettings.ShopInsteadOfTrigger)))
            {
                itemErrors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
            }

            if (artikel.Unverkaeuflich)
            {
                itemErrors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);
            }

            if (!artikel.HasPrice)
            {
                itemErrors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
            }

            if (artikel.Preise.ContainsKey(Waehrung.USD))
            {
                if (artikel.Preise[Waehrung.USD] < 0.2m)
                {
                    itemErrors.Add(ItemError.Artikel.Preise.PriceTooLow);
                }

                if (artikel.Preise[Waehrung.USD] > 50000m)
                {
                    itemErrors.Add(ItemError.Artikel.Preise.PriceTooHigh);
                }
            }

            return itemErrors;
        }

        /// <summary>
        /// Extra processing days from the deliverydaytoaddition attribute, accepted only as an
        /// integer from 0 to 7; anything else yields the fallback. Example: "2" gives 2, while "10"
        /// or "zwei" gives 3.
        /// </summary>
        private static int GetLieferZeitBisAddition(Artikel artikel, int fallback = 3)
        {
            if (artikel == null)
            {
                return fallback;
            }

            if (artikel.FunktionsAttribute == null)
            {
                return fallback;
            }

            if (!artikel.FunktionsAttribute.ContainsKey("deliverydaytoaddition"))
            {
                return fallback;
            }

            if (!Int32.TryParse(artikel.FunktionsAttribute["deliverydaytoaddition"], out int deliveryDayToAddition))
            {
                return fallback;
            }

            if (deliveryDayToAddition < 0 || deliveryDayToAddition > 7)
            {
                return fallback;
            }

            return deliveryDayToAddition;
        }

        /// <summary>
        /// Reads the when-made attribute and maps some older range texts to current descriptions
        /// before the enum lookup, e.g. "2010 - 2018" to "2010 - 2019" and "vor 1999" to "vor
        /// 2000". A missing attribute or unmatched text gives the fallback.
        /// </summary>
        private static when_made GetWhenMade(Artikel artikel, when_made fallback = when_made._2010_2019)
        {
            if (artikel == null)
            {
                return fallback;
            }

            string whenMade = artikel.FindAttribute(whenMadeAttrName);
            if (String.IsNullOrEmpty(whenMade))
            {
                return fallback;
            }

            switch (whenMade)
            {
                case "2010 - 2018":
                    whenMade = "2010 - 2019";
                    break;
                case "1999 - 1999":
                case "1990 - 1998":
                    whenMade = "1990er";
                    break;
                case "vor 1999":
                    whenMade = "vor 2000";
                    break;
            }
            return whenMade.GetValueFromDescription(fallback);
        }

        /// <summary>
        /// The who-made attribute wins when present. Otherwise the manufacturer decides: one listed
        /// in EtsySelfHersteller means i_did, any other means someone_else. No list, an empty list
        /// or no manufacturer gives the fallback i_did.
        /// </summary>
        private static who_made GetWhoMade(Artikel artikel, EtsyShopSettings etsyShopSettings, who_made fallback = who_made.i_did)
        {
            if (artikel == null)
            {
                return fallback;
            }

            string whoMade = artikel.FindAttribute(whoMadeAttrName);
            if (!String.IsNullOrEmpty(whoMade))
            {
                return whoMade.GetValueFromDescription(fallback);
            }

            if (etsyShopSettings.EtsySelfHersteller == null)
            {
                return fallback;
            }

            if (etsyShopSettings.EtsySelfHersteller.Count == 0)
            {
                return fallback;
            }

            if (artikel.Hersteller == null)
            {
                return fallback;
            }

            if (etsyShopSettings.EtsySelfHersteller.Contains(artikel.Hersteller.WawiId))
            {
                return who_made.i_did;
            }

            return who_made.someone_else;
        }

        /// <summary>
        /// Recipient looked up from its attribute by description, falling back to not_specified.
        /// </summary>
        private static recipient GetRecipiant(Artikel artikel, recipient fallback = recipient.not_specified)
        {
            if (artikel == null)
            {
                return fallback;
            }

            return
                artikel.FindAttribute(recipientAttrName).GetValueFromDescription(fallback);
        }

        /// <summary>
        /// Returns null when the occasion attribute is empty, whatever the fallback. A set but
        /// unknown value gives the fallback, or occasion.none.
        /// </summary>
        private static occasion? GetOccasion(Artikel artikel, occasion? fallback = null)
        {
            if (artikel == null)
            {
                return fallback;
            }

            if (!String.IsNullOrEmpty(artikel.FindAttribute(occasionAttrName)))
            {
                var occasionAttribut = artikel.FindAttribute(occasionAttrName);
                return occasionAttribut.GetValueFromDescription(fallback ?? occasion.none);
            }

            return null;
        }

        /// <summary>
        /// Tags come from Suchbegriffe; empty input gives an empty array.
        /// </summary>
        private static string[] GetTags(Artikel artikel)
        {
            if (String.IsNullOrEmpty(artikel.Suchbegriffe))
            {
                return new string[0];
            }

            return GetTags(artikel.Suchbegriffe);
        }
        /// <summary>
        /// Splits on ", ", then on "," if that gives fewer than two pieces, then on spaces. Pieces
        /// containing '.' or ',' are dropped. Other characters outside letters, digits and
        /// AllowedChars become '-'. Each piece is trimmed at the ends, cut to 30 characters, and
        /// dropped if blank; duplicates are removed case-insensitively and at most 13 are kept.
        /// Example: "Holz &amp; Deko, Geschenk" gives "Holz - Deko" and "Geschenk", while "rot
        /// blau" falls through to the space split.
        /// </summary>
        private static string[] GetTags(string suchbegriffe)
        {
            if (String.IsNullOrEmpty(suchbegriffe))
            {
                return new string[0];
            }

            //remove all invalid chars and whitespace
            string[] tags = suchbegriffe.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
            if (tags.Length < 2)
            {
                tags = suchbegriffe.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (tags.Length < 2)
            {
                tags = suchbegriffe.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            }

            return tags.Where(s => !s.Contains("."))
                       .Where(s => !s.Contains(","))
                       .Select(CleanSuchbegriffe)
                       .Select(s => s.Trim(AllowedChars))
                       .Select(s => s.Left(30))
                       .Where(s => !String.IsNullOrWhiteSpace(s))
                       .Distinct(StringComparer.CurrentCultureIgnoreCase)
                       .Take(13)
                       .ToArray();
        }

        /// <summary>
        /// Replaces each character that is not a letter, digit or in AllowedChars with '-', so
        /// "A/B" becomes "A-B". Null gives an empty string.
        /// </summary>
        private static string CleanSuchbegriffe(string dirtySuchbegriffe)
        {
            string result = String.Empty;
            if (dirtySuchbegriffe == null)
            {
                return result;
            }

            foreach (char c in dirtySuchbegriffe)
            {
                if (Char.IsLetterOrDigit(c) || Array.IndexOf(AllowedChars, c) > -1)
                {
                    result += c;
                }
                else
                {
                    result += "-";
                }
            }

            return result;
        }

        /// <summary>
        /// Comma-separated materials attribute, trimmed of AllowedChars at the ends, with blanks
        /// and case-insensitive duplicates removed. No attribute gives an empty array.
        /// </summary>
        private static string[] GetMaterials(Artikel artikel)
        {
            return artikel.FindAttribute("materials")?
                          .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                          .Select(s => s.Trim(AllowedChars))
                          .Where(s => !String.IsNullOrWhiteSpace(s))
                          .Distinct(StringComparer.CurrentCultureIgnoreCase)
                          .ToArray()
                   ?? new string[0];
        }

        /// <summary>
        /// Comma-separated style attribute with case-insensitive duplicates removed. Pieces are not
        /// trimmed, so "boho, modern" yields "boho" and " modern".
        /// </summary>
        private static string[] GetStyle(Artikel artikel)
        {
            return artikel.FindAttribute("style")?
                          .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                          .Distinct(StringComparer.CurrentCultureIgnoreCase)
                          .ToArray()
                   ?? new string[0];
        }

        /// <summary>
        /// Two arrays count as equal when AreBothNullOrEmpty or IsDistinctEqual holds under the
        /// comparer; SetArtikel passes OrdinalIgnoreCase.
        /// </summary>
        private static bool IsArrayEqualish<T>(T[] first, T[] second, IEqualityComparer<T> comparer)
        where T : class
        {
            return first.AreBothNullOrEmpty(second)
                   || first.IsDistinctEqual(second, comparer);
        }

        /// <summary>
        /// True when some product already holds this pair of value ids, in either property order.
        /// Each product must have at least two property values, and its first must belong to one of
        /// the two tracked properties, or an exception is thrown. A null value_ids never matches.
        /// </summary>
        private static bool FindVaKoValuesInProducts(List<ListingProduct> products, PropIdValues first, PropIdValues second, long firstPossibleValue, long secondPossibleValue)
        {
            if (products == null)
            {
                throw new ArgumentNullException(nameof(products));
            }

            foreach (ListingProduct product in products)
            {
                if (product.property_values[0].property_id == first.PropertyId)
                {
                    if (product.property_values[0].value_ids?[0] == firstPossibleValue
                        && product.property_values[1].value_ids?[0] == secondPossibleValue)
                    {
                        return true;
                    }
                }
                else if (product.property_values[0].property_id == second.PropertyId)
                {
                    if (product.property_values[1].value_ids?[0] == firstPossibleValue
                        && product.property_values[0].value_ids?[0] == secondPossibleValue)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentNullException("property_id");
                }
            }

            return false;
        }

        /// <summary>
        /// The same test, by value text instead of value id.
        /// </summary>
        private static bool FindVaKoValuesInProducts(List<ListingProduct> products, PropIdValues first, PropIdValues second, string firstPossibleValue, string secondPossibleValue)
        {
            if (products == null)
            {
                throw new ArgumentNullException(nameof(products));
            }

            foreach (ListingProduct product in products)
            {
                if (product.property_values[0].property_id == first.PropertyId)
                {
                    if (product.property_values[0].values[0] == firstPossibleValue
                        && product.property_values[1].values[0] == secondPossibleValue)
                    {
                        return true;
                    }
                }
                else if (product.property_values[0].property_id == second.PropertyId)
                {
                    if (product.property_values[1].values[0] == firstPossibleValue
                        && product.property_values[0].values[0] == secondPossibleValue)
                    {
                        return true;
                    }
                }
                else
                {
                    throw new ArgumentNullException("property_id");
                }
            }

            return false;
        }

        /// <summary>
        /// Builds disabled placeholder products for every value combination of the two properties
        /// that no product covers. Values with a known value id are deduplicated by id and combined
        /// only with id values of the other property; values without one are combined by text. A
        /// property with no ids at all contributes all its values as text. Example: ids {1,2} and
        /// {10,11} with products (1,10) and (2,11) add (1,11) and (2,10).
        /// </summary>
        private static List<ListingProduct> MakeDummyListingProducts(List<ListingProduct> products, PropIdValues first,
            PropIdValues second)
        {
            List<ListingProduct> dummyListingProducts = new List<ListingProduct>();

            List<string> firstUniquePossibleValues = new List<string>();
            List<long> firstUniqueLookUpIds = new List<long>();
            if (first.LookUpId.Count > 0)
            {
                foreach (string firstPossibleValue in first.PossibleValues)
                {
                    if (!first.LookUpId.ContainsKey(firstPossibleValue))
                    {
                        if (!firstUniquePossibleValues.Contains(firstPossibleValue))
                        {
                            firstUniquePossibleValues.Add(firstPossibleValue);
                        }
                    }
                    else
                    {
                        if (!firstUniqueLookUpIds.Contains(first.LookUpId[firstPossibleValue]))
                        {
                            firstUniqueLookUpIds.Add(first.LookUpId[firstPossibleValue]);
                        }
                    }
                }
            }
            else
            {
                firstUniquePossibleValues = first.PossibleValues;
            }

            List<String> secondUniquePossibleValues = new List<String>();
            List<long> secondUniqueLookUpIds = new List<long>();
            if (second.LookUpId.Count > 0)
            {
                foreach (string secondPossibleValue in second.PossibleValues)
                {
                    if (!second.LookUpId.ContainsKey(secondPossibleValue))
                    {
                        if (!secondUniquePossibleValues.Contains(secondPossibleValue))
                        {
                            secondUniquePossibleValues.Add(secondPossibleValue);
                        }
                    }
                    else
                    {
                        if (!secondUniqueLookUpIds.Contains(second.LookUpId[secondPossibleValue]))
                        {
                            secondUniqueLookUpIds.Add(second.LookUpId[secondPossibleValue]);
                        }
                    }
                }
            }
            else
            {
                secondUniquePossibleValues = second.PossibleValues;
            }

            foreach (long firstLookUpId in firstUniqueLookUpIds)
            {
                foreach (long secondLookUpId in secondUniqueLookUpIds)
                {
                    if (!FindVaKoValuesInProducts(products, first, second, firstLookUpId, secondLookUpId))
                    {
                        ListingProduct dummyListingProduct = MakeDummyListingProduct(first, firstLookUpId, second, secondLookUpId);
                        dummyListingProducts.Add(dummyListingProduct);
                    }
                }
            }

            foreach (string firstPossibleValue in firstUniquePossibleValues)
            {
                foreach (var secondPossibleValue in secondUniquePossibleValues)
                {
                    if (!FindVaKoValuesInProducts(products, first, second, firstPossibleValue, secondPossibleValue))
                    {
                        ListingProduct dummyListingProduct = MakeDummyListingProduct(first, firstPossibleValue, second, secondPossibleValue);
                        dummyListingProducts.Add(dummyListingProduct);
                    }
                }
            }
            return dummyListingProducts;
        }

        /// <summary>
        /// Placeholder identified only by value ids, with a disabled offering of quantity 0 and
        /// price 0.
        /// </summary>
        private static ListingProduct MakeDummyListingProduct(PropIdValues first, long firstPossibleValue,
            PropIdValues second, long secondPossibleValue)
        {
            PropertyValue propertyValue_1 = new PropertyValue
            {
                property_id = first.PropertyId,
                value_ids = new long[] { firstPossibleValue }
            };

            PropertyValue propertyValue_2 = new PropertyValue
            {
                property_id = second.PropertyId,
                value_ids = new long[] { secondPossibleValue }
            };

            return new ListingProduct
            {
                is_deleted = false,
                offerings = new ListingOffering[]
                 {
                    new ListingOffering { is_enabled = false, is_deleted = false, quantity = 0, price = 0F }
                 },
                property_values = new PropertyValue[] { propertyValue_1, propertyValue_2 }
            };
        }

        /// <summary>
        /// Placeholder carrying the value texts, plus their ids where LookUpId knows them, with the
        /// same disabled zero offering.
        /// </summary>
        private static ListingProduct MakeDummyListingProduct(PropIdValues first, string firstPossibleValue,
            PropIdValues second, string secondPossibleValue)
        {
            PropertyValue propertyValue_1 = new PropertyValue
            {
                property_id = first.PropertyId,
                values = new string[] { firstPossibleValue }
            };
            if (first.LookUpId.ContainsKey(firstPossibleValue))
            {
                propertyValue_1.value_ids = new long[] { first.LookUpId[firstPossibleValue] };
            }

            PropertyValue propertyValue_2 = new PropertyValue
            {
                property_id = second.PropertyId,
                values = new string[] { secondPossibleValue }
            };
            if (second.LookUpId.ContainsKey(secondPossibleValue))
            {
                propertyValue_2.value_ids = new long[] { second.LookUpId[secondPossibleValue] };
            }

            return new ListingProduct
            {
                is_deleted = false,
                offerings = new ListingOffering[]
                 {
                    new ListingOffering { is_enabled = false, is_deleted = false, quantity = 0, price = 0F }
                 },
                property_values = new PropertyValue[] { propertyValue_1, propertyValue_2 }
            };
        }

        /// <summary>
        /// Turns one variant into an Etsy product with one property value per mapped property. A
        /// dimension property with scales sends a value ending in cm, mm or m, or naming the unit,
        /// as a bare number plus scale when exactly one number is found. Otherwise an exact
        /// possible-value name gives its id, and failing that the text is sent as is. A variant
        /// lacking the property gets an entry without values.
        /// </summary>
        private static ListingProduct VaKoToListingProduct(VakoArtikel vakoArtikel, Dictionary<string, TaxonomyNodeProperty> dictVaKoEigenschaften,
            PropIdValues first, PropIdValues second)
        {
            ListingProduct ret = new ListingProduct
            {
                is_deleted = false,
                sku = vakoArtikel.ArtikelNummer
            };

            List<PropertyValue> propertyValues = new List<PropertyValue>();
            foreach (var kvp in dictVaKoEigenschaften)
            {
                PropertyValue propertyValue = new PropertyValue
                {
                    property_id = kvp.Value.property_id,
                    property_name = kvp.Value.display_name,
                };
                WertEigenschaft vakoWert =
                    vakoArtikel.Eigenschaften.Find(e => e.Name == kvp.Key);
                if (vakoWert != null)
                {
                    string value = vakoWert.Wert.Wert;
                    if (kvp.Value.scales.Count > 0 && _masseinheitsAttribute.Contains(kvp.Value.display_name, StringComparer.CurrentCultureIgnoreCase))
                    {
                        TaxonomyPropertyScale foundScale = null;
                        // Zentimeter and Millimeter are tested before Meter, because both contain
                        // "Meter". Example: "12,5 cm" on Breite with a Zentimeter scale sends
                        // "12,5" with that scale.
                        if (value.EndsWith(" cm") || value.Contains("Zentimeter"))
                        {
                            foundScale = kvp.Value.scales.Find(s => s.display_name == "Zentimeter");
                        }
                        else if (value.EndsWith(" mm") || value.Contains("Millimeter"))
                        {
                            foundScale = kvp.Value.scales.Find(s => s.display_name == "mm");
                        }
                        else if (value.EndsWith(" m") || value.Contains("Meter"))
                        {
                            foundScale = kvp.Value.scales.Find(s => s.display_name == "Meter");
                        }

                        if (foundScale != null)
                        {
                            MatchCollection mc = _numberRegex.Matches(value);
                            if (mc.Count == 1)
                            {
                                var values1 = new[] { mc[0].Value };
                                propertyValue.scale_name = foundScale.display_name;
                                propertyValue.scale_id = foundScale.scale_id;
                                propertyValue.values = values1;

                                propertyValues.Add(propertyValue);
                                continue;
                            }
                        }
                    }

                    if (kvp.Value.possible_values.Count > 0)
                    {
                        var possibleValue =
                            kvp.Value.possible_values.Find(v => v.name == value);
                        if (possibleValue != null)
                        {
                            propertyValue.value_ids = new long[] { possibleValue.value_id };
                            propertyValue.values = new string[] { possibleValue.name };
                            propertyValues.Add(propertyValue);
                            continue;
                        }
                    }

                    propertyValue.values = new[] { value };
                    propertyValues.Add(propertyValue);
                }
                else
                {
                    propertyValues.Add(propertyValue);
                }
            }

            ret.property_values = propertyValues.ToArray();

            float productPrice = (float)vakoArtikel.FinalPreis;
            int productQuantity = (int)vakoArtikel.Lagerbestand;
            if (productQuantity > 999)
            {
                productQuantity = 999;
            }
            // A variant is offered only with price and stock above zero. Others are sent disabled
            // but stay in the inventory.
            bool enabled = productPrice > 0 && productQuantity > 0;

            ret.offerings =
                new[]
                {
                    new ListingOffering
                    {
                        is_deleted = false,
                        is_enabled = enabled,
                        price = productPrice,
                        quantity = productQuantity
                    }
                };

            // Registers the product's values so the dummy combinations can be computed afterwards.
            PopulateFirstSecond(ret, first, second);

            return ret;
        }

        /// <summary>
        /// Tracks the first two property ids seen across products and the value texts of each, with
        /// value ids when present. The first property id met becomes first and the next becomes
        /// second; values of any further property are ignored. Only the first value of each
        /// property value is read.
        /// </summary>
        private static void PopulateFirstSecond(ListingProduct lp, PropIdValues first, PropIdValues second)
        {
            foreach (PropertyValue propertyValue in lp.property_values)
            {
                if (first.PropertyId == 0)
                {
                    first.PropertyId = propertyValue.property_id;
                }
                else if (second.PropertyId == 0)
                {
                    second.PropertyId = propertyValue.property_id;
                }

                if (first.PropertyId == propertyValue.property_id)
                {
                    if (!first.PossibleValues.Contains(propertyValue.values[0]))
                    {
                        first.PossibleValues.Add(propertyValue.values[0]);

                        // Ids are added only for new texts, so LookUpId never receives the same
                        // key twice.
                        if (propertyValue.value_ids?.Length > 0)
                        {
                            first.LookUpId.Add(propertyValue.values[0], propertyValue.value_ids[0]);
                        }
                    }
                }
                else if (second.PropertyId == propertyValue.property_id)
                {
                    if (!second.PossibleValues.Contains(propertyValue.values[0]))
                    {
                        second.PossibleValues.Add(propertyValue.values[0]);
                        if (propertyValue.value_ids?.Length > 0)
                        {
                            second.LookUpId.Add(propertyValue.values[0], propertyValue.value_ids[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one attribute and returns whether the caller can stop trying other sources. For a
        /// dimension property with a found scale and exactly one number, the number is sent with
        /// that scale and an error returns false; with no matching unit nothing is sent, but true
        /// is returned. For other properties, an exact possible-value name is sent by id; if it is
        /// absent or that call fails, the text is sent, and an error returns false.
        /// </summary>
        private bool UpdateAttribute(long listingId, TaxonomyNodeProperty property, string val)
        {
            if (_masseinheitsAttribute.Contains(property.display_name, StringComparer.CurrentCultureIgnoreCase) && property.scales.Count > 0)
            {
                TaxonomyPropertyScale foundScale = null;
                if (val.EndsWith(" cm") || val.Contains("Zentimeter"))
                {
                    foundScale = property.scales.Find(s => s.display_name == "Zentimeter");
                }
                else if (val.EndsWith(" mm") || val.Contains("Millimeter"))
                {
                    foundScale = property.scales.Find(s => s.display_name == "mm");
                }
                else if (val.EndsWith(" m") || val.Contains("Meter"))
                {
                    foundScale = property.scales.Find(s => s.display_name == "Meter");
                }

                if (foundScale != null)
                {
                    MatchCollection mc = _numberRegex.Matches(val);
                    if (mc.Count == 1)
                    {
                        var values1 = new[] { mc[0].Value };

                        var result =
                            Etsy.Models.PropertyValue.UpdateAttribute(this, listingId, property.property_id, null, values1, foundScale.scale_id);
                        if (result.Item1 != null)
                        {
                            Log.Warning("UpdateAttribute failed " + result.Item1, shop: Shop);
                            return false;
                        }
                    }
                }
                else
                {
                    Log.Warning("UpdateAttribute Could not find Scale from val " + val, shop: Shop);
                    return true;
                }

                // Also reached when a scale was found but the value held zero or several numbers;
                // nothing was sent in that case.
                return true;
            }

            TaxonomyPropertyValue possibleValue = property.possible_values.Find(p => p.name == val);
            if (possibleValue != null)
            {
                long[] value_ids = { possibleValue.value_id };

                var result =
                    Models.PropertyValue.UpdateAttribute(this, listingId, property.property_id, value_ids, null);
                if (result.Item1 == null)
                {
                    return true;
                }
            }

            var values = new[] { val };
            var resultAttribute =
                Models.PropertyValue.UpdateAttribute(this, listingId, property.property_id, null, values);
            if (resultAttribute.Item1 != null)
            {
                Log.Warning("UpdateAttribute failed " + resultAttribute.Item1, shop: Shop);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a single value with a scale; errors are only logged.
        /// </summary>
        private void UpdateAttribute(long listingId, long propertyId, string val, long scaleId)
        {
            string[] values = { val };

            var result =
                Models.PropertyValue.UpdateAttribute(this, listingId, propertyId, null, values, scaleId);
            if (result.Item1 != null)
            {
                Log.Warning("UpdateAttribute failed " + result.Item1, shop: Shop);
            }
        }

        /// <summary>
        /// Fills the length property from the base price's unit and volume. cm maps to Zentimeter,
        /// mm to mm, dm to Zentimeter times 10, m to Meter and yard to Yard; other units write
        /// nothing. Example: 2.5 dm becomes "25.00" Zentimeter. Only the property whose internal
        /// name is Länge is touched.
        /// </summary>
        private void UpdateAttributLaenge(long listingId, Grundpreis grundpreis, TaxonomyNodeProperty property, PropertyValue oldValue = null)
        {
            if (property == null)
            {
                return;
            }

            if (property.name != "Länge")
            {
                return;
            }

            if (grundpreis == null)
            {
                return;
            }

            switch (grundpreis.Unit)
            {
                case Unit.Zentimeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Zentimeter", 1);
                    break;
                case Unit.Millimeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "mm", 1);
                    break;
                case Unit.Dezimeter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Zentimeter", 10);
                    break;
                case Unit.Meter:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Meter", 1);
                    break;
                case Unit.Yard:
                    UpdateAttributMasseinheit(listingId, property, oldValue, grundpreis.Volume, "Yard", 1);
                    break;
            }
        }

        /// <summary>
        /// Formats factor times volume with two decimals in invariant culture, so 1.5 becomes
        /// "1.50". Nothing is sent when the scale is missing, or when the stored value already has
        /// this scale and text.
        /// </summary>
        private void UpdateAttributMasseinheit(long listingId, TaxonomyNodeProperty property, PropertyValue oldValue, double volume, string scaleDisplayName, int faktor = 1)
        {
            if (property == null)
            {
                return;
            }

            long propertyId = property.property_id;
            var scale =
                property.scales.Find(s => s.display_name == scaleDisplayName);
            if (scale == null)
            {
                return;
            }

            long scaleId = scale.scale_id;
            string volumeString = (faktor * volume).ToString("0.00", CultureInfo.InvariantCulture);

            //do not update
            if (oldValue != null)
            {
                if (oldValue.scale_id != null
                    && oldValue.scale_id == scaleId
                    && oldValue.values.Contains(volumeString))
                {
                    return;
                }
            }

            //update
            UpdateAttribute(listingId, propertyId, volumeString, scaleId);
        }

        /// <summary>
        /// Pairs each language's name with its description, and only languages with both get a
        /// translation. The base-price prefix passed from AddArtikel precedes each translated
        /// title. Sprache codes without their own case map to German, and the results of the create
        /// calls are not checked.
        /// </summary>
        private void AddTranslations(long listingId, Artikel artikel, string grundPreisPrefix)
        {
            //Translation
            Dictionary<Sprache, Tuple<string, string>> uebersetzungen = new Dictionary<Sprache, Tuple<string, string>>();
            foreach (var kvp in artikel.Bezeichnungen.Where(v => v.Value.HasContent()))
            {
                uebersetzungen[kvp.Key] = new Tuple<string, string>(kvp.Value, "");
            }
            foreach (var kvp in artikel.Beschreibungen.Where(v => v.Value.HasContent() && uebersetzungen.ContainsKey(v.Key)))
            {
                uebersetzungen[kvp.Key] = new Tuple<string, string>(uebersetzungen[kvp.Key].Item1, kvp.Value);
            }

            foreach (var kvp in uebersetzungen)
            {
                //Bezeichnung et Beschreibung
                language lang = GetLangurageFromSprache(kvp.Key);
                if (lang != language.none && kvp.Value.Item1.HasContent() && kvp.Value.Item2.HasContent())
                {
                    ListingTranslation.CreateListingTranslation(this, listingId, lang,
                        grundPreisPrefix + kvp.Value.Item1, kvp.Value.Item2);
                }
            }
        }

        /// <summary>
        /// Same pairing as AddTranslations, but the translations are updated rather than created.
        /// The base-price prefix is rebuilt in EUR for each language, so every translated title
        /// gets the same prefix.
        /// </summary>
        private void UpdateTranslations(long listingId, Artikel artikel)
        {
            //Translation
            Dictionary<Sprache, Tuple<string, string>> uebersetzungen = new Dictionary<Sprache, Tuple<string, string>>();
            foreach (var kvp in artikel.Bezeichnungen.Where(v => v.Value.HasContent()))
            {
                uebersetzungen[kvp.Key] = new Tuple<string, string>(kvp.Value, "");
            }
            foreach (var kvp in artikel.Beschreibungen.Where(v => v.Value.HasContent() && uebersetzungen.ContainsKey(v.Key)))
            {
                uebersetzungen[kvp.Key] = new Tuple<string, string>(uebersetzungen[kvp.Key].Item1, kvp.Value);
            }

            foreach (var kvp in uebersetzungen)
            {
                //Bezeichnung et Beschreibung
                language lang = GetLangurageFromSprache(kvp.Key);
                if (lang != language.none && kvp.Value.Item1.HasContent() && kvp.Value.Item2.HasContent())
                {
                    string prefix = String.Empty;
                    if (artikel.Grundpreis != null)
                    {
                        prefix =
                            artikel.Grundpreis.GetCompleteString(artikel.FinalPreis, Waehrung.EUR) + " ";
                    }
                    ListingTranslation.UpdateListingTranslation(this, listingId, lang, prefix + kvp.Value.Item1,
                        kvp.Value.Item2);
                }
            }
        }


        /// <summary>
        /// Currency per Etsy language; language.none or any unlisted value throws.
        /// </summary>
        private Waehrung GetWaehrungFromLanguage(language ln)
        {
            switch (ln)
            {
                case language.de:
                    return Waehrung.EUR;
                case language.en:
                    return Waehrung.GBP;
                case language.en_Us:
                    return Waehrung.USD;
                case language.es:
                    return Waehrung.EUR;
                case language.fr:
                    return Waehrung.EUR;
                case language.it:
                    return Waehrung.EUR;
                case language.ja:
                    return Waehrung.YEN;
                case language.nl:
                    return Waehrung.EUR;
                case language.pl:
                    return Waehrung.EUR;
                case language.pt:
                    return Waehrung.EUR;
                case language.ru:
                    return Waehrung.RUBEL;
                default:
                    throw new ArgumentOutOfRangeException(nameof(ln), ln, null);
            }
        }

        /// <summary>
        /// Maps a Sprache by its two-letter ISO code; any other code falls back to German.
        /// </summary>
        private static language GetLangurageFromSprache(Sprache sprache)
        {
            switch (sprache.Iso2)
            {
                case "de":
                    return language.de;
                case "en":
                    return language.en;
                case "es":
                    return language.es;
                case "fr":
                    return language.fr;
                case "it":
                    return language.it;
                case "ja":
                    return language.ja;
                case "nl":
                    return language.nl;
                case "pl":
                    return language.pl;
                case "pt":
                    return language.pt;
                case "ru":
                    return language.ru;
                default:
                    return language.de;
            }
        }

        /// <summary>
        /// Returns the variants eligible for Etsy: those with a positive WawiId and, when
        /// ShopInsteadOfTrigger is set, assigned to that shop. An empty shop list is loaded from
        /// wawi first, and load failures are logged. A variant whose Shops is null is kept without
        /// that test. A non-variation or null article gives an empty list.
        /// </summary>
        private List<VakoArtikel> GetVakoArtikels(Artikel artikel)
        {
            List<VakoArtikel> ret = new List<VakoArtikel>();

            long shopInsteadOfTrigger = Settings.ShopInsteadOfTrigger;

            if (artikel != null && artikel.IsVako)
            {
                foreach (VakoArtikel vakoArtikel in
                    artikel.VakoArtikel.FindAll(v => v.WawiId > 0))
                {
                    if (shopInsteadOfTrigger > 0 && vakoArtikel.Shops != null)
                    {
                        try
                        {
                            if (vakoArtikel.Shops.Count == 0)
                            {
                                vakoArtikel.Shops = TArtikelShop.GetShops(wawi, vakoArtikel);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, shop: Shop);
                        }

                        if (vakoArtikel.Shops.All(shop => shop.WawiId != shopInsteadOfTrigger))
                        {
                            continue;
                        }
                    }

                    ret.Add(vakoArtikel);
                }
            }

            return ret;
        }

        #endregion
    }
}
