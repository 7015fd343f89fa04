/*
 * Manages member accounts: search, sign-up, profile update, deletion, activation toggling, lookups
 * by id, email, card number and social media id, password and email flows, tiers, points pools and
 * loyalty program tracking. Builders return typed Get, Post, Put or Delete request infos, and
 * their Async twins answer the same payload type. The exceptions are the email and card-number
 * lookups, whose builders declare a paged list of MemberModel while the Async calls answer a
 * single MemberModel. Reads take a CancellationToken; writes do not.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>MemberService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IMemberService
    {
        /// <summary>
        /// filter, statusFilter, pageNo and pageSize are all required; the group, phone and email
        /// filters default to null.
        /// </summary>
        GetRequestInfo<PaginatedList<MemberModel>> GetMembersRequestInfo(string filter, ModelStatusFilter statusFilter, int pageNo, int pageSize, int? memberGroupId = null, string mobilePhoneNumber = null, string memberEmail = null);

        PutRequestInfo<bool> GetUpdateMemberRequestInfo(MemberProfileUpdateRequestModel member);

        /// <summary>
        /// Sign-up answers a MemberLoginResponse rather than a bool.
        /// </summary>
        PostRequestInfo<MemberLoginResponse> GetAddMemberRequestInfo(MemberSignUpRequestModel member);

        /// <summary>
        /// There are two delete overloads: one names the member by id, the other takes no
        /// arguments.
        /// </summary>
        DeleteRequestInfo<bool> GetDeleteMemberRequestInfo(long memberId);

        DeleteRequestInfo<bool> GetDeleteMemberRequestInfo();

        PutRequestInfo<bool> GetToggleActiveMemberRequestInfo(long memberId);

        /// <summary>
        /// Declares a paged list, while GetMemberByEmailAsync answers one MemberModel. The
        /// parameter is memberEmail here and email there.
        /// </summary>
        GetRequestInfo<PaginatedList<MemberModel>> GetMemberByEmailRequestInfo(string memberEmail);

        GetRequestInfo<MemberModel> GetMemberByIdRequestInfo(long memberId);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        GetRequestInfo<PaginatedList<LoyaltyProductProgramTrackingModel>> GetLoyaltyProductsByIdRequestInfo();

        PostRequestInfo<bool> GetResendMemberEmailConfirmationRequestInfo(string email);

        PostRequestInfo<bool> GetResendForgotPasswordRequestInfo(string email);

        /// <summary>
        /// Paged here and single in GetMemberByCardNumberAsync, as with the email lookup.
        /// </summary>
        GetRequestInfo<PaginatedList<MemberModel>> GetMemberByCardNumberRequestInfo(string cardNumber);

        GetRequestInfo<PaginatedList<MemberTierModel>> GetMemberTiersRequestInfo();

        /// <summary>
        /// Needs both the social media id and an app id.
        /// </summary>
        GetRequestInfo<SocialMediaMemberModel> GetMemberBySocialMediaIdRequestInfo(string socialMediaId, int appId);

        PostRequestInfo<CreateSocialMediaMemberResponse> GetCreateSocialMediaMemberRequestInfo(CreateSocialMediaMemberRequest request);

        GetRequestInfo<PaginatedList<MemberPointsPoolModel>> GetMemberPointsPoolsRequestInfo();

        GetRequestInfo<PaginatedList<GetLoyaltyProductProgramBusinessModel>> GetLoyaltyProductProgramTrackingsRequestInfo();

        GetRequestInfo<MemberAuthData> GetCurrentUserRequestInfo();

        PutRequestInfo<bool> GetChangePasswordRequestInfo(ChangeMemberPasswordRequest changeMemberPasswordRequest);

        PostRequestInfo<bool> GetResendEmailReceiptRequestInfo(long transactionId);

        GetRequestInfo<IEnumerable<LoyaltyProgramBusinessModel>> GetLoyaltyProgramsRequestInfo();

        /// <summary>
        /// The token sits after the four required parameters and before the optional filters.
        /// </summary>
        Task<ServiceResult<PaginatedList<MemberModel>>> GetMembersAsync(string filter, ModelStatusFilter statusFilter, int pageNo, int pageSize, CancellationToken cancellationToken, int? memberGroupId = null, string mobilePhoneNumber = null, string memberEmail = null);

        Task<ServiceResult<bool>> UpdateMemberAsync(MemberProfileUpdateRequestModel member);

        Task<ServiceResult<MemberLoginResponse>> AddMemberAsync(MemberSignUpRequestModel member);

        /// <summary>
        /// Neither delete overload can be cancelled through this contract.
        /// </summary>
        Task<ServiceResult<bool>> DeleteMemberAsync(long memberId);

        Task<ServiceResult<bool>> DeleteMemberAsync();

        Task<ServiceResult<bool>> ToggleActiveMemberAsync(long memberId);

        Task<ServiceResult<MemberModel>> GetMemberByEmailAsync(string email, CancellationToken cancellationToken);

        Task<ServiceResult<MemberModel>> GetMemberByIdAsync(long memberId, CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<LoyaltyProductProgramTrackingModel>>> GetLoyaltyProductsByIdAsync(CancellationToken cancellationToken);

        Task<ServiceResult<bool>> ResendMemberEmailConfirmationAsync(string email);

        Task<ServiceResult<bool>> ResendForgotPasswordAsync(string email);

        Task<ServiceResult<MemberModel>> GetMemberByCardNumberAsync(string cardNumber, CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<MemberTierModel>>> GetMemberTiersAsync(CancellationToken cancellationToken);

        Task<ServiceResult<SocialMediaMemberModel>> GetMemberBySocialMediaIdAsync(string socialMediaId, int appId, CancellationToken cancellationToken);

        Task<ServiceResult<CreateSocialMediaMemberResponse>> CreateSocialMediaMemberAsync(CreateSocialMediaMemberRequest request);

        Task<ServiceResult<PaginatedList<MemberPointsPoolModel>>> GetMemberPointsPoolsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<GetLoyaltyProductProgramBusinessModel>>> GetLoyaltyProductProgramTrackingsAsync(CancellationToken cancellationToken);

        Task<ServiceResult<MemberAuthData>> GetCurrentUserAsync(CancellationToken cancellationToken);

        Task<ServiceResult<bool>> ChangePasswordAsync(ChangeMemberPasswordRequest changeMemberPasswordRequest);

        Task<ServiceResult<bool>> ResendEmailReceiptAsync(long transactionId);

        Task<ServiceResult<IEnumerable<LoyaltyProgramBusinessModel>>> GetLoyaltyProgramsAsync(CancellationToken cancellationToken);
    }
}
