using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Draderel.Utils
{
	/// <summary>
	/// Where the program lives and keeps its files.
	/// </summary>
	public static class UnicornEnvironment
	{
		/// <summary>
		/// The folder of the running program's files.
		/// </summary>
		public static string EnvironmentPath
		{
			get { return AppDomain.CurrentDomain.BaseDirectory; }
		}

		/// <summary>
		/// The folder of the installed program (the folder of this library).
		/// </summary>
		public static string LocalPath
		{
			get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
		}

		/// <summary>
		/// The name of the installation folder; it tells installations on one machine apart.
		/// </summary>
		public static string LocalFolder
		{
			get { return Path.GetFileName(LocalPath.TrimEnd(Path.DirectorySeparatorChar)); }
		}

		public static string BackupFolder
		{
			get { return CreateFolder(Path.Combine(LocalPath, "Backup")); }
		}

		public static string TempDirPath
		{
			get { return CreateFolder(Path.Combine(Path.GetTempPath(), "Draderel")); }
		}

		/// <summary>
		/// Makes the installation folder the working folder and makes sure the temp folder exists.
		/// </summary>
		public static void EnsureActive()
		{
			Environment.CurrentDirectory = EnvironmentPath;
			CreateFolder(TempDirPath);
		}

		/// <summary>
		/// Copies a program of the installation folder to the temp folder and starts it from there, so
		/// it can replace the installed files; with exit the current process ends.
		/// </summary>
		public static void RunLocalTemp(bool exit, string file, string arguments = "")
		{
			var target = Path.Combine(TempDirPath, file);
			File.Copy(Path.Combine(EnvironmentPath, file), target, true);
			Process.Start(target, arguments);
			if (exit)
				Environment.Exit(0);
		}

		/// <summary>
		/// Opens the address in the desktop's browser, as Process.Start(url) does. Mono's shell execute (Debian's
		/// 6.8 build) finds the desktop's URL opener xdg-open but never starts it, so there it is started here.
		/// </summary>
		public static void OpenUrl(string url)
		{
			try { Process.Start(url); }
			catch (System.ComponentModel.Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix) { Process.Start("xdg-open", "\"" + url + "\""); }
		}

		private static string CreateFolder(string path)
		{
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
