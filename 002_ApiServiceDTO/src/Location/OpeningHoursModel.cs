using System;

namespace ApiService.DTO.Location
{
    /// <summary>
    /// Opening hours of a location on one date.
    /// </summary>
    public class OpeningHoursModel
    {
        public int LocationId { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public DateTime Date { get; set; }

        public TimeSpan OpeningTime { get; set; }

        public TimeSpan ClosingTime { get; set; }
    }
}
