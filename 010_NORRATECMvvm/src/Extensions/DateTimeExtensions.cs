/*
 * Date helpers: an English ordinal suffix for a day of the month, the Monday that starts a date's
 * week, and time-zone conversions. Two of the conversions pass straight through to the
 * DateTimeExtensions class in NORRATEC.Extensions.
 */
using System;

namespace NORRATEC.Mvvm.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Gets the string for the day suffix
        /// </summary>
        public static string ToDaySuffix(this int day)
        {
            // Meant for days 1 to 31. Days 11, 12 and 13 fall to the default and get "th", as
            // English requires.
            switch (day)
            {
                case 1:
                case 21:
                case 31:
                    return "st";

                case 2:
                case 22:
                    return "nd";

                case 3:
                case 23:
                    return "rd";

                default:
                    return "th";
            }
        }

        /// <summary>
        /// Gets the date for the start of the week
        /// </summary>
        public static DateTime GetStartOfWeek(this DateTime date)
        {
            // Days since Monday. DayOfWeek runs from Sunday = 0 to Saturday = 6, so Sunday gives
            // (7+0-1)%7 = 6 and Wednesday gives (7+3-1)%7 = 2. The week therefore starts on
            // Monday.
            var currentDay = (7 + (int)date.DayOfWeek - 1) % 7;
            // Date drops the time of day, giving midnight of that Monday.
            return date.AddDays((-1) * currentDay).Date;
        }

        public static DateTime ConvertDateBetweenTimeZones(this DateTime date, TimeZoneInfo timeZoneFrom, TimeZoneInfo timeZoneTo)
        {
            return NORRATEC.Extensions.DateTimeExtensions.ConvertDateBetweenTimeZones(date, timeZoneFrom, timeZoneTo);
        }

        public static TimeZoneInfo ConvertWindowsToIanaTimeZone(this string timeZoneToId)
        {
            return NORRATEC.Extensions.DateTimeExtensions.ConvertWindowsToIanaTimeZone(timeZoneToId);
        }

        public static DateTime ConvertLocalToTimeZone(this DateTime dateTime, TimeZoneInfo timeZone)
        {
            // The kind is forced to Unspecified, so ConvertTimeToUtc treats the value as local
            // time. The UTC result is then converted into timeZone.
            return TimeZoneInfo.ConvertTime(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified)), timeZone);
        }
    }
}
