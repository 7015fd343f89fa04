/*
 * Fluent helpers fill parts of an online order model and return the same instance, so calls can be
 * chained. Each helper leaves the existing value untouched when its input is null or empty by the
 * check it applies. TryGetDiscountAmount reads back the outcome of the first reward redemption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.DTO.OnlineOrder;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models;
using NORRATEC.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class OnlineOrderBusinessModelExtensions
    {
        public static OnlineOrderBusinessModel FillPromoCodeRedemption(this OnlineOrderBusinessModel onlineOrder,
                                                                       string                        promoCode)
        {
            // A non-empty code replaces any existing redemptions with one redemption that carries
            // only the code and an empty result.
            if (String.IsNullOrEmpty(promoCode)) return onlineOrder;

            onlineOrder.OrderRewardRedemptions = new List<RewardRedemptionModel>
                                                 {
                                                     new RewardRedemptionModel
                                                     {
                                                         Arguments = new RewardRedemptionArgumentsModel
                                                                     {
                                                                         RedemptionCode = promoCode
                                                                     },
                                                         Result = new RewardRedemptionResultModel()
                                                     }
                                                 };

            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillOrderItems(this OnlineOrderBusinessModel      onlineOrder,
                                                              IEnumerable<OnlineOrderItemModel> items)
        {
            // The items sequence is stored as given, not copied into a new collection here.
            if (items.IsNullOrEmpty()) return onlineOrder;

            onlineOrder.Items = items;

            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillPickUpDate(this OnlineOrderBusinessModel onlineOrder, DateTime pickUpDate)
        {
            // Whether a DateTime counts as empty is decided by the IsNullOrEmpty extension; if it
            // does, the existing PickUpDate stays in place.
            if (pickUpDate.IsNullOrEmpty()) return onlineOrder;

            onlineOrder.PickUpDate = pickUpDate;

            return onlineOrder;
        }

        public static OnlineOrderBusinessModel FillMenuFlowActivations(this OnlineOrderBusinessModel onlineOrder,
                                                                       IEnumerable<OnlineOrderMenuFlowActivation>
                                                                           menuFlowActivations)
        {
            if (menuFlowActivations.IsNullOrEmpty()) return onlineOrder;

            onlineOrder.MenuFlowActivations = menuFlowActivations;

            return onlineOrder;
        }

        /// <summary>
        /// Guest details become a partial member record, with CountryId mapped to
        /// MobileNumberCountryID.
        /// </summary>
        public static OnlineOrderBusinessModel FillGuestData(this OnlineOrderBusinessModel onlineOrder, NorratecGuestData guestData)
        {
            if (guestData.IsNullOrEmpty()) return onlineOrder;

            onlineOrder.PartialMember = new PartialMemberModel
                                        {
                                            FirstName            = guestData.FirstName,
                                            MobileNumber         = guestData.MobileNumber,
                                            MobileNumberCountryID = guestData.CountryId,
                                            Email                = guestData.Email
                                        };
            // The guest's email replaces any earlier receipt addresses and becomes the only one.
            onlineOrder.ReceiptNotificationEmailAdresses = new List<string> {guestData.Email};

            return onlineOrder;
        }

        /// <summary>
        /// Only the first redemption is examined. It yields an amount only if its Result has Error
        /// None and a non-null DiscountType other than None; otherwise the result is null. For
        /// example, a successful percentage discount with a null AmountApplied yields 0.
        /// </summary>
        public static Decimal? TryGetDiscountAmount(this OnlineOrderBusinessModel onlineOrder)
        {
            var firstRedemption = onlineOrder.OrderRewardRedemptions?.FirstOrDefault();
            return firstRedemption is {Result: {Error: RewardRedemptionError.None, DiscountType: {} discountType}}
                && discountType != RewardDiscountType.None
                       ? firstRedemption.Result.AmountApplied ?? 0m
                       : (decimal?) null;
        }
    }
}
