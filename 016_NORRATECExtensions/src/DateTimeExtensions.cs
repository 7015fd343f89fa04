using System;
using TimeZoneConverter;

namespace NORRATEC.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Rounds up to the next multiple of the interval; a time already on a multiple stays as is.
        /// </summary>
        public static DateTime RoundUp(this DateTime dateTime, TimeSpan interval)
        {
            if (interval.Ticks <= 0)
                return dateTime;

            var remainder = dateTime.Ticks % interval.Ticks;

            return remainder == 0 ? dateTime : new DateTime(dateTime.Ticks - remainder + interval.Ticks, dateTime.Kind);
        }

        public static DateTime ConvertDateBetweenTimeZones(this DateTime date, TimeZoneInfo timeZoneFrom, TimeZoneInfo timeZoneTo)
        {
            return TimeZoneInfo.ConvertTime(date, timeZoneFrom, timeZoneTo);
        }

        public static TimeZoneInfo ConvertWindowsToIanaTimeZone(this string timeZoneToId)
        {
            // "001" is the world territory, so the default IANA zone for the Windows id is chosen.
            return TZConvert.GetTimeZoneInfo(TZConvert.WindowsToIana(timeZoneToId, "001"));
        }
    }
}
