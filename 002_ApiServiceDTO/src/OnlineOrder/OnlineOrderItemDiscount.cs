/*
 * Describes a discount on one order item: value, discount type, amount applied, and the PLU of the
 * discounted product.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemDiscount
    {
        public long OnlineOrderId { get; set; }

        public long OnlineOrderItemId { get; set; }

        public decimal Value { get; set; }

        public DiscountTypeEnum DiscountType { get; set; }

        public decimal AmountApplied { get; set; }

        public long DiscountedItemPLU { get; set; }
    }
}
