using System.IO;
using Draderel.Utils;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Batch files in the program folder that (re)start the Windows services.
    /// </summary>
    public static class ServiceUtils
    {
        public static string RestartDeletionServicePath => Path.Combine(UnicornEnvironment.LocalPath, "RestartDeletionService.cmd");

        public static string RestartWawiServicePath => Path.Combine(UnicornEnvironment.LocalPath, "RestartWawiService.cmd");

        /// <summary>
        /// Starts the core, deletion and Wawi services; the batch is written when missing.
        /// </summary>
        public static string StartServicesPath
        {
            get
            {
                var path = Path.Combine(UnicornEnvironment.LocalPath, "StartServices.cmd");
                if (!File.Exists(path))
                {
                    File.WriteAllText(path, "net start draderelcore\r\nnet start dradereldeletion\r\nnet start draderelwawi\r\n");
                }

                return path;
            }
        }

        public static void CreateRestartDeletionServiceBatch() => WriteRestart(RestartDeletionServicePath, "dradereldeletion");

        public static void CreateRestartWawiServiceBatch() => WriteRestart(RestartWawiServicePath, "draderelwawi");

        private static void WriteRestart(string path, string service)
        {
            File.WriteAllText(path, $"net stop {service}\r\nnet start {service}\r\n");
        }
    }
}
