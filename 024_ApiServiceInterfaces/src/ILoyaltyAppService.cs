/*
 * Reads loyalty app content and settings (introduction pages, virtual brands, promotions, order
 * types, contact reasons, loyalty programs, the app record and the sign-up policy) and posts
 * contact form entries. Settings, supported countries and social media settings are Async-only,
 * with no builder. Every read takes a CancellationToken; the contact form post does not.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>LoyaltyAppService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ILoyaltyAppService
    {
        /// <summary>
        /// status is nullable yet defaults to Enabled, so omitting it passes Enabled while an
        /// explicit null passes null. pageNo and pageSize default to null.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>> GetIntroductionPagesRequestInfo(LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled, int? pageNo = null, int? pageSize = null);

        GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>> GetVirtualBrandsRequestInfo();

        /// <summary>
        /// Uses the same status and paging defaults as introduction pages, plus an optional
        /// locationNo.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>> GetPromotionsRequestInfo(LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled, int? pageNo = null, int? pageSize = null, int? locationNo = null);

        /// <summary>
        /// locationNo is required here, not optional as it is for promotions.
        /// </summary>
        GetRequestInfo<IEnumerable<LoyaltyAppOrderType>> GetOrderTypesRequestInfo(int locationNo);

        /// <summary>
        /// The builder and AddContactFormEntryAsync both answer a bool.
        /// </summary>
        PostRequestInfo<bool> GetAddContactFormEntryRequestInfo(ContactFormEntryModel contactModel);

        GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>> GetLoyaltyAppReasonsRequestInfo();

        GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>> GetLoyaltyProgramsRequestInfo();

        GetRequestInfo<LoyaltyAppModel> GetLoyaltyAppRequestInfo();

        GetRequestInfo<MemberSignUpPolicyModel> GetMemberSignUpPolicyRequestInfo();

        /// <summary>
        /// Settings, countries and social media settings are offered only as Async calls.
        /// </summary>
        Task<ServiceResult<LoyaltyAppSettingsModel>> GetAppSettingsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>> GetSupportedCountriesAsync(CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>> GetSocialMediaSettingsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// The token comes first so that status, pageNo and pageSize can stay optional at the end.
        /// </summary>
        Task<ServiceResult<PaginatedList<LoyaltyAppIntroductionPageModel>>> GetIntroductionPagesAsync(CancellationToken cancellationToken, LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled, int? pageNo = null, int? pageSize = null);

        Task<ServiceResult<IEnumerable<LoyaltyAppVirtualBrandModel>>> GetVirtualBrandsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<LoyaltyAppPromotionModel>>> GetPromotionsAsync(CancellationToken cancellationToken, LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled, int? pageNo = null, int? pageSize = null, int? locationNo = null);

        Task<ServiceResult<IEnumerable<LoyaltyAppOrderType>>> GetOrderTypesAsync(int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<bool>> AddContactFormEntryAsync(ContactFormEntryModel contactModel);

        Task<ServiceResult<IEnumerable<LoyaltyAppContactFormReasonModel>>> GetLoyaltyAppReasonsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<LoyaltyProgramAppAssignmentModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<LoyaltyAppModel>> GetLoyaltyAppAsync(CancellationToken cancellationToken);

        Task<ServiceResult<MemberSignUpPolicyModel>> GetMemberSignUpPolicyAsync(CancellationToken cancellationToken);
    }
}
