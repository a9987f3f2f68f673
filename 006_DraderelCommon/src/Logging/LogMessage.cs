/*
 * Carries one log entry; providers serialize it whole or print it through ToString, and the shop
 * fields stay zero or empty outside a shop context.
 */
namespace Draderel.Common.Logging
{
	using System;

	/// <summary>
	/// One log entry as handed from provider to provider.
	/// </summary>
	public class LogMessage
	{
		public Log.LogLevel Level { get; set; }

		public string Message { get; set; }

		public string Class { get; set; }

		public string Method { get; set; }

		public string Thread { get; set; }

		public DateTime TimeStamp { get; set; } = DateTime.Now;

		public int MarketplaceId { get; set; }

		public int ShopId { get; set; }

		public string ShopName { get; set; } = string.Empty;

		/// <summary>
		/// Timestamp to milliseconds, level, Class.Method, the thread in brackets, then the text.
		/// </summary>
		public override string ToString() => $"{TimeStamp:yyyy.MM.dd HH:mm:ss.fff} {Level} {Class}.{Method} [{Thread}] {Message}";
	}
}
