using System.Configuration;
using Draderel.Utils;

namespace Draderel.Common
{
    /// <summary>
    /// Name of this installation: the appSetting "InstanceName" of the program's config file, else
    /// the name of the installation folder.
    /// </summary>
    public static class UnicornInstance
    {
        private static string Configured => ConfigurationManager.AppSettings["InstanceName"];

        public static string InstanceName => GetInstanceNameOrElse(UnicornEnvironment.LocalFolder);

        public static string GetInstanceNameOrElse(string orElse)
        {
            var name = Configured;
            return string.IsNullOrWhiteSpace(name) ? orElse : name;
        }
    }
}
