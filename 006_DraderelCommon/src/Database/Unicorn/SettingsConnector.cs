/*
 * Caches settings objects in static, process-wide state, with one cache for each scope:
 * application, marketplace, shop, article and category. A load returns the cached object if there
 * is one; otherwise it builds a settings object from the rows that the matching UEinstellungen
 * GetMappings call returns. Application settings live in a single field guarded by a lock, and the
 * other scopes use concurrent dictionaries of lazily built values. A save writes the mappings to
 * the database and leaves the cache holding the saved object, so later loads in this process skip
 * the database until that entry is cleared.
 */
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using System;
using System.Collections.Concurrent;

namespace Draderel.Common.Database.Unicorn
{
    public static class SettingsConnector
    {
        static readonly object appSettingsLocker = new object();
        /// <summary>
        /// Values are Lazy, so GetOrAdd only stores a wrapper and the database read runs on the
        /// first Value access. With PublicationOnly, threads racing on a new entry may each run the
        /// factory, and the first result to finish is the one kept.
        /// </summary>
        static readonly ConcurrentDictionary<Marketplaces, Lazy<MarketplaceSettings>> marketplaceSettingsCacheConcurrent = new ConcurrentDictionary<Marketplaces, Lazy<MarketplaceSettings>>();
        static readonly ConcurrentDictionary<long, Lazy<ShopSettings>> shopSettingsCacheConcurrent = new ConcurrentDictionary<long, Lazy<ShopSettings>>();
        static readonly ConcurrentDictionary<string, Lazy<ArtikelSettings>> artikelSettingsCacheConcurrent = new ConcurrentDictionary<string, Lazy<ArtikelSettings>>();
        static readonly ConcurrentDictionary<string, Lazy<KategorieSettings>> kategorieSettingsCacheConcurrent = new ConcurrentDictionary<string, Lazy<KategorieSettings>>();
        /// <summary>
        /// Null means not loaded. It is set by LoadSettings and by both application saves, and
        /// cleared by RefreshAppSettingsCache.
        /// </summary>
        static ApplicationSettings appSettingsCache;

        /// <summary>
        /// Once the field is filled, the cached object is returned for any connector passed in, so
        /// the argument only matters on the first load after a refresh.
        /// </summary>
        public static ApplicationSettings LoadSettings(DatabaseConnector unicorn)
        {
            lock (appSettingsLocker)
            {
                if (appSettingsCache != null)
                {
                    return appSettingsCache;
                }

                var settings = new ApplicationSettings();
                settings.SetData(UEinstellungen.GetMappings(unicorn));
                appSettingsCache = settings;
                return appSettingsCache;
            }
        }

        /// <summary>
        /// Forgets the application settings held in memory, so the next load reads the database.
        /// </summary>
        public static void RefreshAppSettingsCache()
        {
            lock (appSettingsLocker)
            {
                appSettingsCache = null;
            }
        }

