using System;

namespace Draderel.Common
{
    /// <summary>
    /// Contents of parameters.json next to a service; every value is optional.
    /// </summary>
    public class CoreParameterFile
    {
        public int? LizenzIntervall { get; set; }

        public int? DetectDeletionsIntervall { get; set; }

        public int? DetectCacheIntervall { get; set; }

        public int? DetectUntrackedIntervall { get; set; }

        public int? ServicesRestartIntervall { get; set; }

        public int? EANPortalUploadIntervall { get; set; }

        public int? QuickIntervall { get; set; }

        public int? QuickPrioIntervall { get; set; }

        public int? ClearOldEntriesIntervall { get; set; }

        public int? WawiShopDeactivationIntervall { get; set; }

        public int? WawiShopReactivationIntervall { get; set; }

        public int? MinThreadCount { get; set; }

        public int? MaxThreadCount { get; set; }

        public bool? Dump { get; set; }

        public bool? SlaveCore { get; set; }
    }

    /// <summary>
    /// Timer intervals (milliseconds) and thread limits of the services: the values of the
    /// parameter file where given, else the defaults below.
    /// </summary>
    public class CoreParameter
    {
        public static int Minutes(int minutes) => (int)TimeSpan.FromMinutes(minutes).TotalMilliseconds;

        public CoreParameter(CoreParameterFile file)
        {
            file = file ?? new CoreParameterFile();
            LizenzIntervall = file.LizenzIntervall ?? Minutes(60);
            DetectDeletionsIntervall = file.DetectDeletionsIntervall ?? Minutes(60);
            DetectCacheIntervall = file.DetectCacheIntervall ?? Minutes(1);
            DetectUntrackedIntervall = file.DetectUntrackedIntervall ?? Minutes(60);
            ServicesRestartIntervall = file.ServicesRestartIntervall ?? Minutes(24 * 60);
            EANPortalUploadIntervall = file.EANPortalUploadIntervall ?? Minutes(60);
            QuickIntervall = file.QuickIntervall ?? Minutes(1);
            QuickPrioIntervall = file.QuickPrioIntervall ?? Minutes(1);
            ClearOldEntriesIntervall = file.ClearOldEntriesIntervall ?? Minutes(24 * 60);
            WawiShopDeactivationIntervall = file.WawiShopDeactivationIntervall ?? Minutes(5);
            WawiShopReactivationIntervall = file.WawiShopReactivationIntervall ?? Minutes(5);
            MinThreadCount = file.MinThreadCount ?? 1;
            MaxThreadCount = file.MaxThreadCount ?? Math.Max(2, Environment.ProcessorCount);
            Dump = file.Dump ?? false;
            SlaveCore = file.SlaveCore ?? false;
        }

        public int LizenzIntervall { get; }

        public int DetectDeletionsIntervall { get; }

        public int DetectCacheIntervall { get; }

        public int DetectUntrackedIntervall { get; }

        public int ServicesRestartIntervall { get; }

        public int EANPortalUploadIntervall { get; }

        public int QuickIntervall { get; }

        public int QuickPrioIntervall { get; }

        public int ClearOldEntriesIntervall { get; }

        public int WawiShopDeactivationIntervall { get; }

        public int WawiShopReactivationIntervall { get; }

        public int MinThreadCount { get; }

        public int MaxThreadCount { get; }

        public bool Dump { get; }

        public bool SlaveCore { get; }
    }
}
