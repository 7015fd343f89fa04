/*
 * Models a whole online order as the business layer sees it. It holds header data such as source,
 * pickup, table, status and member, then the money totals. It also holds nested collections of
 * items, payments, menu-flow activations, discounts, vouchers, reward redemptions and discount
 * dollars, plus a tip. Every property is a plain get/set with no defaults or checks. Collections
 * stay null until set, and each nullable total may be missing on its own.
 */
using System;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;
using ApiService.DTO.Enums;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderBusinessModel
    {
        public long Id { get; set; }

        public string Source { get; set; }

        public string SaleName { get; set; }

        public int PickupLocation { get; set; }

        public DateTime PickUpDate { get; set; }

        /// <summary>
        /// Nullable, unlike AddedDate and PickUpDate, which read as DateTime.MinValue when never
        /// assigned.
        /// </summary>
        public DateTime? OrderedDate { get; set; }

        public int TableNumber { get; set; }

        public bool IsDelivery { get; set; }

        public OnlineOrderStatus Status { get; set; }

        public long? MemberId { get; set; }

        public int? Covers { get; set; }

        public DateTime AddedDate { get; set; }

        public string ExtraInstructions { get; set; }

        public int DisplayNumber { get; set; }

        public PartialMemberModel PartialMember { get; set; }

        public long? ClerkId { get; set; }

        public OnlineOrderType OnlineOrderType { get; set; }

        public long? MasterOrderID { get; set; }

        public bool SendToKMS { get; set; }

        public bool SendToPrinters { get; set; }

        /// <summary>
        /// Each total is nullable, so null and zero are distinct states;
        /// TotalSaleDiscountAppliedAmount below is not nullable and reads 0 when unset.
        /// </summary>
        public decimal? TotalNettValue { get; set; }

        public decimal? TotalNettValueBeforeSaleDiscount { get; set; }

        public decimal? TotalGrossValue { get; set; }

        public decimal? TotalSaleValueInitial { get; set; }

        public decimal? TotalSaleValueFinal { get; set; }

        public IEnumerable<TaxValue> TotalTaxes { get; set; }

        public decimal? TotalLeftToPay { get; set; }

        public decimal? TotalPaid { get; set; }

        public int OrderTypeId { get; set; }

        public long? TransactionId { get; set; }

        public bool IsRated { get; set; }

        public bool SendReceiptOnEmail { get; set; }

        public int? LoyaltyAppId { get; set; }

        public IEnumerable<string> ReceiptNotificationEmailAdresses { get; set; }

        public long? FavouriteId { get; set; }

        public decimal TotalSaleDiscountAppliedAmount { get; set; }
        
        public IEnumerable<OnlineOrderItemModel> Items { get; set; }

        public IEnumerable<OnlineOrderMediaModel> Medias { get; set; }

        public IEnumerable<OnlineOrderMenuFlowActivation> MenuFlowActivations { get; set; }

        public IEnumerable<OnlineOrderDiscount> OnlineDiscounts { get; set; }

        public bool POSPrepaid { get; set; }

        public string ExternalSaleName { get; set; }

        public DateTime? CanceledDate { get; set; }

        public IEnumerable<ActivatedOrderVoucherDetails> ActivatedVouchers { set; get; }

        /// <summary>
        /// Kept apart from AllRewardRedemptions; both use the same redemption model, and nothing
        /// here derives one from the other.
        /// </summary>
        public IEnumerable<RewardRedemptionModel> OrderRewardRedemptions { get; set; }

        public IEnumerable<RewardRedemptionModel> AllRewardRedemptions { get; set; }
        public IEnumerable<DiscountDollarsModel> DiscountDollars { get; set; }
        /// <summary>
        /// A single tip object rather than a collection; null unless assigned.
        /// </summary>
        public OnlineOrderTipModel Tip { get; set; }

        public PointsCalculationResult PointsCalculationResult { get; set; }

        public PointsPaymentSummary PointsPaymentSummary { get; set; }
    }
}
