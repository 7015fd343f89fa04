using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Transactions;
using ApiService.Interfaces;
using Flurl;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;

namespace ApiService.Services
{
    /// <see cref="ITransactionService"/>
    public class TransactionService : ApiServiceBase, ITransactionService
    {
        /// <inheritdoc cref="ApiServiceBase(IRequestHandler)"/>
        public TransactionService(IRequestHandler requestHandler) : base(requestHandler) { }

        /// <inheritdoc cref="ITransactionService.GetMemberLatestTransactionsRequestInfo(long?, int?, int?)"/>
        public GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>> GetMemberLatestTransactionsRequestInfo(
            long? lastTransactionId, int? pageNo = null, int? pageSize = null) =>
            new GetRequestInfo<PaginatedList<LoyaltyAppTransactionModel>>(
                BaseUrl.AppendPathSegments("members", "my", "latestTransactions")                
                    .SetQueryParam("lastTransactionId", lastTransactionId)
                    .SetPagingArgsQueryParam(pageNo, pageSize));

        /// <inheritdoc cref="ITransactionService.GetMemberLatestTransactionsAsync(long?, CancellationToken, int?, int?)"/>
        public async Task<ServiceResult<PaginatedList<LoyaltyAppTransactionModel>>>
            GetMemberLatestTransactionsAsync(long? lastTransactionId, CancellationToken cancellationToken, int? pageNo = null, int? pageSize = null)
            => await _requestHandler.ExecuteAsync(GetMemberLatestTransactionsRequestInfo(lastTransactionId, pageNo, pageSize), cancellationToken);
    }
}
