/*
 * Computes today's pickup window for future orders at a venue. The current time is moved into the
 * venue's zone to pick that weekday's hours; the start is the later of opening and now, plus a
 * start buffer, rounded by the configured interval; the end is the earlier of start plus the
 * ordering duration and closing minus an end buffer. Both ends go back to device-local time. No
 * schedule, an empty window or any exception gives null.
 */
using System.Linq;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Shared.FutureOrdering;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using TimeZoneConverter;

namespace BusinessLogic.Services.FutureOrdering
{
    public sealed class FutureOrderingBusinessLogic : IFutureOrderingBusinessLogic
    {
        private readonly IFutureOrderingConfiguration _configuration;
        private readonly ILogger _logger;

        public FutureOrderingBusinessLogic(IFutureOrderingConfiguration configuration, ILogger logger)
        {
            _configuration = configuration;
            _logger = logger;
        }

        public FutureOrderingPickUpTimesModel? GetFutureOrderingTimes(IFutureOrderingLocation location)
        {
            try
            {
                if (!location.IsFutureOrderingAvailable())
                {
                    return null;
                }

                // The venue's hours are read on the venue's clock; the window is handed out in
                // device time.
                var locationTimeZone = TZConvert.GetTimeZoneInfo(location.TimeZoneId);
                var currentDateTime = DateTimeProvider.Now.ConvertDateBetweenTimeZones(System.TimeZoneInfo.Local, locationTimeZone);

                // Only the first entry for today's weekday is used.
                var timeInfo = location.OrderingTimeInfo.FirstOrDefault(timeInfo => timeInfo.DayOfWeek == currentDateTime.DayOfWeek);

                // Hours with opening at or after closing, such as ones crossing midnight, give no
                // window.
                if (timeInfo == null || timeInfo.OpeningTime >= timeInfo.ClosingTime)
                {
                    return null;
                }

                var orderingStartTime = GetStartTime(timeInfo.OpeningTime, currentDateTime);
                // Closing time is placed on the venue's current date.
                var orderingEndTime = currentDateTime.Date.Add(timeInfo.ClosingTime);
                var orderingIntervalOverEndTime = orderingStartTime.Add(_configuration.OrderingTimeDuration);

                var orderingEndTimeBuffer = orderingEndTime.Add(-_configuration.EndBuffer);

                // Example: start 12:00, duration 2h gives 14:00; closing 17:00 less a 30-minute
                // buffer gives 16:30, so the window ends 14:00. With start 16:00 it ends 16:30.
                var orderingThresholdTime = orderingIntervalOverEndTime > orderingEndTimeBuffer
                    ? orderingEndTimeBuffer
                    : orderingIntervalOverEndTime;

                // Example: a start of 16:45 against a 16:30 limit leaves nothing to offer.
                if (orderingStartTime > orderingThresholdTime)
                {
                    return null;
                }

                return new FutureOrderingPickUpTimesModel(orderingStartTime.ConvertDateBetweenTimeZones(locationTimeZone, System.TimeZoneInfo.Local),
                    orderingThresholdTime.ConvertDateBetweenTimeZones(locationTimeZone, System.TimeZoneInfo.Local));
            }
            catch(System.Exception ex)
            {
                _logger.Log(ex);

                return null;
            }
        }

        private System.DateTime GetStartTime(System.TimeSpan openingTime, System.DateTime currentDateTime)
        {
            // Before opening the window starts at opening; after it, from now.
            var startTime = currentDateTime.Date.Add(openingTime) > currentDateTime
               ? currentDateTime.Date.Add(openingTime)
               : currentDateTime;

            // The configured interval is in minutes.
            return startTime.Add(_configuration.StartBuffer).RoundUp(System.TimeSpan.FromMinutes(_configuration.Interval));
        }
    }
}
