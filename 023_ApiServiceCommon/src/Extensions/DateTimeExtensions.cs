using System;

namespace ApiService.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The wall-clock time to whole seconds with no kind, so it is sent without an offset or
        /// conversion, e.g. 2021-03-04T05:06:07.
        /// </summary>
        public static DateTime ToApiDateTime(this DateTime date) =>
            new DateTime(date.Ticks - date.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Unspecified);
    }
}
