// Stand-in for the Raygun crash-reporting service, which cannot be had here. It keeps the user
// identity the callers set and builds the report text, but sends nothing anywhere: the report is
// only written to the trace output. Compiled into 006_DraderelCommon.
namespace Draderel.Common.Logging
{
	using System;
	using System.Diagnostics;

	public static class Raygun
	{
		public static string EMail { get; set; }

		public static string Identifier { get; set; }

		public static string FullName { get; set; }

		public static void Send(Exception e)
		{
			if (e == null)
			{
				return;
			}

			Trace.WriteLine($"[crash report, not sent] {FullName} <{EMail}> {Identifier}: {e}");
		}
	}

	/// <summary>
	/// Log provider passing Exception and Wtf messages to the crash-report stand-in.
	/// </summary>
	public class RaygunProvider : LogProvider
	{
		public RaygunProvider()
			: base(false)
		{
		}

		protected override LogMessage OnHandle(LogMessage message, bool writeLive = false)
		{
			if (message.Level >= Log.LogLevel.Exception && message.Level <= Log.LogLevel.Wtf)
			{
				Raygun.Send(new Exception($"{message.Class}.{message.Method}: {message.Message}"));
			}

			return message;
		}
	}
}
