/*
 * Immutable card record in which only the expiration date is nullable.
 */
using System;

namespace ApiService.Core.Authentication
{
    public readonly struct PaymentData
    {
        public long CardId { get; }
        public string CardNumber { get; }
        public int CardType { get; }
        public DateTime? ExpirationDate { get; }
        public bool RecentlyUsed { get; }

        /// <summary>
        /// The last two parameters are optional: a new card defaults to no expiration date and
        /// RecentlyUsed false.
        /// </summary>
        public PaymentData(
            long cardId,
            string cardNumber,
            int cardType,
            DateTime? expirationDate = null,
            bool recentlyUsed = false)
        {
            CardId = cardId;
            CardNumber = cardNumber;
            CardType = cardType;
            ExpirationDate = expirationDate;
            RecentlyUsed = recentlyUsed;
        }
    }
}
