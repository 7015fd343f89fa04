/*
 * Filter and paging arguments for a product lookup; each nullable filter can be left unset.
 */
using ApiService.DTO.Args;using System;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductLookupRequestModel
    {
        public int? LocationNo { get; set; }

        public string Filter { get; set; }

        public IEnumerable<int> FamilyIds { get; set; }

        public long? MemberId { get; set; }

        public int? PriceLevelId { get; set; }

        public bool? IsActive { get; set; }

        public DateTime? PricingDate { get; set; }

        public TagFilterArgs TagFilterArgs { get; set; }

        public bool? IncludeBarcodes { get; set; }

        /// <summary>
        /// The paging values are non-nullable ints and read as 0 when the caller omits them.
        /// </summary>
        public int PageNo { get; set; }

        public int PageSize { get; set; }
    }
}
