/*
 * Settable data holder for an online-ordering location: address, contact, accounting and map
 * fields, ordering status, pickup time, ordering-hour entries, and separate venue and location tag
 * lists.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;

namespace ApiService.DTO.Location
{
    /// <summary>
    /// A location (outlet) that takes online orders, with its ordering hours and tags.
    /// </summary>
    public class OnlineOrderingLocationModel
    {
        /// <summary>
        /// LocationNo is this location's key and VenueNo the key of its venue; both are
        /// non-nullable ints.
        /// </summary>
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

        /// <summary>
        /// Latitude and Longitude are nullable doubles, so code placing the location on a map must
        /// handle either being null.
        /// </summary>
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        public string TimeZoneId { get; set; }

        public string LocationFriendlyName { get; set; }

        public string LocationNotes { get; set; }

        public string MerchantID { get; set; }

        public string GooglePlacesID { get; set; }

        public string ExternalLocationID { get; set; }

        public string SAPCustomerID { get; set; }

        /// <summary>
        /// OnlineOrderingStatus is an enum held beside the LocationOLOIsActive flag; this model
        /// does not keep the two in step.
        /// </summary>
        public OnlineOrderingStatus OnlineOrderingStatus { get; set; }

        public string Suburb { get; set; }

        public int? TableLayoutId { get; set; }

        public bool IsOpenNow { get; set; }

        /// <summary>
        /// Minutes an order needs before it can be picked up.
        /// </summary>
        public int MinimumPickupTime { get; set; }

        /// <summary>
        /// The ordering-hour entries and both tag lists have no initializer and stay null until
        /// set.
        /// </summary>
        public IEnumerable<LocationOrderingTimeInfoModel> OrderingTimeInfo { get; set; }

        public IEnumerable<VenueTagModel> VenueTags { get; set; }

        public IEnumerable<LocationTagModel> LocationTags { get; set; }
    }
}