        /// <summary>
        /// The cache is keyed by marketplace alone. When an entry already exists, GetOrAdd discards
        /// the new Lazy unread, so no query runs.
        /// </summary>
        public static MarketplaceSettings LoadSettings(DatabaseConnector unicorn, Marketplaces marketplace)
        {
            var lazy = new Lazy<MarketplaceSettings>(() =>
            {
                var settings = new MarketplaceSettings();
                settings.SetData(UEinstellungenMarketplace.GetMappings(unicorn, marketplace));
                return settings;
            }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

            return (marketplaceSettingsCacheConcurrent.GetOrAdd(marketplace, lazy) ?? lazy).Value;
        }

        public static ShopSettings LoadSettings(DatabaseConnector unicorn, UShop shop)
        {
            var lazy = new Lazy<ShopSettings>(() =>
            {
                var settings = new ShopSettings();
                settings.SetData(UEinstellungenShop.GetMappings(unicorn, shop));
                return settings;
            }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

            // The key is shop.Id only, so two shop objects with the same Id share one cached
            // result.
            return (shopSettingsCacheConcurrent.GetOrAdd(shop.Id, lazy) ?? lazy).Value;
        }

        public static ArtikelSettings LoadSettings(DatabaseConnector unicorn, UShop shop, Artikel artikel, bool fresh = false)
        {
            // For shop 3 and WawiId 42 the key is "shop.Id: 3 - artikel.WawiId: 42". SaveSettings
            // builds the same text, and the two must stay in step or saves stop replacing cached
            // loads.
            var key = $"shop.Id: {shop.Id} - artikel.WawiId: {artikel.WawiId}";
            // fresh: read from the database, not this process's cache (another process, the
            // configuration program, saves them).
            if (fresh)
                artikelSettingsCacheConcurrent.TryRemove(key, out _);
            var lazy = new Lazy<ArtikelSettings>(() =>
            {
                var settings = new ArtikelSettings();

                // A VakoArtikel with a parent takes the parent's mappings when the parent has at
                // least one. If the parent's mappings are empty or null, the article's own
                // mappings are used.
                if (artikel is VakoArtikel && artikel.Parent != null)
                {
                    var inherit = UEinstellungenArtikel.GetMappings(unicorn, shop, artikel.Parent);
                    if (inherit != null && inherit.Count > 0)
                    {
                        settings.SetData(inherit);
                    }
                    else
                    {
                        var inherMapping = UEinstellungenArtikel.GetMappings(unicorn, shop, artikel);
                        settings.SetData(inherMapping);
                    }
                }
                else
                {
                    settings.SetData(UEinstellungenArtikel.GetMappings(unicorn, shop, artikel));
                }

                return settings;
            }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

            return (artikelSettingsCacheConcurrent.GetOrAdd(key, lazy) ?? lazy).Value;
        }

        public static KategorieSettings LoadSettings(DatabaseConnector unicorn, UShop shop, Interface.Kategorie kategorie)
        {
            // Categories use the same key pattern with kategorie.WawiId, but in their own
            // dictionary, so an article and a category with equal ids do not collide.
            var key = $"shop.Id: {shop.Id} - kategorie.WawiId: {kategorie.WawiId}";
            var lazy = new Lazy<KategorieSettings>(() =>
            {
                var settings = new KategorieSettings();
                settings.SetData(UEinstellungenKategorie.GetMappings(unicorn, shop, kategorie));
                return settings;
            }, System.Threading.LazyThreadSafetyMode.PublicationOnly);

            return (kategorieSettingsCacheConcurrent.GetOrAdd(key, lazy) ?? lazy).Value;
        }

        /// <summary>
        /// Differs from SaveSettingsWithoutDelete only in passing true as the fourth argument of
        /// UEinstellungen.SetMappings. The cache is replaced before the write and inside the lock,
        /// so a LoadSettings call waiting on the lock returns the new object.
        /// </summary>
        public static void SaveSettings(DatabaseConnector unicorn, string user, ApplicationSettings settings, bool forceRefresh = false)
        {
            lock (appSettingsLocker)
            {
                ExceptionUtils.DoCatched(() => appSettingsCache = settings);
                UEinstellungen.SetMappings(unicorn, user, settings.GetData(), true, forceRefresh);
            }
        }

        public static void SaveSettingsWithoutDelete(DatabaseConnector unicorn, string user, ApplicationSettings settings, bool forceRefresh = false)
        {
            lock (appSettingsLocker)
            {
                ExceptionUtils.DoCatched(() => appSettingsCache = settings);
                UEinstellungen.SetMappings(unicorn, user, settings.GetData(), false, forceRefresh);
            }
        }

        public static void SaveSettings(DatabaseConnector unicorn, string user, Marketplaces marketplace, MarketplaceSettings settings, bool forceRefresh = false)
        {
            // The entry is dropped first so readers during the write reload from the database,
            // then the saved object is cached, replacing any value a reader put back in the
            // meantime.
            marketplaceSettingsCacheConcurrent.TryRemove(marketplace, out _);
            // If SetMappings throws, the entry stays removed, and the next load reads the database
            // instead of using the unsaved object.
            UEinstellungenMarketplace.SetMappings(unicorn, user, marketplace, settings.GetData(), forceRefresh);
            marketplaceSettingsCacheConcurrent[marketplace] = new Lazy<MarketplaceSettings>(() => { return settings; }, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, ShopSettings settings, bool forceRefresh = false)
        {
            shopSettingsCacheConcurrent.TryRemove(shop.Id, out _);
            UEinstellungenShop.SetMappings(unicorn, user, shop, settings.GetData(), true, forceRefresh);
            shopSettingsCacheConcurrent[shop.Id] = new Lazy<ShopSettings>(() => { return settings; }, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        /// <summary>
        /// Same steps as SaveSettings for a shop, but passing false instead of true to
        /// UEinstellungenShop.SetMappings.
        /// </summary>
        public static void SaveSettingsWithoutDelete(DatabaseConnector unicorn, string user, UShop shop, ShopSettings settings, bool forceRefresh = false)
        {
            shopSettingsCacheConcurrent.TryRemove(shop.Id, out _);
            UEinstellungenShop.SetMappings(unicorn, user, shop, settings.GetData(), false, forceRefresh);
            shopSettingsCacheConcurrent[shop.Id] = new Lazy<ShopSettings>(() => { return settings; }, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, Artikel artikel, ArtikelSettings settings, bool forceRefresh = false)
        {
            // Must match the key format in LoadSettings for articles, so that the saved object
            // replaces what a later load would find.
            var key = $"shop.Id: {shop.Id} - artikel.WawiId: {artikel.WawiId}";
            artikelSettingsCacheConcurrent.TryRemove(key, out _);
            UEinstellungenArtikel.SetMappings(unicorn, user, shop, artikel, settings.GetData(), forceRefresh);
            artikelSettingsCacheConcurrent[key] = new Lazy<ArtikelSettings>(() => { return settings; }, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, Interface.Kategorie kategorie, KategorieSettings settings, bool forceRefresh = false)
        {
            // The key text mirrors LoadSettings for categories.
            var key = $"shop.Id: {shop.Id} - kategorie.WawiId: {kategorie.WawiId}";
            kategorieSettingsCacheConcurrent.TryRemove(key, out _);
            UEinstellungenKategorie.SetMappings(unicorn, user, shop, kategorie, settings.GetData(), forceRefresh);
            kategorieSettingsCacheConcurrent[key] = new Lazy<KategorieSettings>(() => { return settings; }, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }
    }
}
