/*
 * Reports an account charge's outcome as a PaymentTransactionStatus; an unset struct reads
 * Pending, the zero value.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public struct AccountChargeResponse
    {
        public PaymentTransactionStatus Status { get; set; }
    }
}
