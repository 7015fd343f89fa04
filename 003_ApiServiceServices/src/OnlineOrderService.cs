/*
 * Builds request descriptions for online-order endpoints and runs them through the shared request
 * handler. Each Get...RequestInfo method adds path segments and query parameters to the inherited
 * BaseUrl. It wraps the resulting Flurl URL in a Get, Put or Post request-info object that carries
 * the expected response type and, for POST and PUT, any body. Each matching async method passes
 * that object to _requestHandler.ExecuteAsync and returns its ServiceResult. The builders read
 * nothing but BaseUrl, the constants and their arguments. The read methods take a
 * CancellationToken, while cancel, create, update, the two email sends, recalculate and
 * pay-by-points call ExecuteAsync without one.
 */
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;

namespace ApiService.Services
{
    public class OnlineOrderService : ApiServiceBase, IOnlineOrderService
    {
        /// <summary>
        /// Order-level endpoints sit under onlineOrders, and member-scoped ones under members/my.
        /// </summary>
        private const string OnlineOrders = "onlineOrders";
        private const string Members = "members";
        private const string My = "my";
        
        public OnlineOrderService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>> GetOnlineOrdersRequestInfo(OnlineOrderRequestArgs requestArgs)
        {
            // Lists orders at members/my/onlineOrders. Location and statuses go through the
            // collection helper, and the four date bounds and the same-app flag go in as plain
            // query parameters, with null ones omitted by Flurl's default. Page number and size go
            // through the paging helper.
            return new GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>>(BaseUrl
                .AppendPathSegments(Members, My, OnlineOrders)
                .SetCollectionQueryParam("locationNo", requestArgs.LocationNo)
                .SetCollectionQueryParam("statuses", requestArgs.Status)
                .SetQueryParam("datePlacedBefore", requestArgs.DatePlacedBefore)
                .SetQueryParam("datePlacedAfter", requestArgs.DatePlacedAfter)
                .SetQueryParam("pickupDateBefore", requestArgs.PickupDateBefore)
                .SetQueryParam("pickupDateAfter", requestArgs.PickupDateAfter)
                .SetQueryParam("includeSameAppOrdersOnly", requestArgs.IncludeSameAppOrdersOnly)
                .SetPagingArgsQueryParam(requestArgs.PageNo, requestArgs.PageSize));
        }
        public GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderRequestInfo(long id)
        {
            return new GetRequestInfo<OnlineOrderDetailedBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, id));
        }

        public PutRequestInfo<bool> GetCancelOnlineOrderRequestInfo(long id)
        {
            // Cancelling is a PUT with no body to the order's cancel segment; for id 42 the path
            // ends onlineOrders/42/cancel.
            return new PutRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders, id,"cancel"));
        }
        public GetRequestInfo<OnlineOrderStatus> GetOnlineOrderStatusRequestInfo(long id)
        {
            return new GetRequestInfo<OnlineOrderStatus>(BaseUrl
                .AppendPathSegments(OnlineOrders, id, "status"));
        }
        public PostRequestInfo<OnlineOrderBusinessModel> GetCreateOnlineOrderRequestInfo(OnlineOrderBusinessModel model)
        {
            // Create posts the model to the bare onlineOrders path.
            // GetUpdateOnlineOrderRequestInfo uses the same path and differs only in verb (PUT)
            // and in expecting a bool back rather than the model.
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders),model);
        }
            
        public GetRequestInfo<PaginatedList<ProductAccrualRateModel>> GetProductAccrualRateRequestInfo(int locationNo, IEnumerable<long> plu)
        {
            // Unlike the other order endpoints, accrual rates live under
            // members/my/pointsAccrualRate/{locationNo}. The PLUs go through the collection helper
            // under the key plu, which comes from nameof, so renaming the parameter changes the
            // key.
            return new GetRequestInfo<PaginatedList<ProductAccrualRateModel>>(BaseUrl
                .AppendPathSegments(Members, My, "pointsAccrualRate", locationNo)
                .SetCollectionQueryParam(nameof(plu), plu));
        }
            
        public GetRequestInfo<decimal> GetProductRedemptionRateRequestInfo(int locationNo)
        {
            // The location sits between two fixed segments: location 7 gives
            // onlineOrders/points/7/redemptionRate.
            return new GetRequestInfo<decimal>(BaseUrl
                .AppendPathSegments(OnlineOrders, "points", locationNo, "redemptionRate"));
        }

        public PutRequestInfo<bool> GetUpdateOnlineOrderRequestInfo(OnlineOrderBusinessModel model)
        {
            return new PutRequestInfo<bool>(BaseUrl
                .AppendPathSegments(OnlineOrders),model);
        }
            
        public GetRequestInfo<int> GetOnlineOrderMinimumPickupTimeRequestInfo(int locationNo, DateTime? dateToCheck = null)
        {
            // dateToCheck is formatted with ToUrlParameter(false), unlike the parameterless call
            // in the menu service. A null date leaves the parameter out.
            return new GetRequestInfo<int>(BaseUrl
                .AppendPathSegments(OnlineOrders, "pickupTime", locationNo)
                .SetQueryParam(nameof(dateToCheck), dateToCheck?.ToUrlParameter(false)));
        }

        public GetRequestInfo<OnlineOrderingStatus> GetOnlineOrderingStatusRequestInfo(int locationNo)
        {
            return new GetRequestInfo<OnlineOrderingStatus>(BaseUrl
                .AppendPathSegments(OnlineOrders, "onlineOrderingStatus", locationNo));
        }
        public GetRequestInfo<IEnumerable<OrderType>> GetOrderTypesRequestInfo()
        {
            // Order types take no arguments, so the URL is always onlineOrders/orderTypes.
            return new GetRequestInfo<IEnumerable<OrderType>>(BaseUrl
                .AppendPathSegments(OnlineOrders, "orderTypes"));
        }

        public PostRequestInfo<bool> GetSendOrderConfirmationEmailRequestInfo(long onlineOrderId)
        {
            // The order id travels in the POST body rather than the path. The confirmation model
            // is built with an initializer, while the receipt model below takes the id through its
            // constructor.
            return new PostRequestInfo<bool>(BaseUrl.AppendPathSegments(OnlineOrders, "sendOrderConfirmationEmail"),
                new OnlineOrderEmailConfirmationRequestModel
                {
                    OnlineOrderId = onlineOrderId,
                });
        }

        public PostRequestInfo<bool> GetSendOnlineOrderReceiptEmailRequestInfo(long onlineOrderId)
        {
            return new PostRequestInfo<bool>(BaseUrl.AppendPathSegments(OnlineOrders, "sendOnlineOrderReceiptEmail"),
                new OnlineOrderEmailReceiptRequestModel(onlineOrderId));
        }

        public PostRequestInfo<OnlineOrderBusinessModel> GetRecalculateOrderRequestInfo(
            OnlineOrderBusinessModel order, bool shouldCalculatePoints = false)
        {
            // shouldCalculatePoints is always sent, even when false, and the whole order is the
            // body. The segment is spelled with a capital R, unlike the other segments in this
            // class.
            return new PostRequestInfo<OnlineOrderBusinessModel>(BaseUrl
                .AppendPathSegments(OnlineOrders, "Recalculate")
                .SetQueryParam(nameof(shouldCalculatePoints), shouldCalculatePoints),
                order);
        }

        /// <summary>
        /// Only builds the POST description; PayByPointsAsync is what sends it.
        /// </summary>
        public PostRequestInfo<IEnumerable<PointsRedeemedModel>> GetPayByPointsRequestInfo(long orderId)
        {
            // The order is identified only by its id in the path; for example, id 42 gives
            // onlineOrders/42/payByPoints.
            return new PostRequestInfo<IEnumerable<PointsRedeemedModel>>(BaseUrl
                .AppendPathSegments(OnlineOrders, orderId, "payByPoints"));
        }

        public async Task<ServiceResult<PaginatedList<OnlineOrderDetailedBusinessModel>>> GetOnlineOrdersAsync(OnlineOrderRequestArgs requestArgs, CancellationToken cancellationToken)
        {
            // Read methods like this one pass the caller's token on to ExecuteAsync. The builder
            // runs synchronously before the call is awaited.
            return await _requestHandler.ExecuteAsync<PaginatedList<OnlineOrderDetailedBusinessModel>>(GetOnlineOrdersRequestInfo(requestArgs), cancellationToken);
        }

        public async Task<ServiceResult<OnlineOrderDetailedBusinessModel>> GetOnlineOrderAsync(long id, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<OnlineOrderDetailedBusinessModel>(GetOnlineOrderRequestInfo(id), cancellationToken);
        }

        public async Task<ServiceResult<bool>> CancelOnlineOrderAsync(long id)
        {
            // No token is passed, so the caller cannot cancel this call through this method.
            return await _requestHandler.ExecuteAsync<bool>(GetCancelOnlineOrderRequestInfo(id));
        }

        public async Task<ServiceResult<OnlineOrderStatus>> GetOnlineOrderStatusAsync(long id, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<OnlineOrderStatus>(GetOnlineOrderStatusRequestInfo(id), cancellationToken);
        }
        public async Task<ServiceResult<OnlineOrderBusinessModel>> CreateOnlineOrderAsync(OnlineOrderBusinessModel model)
        {
            // The result is typed as OnlineOrderBusinessModel, the same type as the posted body.
            return await _requestHandler.ExecuteAsync<OnlineOrderBusinessModel>(GetCreateOnlineOrderRequestInfo(model));
        }
            
        public async Task<ServiceResult<PaginatedList<ProductAccrualRateModel>>> GetProductAccrualRateAsync(int locationNo, IEnumerable<long> plu, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<PaginatedList<ProductAccrualRateModel>>(GetProductAccrualRateRequestInfo(locationNo, plu), cancellationToken);
        }
            
        public async Task<ServiceResult<decimal>> GetProductRedemptionRateAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<decimal>(GetProductRedemptionRateRequestInfo(locationNo), cancellationToken);
        }
        
        public async Task<ServiceResult<bool>> UpdateOnlineOrderAsync(OnlineOrderBusinessModel model)
        {
            // Success comes back as a bool rather than the updated model; GetOnlineOrderAsync
            // reads the stored order.
            return await _requestHandler.ExecuteAsync<bool>(GetUpdateOnlineOrderRequestInfo(model));
        }
        
        public async Task<ServiceResult<int>> GetOnlineOrderMinimumPickupTimeAsync(int locationNo, CancellationToken cancellationToken, DateTime? dateToCheck = null)
        {
            // The token comes before the optional dateToCheck here. Leaving the date out sends no
            // dateToCheck parameter, as the builder shows.
            return await _requestHandler.ExecuteAsync<int>(GetOnlineOrderMinimumPickupTimeRequestInfo(locationNo, dateToCheck), cancellationToken);
        }

        public async Task<ServiceResult<OnlineOrderingStatus>> GetOnlineOrderingStatusAsync(int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<OnlineOrderingStatus>(GetOnlineOrderingStatusRequestInfo(locationNo), cancellationToken);
        }
        
        public async Task<ServiceResult<IEnumerable<OrderType>>> GetOrderTypesAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync<IEnumerable<OrderType>>(GetOrderTypesRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<bool>> SendOrderConfirmationEmailAsync(long onlineOrderId)
        {
            // Neither email method takes a token; both post and return the handler's bool result.
            return await _requestHandler.ExecuteAsync<bool>(GetSendOrderConfirmationEmailRequestInfo(onlineOrderId));
        }

        public async Task<ServiceResult<bool>> SendOnlineOrderReceiptEmailAsync(long onlineOrderId)
        {
            return await _requestHandler.ExecuteAsync<bool>(GetSendOnlineOrderReceiptEmailRequestInfo(onlineOrderId));
        }

        public async Task<ServiceResult<OnlineOrderBusinessModel>> RecalculateOrderAsync(
            OnlineOrderBusinessModel order, bool shouldCalculatePoints = false)
        {
            // With shouldCalculatePoints left at false, the query still carries
            // shouldCalculatePoints.
            return await _requestHandler.ExecuteAsync<OnlineOrderBusinessModel>(
                GetRecalculateOrderRequestInfo(order, shouldCalculatePoints));
        }

        public async Task<ServiceResult<IEnumerable<PointsRedeemedModel>>> PayByPointsAsync(long orderId)
        {
            // Sends the request from GetPayByPointsRequestInfo without a token and returns the
            // PointsRedeemedModel list in the ServiceResult.
            return await _requestHandler.ExecuteAsync<IEnumerable<PointsRedeemedModel>>(
                GetPayByPointsRequestInfo(orderId));
        }
    }
}
