/*
 * Copies a PaymentData with chosen fields replaced, since the struct itself cannot be changed.
 */
using ApiService.Core.Authentication;
using System;

namespace ApiService.Core.Extensions
{
    public static class PaymentDataExtensions
    {
        /// <summary>
        /// A null argument keeps the existing value. So data.CopyWith(isRecentlyUsed: true) changes
        /// only RecentlyUsed, and ExpirationDate cannot be set back to null through this method.
        /// </summary>
        public static PaymentData CopyWith(
            this PaymentData data,
            long? cardId = null,
            string cardNumber = null,
            int? cardType = null,
            DateTime? expirationDate = null,
            bool? isRecentlyUsed = null) =>
            new PaymentData(
                cardId ?? data.CardId,
                cardNumber ?? data.CardNumber,
                cardType ?? data.CardType,
                expirationDate ?? data.ExpirationDate,
                isRecentlyUsed ?? data.RecentlyUsed);
    }
}
