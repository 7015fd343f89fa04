/*
 * Declares the account provider operations in pairs, each Async method taking the same arguments
 * as its RequestInfo builder and wrapping the response in a ServiceResult. Only the balance check
 * is a GET, and only it accepts a CancellationToken; the gift card, credit card, validation and
 * charge requests are all POSTs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>AccountProviderService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IAccountProviderService
    {
        GetRequestInfo<AccountBalanceCheckResponseModel> GetAccountBalanceRequestInfo(AccountProviderType accountProviderType);

        /// <summary>
        /// Gift card validation and gift card top-up take the same
        /// GiftCardAccountTopUpBusinessModel.
        /// </summary>
        PostRequestInfo<ValidateGiftCardResponse> GetValidateGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);

        PostRequestInfo<GiftCardAccountTopUpResponseModel> GetTopUpWithGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);

        /// <summary>
        /// A credit card top-up answers with ExecuteTransactionResponseModel, not with a top-up
        /// response as the gift card path does.
        /// </summary>
        PostRequestInfo<ExecuteTransactionResponseModel> GetTopUpWithCreditCardRequestInfo(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel);

        PostRequestInfo<ValidateAccountResponseModel> GetValidateAccountRequestInfo(ValidateAccountBusinessModel validateAccountBusinessModel);

        /// <summary>
        /// The order id is passed beside the charge request rather than inside it.
        /// </summary>
        PostRequestInfo<AccountChargeResponse> GetChargeAccountRequestInfo(long orderId, AccountChargeRequest accountChargeRequest);

        Task<ServiceResult<AccountBalanceCheckResponseModel>> GetAccountBalanceAsync(AccountProviderType accountProviderType, CancellationToken cancellationToken);

        Task<ServiceResult<ValidateGiftCardResponse>> ValidateGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);

        Task<ServiceResult<GiftCardAccountTopUpResponseModel>> TopUpWithGiftCardAsync(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel);

        Task<ServiceResult<ExecuteTransactionResponseModel>> TopUpWithCreditCardAsync(CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel);

        Task<ServiceResult<ValidateAccountResponseModel>> ValidateAccountAsync(ValidateAccountBusinessModel validateAccountBusinessModel);

        /// <summary>
        /// Returns a bare Task: unlike the other methods, it gives callers no ServiceResult to
        /// inspect.
        /// </summary>
        Task ChargeAccountAsync(long orderId, AccountChargeRequest accountChargeRequest);
    }
}
