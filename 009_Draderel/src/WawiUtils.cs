using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace Draderel
{
	internal static class WawiUtils
	{
		// The Wawi's program folder: the setting WawiInstallDirectory, else the first folder below the program-files folders
		// holding JTLwawiExtern.dll (up to two levels deep); empty when none is found.
		public static string GetInstallDirectory()
		{
			var configured = ConfigurationManager.AppSettings["WawiInstallDirectory"];
			if (!string.IsNullOrEmpty(configured))
				return configured;
			var roots = new[] { Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) }
				.Where(r => !string.IsNullOrEmpty(r) && Directory.Exists(r)).Distinct();
			foreach (var root in roots)
				foreach (var dir in Directory.EnumerateDirectories(root).SelectMany(d => new[] { d }.Concat(SafeSubDirectories(d))))
					if (File.Exists(Path.Combine(dir, "JTLwawiExtern.dll")))
						return dir;
			return string.Empty;
		}

		private static string[] SafeSubDirectories(string dir)
		{
			try { return Directory.GetDirectories(dir); }
			catch (Exception) { return new string[0]; }
		}
	}
}
