/*
 * Builds request descriptors for the loyalty app endpoints and runs them through the shared
 * request handler. Each GetXRequestInfo method builds a URL from BaseUrl plus path segments and
 * query parameters, then wraps it in a GET or POST descriptor typed with the expected response.
 * The matching async method passes that descriptor to _requestHandler.ExecuteAsync and returns its
 * ServiceResult unchanged. The settings, country and social media methods are different: each
 * calls GetLoyaltyAppAsync and returns one part of the app model. The class itself declares only
 * constant path and parameter names.
 */
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using ApiService.Common.DTO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class LoyaltyAppService : ApiServiceBase, ILoyaltyAppService
    {
        /// <summary>
        /// Shared by most routes here, so renaming it moves every loyaltyApp route at once; the
        /// virtual brands route is not built from it.
        /// </summary>
        private const string LoyaltyApp = "loyaltyApp";
        /// <summary>
        /// Query parameter name used by both the introduction pages and the promotions routes.
        /// </summary>
        private const string StatusParamName = "status";
        private const string LocationNo = "locationNo";

        public LoyaltyAppService(IRequestHandler requestHandler) : base(requestHandler) { }

        /// <summary>
        /// The status defaults to Enabled, so a caller that omits it still filters. Passing null
        /// explicitly drops the parameter, because Flurl leaves out query parameters whose value is
        /// null. Paging arguments are added by the SetPagingArgsQueryParam extension.
        /// </summary>
        public GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>> GetIntroductionPagesRequestInfo(LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled,
            int? pageNo = null, int? pageSize = null) =>
                new GetRequestInfo<PaginatedList<LoyaltyAppIntroductionPageModel>>(
                    BaseUrl
                        .AppendPathSegments(LoyaltyApp, "introductionPages")
                        .SetQueryParam(StatusParamName, status)
                        .SetPagingArgsQueryParam(pageNo, pageSize));

        /// <summary>
        /// Unlike the other routes, this path sits under terminals/VirtualBrands, not loyaltyApp,
        /// and takes no paging or filter arguments.
        /// </summary>
        public GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>> GetVirtualBrandsRequestInfo() =>
                new GetRequestInfo<IEnumerable<LoyaltyAppVirtualBrandModel>>(
                    BaseUrl
                        .AppendPathSegments("terminals", "VirtualBrands"));

        /// <summary>
        /// Each filter is optional. For example, status null and locationNo 12 gives
        /// loyaltyApp/promotions?locationNo=12 plus any paging arguments. With the default status,
        /// a status parameter is sent as well.
        /// </summary>
        public GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>> GetPromotionsRequestInfo(
            LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled,
            int? pageNo = null, int? pageSize = null, int? locationNo = null) =>
                new GetRequestInfo<PaginatedList<LoyaltyAppPromotionModel>>(
                    BaseUrl
                        .AppendPathSegments(LoyaltyApp, "promotions")
                        .SetQueryParam(StatusParamName, status)
                        .SetQueryParam(LocationNo, locationNo)
                        .SetPagingArgsQueryParam(pageNo, pageSize));

        /// <summary>
        /// The location number is not nullable here, so it is always sent, unlike the optional one
        /// for promotions.
        /// </summary>
        public GetRequestInfo<IEnumerable<LoyaltyAppOrderType>> GetOrderTypesRequestInfo(int locationNo) =>
                new GetRequestInfo<IEnumerable<LoyaltyAppOrderType>>(
                    BaseUrl
                        .AppendPathSegments(LoyaltyApp, "orderTypes")
                        .SetQueryParam(LocationNo, locationNo));

        /// <summary>
        /// Despite the Get prefix, this builds a POST descriptor that sends contactModel as the
        /// request body to loyaltyApp/contactus and expects a bool result.
        /// </summary>
        public PostRequestInfo<bool> GetAddContactFormEntryRequestInfo(ContactFormEntryModel contactModel) =>
            new PostRequestInfo<bool>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "contactus"), contactModel);

        public GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>> GetLoyaltyAppReasonsRequestInfo() =>
            new GetRequestInfo<IEnumerable<LoyaltyAppContactFormReasonModel>>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "reasons"));

        public GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>> GetLoyaltyProgramsRequestInfo() =>
            new GetRequestInfo<IEnumerable<LoyaltyProgramAppAssignmentModel>>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "loyaltyPrograms"));

        /// <summary>
        /// The segment is appended with fullyEncode false. The payment provider session token flag
        /// is always sent as false, so descriptors from this method never ask for that token.
        /// </summary>
        public GetRequestInfo<LoyaltyAppModel> GetLoyaltyAppRequestInfo() =>
            new GetRequestInfo<LoyaltyAppModel>(
                BaseUrl
                    .AppendPathSegment(LoyaltyApp, fullyEncode: false)
                    .SetQueryParam("includePaymentProviderSessionToken", false));

        public GetRequestInfo<MemberSignUpPolicyModel> GetMemberSignUpPolicyRequestInfo() =>
            new GetRequestInfo<MemberSignUpPolicyModel>(
                BaseUrl
                    .AppendPathSegments(LoyaltyApp, "memberSignUpPolicy"));


        /// <summary>
        /// Each call runs the full loyalty app request. Calling this and GetSupportedCountriesAsync
        /// in turn therefore sends two identical requests, since no result is cached here.
        /// </summary>
        public async Task<ServiceResult<LoyaltyAppSettingsModel>> GetAppSettingsAsync(CancellationToken cancellationToken)
        {
            var res = await GetLoyaltyAppAsync(cancellationToken);
            // A failed request has no response, so its settings are null. The response code,
            // message and exception are passed through so callers see the same outcome as the
            // underlying call.
            return new ServiceResult<LoyaltyAppSettingsModel>(res.Response?.AppSettings, res.ResponseCode, res.Message, res.Exception);
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>> GetSupportedCountriesAsync(CancellationToken cancellationToken)
        {
            var res = await GetLoyaltyAppAsync(cancellationToken);
            // Same pattern as the settings accessor: only the country assignments are projected,
            // and a missing response gives null.
            return new ServiceResult<IEnumerable<LoyaltyAppCountryAssignmentModel>>(res.Response?.CountryAssignments, res.ResponseCode, res.Message, res.Exception);
        }

        /// <summary>
        /// Projects only the social media settings from the loyalty app model, like the two methods
        /// above.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>> GetSocialMediaSettingsAsync(CancellationToken cancellationToken)
        {
            var res = await GetLoyaltyAppAsync(cancellationToken);
            return new ServiceResult<IEnumerable<LoyaltyAppSocialMediaSettingsModel>>(res.Response?.SocialMediaSettings, res.ResponseCode, res.Message, res.Exception);
        }

        /// <summary>
        /// The defaults match GetIntroductionPagesRequestInfo, so both forms request the same URL
        /// for the same arguments.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<LoyaltyAppIntroductionPageModel>>> GetIntroductionPagesAsync(CancellationToken cancellationToken, LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled,
            int? pageNo = null, int? pageSize = null) =>
            await _requestHandler.ExecuteAsync(GetIntroductionPagesRequestInfo(status, pageNo, pageSize), cancellationToken);

        public async Task<ServiceResult<IEnumerable<LoyaltyAppVirtualBrandModel>>> GetVirtualBrandsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetVirtualBrandsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<PaginatedList<LoyaltyAppPromotionModel>>> GetPromotionsAsync(CancellationToken cancellationToken, LoyaltyAppContentStatusType? status = LoyaltyAppContentStatusType.Enabled,
            int? pageNo = null, int? pageSize = null, int? locationNo = null) =>
            await _requestHandler.ExecuteAsync(GetPromotionsRequestInfo(status, pageNo, pageSize, locationNo), cancellationToken);

        public async Task<ServiceResult<IEnumerable<LoyaltyAppOrderType>>> GetOrderTypesAsync(int locationNo, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetOrderTypesRequestInfo(locationNo), cancellationToken);

        /// <summary>
        /// No cancellation token is accepted or passed on, so callers cannot cancel this POST
        /// through this method.
        /// </summary>
        public async Task<ServiceResult<bool>> AddContactFormEntryAsync(ContactFormEntryModel contactModel) =>
            await _requestHandler.ExecuteAsync(GetAddContactFormEntryRequestInfo(contactModel));

        public async Task<ServiceResult<IEnumerable<LoyaltyAppContactFormReasonModel>>> GetLoyaltyAppReasonsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyAppReasonsRequestInfo(), cancellationToken);

        public async Task<ServiceResult<IEnumerable<LoyaltyProgramAppAssignmentModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyProgramsRequestInfo(), cancellationToken);

        /// <summary>
        /// The three projection methods above rely on this call for their data and outcome.
        /// </summary>
        public async Task<ServiceResult<LoyaltyAppModel>> GetLoyaltyAppAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetLoyaltyAppRequestInfo(), cancellationToken);

        public async Task<ServiceResult<MemberSignUpPolicyModel>> GetMemberSignUpPolicyAsync(CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetMemberSignUpPolicyRequestInfo(), cancellationToken);
    }
}
