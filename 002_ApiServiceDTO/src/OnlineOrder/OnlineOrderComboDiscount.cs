/*
 * Value-type record of a discount on an order's menu-flow activation; because it is a struct,
 * assigning it copies every field.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public struct OnlineOrderComboDiscount
    {
        public long OnlineOrderId { get; set; }

        public long OnlineOrderMFActivationID { get; set; }

        public decimal Value { get; set; }

        public DiscountTypeEnum DiscountType { get; set; }

        public decimal AmountApplied { get; set; }
    }
}
