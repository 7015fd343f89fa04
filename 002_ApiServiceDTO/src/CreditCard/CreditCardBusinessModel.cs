using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// A saved card as listed by the backend; DisplayName holds the masked number.
    /// </summary>
    public class CreditCardBusinessModel
    {
        public long Id { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public string DisplayName { get; set; }

        public CreditCardType CardType { get; set; }

        public PaymentProvider PaymentProvider { get; set; }
    }
}
