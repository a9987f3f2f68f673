using System;
using System.IO;
using System.Reflection;

namespace Draderel.Common.Utils
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// Link time from the PE header (TimeDateStamp, seconds since 1970, UTC). Deterministic
        /// builds store a hash there instead, which gives a meaningless date.
        /// </summary>
        public static DateTime GetBuildTimeUtc(string file)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                reader.BaseStream.Seek(0x3C, SeekOrigin.Begin);
                reader.BaseStream.Seek(reader.ReadInt32() + 8, SeekOrigin.Begin);
                return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(reader.ReadUInt32());
            }
        }

        public static DateTime GetBuildTimeLocal(Assembly assembly) => GetBuildTimeUtc(assembly.Location).ToLocalTime();

        /// <summary>
        /// Midnight of the first given weekday after the date (a Saturday gives the next Saturday).
        /// </summary>
        public static DateTime Next(DateTime from, DayOfWeek day)
        {
            int days = ((int)day - (int)from.DayOfWeek + 7) % 7;
            return from.Date.AddDays(days == 0 ? 7 : days);
        }

        /// <summary>
        /// The first day of the following month.
        /// </summary>
        public static DateTime NextMonth(DateTime from) => new DateTime(from.Year, from.Month, 1).AddMonths(1);

        /// <summary>
        /// The first day of the following quarter.
        /// </summary>
        public static DateTime NextQuarter(DateTime from) => new DateTime(from.Year, (from.Month - 1) / 3 * 3 + 1, 1).AddMonths(3);
    }
}
