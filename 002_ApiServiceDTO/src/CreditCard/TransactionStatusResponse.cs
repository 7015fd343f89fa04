/*
 * Carries one payment transaction's status as a PaymentTransactionStatus value.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.CreditCard
{
    public class TransactionStatusResponse
    {
        public PaymentTransactionStatus Status { get; set; }
    }
}
