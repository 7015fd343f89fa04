namespace ApiService.DTO.CreditCard.ApplePay
{
    /// <summary>
    /// The payment token Apple Pay hands back, passed on to the backend unchanged.
    /// </summary>
    public class ApplePayToken
    {
        public string PaymentData { get; set; }

        public string TransactionIdentifier { get; set; }

        public string PaymentNetwork { get; set; }
    }
}
