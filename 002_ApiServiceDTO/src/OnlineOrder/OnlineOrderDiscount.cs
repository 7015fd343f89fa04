/*
 * Describes an order-level discount: its value, its type, the amount actually applied, and an
 * optional voucher code and redemption id.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderDiscount
    {
        public long Id { get; set; }

        public long OnlineOrderId { get; set; }

        public decimal Value { get; set; }

        public DiscountTypeEnum DiscountType { get; set; }

        public decimal AmountApplied { get; set; }

        public string VoucherCode { get; set; }

        public long? VoucherRedemptionId { get; set; }
    }
}
