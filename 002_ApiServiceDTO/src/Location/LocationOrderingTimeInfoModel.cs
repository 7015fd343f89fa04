using System;

namespace ApiService.DTO.Location
{
    /// <summary>
    /// Ordering hours of a location on one day of the week, as times of day.
    /// </summary>
    public class LocationOrderingTimeInfoModel
    {
        public DayOfWeek DayOfWeek { get; set; }

        public TimeSpan OpeningTime { get; set; }

        public TimeSpan ClosingTime { get; set; }
    }
}
