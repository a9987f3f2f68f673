/*
 * Writes warnings and worse as JSON lines to a per-day file, removing every text in StringsToHide
 * from the serialized line before appending it.
 */
namespace Draderel.Common.Logging
{
	using System;
	using System.IO;
	using System.Reflection;

	using Newtonsoft.Json;

	using Draderel.Utils;

	/// <summary>
	/// Appends Warning and higher as one JSON object per line to Jsonlog-{app}-{date}.txt in the
	/// local application folder.
	/// </summary>
	public class JsonTxtProvider : LogProvider
	{
		/// <summary>
		/// Static, so every instance serializes its appends to the shared daily file.
		/// </summary>
		private static readonly object locker = new object();

		private readonly string folder;

		private readonly string app;

		public JsonTxtProvider()
			: base(false)
		{
			folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "telmevik software", "unicorn 2", UnicornInstance.GetInstanceNameOrElse(UnicornEnvironment.LocalFolder));
			app = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location ?? "app");
		}

		/// <inheritdoc />
		protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
		{
			// The writeLive flag plays no part here; only this level range is written.
			if (message.Level >= Log.LogLevel.Warning && message.Level <= Log.LogLevel.Wtf)
			{
				string txt = JsonConvert.SerializeObject(message);
				foreach (var replacement in StringsToHide)
				{
					txt = txt.Replace(replacement, string.Empty);
				}

				lock (locker)
				{
					Directory.CreateDirectory(folder);
					// The date is taken at each write, so entries move to a new file at local
					// midnight.
					File.AppendAllText(Path.Combine(folder, $"Jsonlog-{app}-{DateTime.Now:yyyy.MM.dd}.txt"), txt + Environment.NewLine);
				}
			}

			return message;
		}
	}
}
