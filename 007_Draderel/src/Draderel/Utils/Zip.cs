using ICSharpCode.SharpZipLib.Zip;

namespace Draderel.Utils
{
	public static class Zip
	{
		/// <summary>
		/// Packs the content of sourceFolder (with subfolders, paths relative to it) into zipFile; a
		/// non-empty password encrypts the entries.
		/// </summary>
		public static void ZipIt(string zipFile, string password, string sourceFolder)
		{
			var fastZip = new FastZip { CreateEmptyDirectories = true };
			if (!string.IsNullOrEmpty(password))
			{
				fastZip.Password = password;
			}
			fastZip.CreateZip(zipFile, sourceFolder, true, null);
		}

		/// <summary>
		/// Unpacks zipFile (with its folders) into targetFolder; a non-empty password decrypts the entries.
		/// </summary>
		public static void ExtractZipFile(string zipFile, string password, string targetFolder)
		{
			var fastZip = new FastZip { CreateEmptyDirectories = true };
			if (!string.IsNullOrEmpty(password))
			{
				fastZip.Password = password;
			}
			fastZip.ExtractZip(zipFile, targetFolder, null);
		}
	}
}
