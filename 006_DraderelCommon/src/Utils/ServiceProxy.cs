/*
 * Controls the program's services. On Windows NT each ServiceProxy works through ServiceController
 * and sc.exe. Elsewhere, installed means the executable exists, starting runs mono-service with a
 * lock file, and stopping kills the process whose id that file holds. Each static proxy class
 * binds one fixed service name and executable to a ServiceProxy and forwards to it.
 * CoreServiceProxy also derives worker thread counts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// One of the program's Windows services, reached through the service control manager. Where
    /// that is not there (Mono), the service runs under mono-service, which keeps a lock file with
    /// the service's process id in the temp folder: running means that process lives.
    /// </summary>
    public class ServiceProxy
    {
        public string ServiceName { get; }

        public string ExeName { get; }

        public ServiceProxy(string serviceName, string exeName)
        {
            ServiceName = serviceName;
            ExeName = exeName;
        }

        /// <summary>
        /// Serves as the sc.exe binPath and the mono-service target, and off Windows its existence
        /// decides IsInstalled.
        /// </summary>
        public string ExePath => Path.Combine(UnicornEnvironment.EnvironmentPath, ExeName);

        /// <summary>
        /// The same path is passed to mono-service with -l and read back by RunningProcess, so both
        /// must stay in step.
        /// </summary>
        private string LockFile => Path.Combine(Path.GetTempPath(), ExeName + ".lock");

        /// <summary>
        /// Only the Windows NT family takes the service-control path; every other platform uses
        /// mono-service.
        /// </summary>
        private static bool HasServiceControlManager => Environment.OSVersion.Platform == PlatformID.Win32NT;

        public bool IsInstalled()
        {
            if (!HasServiceControlManager)
                return File.Exists(ExePath);
            try
            {
                // Reading Status throws InvalidOperationException when no such service exists, and
                // that case returns false. Every status value is at least 0, so the comparison
                // only forces the read.
                using (var controller = new ServiceController(ServiceName))
                    return controller.Status >= 0;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public void Install()
        {
            if (!HasServiceControlManager)
                return;
            // sc requires the space after "binPath=" and "start="; the service is set to start
            // automatically.
            Run("sc.exe", $"create {ServiceName} binPath= \"{ExePath}\" start= auto");
        }

        public bool IsRunning()
        {
            if (HasServiceControlManager)
            {
                try
                {
                    // StartPending counts as running, so Start does not start a service twice
                    // while a start is under way.
                    using (var controller = new ServiceController(ServiceName))
                        return controller.Status == ServiceControllerStatus.Running || controller.Status == ServiceControllerStatus.StartPending;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
            return RunningProcess() != null;
        }

        public void Start()
        {
            // An uninstalled service is silently left alone. On Windows, exceptions from
            // controller.Start reach the caller.
            if (IsRunning() || !IsInstalled())
                return;
            if (HasServiceControlManager)
            {
                using (var controller = new ServiceController(ServiceName))
                    controller.Start();
                return;
            }
            Run("mono-service", $"-l:\"{LockFile}\" \"{ExePath}\"");
        }

        public void Stop()
        {
            if (HasServiceControlManager)
            {
                try
                {
                    // Only a Running service is stopped; StartPending and other states are left as
                    // they are.
                    using (var controller = new ServiceController(ServiceName))
                        if (controller.Status == ServiceControllerStatus.Running)
                            controller.Stop();
                }
                catch (InvalidOperationException e)
                {
                    Log.Warning(e);
                }
                return;
            }
            var process = RunningProcess();
            // The process id from the lock file goes to the kill command.
            if (process != null)
                Run("kill", process.Id.ToString());
        }

        /// <summary>
        /// Returns null when the lock file is missing or not a number, when no process has that id,
        /// or when the process has exited.
        /// </summary>
        private Process RunningProcess()
        {
            try
            {
                if (!File.Exists(LockFile))
                    return null;
                var process = Process.GetProcessById(int.Parse(File.ReadAllText(LockFile).Trim()));
                return process.HasExited ? null : process;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Run(string file, string arguments)
        {
            try
            {
                // No shell and no window. The call waits at most 10 seconds, ignores the exit
                // code, and logs a failure to start instead of throwing.
                Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, CreateNoWindow = true })?.WaitForExit(10000);
            }
            catch (Exception e)
            {
                Log.Warning("Could not run {0} {1}: {2}", file, arguments, e.Message);
            }
        }
    }

    public static class CoreServiceProxy
    {
        /// <summary>
        /// The same service name appears in the net start lines of ServiceUtils.StartServicesPath,
        /// so a rename must be made in both.
        /// </summary>
        private static readonly ServiceProxy Service = new ServiceProxy("draderelcore", "CoreService.exe");

        public static int MinThreadCount { get; set; } = 2;

        /// <summary>
        /// ThreadCount clamps twice the processor count between these bounds: 4 processors give 8,
        /// 12 give 24 capped to 16, 1 gives 2. If Min exceeds Max, Min wins.
        /// </summary>
        public static int MaxThreadCount { get; set; } = 16;

        /// <summary>
        /// Two worker threads a processor, within the parameter file's minimum and maximum.
        /// </summary>
        public static int ThreadCount => Math.Max(MinThreadCount, Math.Min(MaxThreadCount, Environment.ProcessorCount * 2));

        /// <summary>
        /// Half of ThreadCount, at least 1: 8 gives 4, 3 gives 1.
        /// </summary>
        public static int UploadThreadCount => Math.Max(1, ThreadCount / 2);

        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class DeletionServiceProxy
    {
        /// <summary>
        /// This name is also written into the restart batch by
        /// ServiceUtils.CreateRestartDeletionServiceBatch.
        /// </summary>
        private static readonly ServiceProxy Service = new ServiceProxy("dradereldeletion", "DeletionService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class WawiServiceProxy
    {
        /// <summary>
        /// This name is also used by ServiceUtils for the Wawi restart batch and StartServices.cmd.
        /// </summary>
        private static readonly ServiceProxy Service = new ServiceProxy("draderelwawi", "WawiService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class RessourcesServiceProxy
    {
        private static readonly ServiceProxy Service = new ServiceProxy("draderelressources", "RessourcesService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class UpdateServiceProxy
    {
        private static readonly ServiceProxy Service = new ServiceProxy("draderelupdate", "UpdateService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class OrderServiceProxy
    {
        private static readonly ServiceProxy Service = new ServiceProxy("draderelorder", "OrderService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }

    public static class StockServiceProxy
    {
        /// <summary>
        /// Like every proxy here, the executable must lie in UnicornEnvironment.EnvironmentPath for
        /// Install and the Mono path to find it.
        /// </summary>
        private static readonly ServiceProxy Service = new ServiceProxy("draderelstock", "StockService.exe");
        public static bool IsInstalled() => Service.IsInstalled();
        public static void Install() => Service.Install();
        public static bool IsRunning() => Service.IsRunning();
        public static void Start() => Service.Start();
        public static void Stop() => Service.Stop();
    }
}
