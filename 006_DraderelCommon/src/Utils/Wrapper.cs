/*
 * Provides throttled CPU usage and free-memory figures, choosing on each refresh between
 * ProcessWMI and the OpenHardwareMonitor sensor averages. Both properties take the same path:
 * return the cached value if the last refresh is under four seconds old, load the
 * UseOpenHardwareMonitorInsteadOfWMI setting while it is still unknown, then read one source. They
 * keep separate locks and caches but share useOpenHardwareMonitor and tryAgain, so a failed sensor
 * read in one property also sends the other to WMI for the next two minutes.
 */
using System;

namespace Draderel.Common.Utils
{
    public static class Wrapper
    {

        #region Members

        private static readonly object cpuUsageLocker = new object();
        /// <summary>
        /// Starts a minute in the past so the first call falls outside the four-second window and
        /// does a real read.
        /// </summary>
        private static DateTime cpuLastCheck = DateTime.Now.AddMinutes(-1);
        private static float lastCpuUsage = 0;

        private static readonly object ramUsageLocker = new object();
        private static DateTime ramLastCheck = DateTime.Now.AddMinutes(-1);
        private static long lastRamUsage = 0;

        /// <summary>
        /// Null until the settings have been read; it stays null when loading fails or yields no
        /// settings, which keeps both properties on WMI and retries the load on every refresh.
        /// </summary>
        private static bool? useOpenHardwareMonitor { get; set; }

        /// <summary>
        /// Set two minutes ahead when a sensor read gives no usable value; while the flag is false
        /// and this lies in the future, WMI is used, and once it has passed the sensors are tried
        /// again. It stays null when the setting itself is false, so a configured false always
        /// means WMI.
        /// </summary>
        private static DateTime? tryAgain { get; set; }

        #endregion

        #region Methods & Public Static Fields

        public static float CpuUsage
        {
            get
            {
                lock (cpuUsageLocker)
                {
                    if (cpuLastCheck > DateTime.Now.AddSeconds(-4))
                    {
                        // 4 sec between the checks
                        return lastCpuUsage;
                    }
                    else
                    {
                        // The timestamp moves before reading, so even a slow or failing read holds
                        // further reads off for four seconds.
                        cpuLastCheck = DateTime.Now;
                        if (useOpenHardwareMonitor == null)
                        {
                            // Settings are fetched only while the flag is unknown, so once a value
                            // is loaded later refreshes skip the database.
                            ExceptionUtils.DoCatched(() =>
                            {
                                Common.Database.DatabaseConnector.DoWithUnicorn((Database.DatabaseConnector unicorn) =>
                                {
                                    Common.Settings.ApplicationSettings settings = Database.Unicorn.SettingsConnector.LoadSettings(unicorn);
                                    if (settings != null)
                                        useOpenHardwareMonitor = settings.UseOpenHardwareMonitorInsteadOfWMI;
                                });
                            }, false, Common.Logging.Log.LogLevel.Warning);
                        }
                        // Example: a flag of false from settings leaves tryAgain null, so WMI;
                        // false from a fallback with tryAgain still ahead also gives WMI; true, or
                        // false with tryAgain already past, goes on to the sensors.
                        if (useOpenHardwareMonitor == null || (useOpenHardwareMonitor == false && (tryAgain == null || tryAgain > DateTime.Now)))
                        {
                            // Fast execution time
                            lastCpuUsage = ProcessWMI.CpuUsage;
                            return lastCpuUsage;
                        }
                        // A 0 average means no positive CPU load sensor was found, so the sensor
                        // path is marked unusable for two minutes and this refresh uses WMI.
                        float openHardwareMonitor = OpenHardwareMonitor.CpuAverageLoad;
                        if (openHardwareMonitor > 0)
                        {
                            lastCpuUsage = openHardwareMonitor;
                            return lastCpuUsage;
                        }
                        else
                        {
                            useOpenHardwareMonitor = false;
                            tryAgain = DateTime.Now.AddMinutes(2);
                            // Fast execution time
                            lastCpuUsage = ProcessWMI.CpuUsage;
                            return lastCpuUsage;
                        }
                    }
                }

            }
        }

        public static long RamFreeMB
        {
            get
            {
                lock (ramUsageLocker)
                {
                    if (ramLastCheck > DateTime.Now.AddSeconds(-4))
                    {
                        // 4 sec between the checks
                        return lastRamUsage;
                    }
                    else
                    {
                        ramLastCheck = DateTime.Now;
                        if (useOpenHardwareMonitor == null)
                        {
                            ExceptionUtils.DoCatched(() =>
                            {
                                Common.Database.DatabaseConnector.DoWithUnicorn((Database.DatabaseConnector unicorn) =>
                                {
                                    Common.Settings.ApplicationSettings settings = Database.Unicorn.SettingsConnector.LoadSettings(unicorn);
                                    if (settings != null)
                                        useOpenHardwareMonitor = settings.UseOpenHardwareMonitorInsteadOfWMI;
                                });
                            }, false, Common.Logging.Log.LogLevel.Warning);
                        }
                        if (useOpenHardwareMonitor == null || (useOpenHardwareMonitor == false && (tryAgain == null || tryAgain > DateTime.Now)))
                        {
                            // Fast execution time
                            lastRamUsage = ProcessWMI.RamFreeMB;
                            return lastRamUsage;
                        }
                        long openHardwareMonitor = 0;
                        try
                        {
                            // Free memory is the total minus the loaded share: with 16000 MB total
                            // and an average load of 25, 16000 - 16000 * 0.25 gives 12000. Any
                            // exception leaves 0, which takes the WMI branch below.
                            openHardwareMonitor = Convert.ToInt64(ProcessUtils.RamCompleteMB - ProcessUtils.RamCompleteMB * (OpenHardwareMonitor.RamAverageLoad / 100));
                        }
                        catch
                        {
                        }
                        // Only a result of 0 or less switches to WMI; it also sets the shared flag
                        // and tryAgain, so CpuUsage falls back as well.
                        if (openHardwareMonitor > 0)
                        {
                            lastRamUsage = openHardwareMonitor;
                            return lastRamUsage;
                        }
                        else
                        {
                            useOpenHardwareMonitor = false;
                            tryAgain = DateTime.Now.AddMinutes(2);
                            // Fast execution time
                            lastRamUsage = ProcessWMI.RamFreeMB;
                            return lastRamUsage;
                        }
                    }
                }

            }
        }

        #endregion

    }
}
