// Stand-in for the outside installer program's uninstaller registration, which cannot be had here.
// CreateUninstaller writes the uninstall entry of the instance (name, version, folder, token) to the current
// user's registry, as an installer would. Compiled into 009_Draderel.
using System;
using Microsoft.Win32;

namespace Installer.Views
{
	internal static class ucInstalltPage
	{
		public static void CreateUninstaller(string localPath, string instanz, Version version, string token)
		{
			using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\Draderel " + instanz))
			{
				key.SetValue("DisplayName", "Draderel " + instanz);
				key.SetValue("DisplayVersion", version?.ToString() ?? string.Empty);
				key.SetValue("InstallLocation", localPath ?? string.Empty);
				key.SetValue("UninstallString", System.IO.Path.Combine(localPath ?? string.Empty, "Uninstall.exe") + " " + instanz);
				key.SetValue("Token", token ?? string.Empty);
			}
		}
	}
}
