/*
 * Builds and sends HTTP requests for account-provider operations: balance lookup, gift card
 * validation and top-up, credit card top-up, account validation, and charging an account for an
 * online order. Each Get...RequestInfo method only assembles a URL under BaseUrl and wraps it,
 * with any body, in a typed request descriptor. The matching Async method builds that descriptor
 * and hands it to the shared request handler from ApiServiceBase. Every Async method logs any
 * exception thrown while building or executing the request, then rethrows it so callers still see
 * the failure. Only ChargeAccountAsync inspects the result; the others return the handler's
 * ServiceResult as is.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Services;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using Flurl;
using NORRATEC.Logging.Abstractions;
using ApiService.Core.Models;

namespace ApiService.Services
{
    public class AccountProviderService : ApiServiceBase, IAccountProviderService
    {
        /// <summary>
        /// Path segments reused by several builders; changing one moves every endpoint that uses
        /// it.
        /// </summary>
        private const string AccountProvider = "accountProvider";
        private const string TopUp = "topUp";
        private const string GiftCard = "giftCard";
        private const string ValidateAccount = "validateAccount";
        private readonly ILogger _logger;

        public AccountProviderService(IRequestHandler requestHandler, ILogger logger) : base(requestHandler)
        {
            _logger = logger;
        }

        /// <summary>
        /// Yields BaseUrl/accountProvider/accountBalance/{type}, with the enum value written as a
        /// path segment; nothing is sent until the descriptor reaches ExecuteAsync.
        /// </summary>
        public GetRequestInfo<AccountBalanceCheckResponseModel> GetAccountBalanceRequestInfo(AccountProviderType accountProviderType)
        {
            var url = BaseUrl.AppendPathSegments(AccountProvider, "accountBalance", accountProviderType);

            return new GetRequestInfo<AccountBalanceCheckResponseModel>(url);
        }

        /// <summary>
        /// Validation and the actual gift card top-up post the same body type to sibling paths,
        /// accountProvider/topUp/validateGiftCard and accountProvider/topUp/giftCard.
        /// </summary>
        public PostRequestInfo<ValidateGiftCardResponse> GetValidateGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            var url = BaseUrl.AppendPathSegments(AccountProvider, TopUp, "validateGiftCard");

            return new PostRequestInfo<ValidateGiftCardResponse>(url, giftCardAccountTopUpBusinessModel);
        }

        public PostRequestInfo<GiftCardAccountTopUpResponseModel> GetTopUpWithGiftCardRequestInfo(GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            var url = BaseUrl.AppendPathSegments(AccountProvider, TopUp, GiftCard);

            return new PostRequestInfo<GiftCardAccountTopUpResponseModel>(url, giftCardAccountTopUpBusinessModel);
        }

        public PostRequestInfo<ExecuteTransactionResponseModel> GetTopUpWithCreditCardRequestInfo(
            CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel)
        {
            var url = BaseUrl.AppendPathSegments(AccountProvider, TopUp, "creditCard");

            return new PostRequestInfo<ExecuteTransactionResponseModel>(url, creditCardAccountTopUpBusinessModel);
        }

        public PostRequestInfo<ValidateAccountResponseModel> GetValidateAccountRequestInfo(
            ValidateAccountBusinessModel validateAccountBusinessModel)
        {
            var url =
                BaseUrl.AppendPathSegments(AccountProvider, ValidateAccount);

            return new PostRequestInfo<ValidateAccountResponseModel>(url, validateAccountBusinessModel);
        }

        /// <summary>
        /// Unlike the other builders this path is not under accountProvider: orderId 42 gives
        /// BaseUrl/onlineOrders/42/accountCharge.
        /// </summary>
        public PostRequestInfo<AccountChargeResponse> GetChargeAccountRequestInfo(long orderId, AccountChargeRequest accountChargeRequest)
        {
            var url = BaseUrl.AppendPathSegments("onlineOrders", orderId, "accountCharge");

            return new PostRequestInfo<AccountChargeResponse>(url, accountChargeRequest);
        }

        /// <summary>
        /// The only method here that forwards a cancellation token; the others use the handler
        /// overload without one.
        /// </summary>
        public async Task<ServiceResult<AccountBalanceCheckResponseModel>> GetAccountBalanceAsync(
            AccountProviderType accountProviderType, CancellationToken cancellationToken)
        {
            try
            {
                var requestInfo = GetAccountBalanceRequestInfo(accountProviderType);

                return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
            }
            catch (Exception e)
            {
                // Only exceptions that escape the handler are logged; a failure carried inside the
                // returned ServiceResult passes through unlogged.
                _logger.Log(e);

                throw;
            }
        }

        public async Task<ServiceResult<ValidateGiftCardResponse>> ValidateGiftCardAsync(
            GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            try
            {
                var requestInfo = GetValidateGiftCardRequestInfo(giftCardAccountTopUpBusinessModel);

                return await _requestHandler.ExecuteAsync(requestInfo);
            }
            catch (Exception e)
            {
                _logger.Log(e);

                throw;
            }
        }

        public async Task<ServiceResult<GiftCardAccountTopUpResponseModel>> TopUpWithGiftCardAsync(
            GiftCardAccountTopUpBusinessModel giftCardAccountTopUpBusinessModel)
        {
            try
            {
                var requestInfo = GetTopUpWithGiftCardRequestInfo(giftCardAccountTopUpBusinessModel);

                return await _requestHandler.ExecuteAsync(requestInfo);
            }
            catch (Exception e)
            {
                _logger.Log(e);

                throw;
            }
        }

        public async Task<ServiceResult<ExecuteTransactionResponseModel>> TopUpWithCreditCardAsync(
            CreditCardAccountTopUpBusinessModel creditCardAccountTopUpBusinessModel)
        {
            try
            {
                var requestInfo = GetTopUpWithCreditCardRequestInfo(creditCardAccountTopUpBusinessModel);

                return await _requestHandler.ExecuteAsync(requestInfo);
            }
            catch (Exception e)
            {
                _logger.Log(e);

                throw;
            }
        }

        public async Task<ServiceResult<ValidateAccountResponseModel>> ValidateAccountAsync(
            ValidateAccountBusinessModel validateAccountBusinessModel)
        {
            try
            {
                var requestInfo = GetValidateAccountRequestInfo(validateAccountBusinessModel);

                return await _requestHandler.ExecuteAsync(requestInfo);
            }
            catch (Exception e)
            {
                _logger.Log(e);

                throw;
            }
        }

        /// <summary>
        /// Returns nothing on success: the order counts as charged only when the handler reports no
        /// exception and the response status is Success, and every other outcome surfaces as a
        /// thrown exception.
        /// </summary>
        public async Task ChargeAccountAsync(long orderId, AccountChargeRequest accountChargeRequest)
        {
            try
            {
                var requestInfo = GetChargeAccountRequestInfo(orderId, accountChargeRequest);

                var result = await _requestHandler.ExecuteAsync(requestInfo);

                // A failure captured in the result is turned into a throw here, so it reaches the
                // catch below and is logged like one thrown by the handler.
                if (result.Exception != null)
                {
                    throw result.Exception;
                }

                // Any status other than Success, even one with no exception attached, is treated
                // as a failure; the message carries the order id and the status for the log.
                if (result.Response.Status != PaymentTransactionStatus.Success)
                {
                    throw new Exception($"Account Charge status for order {orderId}: {result.Response.Status}");
                }
            }
            catch (Exception e)
            {
                // Both exceptions raised inside the try land here, so each failure is logged once
                // before being rethrown to the caller.
                _logger.Log(e);

                throw;
            }
        }
    }
}
