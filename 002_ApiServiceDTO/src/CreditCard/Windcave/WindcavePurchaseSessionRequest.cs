namespace ApiService.DTO.CreditCard.Windcave
{
    /// <summary>
    /// Opens a Windcave purchase session for the amount on a saved payment account.
    /// </summary>
    public class WindcavePurchaseSessionRequest
    {
        public int? LocationNo { get; }

        public long PaymentAccountId { get; }

        public decimal Amount { get; }

        public WindcavePurchaseSessionRequest(int? locationNo, long paymentAccountId, decimal amount)
        {
            LocationNo = locationNo;
            PaymentAccountId = paymentAccountId;
            Amount = amount;
        }
    }
}
