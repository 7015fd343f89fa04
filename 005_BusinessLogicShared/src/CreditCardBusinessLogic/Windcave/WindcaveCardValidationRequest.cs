namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave
{
    /// <summary>
    /// Represents a windcave card validation request
    /// </summary>
    public readonly struct WindcaveCardValidationRequest
    {
        /// <summary>
        /// Gets the venue/location NO
        /// </summary>
        public int? LocationNo { get; }

        /// <summary>
        /// Gets the payment account id
        /// </summary>
        public long PaymentAccountId { get; }

        /// <summary>
        /// Gets the amount to authorise
        /// </summary>
        public decimal Amount { get; }

        /// <summary>
        /// Gets the cvv
        /// </summary>
        public string Cvv { get; }

        /// <summary>
        /// Gets the error callback url
        /// </summary>
        public string ErrorCallbackUrl { get; }

        /// <summary>
        /// Initialises a new instance of the windcave card validation model
        /// </summary>
        /// <param name="locationNo">The venue/location no</param>
        /// <param name="paymentAccountId">The payment account id</param>
        /// <param name="amount">The amount to authorise</param>
        /// <param name="cvv">The cvv</param>
        /// <param name="errorCallbackUrl">The error callback url</param>
        public WindcaveCardValidationRequest(int? locationNo, long paymentAccountId, decimal amount, string cvv, string errorCallbackUrl)
        {
            LocationNo = locationNo;
            PaymentAccountId = paymentAccountId;
            Amount = amount;
            Cvv = cvv;
            ErrorCallbackUrl = errorCallbackUrl;
        }
    }
}
