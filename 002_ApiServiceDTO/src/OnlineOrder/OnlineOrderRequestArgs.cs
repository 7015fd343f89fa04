using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// Filters of the member's order list; a null filter is left out of the query.
    /// </summary>
    public class OnlineOrderRequestArgs
    {
        public IEnumerable<int> LocationNo { get; set; }

        public IEnumerable<OnlineOrderStatus> Status { get; set; }

        public DateTime? DatePlacedBefore { get; set; }

        public DateTime? DatePlacedAfter { get; set; }

        public DateTime? PickupDateBefore { get; set; }

        public DateTime? PickupDateAfter { get; set; }

        public bool? IncludeSameAppOrdersOnly { get; set; }

        public int? PageNo { get; set; }

        public int? PageSize { get; set; }
    }
}
