namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave
{
    /// <summary>
    /// Represents a windcave card validation request valid result
    /// </summary>
    public readonly struct WindcaveCardValidationResult
    {
        /// <summary>
        /// Gets the transaction id
        /// </summary>
        public string TransactionId { get; }

        /// <summary>
        /// Initialises a new instance of the windcave card validation result model
        /// </summary>
        public WindcaveCardValidationResult(string transactionId)
        {
            TransactionId = transactionId;
        }
    }
}
