// Stand-in for the outside updater program (Updaten.exe), which cannot be had here: only the members the
// configuration program (009) calls after a manual update. Token and version go to the installation's registry
// values (as FormDbRegistryAccess writes them); RemoveUpdateFlags clears the "update available" setting.
// Compiled into 009_Draderel.
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;

namespace Draderel.Updater
{
	internal static class Program
	{
		public static void RemoveUpdateFlags()
		{
			DatabaseConnector.DoWithUnicorn(unicorn =>
			{
				ApplicationSettings settings = SettingsConnector.LoadSettings(unicorn);
				settings.UpdateAvailable = false;
				ApplicationSettings.Save(settings, "Updater");
			});
		}

		public static void TrySetToken(string token)
		{
			try { RegistryAccess.Get(UnicornInstance.InstanceName, true)["Token"] = token; }
			catch (Exception) { }
		}

		public static void TrySetVersion(Version version)
		{
			try
			{
				RegistryAccess.Get(UnicornInstance.InstanceName, true)["Version"] = version.ToString();
				RegistryAccess.Get(UnicornInstance.InstanceName, true)["ApplicationVersion"] = version.ToString();
			}
			catch (Exception) { }
		}
	}
}
