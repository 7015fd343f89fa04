using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// A card to save; Token is the gateway's token for the card number, never the number itself.
    /// </summary>
    public class CreditCardRequest
    {
        public CreditCardType CardType { get; set; }

        public DateTime ExpirationDate { get; set; }

        public PaymentProvider PaymentProvider { get; set; }

        public string Token { get; set; }
    }
}
