using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using Draderel.Common.Logging;

namespace Draderel.Common.Utils
{
    public static class ProcessUtils
    {
        /// <summary>
        /// SQL Server error numbers meaning the server is shutting down or cannot be reached.
        /// </summary>
        private static readonly int[] shutdownErrors = { 6005, 6006, 233, 53, 2, 10053, 10054, 10060, 121, -2 };

        private static readonly ConcurrentDictionary<string, DateTime> shutdowns = new ConcurrentDictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Logs a failed database call; errors telling that the server is down mark the instance
        /// as shut down for five minutes (see GetDatabaseShutdown).
        /// </summary>
        public static void CheckDatabaseException(SqlException e, string instance, string database)
        {
            if (e == null)
            {
                return;
            }

            bool shutdown = e.Errors.Cast<SqlError>().Any(err => shutdownErrors.Contains(err.Number)) || shutdownErrors.Contains(e.Number);
            if (shutdown && instance != null)
            {
                shutdowns[instance] = DateTime.Now;
                Log.Warning("Database {0} on {1} is not available (error {2}): {3}", database, instance, e.Number, e.Message);
            }
            else
            {
                Log.Verbose("Database error {0} on {1}/{2}: {3}", e.Number, instance, database, e.Message);
            }
        }

        /// <summary>
        /// True while the instance was reported down within the last five minutes.
        /// </summary>
        public static bool GetDatabaseShutdown(string instance)
        {
            return instance != null && shutdowns.TryGetValue(instance, out var at) && at > DateTime.Now.AddMinutes(-5);
        }

        /// <summary>
        /// Installed memory in MB (management query, on Mono /proc/meminfo).
        /// </summary>
        public static long RamCompleteMB
        {
            get
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem"))
                    {
                        foreach (ManagementObject mo in searcher.Get())
                        {
                            return Convert.ToInt64(mo["TotalPhysicalMemory"]) / 1024 / 1024;
                        }
                    }
                }
                catch
                {
                    // no management service
                }

                return ProcessWMI.ReadMemInfoKB("MemTotal") / 1024;
            }
        }

        /// <summary>
        /// Kills the processes of this installation (executable in the program folder) whose name
        /// contains name, except the current one and the ids in except.
        /// </summary>
        public static void KillProcesses(string name, List<int> except = null)
        {
            foreach (var process in OwnProcesses().Where(p => p.ProcessName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                if (except != null && except.Contains(process.Id))
                {
                    continue;
                }

                Kill(process);
            }
        }

        /// <summary>
        /// Kills every other process of this installation; with includeGui also other instances of
        /// the current program.
        /// </summary>
        public static void KillAllUnicornProcesses(bool includeGui = false)
        {
            var own = Process.GetCurrentProcess();
            foreach (var process in OwnProcesses())
            {
                if (!includeGui && process.ProcessName == own.ProcessName)
                {
                    continue;
                }

                Kill(process);
            }
        }

        private static IEnumerable<Process> OwnProcesses()
        {
            var own = Process.GetCurrentProcess();
            var folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            foreach (var process in Process.GetProcesses())
            {
                string file = null;
                try
                {
                    if (process.Id != own.Id)
                    {
                        file = process.MainModule?.FileName;
                    }
                }
                catch
                {
                    // no access to that process
                }

                if (file != null && string.Equals(Path.GetDirectoryName(file), folder, StringComparison.OrdinalIgnoreCase))
                {
                    yield return process;
                }
            }
        }

        private static void Kill(Process process)
        {
            try
            {
                Log.Info("Kill process {0} ({1})", process.ProcessName, process.Id);
                process.Kill();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
    }
}
