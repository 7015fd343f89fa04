/*
 * Returns the Guid that identifies a transaction once it has been executed.
 */
using System;

namespace ApiService.DTO.AccountProvider
{
    public class ExecuteTransactionResponseModel
    {
        public Guid TransactionId { get; set; }
    }
}
