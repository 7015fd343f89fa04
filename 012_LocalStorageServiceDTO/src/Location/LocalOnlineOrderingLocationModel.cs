using ApiService.DTO.Location;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Location
{
    /// <summary>
    /// local sotrage entity representing an online ordering location
    /// </summary>
    public class LocalOnlineOrderingLocationModel : OnlineOrderingLocationModel, ICacheableItem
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

        /// <summary>
        /// distance from geolocation
        /// </summary>
        public double? Distance { get; set; }

        /// <summary>
        /// Image name of the location
        /// </summary>
        public string Image { get; set; }

        #region constructors
        /// <summary>
        /// local sotrage entity representing an online ordering location
        /// </summary>
        public LocalOnlineOrderingLocationModel()
        { }

        /// <summary>
        /// local sotrage entity representing an online ordering location
        /// </summary>
        /// <param name="model">online ordering location</param>
        public LocalOnlineOrderingLocationModel(OnlineOrderingLocationModel model)
        {
            // Copies the server location. Distance and Image are local-only, so Distance stays
            // null until it is worked out from a geolocation. IsOpenNow and OrderingTimeInfo are
            // stored as they were when the record was cached and are not recalculated on read.
            // VenueTags, LocationTags and OrderingTimeInfo are reference assignments and share
            // their instances with the source model.
            LocationNo              = model.LocationNo;
            VenueNo                 = model.VenueNo;
            LocationDescription     = model.LocationDescription;
            StreetAddress           = model.StreetAddress;
            LocationOLOIsActive     = model.LocationOLOIsActive;
            EOIPriceLevelID         = model.EOIPriceLevelID;
            LocationCode            = model.LocationCode;
            LocationEmail           = model.LocationEmail;
            LocationPhone           = model.LocationPhone;
            GLCode                  = model.GLCode;
            VenueGLID               = model.VenueGLID;
            State                   = model.State;
            Country                 = model.Country;
            PostCode                = model.PostCode;
            Latitude                = model.Latitude;
            Longitude               = model.Longitude;
            TimeZoneId              = model.TimeZoneId;
            LocationFriendlyName    = model.LocationFriendlyName;
            LocationNotes           = model.LocationNotes;
            MerchantID              = model.MerchantID;
            GooglePlacesID          = model.GooglePlacesID;
            ExternalLocationID      = model.ExternalLocationID;
            SAPCustomerID           = model.SAPCustomerID;
            OnlineOrderingStatus    = model.OnlineOrderingStatus;
            Suburb                  = model.Suburb;
            TableLayoutId           = model.TableLayoutId;
            IsOpenNow               = model.IsOpenNow;
            MinimumPickupTime       = model.MinimumPickupTime;
            OrderingTimeInfo        = model.OrderingTimeInfo;
            VenueTags               = model.VenueTags;
            LocationTags            = model.LocationTags;
        }
        #endregion
    }
}
