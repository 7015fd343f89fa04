/*
 * Builds and sends requests for a member's stored credit cards, paying an online order, and
 * reading payment settings and status for the CardConnect and Windcave (paymentExpress)
 * integrations. Each Get...RequestInfo method composes a path from the shared segment constants
 * and wraps it in a typed GET, POST or DELETE descriptor. The matching Async method builds that
 * descriptor and awaits the shared request handler's ExecuteAsync. GET calls pass the caller's
 * cancellation token, while the POST and DELETE calls use the handler overload without one. No
 * exceptions are caught here, so handler failures reach the caller directly.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Services;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.Interfaces;
using Flurl;
using ApiService.Core.Models;

namespace ApiService.Services
{
    public class CreditCardService : ApiServiceBase, ICreditCardService
    {
        /// <summary>
        /// Segment names reused across builders; card paths carry no member id and all sit under
        /// members/my/creditCards.
        /// </summary>
        private const string Members = "members";
        private const string My = "my";
        private const string CreditCards = "creditCards";
        private const string OnlineOrders = "OnlineOrders";
        private const string Payments = "payments";
        private const string Settings = "settings";
        private const string PaymentExpress = "paymentExpress";
        private const string AjaxPost = "ajaxPost";
        private const string Session = "session";

        public CreditCardService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        /// <summary>
        /// Listing and adding share members/my/creditCards and differ only by verb; no paging query
        /// parameters are set despite the paginated result type.
        /// </summary>
        public GetRequestInfo<PaginatedList<CreditCardBusinessModel>> GetCreditCardsRequestInfo()
        {
            var url = BaseUrl.AppendPathSegments(Members, My, CreditCards);

            return new GetRequestInfo<PaginatedList<CreditCardBusinessModel>>(url);
        }

        public PostRequestInfo<CreditCardBusinessModel> GetAddCreditCardRequestInfo(CreditCardRequest creditCardRequest)
        {
            var url = BaseUrl.AppendPathSegments(Members, My, CreditCards);

            return new PostRequestInfo<CreditCardBusinessModel>(url, creditCardRequest);
        }

        /// <summary>
        /// Card 15 is removed via DELETE members/my/creditCards/15.
        /// </summary>
        public DeleteRequestInfo<CreditCardRemoveResponse> GetRemoveCreditCardRequestInfo(long cardId)
        {
            var url = BaseUrl.AppendPathSegments(Members, My, CreditCards, cardId);

            return new DeleteRequestInfo<CreditCardRemoveResponse>(url);
        }

        /// <summary>
        /// Order 42 is paid with a POST of the payment request to OnlineOrders/42/pay.
        /// </summary>
        public PostRequestInfo<PaymentResponse> GetPayRequestInfo(long onlineOrderId, PaymentRequest paymentRequest)
        {
            var url = BaseUrl.AppendPathSegments(OnlineOrders, onlineOrderId, "pay");

            return new PostRequestInfo<PaymentResponse>(url, paymentRequest);
        }

        /// <summary>
        /// Settings are per location: location 3 yields payments/cardConnect/settings/3.
        /// </summary>
        public GetRequestInfo<CardConnectSettingsResponse> GetCardConnectSettingsRequestInfo(int locationNo)
        {
            var url = BaseUrl.AppendPathSegments(Payments, "cardConnect", Settings, locationNo);

            return new GetRequestInfo<CardConnectSettingsResponse>(url);
        }

        /// <summary>
        /// The transaction id is the whole path below payments, e.g. payments/{transactionId}, so
        /// it sits beside the named payments subpaths.
        /// </summary>
        public GetRequestInfo<TransactionStatusResponse> GetTransactionStatusRequestInfo(Guid transactionId)
        {
            var url = BaseUrl.AppendPathSegments(Payments, transactionId);

            return new GetRequestInfo<TransactionStatusResponse>(url);
        }

        /// <summary>
        /// Same path as the purchase-session POST below, but read with GET and the session id
        /// passed as a sessionId query parameter rather than a path segment.
        /// </summary>
        public GetRequestInfo<WindcaveSessionResponse> GetWindcaveSessionStatusRequestInfo(string sessionId)
        {
            var url = BaseUrl.AppendPathSegments(Payments, PaymentExpress, Session)
                .SetQueryParam("sessionId", sessionId);

            return new GetRequestInfo<WindcaveSessionResponse>(url);
        }

        /// <summary>
        /// Three overloads share this name and are picked by argument: none gives
        /// payments/paymentExpress/settings/ajaxPost, a location number inserts itself before
        /// ajaxPost, and a purchase session request posts to payments/paymentExpress/session
        /// instead.
        /// </summary>
        public GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo()
        {
            var url = BaseUrl.AppendPathSegments(Payments, PaymentExpress, Settings, AjaxPost);

            return new GetRequestInfo<WindcaveSettings>(url);
        }

        /// <summary>
        /// Location 3 yields payments/paymentExpress/settings/3/ajaxPost; the location sits between
        /// settings and ajaxPost.
        /// </summary>
        public GetRequestInfo<WindcaveSettings> GetWindcaveSettingsRequestInfo(int locationNo)
        {
            var url = BaseUrl.AppendPathSegments(Payments, PaymentExpress, Settings, locationNo, AjaxPost);

            return new GetRequestInfo<WindcaveSettings>(url);
        }

        /// <summary>
        /// Posts the purchase session request body to payments/paymentExpress/session, the path
        /// that GetWindcaveSessionStatusRequestInfo reads with GET, and returns
        /// WindcavePurchaseSessionSettings.
        /// </summary>
        public PostRequestInfo<WindcavePurchaseSessionSettings> GetWindcaveSettingsRequestInfo(WindcavePurchaseSessionRequest purchaseSessionRequest)
        {
            return new PostRequestInfo<WindcavePurchaseSessionSettings>(
                BaseUrl.AppendPathSegments(Payments, PaymentExpress, Session),
                purchaseSessionRequest);
        }

        public async Task<ServiceResult<PaginatedList<CreditCardBusinessModel>>> GetCreditCardsAsync(CancellationToken cancellationToken)
        {
            var requestInfo = GetCreditCardsRequestInfo();

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        public async Task<ServiceResult<CreditCardBusinessModel>> AddCreditCardAsync(CreditCardRequest creditCardRequest)
        {
            var requestInfo = GetAddCreditCardRequestInfo(creditCardRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<CreditCardRemoveResponse>> RemoveCreditCardAsync(long cardId)
        {
            var requestInfo = GetRemoveCreditCardRequestInfo(cardId);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<PaymentResponse>> PayAsync(long onlineOrderId, PaymentRequest paymentRequest)
        {
            var requestInfo = GetPayRequestInfo(onlineOrderId, paymentRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<CardConnectSettingsResponse>> GetCardConnectSettingsAsync(int locationNo, CancellationToken cancellationToken)
        {
            var requestInfo = GetCardConnectSettingsRequestInfo(locationNo);

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        public async Task<ServiceResult<TransactionStatusResponse>> GetTransactionStatusAsync(Guid transactionId, CancellationToken cancellationToken)
        {
            var requestInfo = GetTransactionStatusRequestInfo(transactionId);

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        public async Task<ServiceResult<WindcaveSessionResponse>> GetWindcaveSessionStatusAsync(string sessionId, CancellationToken cancellationToken)
        {
            var requestInfo = GetWindcaveSessionStatusRequestInfo(sessionId);

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        public async Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(CancellationToken cancellationToken)
        {
            var requestInfo = GetWindcaveSettingsRequestInfo();

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        public async Task<ServiceResult<WindcaveSettings>> GetWindcaveSettingsAsync(int locationNo, CancellationToken cancellationToken)
        {
            var requestInfo = GetWindcaveSettingsRequestInfo(locationNo);

            return await _requestHandler.ExecuteAsync(requestInfo, cancellationToken);
        }

        /// <summary>
        /// The only Windcave call without a cancellation token; it uses the POST overload of the
        /// builder.
        /// </summary>
        public async Task<ServiceResult<WindcavePurchaseSessionSettings>> GetWindcaveSettingsAsync(
            WindcavePurchaseSessionRequest purchaseSessionRequest)
        {
            return await _requestHandler.ExecuteAsync(GetWindcaveSettingsRequestInfo(purchaseSessionRequest));
        }
    }
}
