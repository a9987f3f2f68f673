using System.Diagnostics;
using System.Linq;

namespace Draderel.Common
{
    public static class GUIUtils
    {
        /// <summary>
        /// True when another process runs the user interface (program "Draderel").
        /// </summary>
        public static bool IsGuiRunning()
        {
            var own = Process.GetCurrentProcess().Id;
            return Process.GetProcessesByName("Draderel").Any(p => p.Id != own);
        }
    }
}
