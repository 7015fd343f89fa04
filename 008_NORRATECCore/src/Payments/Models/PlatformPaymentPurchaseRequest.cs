/*
 * Immutable purchase request for one online order. Total is passed in as given and is not computed
 * from Items, Discount or Tip.
 */
using System.Collections.Generic;
using System.Linq;

namespace NORRATEC.Core.Payments.Models
{
    public readonly struct PlatformPaymentPurchaseRequest
    {
        public long OnlineOrderId { get; }
        public IEnumerable<PlatformPaymentItem> Items { get; }
        public decimal Total { get; }
        public decimal? Discount { get; }
        public decimal? Tip { get; }

        public PlatformPaymentPurchaseRequest(long onlineOrderId, IEnumerable<PlatformPaymentItem> items, decimal total, decimal? discount, decimal? tip)
        {
            OnlineOrderId = onlineOrderId;
            // A null item list becomes an empty sequence, so code reading Items through this
            // constructor need not check for null.
            Items = items ?? Enumerable.Empty<PlatformPaymentItem>();
            Total = total;
            Discount = discount;
            Tip = tip;
        }
    }
}
