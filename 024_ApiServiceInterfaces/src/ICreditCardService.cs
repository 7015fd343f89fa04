/*
 * Declares the card-payment contract: listing, adding and removing stored cards, paying an online
 * order, and reading CardConnect and Windcave settings and transaction or session status. Each
 * request-info builder has an Async twin whose ServiceResult payload is the same type as the
 * builder's type argument. Reads take a CancellationToken, but the add, remove and pay calls do
 * not, so those three cannot be cancelled through this contract.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>CreditCardService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ICreditCardService
    {
        GetRequestInfo<PaginatedList<CreditCardBusinessModel>> GetCreditCardsRequestInfo();

        PostRequestInfo<CreditCardBusinessModel> GetAddCreditCardRequestInfo(CreditCardRequest creditCardRequest);

        DeleteRequestInfo<CreditCardRemoveResponse> GetRemoveCreditCardRequestInfo(long cardId);

        /// <summary>
        /// Payment is keyed by the online order id, and the PaymentRequest body is passed
        /// separately; both are required.
        /// </summary>
        PostRequestInfo<PaymentResponse> GetPayRequestInfo(long onlineOrderId, PaymentRequest paymentRequest);

        GetRequestInfo<CardConnectSettingsResponse> GetCardConnectSettingsRequestInfo(int locationNo);

        GetRequestInfo<TransactionStatusResponse> GetTransactionStatusRequestInfo(Guid transactionId);

        GetRequestInfo<WindcaveSessionResponse> GetWindcaveSessionStatusRequestInfo(string sessionId);

        /// <summary>
        /// Three GetWindcaveSettingsRequestInfo overloads are chosen by argument: none, a location
        /// number, or a purchase-session request. Only the last yields a PostRequestInfo, and its
        /// payload is WindcavePurchaseSessionSettings rather than WindcaveSettings.
        /// </summary>
        GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo();

        GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo(int locationNo);

        PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSettingsRequestInfo(WindcavePurchaseSessionRequest purchaseSessionRequest);

        Task<ServiceResult<PaginatedList<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreditCardRequest creditCardRequest);

        Task<ServiceResult<CreditCardRemoveResponse>> RemoveCreditCardAsync(long cardId);

        Task<ServiceResult<PaymentResponse>> PayAsync(long onlineOrderId, PaymentRequest paymentRequest);

        Task<ServiceResult<CardConnectSettingsResponse>> GetCardConnectSettingsAsync(int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<TransactionStatusResponse>> GetTransactionStatusAsync(Guid transactionId, CancellationToken cancellationToken);

        Task<ServiceResult<WindcaveSessionResponse>> GetWindcaveSessionStatusAsync(string sessionId, CancellationToken cancellationToken);

        Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(int locationNo, CancellationToken cancellationToken);

        /// <summary>
        /// The request-taking overload returns WindcavePurchaseSessionSettings and, unlike its two
        /// siblings, takes no CancellationToken.
        /// </summary>
        Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSettingsAsync(WindcavePurchaseSessionRequest purchaseSessionRequest);
    }
}
