/*
 * Carries the details of one voucher activated on an online order: its identifiers, mode and type,
 * the product PLUs it added, and the order-level or item-level discount it produced.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class ActivatedOrderVoucherDetails
    {
        public string VoucherName { get; set; }
        public string VoucherCode { get; set; }
        public long? ActivatedEntityId { get; set; }
        public int VoucherId { get; set; }
        public long? VoucherIssueId { get; set; }
        public VoucherMode Mode { get;set; }

        public System.Collections.Generic.IEnumerable<long> AddedVoucherProductsPLUs { get; set; }
        public int? ActivatedMenuFlow { get; set; }
        
        /// <summary>
        /// Both discount references stay null until assigned, so readers must null-check each one.
        /// </summary>
        public OnlineOrderDiscount ActivatedOrderDiscount { get; set; }
        public OnlineOrderItemDiscount ActivatedItemDiscount { get; set; }
        public VoucherTypeEnum VoucherType { get; set; }
    }
}
