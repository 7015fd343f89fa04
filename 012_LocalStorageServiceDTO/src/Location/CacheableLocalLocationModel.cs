/*
 * Maps two API models for online ordering, a location and its opening hours, into CacheableItem
 * subclasses for local storage. Each type has a parameterless constructor for LiteDB and a mapping
 * constructor that copies the source model's values one by one. An opening-hours row keeps its own
 * LocationId, so it can be stored apart from the location.
 */
using ApiService.DTO.Location;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Location
{
    public partial class CacheableLocalOnlineOrderingLocationModel : CacheableItem
    {
        /// <summary>
        /// Used by LiteDB to create an empty instance before setting its properties from a stored
        /// document.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineOrderingLocationModel()
        {

        }

        /// <summary>
        /// Copies every listed value as it is; IsOpenNow and OrderingTimeInfo hold what the source
        /// reported when this instance was built and are not recomputed here.
        /// </summary>
        public CacheableLocalOnlineOrderingLocationModel(OnlineOrderingLocationModel model)
        {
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
            OrderingTimeInfo = model.OrderingTimeInfo;
            VenueTags = model.VenueTags;
            LocationTags = model.LocationTags;
        }
    }
    public partial class CacheableLocalOpeningHoursModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOpeningHoursModel()
        {

        }

        /// <summary>
        /// Copies the five schedule values; a null model throws on the first read, at LocationId.
        /// </summary>
        public CacheableLocalOpeningHoursModel(OpeningHoursModel model)
        {
            LocationId = model.LocationId;
            DayOfWeek = model.DayOfWeek;
            Date = model.Date;
            OpeningTime = model.OpeningTime;
            ClosingTime = model.ClosingTime;
        }
    }
}
