/*
 * Reads the service parameters in two steps. CoreParameterFile holds what parameters.json gave,
 * with every entry nullable so a missing entry can be told apart from zero. CoreParameter takes
 * the file's value where there is one and a default otherwise, and it also accepts a null file.
 * Its indexer looks up a marketplace's per-task article counts and falls back to Default for
 * marketplaces not listed.
 */
using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Common
{
    /// <summary>
    /// The content of parameters.json beside a service: every value may be left out.
    /// </summary>
    public class CoreParameterFile
    {
        /// <summary>
        /// Interval values are taken later without conversion, so they are read as milliseconds.
        /// </summary>
        public int? LizenzIntervall { get; set; }
        public int? QuickPrioIntervall { get; set; }
        public int? QuickIntervall { get; set; }
        public int? DetectCacheIntervall { get; set; }
        public int? DetectDeletionsIntervall { get; set; }
        public int? DetectUntrackedIntervall { get; set; }
        public int? ServicesRestartIntervall { get; set; }
        public int? ClearOldEntriesIntervall { get; set; }
        public int? WawiShopDeactivationIntervall { get; set; }
        public int? WawiShopReactivationIntervall { get; set; }
        public int? EANPortalUploadIntervall { get; set; }
        public int? BestellungenIntervall { get; set; }
        public bool? SlaveCore { get; set; }
        public bool? Dump { get; set; }
        public int? MinThreadCount { get; set; }
        public int? MaxThreadCount { get; set; }
        public MarketplaceParameter Default { get; set; }
        /// <summary>
        /// Keyed by marketplace; only the listed marketplaces differ from Default.
        /// </summary>
        public Dictionary<Marketplaces, MarketplaceParameter> Marketplaces { get; set; }
    }

    /// <summary>
    /// How many articles one sync task of a marketplace takes on.
    /// </summary>
    public class MarketplaceParameter
    {
        /// <summary>
        /// Apply where a MarketplaceParameter is created in code, as for the fallback Default
        /// below.
        /// </summary>
        public double QuickPrioArtikelPerTask { get; set; } = 250;
        public double QuickArtikelPerTask { get; set; } = 500;
        public double LazyArtikelPerTask { get; set; } = 1000;
    }

    /// <summary>
    /// The services' intervals (milliseconds) and limits: the parameter file's values, defaults for
    /// the rest.
    /// </summary>
    public class CoreParameter
    {
        public int LizenzIntervall { get; }
        public int QuickPrioIntervall { get; }
        public int QuickIntervall { get; }
        public int DetectCacheIntervall { get; }
        public int DetectDeletionsIntervall { get; }
        public int DetectUntrackedIntervall { get; }
        public int ServicesRestartIntervall { get; }
        public int ClearOldEntriesIntervall { get; }
        public int WawiShopDeactivationIntervall { get; }
        public int WawiShopReactivationIntervall { get; }
        public int EANPortalUploadIntervall { get; }
        public int BestellungenIntervall { get; }
        public bool SlaveCore { get; }
        public bool Dump { get; }
        public int MinThreadCount { get; }
        public int MaxThreadCount { get; }
        public MarketplaceParameter Default { get; }
        public Dictionary<Marketplaces, MarketplaceParameter> Marketplaces { get; }

        /// <summary>
        /// A null file gives every default.
        /// </summary>
        public CoreParameter(CoreParameterFile file)
        {
            file = file ?? new CoreParameterFile();
            // A value from the file is used unchanged as milliseconds: 30000 means 30 seconds,
            // while the default Minutes(60) is 3,600,000.
            LizenzIntervall = file.LizenzIntervall ?? Minutes(60);
            QuickPrioIntervall = file.QuickPrioIntervall ?? Minutes(1);
            QuickIntervall = file.QuickIntervall ?? Minutes(5);
            DetectCacheIntervall = file.DetectCacheIntervall ?? Minutes(2);
            DetectDeletionsIntervall = file.DetectDeletionsIntervall ?? Minutes(5);
            DetectUntrackedIntervall = file.DetectUntrackedIntervall ?? Minutes(60);
            // 24 * 60 minutes is one day: 86,400,000 ms, still well inside int.
            ServicesRestartIntervall = file.ServicesRestartIntervall ?? Minutes(24 * 60);
            ClearOldEntriesIntervall = file.ClearOldEntriesIntervall ?? Minutes(60);
            WawiShopDeactivationIntervall = file.WawiShopDeactivationIntervall ?? Minutes(15);
            WawiShopReactivationIntervall = file.WawiShopReactivationIntervall ?? Minutes(15);
            EANPortalUploadIntervall = file.EANPortalUploadIntervall ?? Minutes(24 * 60);
            BestellungenIntervall = file.BestellungenIntervall ?? Minutes(5);
            // Both flags are off unless the file turns them on.
            SlaveCore = file.SlaveCore ?? false;
            Dump = file.Dump ?? false;
            // Without file values, between 2 and 16 threads.
            MinThreadCount = file.MinThreadCount ?? 2;
            MaxThreadCount = file.MaxThreadCount ?? 16;
            // A Default given in the file replaces the whole default object.
            Default = file.Default ?? new MarketplaceParameter();
            // After this line Marketplaces is never null, so the indexer can call TryGetValue
            // directly.
            Marketplaces = file.Marketplaces ?? new Dictionary<Marketplaces, MarketplaceParameter>();
        }

        public MarketplaceParameter this[Marketplaces marketplace]
        {
            get
            {
                MarketplaceParameter parameter;
                // A marketplace missing from the dictionary gets Default, for example 250, 500 and
                // 1000 articles per task when the file set nothing.
                return Marketplaces.TryGetValue(marketplace, out parameter) ? parameter : Default;
            }
        }

        public static int Minutes(int minutes)
        {
            // int arithmetic: from 35,792 minutes upward the product passes int.MaxValue and does
            // not fit.
            return minutes * 60 * 1000;
        }
    }
}
