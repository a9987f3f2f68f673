/*
 * Reads CPU load and free memory for throttling and diagnostics. Each property first asks the
 * management service and falls back to the Linux /proc files when that query throws or returns no
 * rows. ReadMemInfoKB is shared with ProcessUtils.RamCompleteMB.
 */
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// CPU load and free memory from the management service; where there is none (Mono) from
    /// /proc/stat and /proc/meminfo.
    /// </summary>
    public static class ProcessWMI
    {
        public static float CpuUsage
        {
            get
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher("SELECT LoadPercentage FROM Win32_Processor"))
                    {
                        // One LoadPercentage per processor; the result is their average.
                        var loads = searcher.Get().Cast<ManagementObject>().Select(mo => Convert.ToSingle(mo["LoadPercentage"])).ToList();
                        if (loads.Count > 0)
                        {
                            return loads.Average();
                        }
                    }
                }
                catch
                {
                    // no management service
                }

                // Two samples 250 ms apart give load = busy share of elapsed jiffies. If total
                // grows by 400 and idle by 300, the result is 100 × 100 / 400 = 25. Two failed
                // reads give zeros, so total is 0 and the result is 0.
                var first = ReadCpuTimes();
                Thread.Sleep(250);
                var second = ReadCpuTimes();
                long total = second[0] - first[0];
                return total <= 0 ? 0 : 100f * (total - (second[1] - first[1])) / total;
            }
        }

        public static long RamFreeMB
        {
            get
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher("SELECT FreePhysicalMemory FROM Win32_OperatingSystem"))
                    {
                        foreach (ManagementObject mo in searcher.Get())
                        {
                            return Convert.ToInt64(mo["FreePhysicalMemory"]) / 1024;
                        }
                    }
                }
                catch
                {
                    // no management service
                }

                return ReadMemInfoKB("MemAvailable") / 1024;
            }
        }

        /// <summary>
        /// Total and idle jiffies from the first line of /proc/stat; zeros when unreadable.
        /// </summary>
        private static long[] ReadCpuTimes()
        {
            try
            {
                // The first line is "cpu" followed by counters; after the label is skipped, index
                // 3 is idle and index 4 is iowait, and both count as idle.
                var values = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(long.Parse).ToArray();
                return new[] { values.Sum(), values[3] + (values.Length > 4 ? values[4] : 0) };
            }
            catch
            {
                return new long[2];
            }
        }

        internal static long ReadMemInfoKB(string key)
        {
            try
            {
                // Matching "key:" stops a key from matching a longer name that starts with it.
                var line = File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith(key + ":"));
                // "MemTotal:  16384 kB" splits into three tokens, and the second, 16384, is
                // returned; a missing key gives 0.
                return line == null ? 0 : long.Parse(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]);
            }
            catch
            {
                return 0;
            }
        }
    }
}
