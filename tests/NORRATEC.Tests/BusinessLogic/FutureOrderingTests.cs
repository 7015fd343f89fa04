/*
 * Tests pickup-time calculation and venue status for future ordering against the real clock.
 * PickupSettings gives FutureOrderingBusinessLogic its window, buffers and grid. Venue builds a
 * ShopLocation with the same hours on every weekday, so results do not depend on the day the tests
 * run. ZoneOnAnotherDay places the venue in a zone whose date differs from UTC, to check that
 * status and times follow the venue's clock while pickup times come back in device time.
 */
using System;
using System.Linq;
using ApiService.DTO.Location;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Interfaces.Enums;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services.FutureOrdering;
using NORRATEC.Extensions;
using NORRATEC.Tests.ApiServiceCore;
using Xunit;

namespace NORRATEC.Tests.BusinessLogic
{
    /// <summary>The pickup settings an app supplies: a 15 minute grid, 10 minutes to prepare, a two hour window ending 15 minutes before closing.</summary>
    internal sealed class PickupSettings : IFutureOrderingConfiguration
    {
        /// <summary>
        /// Window length: the last pickup is the first plus 2 hours, unless closing comes first.
        /// </summary>
        public TimeSpan OrderingTimeDuration => TimeSpan.FromHours(2);
        /// <summary>
        /// When closing comes first, the last pickup falls this long before closing.
        /// </summary>
        public TimeSpan EndBuffer => TimeSpan.FromMinutes(15);
        /// <summary>
        /// Preparation time, added to now or to opening before rounding up to the grid.
        /// </summary>
        public TimeSpan StartBuffer => TimeSpan.FromMinutes(10);
        /// <summary>
        /// Grid step in minutes, matching Grid below.
        /// </summary>
        public int Interval => 15;
    }

    /// <summary>
    /// Opening hours are set relative to the clock (a closing time past 24:00 closes after midnight),
    /// so the rules hold whenever the tests run.
    /// </summary>
    public class FutureOrderingTests
    {
        /// <summary>
        /// The same 15 minute grid, used for the alignment and rounding checks.
        /// </summary>
        private static readonly TimeSpan Grid = TimeSpan.FromMinutes(15);

        /// <summary>
        /// minDays and maxDays are nullable so a test can remove the window of days ahead. Both
        /// buffers default to zero.
        /// </summary>
        private static ShopLocation Venue(TimeSpan opening, TimeSpan closing, int? minDays = 0, int? maxDays = 7,
            TimeSpan orderAheadBuffer = default, TimeSpan closingTimeBuffer = default, string timeZoneId = null) =>
            new ShopLocation(1, timeZoneId ?? TimeZoneInfo.Local.Id,
                Enum.GetValues<DayOfWeek>().Select(day => new LocationOrderingTimeInfoModel { DayOfWeek = day, OpeningTime = opening, ClosingTime = closing }),
                minDays, maxDays, orderAheadBuffer, closingTimeBuffer);

        /// <summary>
        /// Adds hours to the current time of day without wrapping, so FromNow(5) at 21:00 gives
        /// 26:00.
        /// </summary>
        private static TimeSpan FromNow(double hours) => DateTime.Now.TimeOfDay + TimeSpan.FromHours(hours);

        /// <summary>14 hours ahead of UTC from noon UTC on, 12 hours behind before it: the venue's day is never the device's (UTC) day.</summary>
        private static TimeZoneInfo ZoneOnAnotherDay() =>
            TimeZoneInfo.FindSystemTimeZoneById(DateTime.UtcNow.Hour < 12 ? "Etc/GMT+12" : "Pacific/Kiritimati");

        /// <summary>
        /// Builds a fresh instance for each call, with TestLogger as its logger.
        /// </summary>
        private static FutureOrderingBusinessLogic BusinessLogic() => new FutureOrderingBusinessLogic(new PickupSettings(), new TestLogger());

