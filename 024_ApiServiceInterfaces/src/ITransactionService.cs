/*
 * Contract for building and running the paged request for a member's latest transactions.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Transactions;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>TransactionService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ITransactionService
    {
        /// <summary>
        /// Takes the same arguments as the async call; pageNo and pageSize may be left out and are
        /// then null.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>> GetMemberLatestTransactionsRequestInfo(long? lastTransactionId, int? pageNo = null, int? pageSize = null);

        /// <summary>
        /// The cancellation token comes before the paging arguments because C# requires optional
        /// parameters to come last.
        /// </summary>
        Task<ServiceResult<PaginatedList<LoyaltyAppTransactionModel>>> GetMemberLatestTransactionsAsync(long? lastTransactionId, CancellationToken cancellationToken, int? pageNo = null, int? pageSize = null);
    }
}
