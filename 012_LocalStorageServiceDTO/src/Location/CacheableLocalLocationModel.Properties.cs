/*
 * Defines the cached shapes of an online-ordering location and of its opening hours. Each has a
 * copy constructor that carries every listed property across by plain assignment. Both copies are
 * shallow: value fields are duplicated, while the tag and ordering-time sequences end up shared
 * between source and copy. Neither constructor checks its argument, so passing null throws
 * NullReferenceException on the first property read.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.Tags;

namespace LocalStorageService.DTO.Location
{
    /// <summary>
    /// The OnlineOrderingLocationModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalOnlineOrderingLocationModel
    {
        public int LocationNo { get; set; }

        public int VenueNo { get; set; }

        public string LocationDescription { get; set; }

        public string StreetAddress { get; set; }

        public bool LocationOLOIsActive { get; set; }

        public int? EOIPriceLevelID { get; set; }

        public string LocationCode { get; set; }

        public string LocationEmail { get; set; }

        public string LocationPhone { get; set; }

        public string GLCode { get; set; }

        public int? VenueGLID { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string PostCode { get; set; }

        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string TimeZoneId { get; set; }

        public string LocationFriendlyName { get; set; }

        public string LocationNotes { get; set; }

        public string MerchantID { get; set; }

        public string GooglePlacesID { get; set; }

        public string ExternalLocationID { get; set; }

        public string SAPCustomerID { get; set; }

        public OnlineOrderingStatus OnlineOrderingStatus { get; set; }

        public string Suburb { get; set; }

        public int? TableLayoutId { get; set; }

        /// <summary>
        /// IsOpenNow and Distance are stored values; nothing here recomputes them, and a copy
        /// carries them as they were when copied.
        /// </summary>
        public bool IsOpenNow { get; set; }

        public int MinimumPickupTime { get; set; }

        /// <summary>
        /// The three sequences hold whatever was assigned and are null until set.
        /// </summary>
        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }

        public IEnumerable<VenueTagModel> VenueTags { get; set; }

        public IEnumerable<LocationTagModel> LocationTags { get; set; }

        public double? Distance { get; set; }

        public string Image { get; set; }

        /// <summary>
        /// Copies another cached record; subclasses are built from the base record through this
        /// constructor.
        /// </summary>
        public CacheableLocalOnlineOrderingLocationModel(CacheableLocalOnlineOrderingLocationModel model)
        {
            // Every property declared above is copied here. A property added to the class must
            // also be added to this list, or copies will lose it without any error.
            LocationNo = model.LocationNo;
            VenueNo = model.VenueNo;
            LocationDescription = model.LocationDescription;
            StreetAddress = model.StreetAddress;
            LocationOLOIsActive = model.LocationOLOIsActive;
            EOIPriceLevelID = model.EOIPriceLevelID;
            LocationCode = model.LocationCode;
            LocationEmail = model.LocationEmail;
            LocationPhone = model.LocationPhone;
            GLCode = model.GLCode;
            VenueGLID = model.VenueGLID;
            State = model.State;
            Country = model.Country;
            PostCode = model.PostCode;
            Latitude = model.Latitude;
            Longitude = model.Longitude;
            TimeZoneId = model.TimeZoneId;
            LocationFriendlyName = model.LocationFriendlyName;
            LocationNotes = model.LocationNotes;
            MerchantID = model.MerchantID;
            GooglePlacesID = model.GooglePlacesID;
            ExternalLocationID = model.ExternalLocationID;
            SAPCustomerID = model.SAPCustomerID;
            OnlineOrderingStatus = model.OnlineOrderingStatus;
            Suburb = model.Suburb;
            TableLayoutId = model.TableLayoutId;
            IsOpenNow = model.IsOpenNow;
            MinimumPickupTime = model.MinimumPickupTime;
            // These assignments share the source's sequences rather than copying them, so changing
            // a shared list through one record shows in the other.
            OrderingTimeInfo = model.OrderingTimeInfo;
            VenueTags = model.VenueTags;
            LocationTags = model.LocationTags;
            Distance = model.Distance;
            Image = model.Image;
        }
    }

    /// <summary>
    /// The OpeningHoursModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalOpeningHoursModel
    {
        public int LocationId { get; set; }

        /// <summary>
        /// DayOfWeek and Date are separate values; nothing here keeps them consistent.
        /// </summary>
        public DayOfWeek DayOfWeek { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Opening and closing times are TimeSpans with no check that closing follows opening.
        /// </summary>
        public TimeSpan OpeningTime { get; set; }

        public TimeSpan ClosingTime { get; set; }

        /// <summary>
        /// The day and duration the hours were asked for; the cache answers only the same request.
        /// </summary>
        public DateTime RequestedDate { get; set; }

        /// <summary>
        /// Unset, RequestedDuration holds the enum value 0.
        /// </summary>
        public DurationEnum RequestedDuration { get; set; }

        /// <summary>
        /// Copies another cached record; subclasses are built from the base record through this
        /// constructor.
        /// </summary>
        public CacheableLocalOpeningHoursModel(CacheableLocalOpeningHoursModel model)
        {
            // All seven properties are copied, including the request date and duration, so a copy
            // stays matched to the same request.
            LocationId = model.LocationId;
            DayOfWeek = model.DayOfWeek;
            Date = model.Date;
            OpeningTime = model.OpeningTime;
            ClosingTime = model.ClosingTime;
            RequestedDate = model.RequestedDate;
            RequestedDuration = model.RequestedDuration;
        }
    }
}
