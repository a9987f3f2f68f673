namespace Draderel.Common.Logging
{
	using System.Collections.Generic;

	/// <summary>
	/// Base of every log sink. A provider's own messages go through its log, which writes to the
	/// whole provider chain of Log.
	/// </summary>
	public abstract class LogProvider
	{
		/// <summary>
		/// Texts (passwords, keys) removed from messages before they are written anywhere.
		/// </summary>
		public static readonly List<string> StringsToHide = new List<string>();

		/// <summary>
		/// Messages containing one of these texts (case-insensitive) are not stored in the database.
		/// </summary>
		public static readonly List<string> ExclusionMessages = new List<string>();

		protected readonly Logger log;

		private readonly bool live;

		protected LogProvider(bool live)
		{
			this.live = live;
			log = new Logger(null, GetType().Name, false);
		}

		/// <summary>
		/// Returns the message for the next provider; null stops the chain.
		/// </summary>
		public LogMessage Handle(LogMessage message, bool writeLive = false)
		{
			return message == null ? null : OnHandle(message, writeLive || live);
		}

		protected abstract LogMessage OnHandle(LogMessage message, bool writeLive = false);
	}
}
