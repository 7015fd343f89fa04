/*
 * Builds REST request descriptions for member accounts, sign-up and authentication, and member
 * loyalty data, then runs them through the shared request handler. Each operation has two layers.
 * A Get...RequestInfo method builds a URL from the inherited BaseUrl plus path segments and query
 * parameters, then wraps it, with any body, in a typed Get, Put, Post or Delete request info. A
 * matching async method passes that object to _requestHandler.ExecuteAsync and returns its
 * ServiceResult. The read operations take a cancellation token, and the PUT, POST and DELETE
 * operations do not.
 */
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using Flurl;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class MemberService : ApiServiceBase, IMemberService
    {
        /// <summary>
        /// These path segments are reused across the builders, often combined as members/my/... or
        /// auth/member/..., so renaming one changes every URL built from it.
        /// </summary>
        private const string Members = "members";
        private const string Member = "member";
        private const string Auth = "auth";
        private const string My = "my";
        private const string PersonalData = "personalData";
        private const string MemberEmail = "memberEmail";
        private const string Social = "social";

        public MemberService(IRequestHandler requestHandler)
            : base(requestHandler)
        {
        }

        /// <summary>
        /// Builds the paged, filtered member list query. statusFilter is sent as its numeric enum
        /// value. The optional memberGroupId, mobilePhoneNumber and memberEmail default to null,
        /// and Flurl's default null handling leaves a null parameter out of the query.
        /// </summary>
        public GetRequestInfo<PaginatedList<MemberModel>> GetMembersRequestInfo(string filter,
            ModelStatusFilter statusFilter, int pageNo, int pageSize, int? memberGroupId = null,
            string mobilePhoneNumber = null, string memberEmail = null)
        {
            // pageNo and pageSize are added by the SetPagingArgsQueryParam extension, so their
            // query parameter names are set there rather than here.
            var query = BaseUrl
                .AppendPathSegment(Members, false)
                .SetPagingArgsQueryParam(pageNo, pageSize)
                .SetQueryParam("statusFilter", (int)statusFilter)
                .SetQueryParam(MemberEmail, memberEmail)
                .SetQueryParam("filter", filter)
                .SetQueryParam("memberGroupId", memberGroupId)
                .SetQueryParam("mobilePhoneNumber", mobilePhoneNumber);

            return new GetRequestInfo<PaginatedList<MemberModel>>(query);
        }

        public PutRequestInfo<bool> GetUpdateMemberRequestInfo(MemberProfileUpdateRequestModel member)
        {
            // The profile update targets members/my/personalData with the model as its body, and
            // the parameterless delete builder below uses the same path with DELETE.
            var query = BaseUrl.AppendPathSegments(Members, My, PersonalData);
            return new PutRequestInfo<bool>(query, member);
        }

        public PostRequestInfo<MemberLoginResponse> GetAddMemberRequestInfo(MemberSignUpRequestModel member)
        {
            // Sign-up sits under auth/member/signup, not under members, and its response is a
            // login response rather than a bool.
            var query = BaseUrl.AppendPathSegments(Auth, Member, "signup");
            return new PostRequestInfo<MemberLoginResponse>(query, member);
        }

        /// <summary>
        /// Deletes the member given by id at members/{memberId}. The overload with no id deletes
        /// members/my/personalData instead.
        /// </summary>
        public DeleteRequestInfo<bool> GetDeleteMemberRequestInfo(long memberId)
        {
            var query = BaseUrl.AppendPathSegments(Members, memberId);
            return new DeleteRequestInfo<bool>(query);
        }

        public DeleteRequestInfo<bool> GetDeleteMemberRequestInfo()
        {
            var query = BaseUrl.AppendPathSegments(Members, My, PersonalData);
            return new DeleteRequestInfo<bool>(query);
        }

        public PutRequestInfo<bool> GetToggleActiveMemberRequestInfo(long memberId)
        {
            // The PUT is built with no body, so the id and the toggleActive segment are all the
            // request carries.
            var query = BaseUrl.AppendPathSegments(Members, memberId, "toggleActive");
            return new PutRequestInfo<bool>(query);
        }

        public GetRequestInfo<PaginatedList<MemberModel>> GetMemberByEmailRequestInfo(string memberEmail)
        {
            // Uses the same members list endpoint as GetMembersRequestInfo but sets only the
            // memberEmail parameter. The response is therefore a paginated list, which
            // GetMemberByEmailAsync narrows to one item.
            var query = BaseUrl.AppendPathSegment(Members, false)
                .SetQueryParam(MemberEmail, memberEmail);
            return new GetRequestInfo<PaginatedList<MemberModel>>(query);
        }

        public GetRequestInfo<MemberModel> GetMemberByIdRequestInfo(long memberId)
        {
            // The id is not put into the path as a number. Its decimal text is UTF-8 encoded and
            // then Base64 encoded: for example, 42 becomes the text "42", the bytes 0x34 0x32 and
            // the code "NDI=", which gives members/uniqueCode/NDI=.
            var code = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(memberId.ToString()));
            var query = BaseUrl.AppendPathSegments(Members, "uniqueCode", code);
            
            return new GetRequestInfo<MemberModel>(query);
        }

        public GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>> GetLoyaltyProductsByIdRequestInfo()
        {
            // No id is passed despite the method name; the request reads
            // members/my/LoyaltyProducts.
            var query = BaseUrl.AppendPathSegments(Members, My, "LoyaltyProducts");

            return new GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>>(query);
        }

        public PostRequestInfo<bool> GetResendMemberEmailConfirmationRequestInfo(string email)
        {
            var query = BaseUrl.AppendPathSegments(Auth, Member, "resendEmailConfirmation");

            // The email address travels in a request body model, not in the URL, so it does not
            // appear in the query string.
            return new PostRequestInfo<bool>(query, new MemberEmailConfirmationRequestModel { MemberEmail = email });
        }

        public PostRequestInfo<bool> GetResendForgotPasswordRequestInfo(string email)
        {
            var query = BaseUrl.AppendPathSegments(Auth, Member, "resendForgotPasswordEmail");
            // Follows the same shape as the confirmation resend, with its own body model and path
            // segment.
            return new PostRequestInfo<bool>(query, new MemberForgotPasswordRequestModel { MemberEmail = email });
        }

        public GetRequestInfo<PaginatedList<MemberModel>> GetMemberByCardNumberRequestInfo(string cardNumber)
        {
            // The card lookup reuses the members list endpoint with a memberCardNumber parameter,
            // and the async wrapper keeps only the first item.
            var query = BaseUrl.AppendPathSegment(Members, false)
                .SetQueryParam("memberCardNumber", cardNumber);
            return new GetRequestInfo<PaginatedList<MemberModel>>(query);
        }

        public GetRequestInfo<PaginatedList<MemberTierModel>> GetMemberTiersRequestInfo()
        {
            var query = BaseUrl.AppendPathSegments(Members, "memberTiers");
            return new GetRequestInfo<PaginatedList<MemberTierModel>>(query);
        }

        public GetRequestInfo<SocialMediaMemberModel> GetMemberBySocialMediaIdRequestInfo(string socialMediaId, int appId)
        {
            // socialMediaId becomes a path segment and appId a query parameter. For example, id
            // abc with appId 3 gives members/social/abc?appId=3.
            var query = BaseUrl.AppendPathSegments(Members, Social, socialMediaId)
                .SetQueryParam("appId", appId);

            return new GetRequestInfo<SocialMediaMemberModel>(query);
        }

        public PostRequestInfo<CreateSocialMediaMemberResponse> GetCreateSocialMediaMemberRequestInfo(CreateSocialMediaMemberRequest request)
        {
            // Creating a social media member posts to members/social itself, the same path the
            // lookup above extends with an id.
            var query = BaseUrl.AppendPathSegments(Members, Social);

            return new PostRequestInfo<CreateSocialMediaMemberResponse>(query, request);
        }

        public GetRequestInfo<PaginatedList<MemberPointsPoolModel>> GetMemberPointsPoolsRequestInfo()
        { 
            var query = BaseUrl.AppendPathSegments(Members, My, "PoolPoints");
            return new GetRequestInfo<PaginatedList<MemberPointsPoolModel>>(query);
        }

        public GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>> GetLoyaltyProductProgramTrackingsRequestInfo()
        {
            // Unlike the other loyalty requests, this one is not under members/my; it reads
            // LoyaltyProductProgram directly under the base URL.
            var query = BaseUrl.AppendPathSegment("LoyaltyProductProgram", false);
            return new GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>>(query);
        }

        public GetRequestInfo<MemberAuthData> GetCurrentUserRequestInfo()
        {
            // No user id appears in the URL or the query; the request is just
            // auth/member/currentUser.
            var query = BaseUrl.AppendPathSegments(Auth, Member, "currentUser");
            return new GetRequestInfo<MemberAuthData>(query);
        }

        public PutRequestInfo<bool> GetChangePasswordRequestInfo(ChangeMemberPasswordRequest changeMemberPasswordRequest)
        {
            var query = BaseUrl.AppendPathSegments(Members, My, "changePassword");
            return new PutRequestInfo<bool>(query, changeMemberPasswordRequest);
        }

        public PostRequestInfo<bool> GetResendEmailReceiptRequestInfo(long transactionId)
        {
            // The transaction id is placed inside the path, so 15 gives
            // members/my/transactions/15/sendReceiptEmail, and the POST has no body.
            var query = BaseUrl.AppendPathSegments(Members, My, "transactions", transactionId, "sendReceiptEmail");
            return new PostRequestInfo<bool>(query);
        }

        public GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>> GetLoyaltyProgramsRequestInfo()
        {
            // Typed as a plain enumerable rather than a PaginatedList, so no paging wrapper is
            // expected in this response.
            var query = BaseUrl.AppendPathSegments(Members, My, "LoyaltyProgramsProducts");

            return new GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>>(query);
        }

        public async Task<ServiceResult<PaginatedList<MemberModel>>> GetMembersAsync(string filter, ModelStatusFilter statusFilter, int pageNo, int pageSize, CancellationToken cancellationToken,
            int? memberGroupId = null, string mobilePhoneNumber = null, string memberEmail = null)
        {
            // Forwards every filter and paging argument unchanged to the builder, and the token to
            // the handler.
            return await _requestHandler.ExecuteAsync(GetMembersRequestInfo(filter, statusFilter, pageNo, pageSize, memberGroupId,
                mobilePhoneNumber, memberEmail), cancellationToken);
        }

        public async Task<ServiceResult<bool>> UpdateMemberAsync(MemberProfileUpdateRequestModel member)
        {
            // This write and the others below pass no cancellation token to the handler.
            return await _requestHandler.ExecuteAsync(GetUpdateMemberRequestInfo(member));
        }

        public async Task<ServiceResult<MemberLoginResponse>> AddMemberAsync(MemberSignUpRequestModel member)
        {
            return await _requestHandler.ExecuteAsync(GetAddMemberRequestInfo(member));
        }

        public async Task<ServiceResult<bool>> DeleteMemberAsync(long memberId)
        {
            return await _requestHandler.ExecuteAsync(GetDeleteMemberRequestInfo(memberId));
        }

        public async Task<ServiceResult<bool>> DeleteMemberAsync()
        {
            return await _requestHandler.ExecuteAsync(GetDeleteMemberRequestInfo());
        }

        public async Task<ServiceResult<bool>> ToggleActiveMemberAsync(long memberId)
        {
            return await _requestHandler.ExecuteAsync(GetToggleActiveMemberRequestInfo(memberId));
        }

        /// <summary>
        /// This returns only the first match from the list, or null when the list is empty or Items
        /// is null; a failed request (no Response) gives null too. The response code, message and
        /// exception are carried over unchanged.
        /// </summary>
        public async Task<ServiceResult<MemberModel>> GetMemberByEmailAsync(string email, CancellationToken cancellationToken)
        {
            // Only the email parameter is set here; no paging or status arguments are added as
            // they are for the full member list.
            var result = await _requestHandler.ExecuteAsync(GetMemberByEmailRequestInfo(email),
                cancellationToken);

            return new ServiceResult<MemberModel>(result.Response?.Items?.FirstOrDefault(),
                result.ResponseCode, result.Message, result.Exception);
        }

        public async Task<ServiceResult<MemberModel>> GetMemberByIdAsync(long memberId, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberByIdRequestInfo(memberId),
                cancellationToken);
        }

        public async Task<ServiceResult<PaginatedList<LoyaltyProductProgramTrackingModel>>> GetLoyaltyProductsByIdAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyProductsByIdRequestInfo(),
                cancellationToken);
        }

        public async Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(string email)
        {
            return await _requestHandler.ExecuteAsync(
                GetResendMemberEmailConfirmationRequestInfo(email));
        }

        public async Task<ServiceResult<bool>> ResendForgotPasswordAsync(string email) 
        {
            return await _requestHandler.ExecuteAsync(
                GetResendForgotPasswordRequestInfo(email));
        }

        /// <summary>
        /// This has the same first-match behaviour and the same handling of a failed request as the
        /// email lookup.
        /// </summary>
        public async Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(string cardNumber, CancellationToken cancellationToken)
        {
            var result = await _requestHandler.ExecuteAsync(GetMemberByCardNumberRequestInfo(cardNumber),
                cancellationToken);
             
            return new ServiceResult<MemberModel>(result.Response?.Items?.FirstOrDefault(),
                result.ResponseCode, result.Message, result.Exception);
        }

        public async Task<ServiceResult<PaginatedList<MemberTierModel>>> GetMemberTiersAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberTiersRequestInfo(),
                cancellationToken);
        }

        /// <summary>
        /// The handler's result is returned as it is, with no first-item narrowing, because this
        /// request is typed to a single SocialMediaMemberModel.
        /// </summary>
        public async Task<ServiceResult<SocialMediaMemberModel>> GetMemberBySocialMediaIdAsync(string socialMediaId, int appId, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberBySocialMediaIdRequestInfo(socialMediaId, appId),
                cancellationToken);
        }

        public async Task<ServiceResult<CreateSocialMediaMemberResponse>> CreateSocialMediaMemberAsync(CreateSocialMediaMemberRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetCreateSocialMediaMemberRequestInfo(request));
        }

        public async Task<ServiceResult<PaginatedList<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetMemberPointsPoolsRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<PaginatedList<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramTrackingsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyProductProgramTrackingsRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<MemberAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCurrentUserRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest)
        {
            return await _requestHandler.ExecuteAsync(GetChangePasswordRequestInfo(changeMemberPasswordRequest));
        }

        public async Task<ServiceResult<bool>> ResendEmailReceiptAsync(long transactionId)
        {
            return await _requestHandler.ExecuteAsync(GetResendEmailReceiptRequestInfo(transactionId));
        }

        public async Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetLoyaltyProgramsRequestInfo(), cancellationToken);
        }
    }
}
