namespace Draderel.Common.Logging
{
	using System;

	/// <summary>
	/// Writes Info and higher to the console; with live logging every level.
	/// </summary>
	public class ConsoleProvider : LogProvider
	{
		private static readonly object locker = new object();

		public ConsoleProvider()
			: base(false)
		{
		}

		/// <inheritdoc />
		protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
		{
			if (writeLive || message.Level >= Log.LogLevel.Info)
			{
				string txt = message.ToString();
				foreach (var replacement in StringsToHide)
				{
					txt = txt.Replace(replacement, string.Empty);
				}

				lock (locker)
				{
					Console.WriteLine(txt);
				}
			}

			return message;
		}
	}
}
