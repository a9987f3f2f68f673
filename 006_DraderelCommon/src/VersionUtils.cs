using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Draderel.Common
{
    public static class VersionUtils
    {
        /// <summary>
        /// The release this build belongs to.
        /// </summary>
        public static readonly Version Standardversion = new Version(2, 1, 0, 35);

        /// <summary>
        /// Releases that brought database changes (see UpdateQueries), up to this build.
        /// </summary>
        public static IEnumerable<Version> Versions => new[] { "2.0.4.1", "2.1.0.4", "2.1.0.6", "2.1.0.7", "2.1.0.14", "2.1.0.15", "2.1.0.21", "2.1.0.22", "2.1.0.27", "2.1.0.28", "2.1.0.29", "2.1.0.30", "2.1.0.31", "2.1.0.32", "2.1.0.33", "2.1.0.34", "2.1.0.35" }
            .Select(v => new Version(v)).Where(v => v <= Standardversion);

        /// <summary>
        /// Version of the running assembly; builds without an assembly version count as Standardversion.
        /// </summary>
        public static Version Version
        {
            get
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;
                return version == null || version == new Version(0, 0, 0, 0) ? Standardversion : version;
            }
        }

        public static readonly Version RequiredNetFrameworkversion = new Version(4, 8);

        /// <summary>
        /// Installed .NET Framework 4.x from its release number in the registry; Mono implements 4.8.
        /// </summary>
        public static Version GetNetFrameworkVersion()
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                return new Version(4, 8);
            }

            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                int release = Convert.ToInt32(key?.GetValue("Release") ?? 0);
                return release >= 528040 ? new Version(4, 8) : release >= 461808 ? new Version(4, 7, 2) : release >= 461308 ? new Version(4, 7, 1)
                    : release >= 460798 ? new Version(4, 7) : release >= 394802 ? new Version(4, 6, 2) : release >= 378389 ? new Version(4, 5) : new Version(4, 0);
            }
        }
    }
}
