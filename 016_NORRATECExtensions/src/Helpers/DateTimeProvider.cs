using System;

namespace NORRATEC.Extensions.Helpers
{
    /// <summary>
    /// Single place the business logic reads the clock from.
    /// </summary>
    public static class DateTimeProvider
    {
        public static DateTime Now => DateTime.Now;

        public static DateTime Today => DateTime.Today;

        public static DateTime UtcNow => DateTime.UtcNow;
    }
}
