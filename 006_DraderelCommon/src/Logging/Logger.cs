/*
 * Turns a level and a text into a LogMessage and passes it to one provider: the one given at
 * construction, or else whatever Log.Provider holds at the time of the call. Every public method
 * funnels into Write, which takes the calling class and method from the stack, fills in thread and
 * shop context and hands on the live flag. Arguments go through Format, which falls back to plain
 * joining instead of throwing on a malformed pattern.
 */
namespace Draderel.Common.Logging
{
	using System;
	using System.Diagnostics;
	using System.Threading;

	/// <summary>
	/// Builds LogMessages (level, text, calling class and method, thread, shop context) and hands
	/// them to a provider; without one it uses Log.Provider.
	/// </summary>
	public class Logger
	{
		/// <summary>
		/// May be null; each write then looks up Log.Provider again.
		/// </summary>
		private readonly LogProvider provider;

		private readonly string source;

		/// <summary>
		/// Sent with every message; LogProvider.Handle ORs it with the provider's own live flag.
		/// </summary>
		private readonly bool live;

		public Logger(LogProvider provider, string source, bool live)
		{
			this.provider = provider;
			this.source = source;
			this.live = live;
		}

		private void Write(Log.LogLevel level, string message, int marketplaceId = 0, int shopId = 0, string shopName = null)
		{
			var target = provider ?? Log.Provider;
			// With no provider at all the message is dropped silently.
			if (target == null)
			{
				return;
			}

			// source is the fallback class name when no frame outside the logging namespace is
			// found.
			string cls = source, method = string.Empty;
			// Skipping two frames drops Write and the public method that called it; deeper
			// wrappers, such as Verbose calling VerboseArray, are skipped by the namespace test
			// below.
			var frames = new StackTrace(2, false).GetFrames();
			if (frames != null)
			{
				foreach (var frame in frames)
				{
					var m = frame.GetMethod();
					var type = m?.DeclaringType;
					// Every type in the logging namespace is skipped, providers included, so a
					// provider's own messages name the first caller outside logging; frames
					// without a declaring type are skipped as well.
					if (type == null || type.Namespace == typeof(Logger).Namespace)
					{
						continue;
					}

					cls = type.Name;
					method = m.Name;
					break;
				}
			}

			// Handle's return value, meant for a following provider, is not used here.
			target.Handle(new LogMessage
			{
				Level = level,
				Message = message ?? string.Empty,
				Class = cls ?? string.Empty,
				Method = method,
				Thread = Thread.CurrentThread.Name ?? Thread.CurrentThread.ManagedThreadId.ToString(),
				TimeStamp = DateTime.Now,
				MarketplaceId = marketplaceId,
				ShopId = shopId,
				ShopName = shopName ?? string.Empty
			}, live);
		}

		/// <summary>
		/// E.g. "{0} of {1}" with 3 and 10 gives "3 of 10"; without arguments the text is returned
		/// untouched, so literal braces survive.
		/// </summary>
		private static string Format(string message, object[] args)
		{
			if (args == null || args.Length == 0)
			{
				return message;
			}

			try
			{
				return string.Format(message, args);
			}
			catch (FormatException)
			{
				// A malformed pattern such as "Rate {0" with 5 yields "Rate {0 5", which keeps the
				// data visible.
				return message + " " + string.Join(" ", args);
			}
		}

		/// <summary>
		/// Logged at Info, so the console provider shows it even without live logging.
		/// </summary>
		public void Identity(string app) => Write(Log.LogLevel.Info, $"{app} started: {Environment.MachineName}, {Environment.UserName}, {Environment.OSVersion}, CLR {Environment.Version}, PID {Process.GetCurrentProcess().Id}");

		/// <summary>
		/// The exception overloads log the full ToString, stack trace included; a null exception
		/// becomes an empty message.
		/// </summary>
		public void Verbose(Exception e) => Write(Log.LogLevel.Verbose, e?.ToString());

		/// <summary>
		/// The params overloads only forward to the Array variants; a single null argument arrives
		/// as a null array and skips formatting.
		/// </summary>
		public void Verbose(string message, params object[] args) => VerboseArray(message, args);

		public void VerboseArray(string message, object[] args) => Write(Log.LogLevel.Verbose, Format(message, args));

		public void UpdateArray(string message, object[] args) => Write(Log.LogLevel.Update, Format(message, args));

		public void InfoArray(string message, object[] args) => Write(Log.LogLevel.Info, Format(message, args));

		public void Warning(Exception e) => Write(Log.LogLevel.Warning, e?.ToString());

		public void Warning(Exception e, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Warning, e?.ToString(), marketplaceId, shopId, shopName);

		public void Warning(string message, params object[] args) => WarningArray(message, args);

		public void WarningArray(string message, object[] args) => Write(Log.LogLevel.Warning, Format(message, args));

		public void WarningArray(string message, object[] args, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Warning, Format(message, args), marketplaceId, shopId, shopName);

		public void Error(Exception e) => Write(Log.LogLevel.Error, e?.ToString());

		public void Error(Exception e, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Error, e?.ToString(), marketplaceId, shopId, shopName);

		public void Error(string message, params object[] args) => ErrorArray(message, args);

		public void ErrorArray(string message, object[] args) => Write(Log.LogLevel.Error, Format(message, args));

		public void ErrorArray(string message, object[] args, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Error, Format(message, args), marketplaceId, shopId, shopName);

		public void Exception(Exception e) => Write(Log.LogLevel.Exception, e?.ToString());

		public void Exception(Exception e, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Exception, e?.ToString(), marketplaceId, shopId, shopName);

		public void ExceptionArray(string message, object[] args) => Write(Log.LogLevel.Exception, Format(message, args));

		public void ExceptionArray(string message, object[] args, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Exception, Format(message, args), marketplaceId, shopId, shopName);

		public void Wtf(Exception e) => Write(Log.LogLevel.Wtf, e?.ToString());

		public void Wtf(Exception e, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Wtf, e?.ToString(), marketplaceId, shopId, shopName);

		public void Wtf(string message, params object[] args) => WtfArray(message, args);

		public void WtfArray(string message, object[] args) => Write(Log.LogLevel.Wtf, Format(message, args));

		public void WtfArray(string message, object[] args, int marketplaceId, int shopId, string shopName) => Write(Log.LogLevel.Wtf, Format(message, args), marketplaceId, shopId, shopName);
	}
}
