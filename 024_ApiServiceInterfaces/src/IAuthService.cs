/*
 * Declares login and verification operations for members and clerks, each as a request-building
 * method paired with an async method that takes the same arguments. Member logins by credentials,
 * social media, Apple sign-in and refresh token all answer with MemberLoginResponse, so callers
 * handle one response type for every member session. Clerks have their own login and validation
 * types.
 */
using System;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Member;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>AuthService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IAuthService
    {
        PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(MemberLoginRequest memberLoginRequest);

        /// <summary>
        /// Same name as the credential login; the compiler picks the overload from the request
        /// type.
        /// </summary>
        PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);

        /// <summary>
        /// Creating a temporary phone code is a POST and validating it is a PUT; both answer only
        /// with a bool.
        /// </summary>
        PostRequestInfo<bool> GetCreateTemporaryCodeRequestInfo(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest);

        PutRequestInfo<bool> GetValidateTemporaryCodeRequestInfo(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest);

        PostRequestInfo<ClerkLoginResponse> GetLoginClerkRequestInfo(LoginClerkRequest loginClerkRequest);

        /// <summary>
        /// Takes the refresh token as a bare Guid rather than as a request object.
        /// </summary>
        PostRequestInfo<MemberLoginResponse> GetRefreshTokenRequestInfo(Guid refreshToken);

        PostRequestInfo<MemberLoginResponse> GetSignWithAppleRequestInfo(SignWithAppleRequest signWithAppleRequest);

        /// <summary>
        /// Validating a login returns ValidateMemberResult or ValidateClerkResult, not a login
        /// response.
        /// </summary>
        PostRequestInfo<ValidateMemberResult> GetValidateMemberLoginRequestInfo(ValidateLoginRequest validateLoginRequest);

        PostRequestInfo<ValidateClerkResult> GetValidateClerkLoginRequestInfo(ValidateClerkLoginRequest validateClerkLoginRequest);

        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest);

        Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest);

        Task<ServiceResult<bool>> CreateTemporaryCodeAsync(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest);

        Task<ServiceResult<bool>> ValidateTemporaryCodeAsync(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest);

        Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest);

        Task<ServiceResult<MemberLoginResponse>> RefreshTokenAsync(Guid refreshToken);

        Task<ServiceResult<MemberLoginResponse>> SignWithAppleAsync(SignWithAppleRequest request);

        Task<ServiceResult<ValidateMemberResult>> ValidateMemberLoginAsync(ValidateLoginRequest validateLoginRequest);

        Task<ServiceResult<ValidateClerkResult>> ValidateClerkLoginAsync(ValidateClerkLoginRequest validateClerkLoginRequest);
    }
}
