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

		[System.ThreadStatic]
		private static HashSet<LogProvider> handling;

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
			if (message == null)
				return null;
			// A message a provider causes while it handles another one is passed on without being
			// handled by it again, so a failing sink reports its failure to the others once.
			handling = handling ?? new HashSet<LogProvider>();
			if (!handling.Add(this))
				return message;
			try
			{
				return OnHandle(message, writeLive || live);
			}
			finally
			{
				handling.Remove(this);
			}
		}

		protected abstract LogMessage OnHandle(LogMessage message, bool writeLive = false);
	}
}
