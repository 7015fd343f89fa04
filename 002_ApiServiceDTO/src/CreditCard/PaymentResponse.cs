using System;

namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// TransactionId is polled afterwards to learn the final status of the payment.
    /// </summary>
    public class PaymentResponse
    {
        public Guid TransactionId { get; set; }
    }
}
