/*
 * Works out a location's ordering status and hours in the location's own time zone. The time-based
 * methods all start from GetLocationCurrentTime, and when it yields null they report Closed or
 * return null. IsOpenNow compares that time with today's OrderingTimeInfo entry. GetOpeningHours
 * uses today when the location is open, otherwise the date from GetNextOpenDate, and turns that
 * day's entry into absolute opening and closing times. GetTimeToStatusChange measures those times
 * against now, and ClosingTimeBuffer sets how long before closing counts as closing soon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Location;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.Models;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces.Models;
using TimeZoneConverter;

namespace BusinessLogic.Core.Extensions
{
    public static class LocationModelExtensions
    {
        public static LocationStatus GetLocationStatus(this ILocationModel location)
        {
            if (!location.IsOpenNow()) return LocationStatus.Closed;

            // The Value access is covered by the check above, because IsOpenNow returns false
            // whenever the current time cannot be resolved.
            var locationTime = GetLocationCurrentTime(location.TimeZoneId).Value;
            var closingTimeToday = location.OrderingTimeInfo
                                           .FirstOrDefault(orderingTimeInfo =>
                                                               orderingTimeInfo.DayOfWeek == locationTime.DayOfWeek)
                                           ?.ClosingTime;

            if (!closingTimeToday.HasValue) return LocationStatus.Closed;

            // For example, with closing at 22:00, a local time of 21:40 and a 30-minute buffer, 20
            // minutes remain; that is not above 30 minutes, so the status is ClosingSoon.
            return closingTimeToday.Value - locationTime.TimeOfDay > location.ClosingTimeBuffer
                       ? LocationStatus.Open
                       : LocationStatus.ClosingSoon;
        }

        /// <summary>
        /// Returns how long until the next change among opening, entering the closing-soon window,
        /// and closing, or null when none of these lies ahead.
        /// </summary>
        public static TimeSpan? GetTimeToStatusChange(this ILocationModel location)
        {
            var openingHours = location.GetOpeningHours();
            if (openingHours == null) return null;

            var locationTime = GetLocationCurrentTime(location.TimeZoneId);
            if (!locationTime.HasValue) return null;

            // The three candidates are the opening, closing-minus-buffer and closing instants less
            // the current time; only positive gaps are kept. For example, with hours 09:00–22:00,
            // a 30-minute buffer and a time of 21:00, the gaps are −12h, 30 min and 1h, so the
            // result is 30 min.
            var timesToConsider = new List<TimeSpan>
                                  {
                                      openingHours.OpeningTime - locationTime.Value,
                                      openingHours.ClosingTime - location.ClosingTimeBuffer - locationTime.Value,
                                      openingHours.ClosingTime                              - locationTime.Value
                                  }.Where(timeToStatusChanged => timeToStatusChanged.TotalMilliseconds > 0)
                                   .ToList();

            if (!timesToConsider.Any()) return null;

            var timeToStatusChange = timesToConsider.Min();
            return timeToStatusChange <= TimeSpan.Zero ? (TimeSpan?) null : timeToStatusChange;
        }

        public static NorratecOpeningHoursModel GetOpeningHours(this ILocationModel location)
        {
            // The date is midnight of the chosen day, so adding the entry's TimeSpans yields
            // absolute DateTimes on that day.
            var dateTimeForOpeningHours = location.IsOpenNow()
                                              ? GetLocationCurrentTime(location.TimeZoneId)?.Date
                                              : location.GetNextOpenDate();
            if (!dateTimeForOpeningHours.HasValue) return null;

            var orderingHoursInfoForDay = location.OrderingTimeInfo
                                                  .FirstOrDefault(orderingTimeInfo =>
                                                                      orderingTimeInfo.DayOfWeek == dateTimeForOpeningHours.Value.DayOfWeek);
            // Null also results when the chosen weekday has no OrderingTimeInfo entry.
            if (orderingHoursInfoForDay != null)
                return new NorratecOpeningHoursModel(dateTimeForOpeningHours.Value + orderingHoursInfoForDay.OpeningTime,
                                                dateTimeForOpeningHours.Value + orderingHoursInfoForDay.ClosingTime);
            return null;
        }

        public static OpenMapArgs ToOpenMapArgs(this ILocationModel location)
            => new OpenMapArgs
               {
                   Address  = location.Address,
                   Position = location.Position
               };

        /// <summary>
        /// Finds the date of the next day the location opens after now. The result is midnight of
        /// that day, or null when no such day exists or the time zone cannot be resolved.
        /// </summary>
        private static DateTime? GetNextOpenDate(this ILocationModel location)
        {
            var locationTime = GetLocationCurrentTime(location.TimeZoneId);
            if (!locationTime.HasValue) return null;

            var dayOfWeekToday = locationTime.Value.DayOfWeek;

            var locationOrderingTimeInfo = location.OrderingTimeInfo.ToList();
            // Today qualifies only if its opening is still ahead. Other days qualify when opening
            // differs from closing, so equal times mark a closed day. The first match in
            // OrderingTimeInfo's own order is taken.
            var nextOrderingTimeInfo = locationOrderingTimeInfo.Where(orderingTimeInfoModel =>
                                                                          orderingTimeInfoModel.DayOfWeek >= dayOfWeekToday)
                                                               .FirstOrDefault(orderingTimeInfoModel =>
                                                                                   orderingTimeInfoModel.DayOfWeek == dayOfWeekToday &&
                                                                                   orderingTimeInfoModel.OpeningTime > locationTime.Value.TimeOfDay
                                                                                || (orderingTimeInfoModel.DayOfWeek != dayOfWeekToday &&
                                                                                    orderingTimeInfoModel.OpeningTime != orderingTimeInfoModel.ClosingTime));

            // When nothing remains later this week, the search wraps to earlier weekdays, meaning
            // next week. Here only the second condition can match, since every candidate is before
            // today.
            var dayOfWeekOfNextOpen = nextOrderingTimeInfo?.DayOfWeek
                                   ?? locationOrderingTimeInfo.Where(orderingTimeInfoModel =>
                                                                         orderingTimeInfoModel.DayOfWeek < dayOfWeekToday)
                                                              .FirstOrDefault(orderingTimeInfoModel =>
                                                                                  orderingTimeInfoModel.DayOfWeek == dayOfWeekToday &&
                                                                                  orderingTimeInfoModel.OpeningTime > locationTime.Value.TimeOfDay
                                                                               || (orderingTimeInfoModel.DayOfWeek != dayOfWeekToday &&
                                                                                   orderingTimeInfoModel.OpeningTime != orderingTimeInfoModel.ClosingTime))
                                                              ?.DayOfWeek;

            if (!dayOfWeekOfNextOpen.HasValue) return null;

            // DayOfWeek runs from Sunday = 0 to Saturday = 6. For example, from Friday (5) to
            // Monday (1) the count is 1 + 7 − 5 = 3 days.
            var daysToAdd = dayOfWeekOfNextOpen.Value >= dayOfWeekToday
                                ? (int) dayOfWeekOfNextOpen.Value - (int) dayOfWeekToday
                                : (int) dayOfWeekOfNextOpen.Value + 7 - (int) dayOfWeekToday;

            return locationTime.Value.Date.AddDays(daysToAdd);
        }

        /// <summary>
        /// Returns false when the time zone cannot be resolved, there are no entries, or today has
        /// no entry.
        /// </summary>
        private static bool IsOpenNow(this ILocationModel location)
        {
            var locationTime = GetLocationCurrentTime(location.TimeZoneId);

            var openingTimesInfo = location.OrderingTimeInfo.ToList();
            if (!locationTime.HasValue || !openingTimesInfo.Any()) return false;

            var openHoursToday = openingTimesInfo.FirstOrDefault(orderingTimeInfo =>
                                                                     orderingTimeInfo.DayOfWeek == locationTime.Value.DayOfWeek);
            if (openHoursToday == null) return false;

            // Both bounds are inclusive, so a location counts as open at exactly its opening and
            // its closing time.
            return openHoursToday.OpeningTime <= locationTime.Value.TimeOfDay
                && openHoursToday.ClosingTime >= locationTime.Value.TimeOfDay;
        }

        /// <summary>
        /// Converts the UTC time from DateTimeProvider into the given zone, or returns null for a
        /// null, empty or unresolvable id.
        /// </summary>
        internal static DateTime? GetLocationCurrentTime(string timeZoneId)
        {
            if (String.IsNullOrEmpty(timeZoneId)) return null;

            TimeZoneInfo timeZone = null;
            // The id is first tried as given; if that fails, it is treated as a Windows zone id
            // and retried as its IANA equivalent.
            if (TZConvert.TryGetTimeZoneInfo(timeZoneId, out var timeZoneInfo))
                timeZone = timeZoneInfo;
            else if (TZConvert.TryWindowsToIana(timeZoneId, out var ianaId)
                  && TZConvert.TryGetTimeZoneInfo(ianaId, out var ianaTimeZoneInfo))
                timeZone = ianaTimeZoneInfo;

            if (timeZone == null) return null;

            try
            {
                // Any exception from the conversion yields null rather than propagating to the
                // callers.
                return TimeZoneInfo.ConvertTime(DateTimeProvider.UtcNow, TimeZoneInfo.Utc, timeZone);
            }
            catch
            {
                return null;
            }
        }
    }
}
