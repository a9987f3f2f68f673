using System.Diagnostics;
using System.Linq;

namespace Draderel.Common
{
    public static class GUIUtils
    {
        /// <summary>
        /// Whether the configuration program (Draderel.exe) runs in another process.
        /// </summary>
        public static bool IsGuiRunning()
        {
            var current = Process.GetCurrentProcess().Id;
            return Process.GetProcessesByName("Draderel").Any(p => p.Id != current);
        }
    }
}