        [Fact]
        public void Pickup_times_start_on_the_grid_after_the_preparation_time_and_last_the_window()
        {
            // Captured before the call, so the range below allows for the clock moving during it.
            var before = DateTime.Now;
            // Open since midnight and closing five hours on, so neither opening nor closing limits
            // the window.
            var times = BusinessLogic().GetFutureOrderingTimes(Venue(TimeSpan.Zero, FromNow(5))).Value;

            // The first pickup lies exactly on a 15 minute boundary.
            Assert.Equal(0, times.FirstPickUpTime.Ticks % Grid.Ticks);
            // The earliest slot is 10 minutes to prepare plus at most 15 more to reach the grid,
            // with 5 seconds of slack. At 09:01 that is 09:11, rounded up to 09:15.
            Assert.InRange(times.FirstPickUpTime, before.AddMinutes(10), before.AddMinutes(25).AddSeconds(5));
            Assert.Equal(times.FirstPickUpTime.AddHours(2), times.LastPickUpTime);
        }

        [Fact]
        public void The_window_ends_before_closing_when_closing_comes_first()
        {
            // With closing in one hour, the window is cut to closing minus the 15 minute buffer,
            // which is 45 minutes from now.
            var closing = FromNow(1);
            var times = BusinessLogic().GetFutureOrderingTimes(Venue(TimeSpan.Zero, closing)).Value;

            Assert.Equal(DateTime.Today.Add(closing).AddMinutes(-15), times.LastPickUpTime);
            Assert.True(times.FirstPickUpTime <= times.LastPickUpTime);
            // closing 18 minutes from now leaves no slot after the preparation time
            Assert.Null(BusinessLogic().GetFutureOrderingTimes(Venue(TimeSpan.Zero, FromNow(0.3))));
        }

        [Fact]
        public void An_opening_later_today_starts_the_window_at_opening()
        {
            // With opening an hour away, the first pickup is opening plus 10 minutes rounded up to
            // the grid. For example, opening at 10:07 gives 10:17, which becomes 10:30.
            var opening = FromNow(1);
            var times = BusinessLogic().GetFutureOrderingTimes(Venue(opening, opening + TimeSpan.FromHours(4))).Value;

            Assert.Equal(DateTime.Today.Add(opening).AddMinutes(10).RoundUp(Grid), times.FirstPickUpTime);
        }

        /// <summary>
        /// Rows are the opening hour, the closing hour, and the minimum and maximum days ahead.
        /// </summary>
        [Theory]
        [InlineData(22, 2, 0, 7)]    // hours across midnight (closing before opening)
        [InlineData(0, 0, 0, 7)]     // opening equals closing: closed all day
        [InlineData(0, 24, null, 7)] // no window of days ahead
        [InlineData(0, 24, 3, 1)]    // minimum after maximum
        public void No_pickup_times(int openingHour, int closingHour, int? minDays, int? maxDays) =>
            Assert.Null(BusinessLogic().GetFutureOrderingTimes(Venue(TimeSpan.FromHours(openingHour), TimeSpan.FromHours(closingHour), minDays, maxDays)));

        [Fact]
        public void Status_is_open_closing_soon_or_closed_and_ordering_ahead_opens_within_its_buffer()
        {
            // Closing in an hour with a 30 minute closing buffer still counts as Open. A two hour
            // buffer already covers the remaining hour, which gives ClosingSoon.
            Assert.Equal(LocationStatus.Open, Venue(TimeSpan.Zero, FromNow(1), closingTimeBuffer: TimeSpan.FromMinutes(30)).Status);
            Assert.Equal(LocationStatus.ClosingSoon, Venue(TimeSpan.Zero, FromNow(1), closingTimeBuffer: TimeSpan.FromHours(2)).Status);

            // Opening in 30 minutes with a one hour order-ahead buffer: the venue is closed now,
            // but ordering ahead is allowed.
            var opensSoon = Venue(FromNow(0.5), FromNow(3), orderAheadBuffer: TimeSpan.FromHours(1));
            Assert.Equal(LocationStatus.Closed, opensSoon.Status);
            Assert.True(opensSoon.CanOrderAhead);
            // Opening in two hours falls outside the one hour buffer.
            Assert.False(Venue(FromNow(2), FromNow(3), orderAheadBuffer: TimeSpan.FromHours(1)).CanOrderAhead);
            // A null minimum of days ahead turns ordering ahead off, even inside the buffer.
            Assert.False(Venue(FromNow(0.5), FromNow(3), minDays: null, orderAheadBuffer: TimeSpan.FromHours(1)).CanOrderAhead);
        }

