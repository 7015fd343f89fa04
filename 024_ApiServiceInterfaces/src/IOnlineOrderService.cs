/*
 * Online-order calls, where each builder returns a GetRequestInfo, PutRequestInfo or
 * PostRequestInfo and the matching runner wraps the same result type in ServiceResult. The reads
 * take a CancellationToken: orders, status, accrual and redemption rates, pickup time, ordering
 * status and order types. The writes take none: create, update, cancel, both emails, recalculation
 * and pay-by-points.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>OnlineOrderService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IOnlineOrderService
    {
        /// <summary>
        /// A paged listing filtered by OnlineOrderRequestArgs. It yields the detailed model, not
        /// the OnlineOrderBusinessModel that create, update and recalculate use.
        /// </summary>
        GetRequestInfo<PaginatedList<OnlineOrderDetailedBusinessModel>> GetOnlineOrdersRequestInfo(OnlineOrderRequestArgs requestArgs);

        GetRequestInfo<OnlineOrderDetailedBusinessModel> GetOnlineOrderRequestInfo(long id);

        /// <summary>
        /// Cancelling is sent as a PUT keyed only by the order id, and success comes back as a
        /// bool.
        /// </summary>
        PutRequestInfo<bool> GetCancelOnlineOrderRequestInfo(long id);

        GetRequestInfo<OnlineOrderStatus> GetOnlineOrderStatusRequestInfo(long id);

        PostRequestInfo<OnlineOrderBusinessModel> GetCreateOnlineOrderRequestInfo(OnlineOrderBusinessModel model);

        /// <summary>
        /// Takes one location and any number of long values in plu, and answers with a paged list
        /// of accrual rates.
        /// </summary>
        GetRequestInfo<PaginatedList<ProductAccrualRateModel>> GetProductAccrualRateRequestInfo(int locationNo, IEnumerable<long> plu);

        /// <summary>
        /// Unlike accrual, redemption is a single decimal keyed only by location, with no product
        /// argument.
        /// </summary>
        GetRequestInfo<decimal> GetProductRedemptionRateRequestInfo(int locationNo);

        PutRequestInfo<bool> GetUpdateOnlineOrderRequestInfo(OnlineOrderBusinessModel model);

        GetRequestInfo<int> GetOnlineOrderMinimumPickupTimeRequestInfo(int locationNo, DateTime? dateToCheck = null);

        GetRequestInfo<OnlineOrderingStatus> GetOnlineOrderingStatusRequestInfo(int locationNo);

        GetRequestInfo<IEnumerable<OrderType>> GetOrderTypesRequestInfo();

        PostRequestInfo<bool> GetSendOrderConfirmationEmailRequestInfo(long onlineOrderId);

        PostRequestInfo<bool> GetSendOnlineOrderReceiptEmailRequestInfo(long onlineOrderId);

        /// <summary>
        /// Recalculation posts the whole order and gets back an OnlineOrderBusinessModel.
        /// shouldCalculatePoints stays off unless a caller sets it.
        /// </summary>
        PostRequestInfo<OnlineOrderBusinessModel> GetRecalculateOrderRequestInfo(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false);

        /// <summary>
        /// Pay-by-points is a POST keyed only by the order id, and it answers with a list of
        /// PointsRedeemedModel.
        /// </summary>
        PostRequestInfo<IEnumerable<PointsRedeemedModel>> GetPayByPointsRequestInfo(long orderId);

        Task<ServiceResult<PaginatedList<OnlineOrderDetailedBusinessModel>>> GetOnlineOrdersAsync(OnlineOrderRequestArgs requestArgs, CancellationToken cancellationToken);

        Task<ServiceResult<OnlineOrderDetailedBusinessModel>> GetOnlineOrderAsync(long id, CancellationToken cancellationToken);

        Task<ServiceResult<bool>> CancelOnlineOrderAsync(long id);

        Task<ServiceResult<OnlineOrderStatus>> GetOnlineOrderStatusAsync(long id, CancellationToken cancellationToken);

        Task<ServiceResult<OnlineOrderBusinessModel>> CreateOnlineOrderAsync(OnlineOrderBusinessModel model);

        Task<ServiceResult<PaginatedList<ProductAccrualRateModel>>> GetProductAccrualRateAsync(int locationNo, IEnumerable<long> plu, CancellationToken cancellationToken);

        Task<ServiceResult<decimal>> GetProductRedemptionRateAsync(int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<bool>> UpdateOnlineOrderAsync(OnlineOrderBusinessModel model);

        /// <summary>
        /// Here the token comes before the optional dateToCheck, because C# requires optional
        /// parameters to come last.
        /// </summary>
        Task<ServiceResult<int>> GetOnlineOrderMinimumPickupTimeAsync(int locationNo, CancellationToken cancellationToken, DateTime? dateToCheck = null);

        Task<ServiceResult<OnlineOrderingStatus>> GetOnlineOrderingStatusAsync(int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<OrderType>>> GetOrderTypesAsync(CancellationToken cancellationToken);

        Task<ServiceResult<bool>> SendOrderConfirmationEmailAsync(long onlineOrderId);

        Task<ServiceResult<bool>> SendOnlineOrderReceiptEmailAsync(long onlineOrderId);

        Task<ServiceResult<OnlineOrderBusinessModel>> RecalculateOrderAsync(OnlineOrderBusinessModel order, bool shouldCalculatePoints = false);

        Task<ServiceResult<IEnumerable<PointsRedeemedModel>>> PayByPointsAsync(long orderId);
    }
}
