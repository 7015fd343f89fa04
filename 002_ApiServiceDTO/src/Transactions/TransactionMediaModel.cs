/*
 * One payment media entry on a transaction, with its ids, value, and card number and expiry text.
 */
namespace ApiService.DTO.Transactions
{
    public class TransactionMediaModel
    {
        public long MediaId { get; set; }
        public int MediaNo { get; set; }
        public decimal MediaValue { get; set; }
        public string CreditCardNo { get; set; }
        public string CreditDateExpiryDate { get; set; }
    }
}