        [Fact]
        public void Status_hours_and_next_change_follow_the_venues_clock_on_another_day_than_the_devices()
        {
            // Converts the device clock to the venue zone, so hours set from venueNow are relative
            // to the venue's own date.
            var zone = ZoneOnAnotherDay();
            var venueNow = TimeZoneInfo.ConvertTime(DateTime.Now, zone);
            // Open from the venue's midnight until one hour after its current time.
            var open = Venue(TimeSpan.Zero, venueNow.TimeOfDay + TimeSpan.FromHours(1), closingTimeBuffer: TimeSpan.FromMinutes(30), timeZoneId: zone.Id);
            var opensSoon = Venue(venueNow.TimeOfDay + TimeSpan.FromHours(1), venueNow.TimeOfDay + TimeSpan.FromHours(3), timeZoneId: zone.Id);

            Assert.Equal(LocationStatus.Open, open.Status);
            Assert.True(open.CanOrderNow);
            // OpeningHours are reported on the venue's clock, as midnight of the venue's date
            // rather than the device's.
            Assert.Equal(venueNow.Date, open.OpeningHours.OpeningTime);
            Assert.Equal(venueNow.AddHours(1), opensSoon.OpeningHours.OpeningTime);
            // One hour until opening, less the time elapsed since venueNow was read, hence the 59
            // minute lower bound.
            Assert.InRange(opensSoon.GetTimeToStatusChange().Value, TimeSpan.FromMinutes(59), TimeSpan.FromHours(1));
        }

        [Fact]
        public void Pickup_times_and_ordering_ahead_follow_the_venues_hours_on_another_day_and_are_in_device_time()
        {
            // Read first, so the expected first pickup is derived from it in device time.
            var now = DateTime.Now;
            var zone = ZoneOnAnotherDay();
            // Opening one hour after the venue's current time.
            var opening = TimeZoneInfo.ConvertTime(now, zone).TimeOfDay + TimeSpan.FromHours(1);
            var times = BusinessLogic().GetFutureOrderingTimes(Venue(opening, opening + TimeSpan.FromHours(3), timeZoneId: zone.Id)).Value;

            // Opening in 60 minutes plus 10 to prepare, rounded up on the device clock. A device
            // time of 09:07 gives 10:17, which becomes 10:30.
            Assert.Equal(now.AddMinutes(70).RoundUp(Grid), times.FirstPickUpTime);
            Assert.Equal(times.FirstPickUpTime.AddHours(2), times.LastPickUpTime);
            // A two hour buffer covers the hour left until opening.
            Assert.True(Venue(opening, opening + TimeSpan.FromHours(3), orderAheadBuffer: TimeSpan.FromHours(2), timeZoneId: zone.Id).CanOrderAhead);
            // With a 30 minute buffer, ordering ahead starts 30 minutes before opening, 30 minutes
            // from now less the elapsed time.
            Assert.InRange(Venue(opening, opening + TimeSpan.FromHours(3), orderAheadBuffer: TimeSpan.FromMinutes(30), timeZoneId: zone.Id).GetTimeToOrderAheadStart().Value,
                TimeSpan.FromMinutes(29), TimeSpan.FromMinutes(30));
        }

        [Fact]
        public void An_order_type_needs_its_own_window_or_the_venues()
        {
            // Open now and closing in an hour, with the default window of 0 to 7 days ahead.
            var venue = Venue(TimeSpan.Zero, FromNow(1));
            // Pickup is flagged as enabled for future ordering. Dine-in sets its own day range
            // without that flag and is expected to be unavailable.
            var pickup = new NorratecOrderTypeModel(new TerminalLocationOrderTypeModel { Id = 1, IsEnabledForFutureOrdering = true });
            var dineIn = new NorratecOrderTypeModel(new TerminalLocationOrderTypeModel { Id = 2, FutureOrderingMinDaysAhead = 0, FutureOrderingMaxDaysAhead = 7 });

            Assert.True(venue.IsFutureOrderingAvailableForSelectedOrderType(pickup));
            Assert.False(venue.IsFutureOrderingAvailableForSelectedOrderType(dineIn));
            // Removing the venue's minimum days ahead makes even the enabled order type
            // unavailable.
            Assert.False(Venue(TimeSpan.Zero, FromNow(1), minDays: null).IsFutureOrderingAvailableForSelectedOrderType(pickup));
        }
    }
}
