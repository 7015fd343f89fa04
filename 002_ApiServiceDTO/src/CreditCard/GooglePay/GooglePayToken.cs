namespace ApiService.DTO.CreditCard.GooglePay
{
    /// <summary>
    /// The Google Pay payment token sent to the backend with a payment request.
    /// </summary>
    public class GooglePayToken
    {
        public GooglePayPaymentData PaymentData { get; set; }

        public GooglePayToken()
        {
        }

        public GooglePayToken(GooglePayPaymentData paymentData)
        {
            PaymentData = paymentData;
        }
    }
}
