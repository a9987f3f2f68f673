using System;
using System.Collections.Generic;

namespace Draderel.Utils
{
	public static class TimeUtils
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// Seconds since 1970-01-01 UTC as a UTC time.
		/// </summary>
		public static DateTime UnixToDateTime(long unixTime)
		{
			return UnixEpoch.AddSeconds(unixTime);
		}

		/// <summary>
		/// A time as whole seconds since 1970-01-01 UTC.
		/// </summary>
		public static int DateTimeToUnix(this DateTime dateTime)
		{
			return (int)(dateTime.ToUniversalTime() - UnixEpoch).TotalSeconds;
		}

		/// <summary>
		/// Today at the given time of day.
		/// </summary>
		public static DateTime GetDateTimeFromTimeSpan(TimeSpan timeSpan)
		{
			return DateTime.Today.Add(timeSpan);
		}

		/// <summary>
		/// The current time in the given time zone (IANA name, or Windows id).
		/// </summary>
		public static DateTime GetNetTimeForZone(string zone)
		{
			TimeZoneInfo timeZone;
			try
			{
				timeZone = TimeZoneInfo.FindSystemTimeZoneById(zone);
			}
			catch (Exception)
			{
				timeZone = TimeZoneInfo.FindSystemTimeZoneById("W. Europe Standard Time");
			}
			return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone);
		}

		/// <summary>
		/// Whether now lies in one of today's ranges. The time frames hold one list of [from, to]
		/// ranges a weekday, Monday first; no time frames at all means always in range.
		/// </summary>
		public static bool IsInRange(this List<List<TimeSpan[]>> timeFrames)
		{
			return IsInRange(timeFrames, DateTime.Now);
		}

		public static bool IsInRange(this List<List<TimeSpan[]>> timeFrames, DateTime now)
		{
			if (timeFrames == null || timeFrames.Count == 0)
				return true;
			var day = ((int)now.DayOfWeek + 6) % 7;
			if (day >= timeFrames.Count || timeFrames[day] == null)
				return false;
			foreach (var range in timeFrames[day])
			{
				if (range == null || range.Length < 2)
					continue;
				if (now.TimeOfDay >= range[0] && now.TimeOfDay <= range[1])
					return true;
			}
			return false;
		}
	}
}
