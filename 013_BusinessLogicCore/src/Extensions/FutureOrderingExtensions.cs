/*
 * Decides whether a location accepts future or order-ahead orders, and when that state next
 * changes. Order-ahead start times come from the location's weekly OrderingTimeInfo, moved earlier
 * by OrderAheadBuffer. Every comparison uses the location's current local time for its TimeZoneId.
 * GetTimeToStatusChanged merges the next status change and the next order-ahead start into one
 * delay. CanOrderAhead needs the location both available for future ordering and closed within the
 * buffer before it opens.
 */
using ApiService.DTO.Enums;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using System;
using System.Linq;

namespace BusinessLogic.Core.Extensions
{
    public static partial class FutureOrderingExtensions
    {
        public static bool IsFutureOrderingAvailableForSelectedOrderType(this IFutureOrderingLocation location, IFutureOrderingOrderType orderType)
        {
            // Both day limits must be set and the order type must be enabled. Availability can
            // then come from either the order type or the location.
            return location.FutureOrderingMinDaysAhead.HasValue
                && location.FutureOrderingMaxDaysAhead.HasValue
                && orderType.IsEnabledForFutureOrdering
                && (IsFutureOrderingAvailable(orderType) || IsFutureOrderingAvailable(location));
        }

        public static bool CanOrderAhead(this IFutureOrderingLocation location)
        {
            return IsFutureOrderingAvailable(location)
                && IsInOrderAheadInterval(location);
        }

        public static TimeSpan GetTimeToStatusChanged(this IFutureOrderingLocation location)
        {
            // Each duration gets one extra second and falls back to one day when unknown, and the
            // smaller one wins. Example: a status change in 10 min with no order-ahead start gives
            // 10 min 1 s.
            var timeToStatusChange = location.GetTimeToStatusChange()?.Add(TimeSpan.FromSeconds(1)) ?? TimeSpan.FromDays(1);
            var timeToOrderAheadDate = location.GetTimeToOrderAheadStart()?.Add(TimeSpan.FromSeconds(1)) ?? TimeSpan.FromDays(1);
            return timeToStatusChange < timeToOrderAheadDate ? timeToStatusChange : timeToOrderAheadDate;
        }

        public static TimeSpan? GetTimeToOrderAheadStart(this IFutureOrderingLocation location)
        {
            var orderAheadDate = location.GetNextOrderAheadDate();
            if (orderAheadDate == null)
            {
                return null;
            }

            // This is a nullable subtraction, so an unknown local time makes the difference null.
            // A start that has already been reached also returns null.
            var timeDiff = orderAheadDate - LocationModelExtensions.GetLocationCurrentTime(location.TimeZoneId);

            return timeDiff > TimeSpan.Zero
                ? timeDiff
                : null;
        }

        private static bool IsInOrderAheadInterval(this IFutureOrderingLocation location)
        {
            // Only a closed location can be inside the order-ahead window.
            if (location.GetLocationStatus() != LocationStatus.Closed)
            {
                return false;
            }

            var nextOpeningHours = location.GetOpeningHours();

            if (nextOpeningHours is null)
            {
                return false;
            }

            var locationTime = LocationModelExtensions.GetLocationCurrentTime(location.TimeZoneId);

            if (nextOpeningHours.OpeningTime <= locationTime)
            {
                return false;
            }

            // Example: opening at 09:00, now 08:40, buffer 30 min gives a 20 min gap, which is
            // within the buffer, so true. At 08:20 the 40 min gap is too long.
            return nextOpeningHours.OpeningTime - locationTime <= location.OrderAheadBuffer;
        }

        private static DateTime? GetNextOrderAheadDate(this IFutureOrderingLocation location)
        {
            var locationTime = LocationModelExtensions.GetLocationCurrentTime(location.TimeZoneId);
            if (locationTime is null)
            {
                return null;
            }

            var today = locationTime.Value.Date;
            var todaySchedule = location
                .OrderingTimeInfo
                .FirstOrDefault(orderingTimeInfo => orderingTimeInfo.DayOfWeek == today.DayOfWeek);

            if (todaySchedule is not null)
            {
                // Today's entry counts only while its buffered start is still ahead. It is not
                // checked for equal opening and closing times.
                if (today.Add(todaySchedule.OpeningTime - location.OrderAheadBuffer) > locationTime)
                {
                    return today.Add(todaySchedule.OpeningTime - location.OrderAheadBuffer);
                }
            }

            // Later days of this week are tried first, in the order OrderingTimeInfo lists them.
            // Entries whose opening and closing times are equal are skipped.
            foreach (var scheduleInfo in location.OrderingTimeInfo.Where(orderingTimeInfo => orderingTimeInfo.DayOfWeek > today.DayOfWeek))
            {
                if (scheduleInfo.OpeningTime != scheduleInfo.ClosingTime)
                {
                    var startDate = today.AddDays(scheduleInfo.DayOfWeek - today.DayOfWeek);
                    return startDate.Add(scheduleInfo.OpeningTime - location.OrderAheadBuffer);
                }
            }

            foreach (var scheduleInfo in location.OrderingTimeInfo.Where(orderingTimeInfo => orderingTimeInfo.DayOfWeek < today.DayOfWeek))
            {
                if (scheduleInfo.OpeningTime != scheduleInfo.ClosingTime)
                {
                    // Earlier weekdays roll into next week. Example: Monday (1), seen on a
                    // Wednesday (3), is 1 + 7 - 3 = 5 days ahead.
                    var startDate = today.AddDays(scheduleInfo.DayOfWeek + 7 - today.DayOfWeek);
                    return startDate.Add(scheduleInfo.OpeningTime - location.OrderAheadBuffer);
                }
            }

            // No day has a usable schedule, so there is no next start.
            return null;
        }
    }
}
