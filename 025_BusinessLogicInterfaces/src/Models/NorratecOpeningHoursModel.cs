using System;

namespace BusinessLogic.Interfaces.Models
{
    /// <summary>
    /// Opening and closing of a venue on one date.
    /// </summary>
    public class NorratecOpeningHoursModel
    {
        public DateTime OpeningTime { get; }

        public DateTime ClosingTime { get; }

        public NorratecOpeningHoursModel(DateTime openingTime, DateTime closingTime)
        {
            OpeningTime = openingTime;
            ClosingTime = closingTime;
        }
    }
}
