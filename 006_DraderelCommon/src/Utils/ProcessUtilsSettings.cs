using System.Threading;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Lets long loops yield while the machine is busy.
    /// </summary>
    public static class ProcessUtilsSettings
    {
        public static float MaxCpuUsage { get; set; } = 90;

        /// <summary>
        /// Waits in 500 ms steps, at most 10 seconds, while the CPU load is above MaxCpuUsage.
        /// </summary>
        public static void CheckAndThrottleCPU()
        {
            for (int i = 0; i < 20 && Wrapper.CpuUsage > MaxCpuUsage; i++)
            {
                Thread.Sleep(500);
            }
        }
    }
}
