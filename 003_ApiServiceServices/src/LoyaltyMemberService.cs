/*
 * Builds and runs member-scoped requests for free products, vouchers, member tiers, free-product
 * availability and rewards. Overriding BaseUrl puts every route of this class under the members
 * segment, so the path constants below are relative to it. Each RequestInfo method only describes
 * a call, and the matching async method hands it to _requestHandler.ExecuteAsync with the caller's
 * token. Rewards come either from an obsolete combined endpoint with include flags or from
 * separate active, redeemed and expired endpoints; the active and expired ones take the time on
 * the device.
 */
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using Flurl;
using ApiService.Common.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class LoyaltyMemberService : ApiServiceBase, ILoyaltyMemberService
    {
        private const string Members = "members";
        private const string My = "my";
        private const string FreeProducts = "FreeProducts";
        private const string Rewards = "Rewards";
        private const string TimeOnDevice = "timeOnDevice";

        /// <summary>
        /// Every RequestInfo method below starts from this property, so all of them resolve to
        /// members/... rather than the bare base address.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(Members, false);

        public LoyaltyMemberService(IRequestHandler requestHandler) : base(requestHandler) { }

        public GetRequestInfo<PaginatedList<MemberFreeProductModel>> GetMemberFreeProductsRequestInfo() =>
                new GetRequestInfo<PaginatedList<MemberFreeProductModel>>(
                    BaseUrl
                        .AppendPathSegments(My, FreeProducts));

        public GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>> GetMemberVouchersRequestInfo() =>
                new GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>>(
                    BaseUrl
                        .AppendPathSegments(My, "Vouchers"));

        /// <summary>
        /// The tier id becomes a path segment, so tier 5 resolves to members/memberTiers/5.
        /// </summary>
        public GetRequestInfo<MemberTierModel> GetMemberTierByIdRequestInfo(int memberTierId) =>
                new GetRequestInfo<MemberTierModel>(
                    BaseUrl
                        .AppendPathSegments("memberTiers", memberTierId));


        /// <summary>
        /// The ids are sorted so the same set always yields the same URL. Flurl repeats the
        /// parameter for each item, so ids {30, 10, 20} give
        /// freeProductIds=10&amp;freeProductIds=20&amp;freeProductIds=30. A null list is replaced
        /// by an empty one, so OrderBy is never called on null.
        /// </summary>
        public GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>> GetFreeProductAvailabilityRequestInfo(
            int locationNo, IEnumerable<long> freeProductIds)
            => new GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>>(
                BaseUrl.AppendPathSegments(FreeProducts, "BaseAvailabilityCheck", locationNo)
                    .SetQueryParam("freeProductIds",
                        freeProductIds?.OrderBy(freeProductId => freeProductId) ?? Enumerable.Empty<long>()));

        /// <summary>
        /// Callers get a build warning pointing them to the split active, redeemed and expired
        /// methods. Both include flags are always sent, as false when not given.
        /// </summary>
        [Obsolete("Please, use new rewards getting methods")]
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo(
            bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false)
            => new GetRequestInfo<GetMemberRewardsResponseModel>(
                BaseUrl.AppendPathSegments(My, Rewards)
                    .SetQueryParam("includeAlreadyRedeemed", includeAlreadyRedeemed)
                    .SetQueryParam("includeMissedOpportunities", includeMissedOpportunities));

        /// <summary>
        /// The path resolves to members/my/Rewards/Active. The device time is sent as a query
        /// parameter, and its format depends on how Flurl turns a DateTime into text.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberActiveRewardsRequestInfo(DateTime timeOnDevice)
            => new GetRequestInfo<GetMemberRewardsResponseModel>(
                BaseUrl.AppendPathSegments(My, Rewards).AppendPathSegment("Active")
                    .SetQueryParam(TimeOnDevice, timeOnDevice));

        /// <summary>
        /// Unlike the active and expired requests, this one sends no device time.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRedeemedRewardsRequestInfo()
            => new GetRequestInfo<GetMemberRewardsResponseModel>(
                BaseUrl.AppendPathSegments(My, Rewards, "redeemed"));

        /// <summary>
        /// Uses the same device time parameter name as the active rewards request, so both share
        /// the TimeOnDevice constant.
        /// </summary>
        public GetRequestInfo<GetMemberRewardsResponseModel> GetMemberExpiredRewardsRequestInfo(DateTime timeOnDevice)
            => new GetRequestInfo<GetMemberRewardsResponseModel>(
                BaseUrl.AppendPathSegments(My, Rewards, "expired")
                    .SetQueryParam(TimeOnDevice, timeOnDevice));


        public async Task<ServiceResult<PaginatedList<MemberFreeProductModel>>> GetMemberFreeProductsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberFreeProductsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<PaginatedList<MemberVoucherIssuedModel>>> GetMemberVouchersAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberVouchersRequestInfo(), cancellationToken);

        public async Task<ServiceResult<MemberTierModel>> GetMemberTierByIdAsync(int memberTierId, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberTierByIdRequestInfo(memberTierId), cancellationToken);

        /// <summary>
        /// The id list may be null; the RequestInfo method then sends no ids instead of failing.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<MemberFreeProductBaseAvailabilityModel>>> GetFreeProductAvailabilityAsync(int locationNo,
            IEnumerable<long> freeProductIds, CancellationToken cancellationToken) =>
                await _requestHandler.ExecuteAsync(GetFreeProductAvailabilityRequestInfo(locationNo, freeProductIds), cancellationToken);

        [Obsolete("Please, use new rewards getting methods")]
        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRewardsAsync(
            CancellationToken cancellationToken, bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false) =>
            await _requestHandler.ExecuteAsync(GetMemberRewardsRequestInfo(includeAlreadyRedeemed, includeMissedOpportunities), cancellationToken);

        /// <summary>
        /// The cancellation token comes first here, unlike GetMemberTierByIdAsync, so named
        /// arguments help avoid mixing up call sites.
        /// </summary>
        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberActiveRewardsAsync(
            CancellationToken cancellationToken, DateTime timeOnDevice) =>
            await _requestHandler.ExecuteAsync(GetMemberActiveRewardsRequestInfo(timeOnDevice), cancellationToken);

        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRedeemedRewardsAsync(
            CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberRedeemedRewardsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberExpiredRewardsAsync(
            CancellationToken cancellationToken, DateTime timeOnDevice) =>
            await _requestHandler.ExecuteAsync(GetMemberExpiredRewardsRequestInfo(timeOnDevice), cancellationToken);
    }
}
