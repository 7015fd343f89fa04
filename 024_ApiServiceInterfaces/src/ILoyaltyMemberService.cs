/*
 * Reads a member's free products, issued vouchers, tier, free product availability at a location,
 * and rewards. Rewards come through one obsolete combined call or three newer calls for active,
 * redeemed and expired rewards, all answering GetMemberRewardsResponseModel. Every Async call
 * takes a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Member;
using ApiService.DTO.Rewards;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>LoyaltyMemberService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ILoyaltyMemberService
    {
        GetRequestInfo<PaginatedList<MemberFreeProductModel>> GetMemberFreeProductsRequestInfo();

        GetRequestInfo<PaginatedList<MemberVoucherIssuedModel>> GetMemberVouchersRequestInfo();

        GetRequestInfo<MemberTierModel> GetMemberTierByIdRequestInfo(int memberTierId);

        /// <summary>
        /// Both the location number and the free product ids are required.
        /// </summary>
        GetRequestInfo<IEnumerable<MemberFreeProductBaseAvailabilityModel>> GetFreeProductAvailabilityRequestInfo(int locationNo, IEnumerable<long> freeProductIds);

        /// <summary>
        /// Both flags default to false. The attribute makes callers get a warning, but their code
        /// still builds.
        /// </summary>
        [Obsolete("Please, use new rewards getting methods")]
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRewardsRequestInfo(bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false);

        /// <summary>
        /// Active and expired rewards take the device's current time; redeemed rewards take no
        /// arguments.
        /// </summary>
        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberActiveRewardsRequestInfo(DateTime timeOnDevice);

        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberRedeemedRewardsRequestInfo();

        GetRequestInfo<GetMemberRewardsResponseModel> GetMemberExpiredRewardsRequestInfo(DateTime timeOnDevice);

        Task<ServiceResult<PaginatedList<MemberFreeProductModel>>> GetMemberFreeProductsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<MemberVoucherIssuedModel>>> GetMemberVouchersAsync(CancellationToken cancellationToken);

        Task<ServiceResult<MemberTierModel>> GetMemberTierByIdAsync(int memberTierId, CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<MemberFreeProductBaseAvailabilityModel>>> GetFreeProductAvailabilityAsync(int locationNo, IEnumerable<long> freeProductIds, CancellationToken cancellationToken);

        [Obsolete("Please, use new rewards getting methods")]
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRewardsAsync(CancellationToken cancellationToken, bool includeAlreadyRedeemed = false, bool includeMissedOpportunities = false);

        /// <summary>
        /// timeOnDevice follows the token and is required, with no default.
        /// </summary>
        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberActiveRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice);

        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberRedeemedRewardsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<GetMemberRewardsResponseModel>> GetMemberExpiredRewardsAsync(CancellationToken cancellationToken, DateTime timeOnDevice);
    }
}
