/*
 * Immutable card details that TaskMember and AppleUser can each carry. Because it is a readonly
 * struct, it is copied by value, and ExpirationDate may be null.
 */
using System;

namespace NORRATEC.Core.Auth
{
    public readonly struct PaymentData
    {
        public long CardId { get; }
        public string CardNumber { get; }
        public int CardType { get; }
        public DateTime? ExpirationDate { get; }

        public PaymentData(
            long cardId,
            string cardNumber,
            int cardType,
            DateTime? expirationDate = null)
        {
            CardId = cardId;
            CardNumber = cardNumber;
            CardType = cardType;
            ExpirationDate = expirationDate;
        }
    }
}
