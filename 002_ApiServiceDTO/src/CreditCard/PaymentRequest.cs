using ApiService.DTO.CreditCard.ApplePay;
using ApiService.DTO.CreditCard.GooglePay;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// Payment of an online order or a top-up; a wallet payment carries
    /// exactly one of the two platform tokens.
    /// </summary>
    public class PaymentRequest
    {
        public PaymentProvider PaymentProvider { get; set; }

        /// <summary>
        /// When true the backend marks the order as validated once the payment succeeds.
        /// </summary>
        public bool SetOrderAsValidatedOnSuccess { get; set; }

        public decimal Amount { get; set; }

        public ApplePayToken ApplePayToken { get; set; }

        public GooglePayToken GooglePayToken { get; set; }
    }
}
