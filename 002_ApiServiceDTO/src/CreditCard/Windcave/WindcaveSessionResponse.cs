/*
 * Windcave session outcome: whether the transaction was authorized, and its id.
 */
namespace ApiService.DTO.CreditCard.Windcave
{
    public class WindcaveSessionResponse
    {
        public bool IsTransactionAuthorized { get; set; }

        public string TransactionId { get; set; }
    }
}
