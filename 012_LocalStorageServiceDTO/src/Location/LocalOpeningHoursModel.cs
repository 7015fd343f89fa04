using ApiService.DTO.Location;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Location
{
    /// <summary>
    /// Represents the opening hours of a location
    /// </summary>
    public class LocalOpeningHoursModel : OpeningHoursModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        #region constructors
        /// <summary>
        /// Represents the opening hours of a location
        /// </summary>
        public LocalOpeningHoursModel()
        { }

        /// <summary>
        /// Represents the opening hours of a location
        /// </summary>
        /// <param name="model">opening hours</param>
        public LocalOpeningHoursModel(OpeningHoursModel model)
        {
            // Copies both the DayOfWeek and Date fields as they come from the server. Which of the
            // two applies to a record is decided by the code that reads it, not here.
            LocationId      = model.LocationId;
            DayOfWeek       = model.DayOfWeek;
            Date            = model.Date;
            OpeningTime     = model.OpeningTime;
            ClosingTime     = model.ClosingTime;
        }
        #endregion
    }
}
