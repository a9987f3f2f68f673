/*
 * Declares an empty part of the partial CoreService class on ServiceExpander, and an enum of time
 * spans counted in milliseconds.
 */
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Licence = Draderel.Licence.Lic;
using Draderel.Common.Upload;

using Draderel.Addon;

using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;

using Draderel.Scheduler.Tasks;
using Draderel.Wawi;
using Draderel.Marketplace;
using Draderel.Wawi.JTL;

namespace Draderel.Core.Service
{
    public partial class CoreService : ServiceExpander
    {

    }

    enum TimeEnum
    {
        Second = 1000,
        Minute = 60 * Second,
        Hour = 60 * Minute,
        Day = 24 * Hour,
        /// <summary>
        /// 7 × 86,400,000 gives 604,800,000 ms, which still fits the default int range of the enum.
        /// </summary>
        Week = 7 * Day
    }
}
