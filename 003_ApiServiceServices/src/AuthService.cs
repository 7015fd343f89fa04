/*
 * Builds and sends authentication requests for members and clerks: password, social media and
 * Apple sign-in, token refresh, phone temporary codes, and login validation. BaseUrl is overridden
 * so every path is rooted under an auth segment. Each Get...RequestInfo method then appends its
 * own segments and wraps the URL and body in a typed POST or PUT descriptor. The Async methods
 * pass those descriptors straight to the shared request handler with no cancellation token,
 * logging or exception handling, so any exception from the handler reaches the caller unchanged.
 */
using System;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Services;
using ApiService.DTO.Auth;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using Flurl;
using ApiService.Core.Models;

namespace ApiService.Services
{
    public class AuthService : ApiServiceBase, IAuthService
    {
        /// <summary>
        /// Member and clerk endpoints share the login and validateLogin segments and differ only by
        /// this leading segment, e.g. auth/member/login versus auth/clerk/login.
        /// </summary>
        private const string Auth = "auth";
        private const string Clerk = "clerk";
        private const string Member = "member";

        private const string Login = "login";
        private const string TemporaryCode = "temporaryCode";
        private const string ValidateLogin = "validateLogin";
        
        /// <summary>
        /// Read on every use, so each builder starts from the base address plus auth; the false
        /// argument asks Flurl not to fully encode the segment.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(Auth, false);

        public AuthService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(MemberLoginRequest memberLoginRequest)
        {
            var url = BaseUrl.AppendPathSegments(Member, Login);

            return new PostRequestInfo<MemberLoginResponse>(url, memberLoginRequest);
        }

        /// <summary>
        /// Overload chosen by argument type: a social media request goes to
        /// auth/member/socialMediaLogin instead of auth/member/login, with the same response type.
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetLoginMemberRequestInfo(
            LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            var url = BaseUrl.AppendPathSegments(Member, "socialMediaLogin");
            return new PostRequestInfo<MemberLoginResponse>(url, socialMediaMemberLoginRequest);
        }

        /// <summary>
        /// Creating and validating a temporary code hit the same auth/temporaryCode path; only the
        /// verb differs, POST to create and PUT to validate.
        /// </summary>
        public PostRequestInfo<bool> GetCreateTemporaryCodeRequestInfo(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest)
        {
            var url = BaseUrl.AppendPathSegment(TemporaryCode);

            return new PostRequestInfo<bool>(url, phoneTemporaryCodeRequest);
        }

        public PutRequestInfo<bool> GetValidateTemporaryCodeRequestInfo(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest)
        {
            var url = BaseUrl.AppendPathSegment(TemporaryCode);

            return new PutRequestInfo<bool>(url, phoneTemporaryCodeValidationRequest);
        }

        public PostRequestInfo<ClerkLoginResponse> GetLoginClerkRequestInfo(LoginClerkRequest loginClerkRequest)
        {
            var url = BaseUrl.AppendPathSegments(Clerk, Login);

            return new PostRequestInfo<ClerkLoginResponse>(url, loginClerkRequest);
        }

        /// <summary>
        /// The token travels in the path, not a body, so the POST carries no payload; the Guid is
        /// written as text, giving auth/refreshToken/{guid}.
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetRefreshTokenRequestInfo(Guid refreshToken)
        {
            var url = BaseUrl.AppendPathSegments("refreshToken", refreshToken);

            return new PostRequestInfo<MemberLoginResponse>(url);
        }

        /// <summary>
        /// Apple sign-in returns the same MemberLoginResponse as the other member logins, posted to
        /// auth/member/apple.
        /// </summary>
        public PostRequestInfo<MemberLoginResponse> GetSignWithAppleRequestInfo(SignWithAppleRequest signWithAppleRequest)
        {
            var url = BaseUrl.AppendPathSegments(Member, "apple");

            return new PostRequestInfo<MemberLoginResponse>(url, signWithAppleRequest);
        }
        
        /// <summary>
        /// Posts to auth/member/validateLogin; the clerk counterpart below differs only in the
        /// clerk segment and its request and result types.
        /// </summary>
        public PostRequestInfo<ValidateMemberResult> GetValidateMemberLoginRequestInfo(
            ValidateLoginRequest validateLoginRequest)
        {
            var url = BaseUrl.AppendPathSegments(Member, ValidateLogin);

            return new PostRequestInfo<ValidateMemberResult>(url, validateLoginRequest);
        }

        public PostRequestInfo<ValidateClerkResult> GetValidateClerkLoginRequestInfo(
            ValidateClerkLoginRequest validateClerkLoginRequest)
        {
            var url = BaseUrl.AppendPathSegments(Clerk, ValidateLogin);

            return new PostRequestInfo<ValidateClerkResult>(url, validateClerkLoginRequest);
        }

        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginMemberRequestInfo(memberLoginRequest));
        }
        
        /// <summary>
        /// Resolves to the social media builder overload because the argument type selects it at
        /// compile time.
        /// </summary>
        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginMemberRequestInfo(socialMediaMemberLoginRequest));
        }

        public async Task<ServiceResult<bool>> CreateTemporaryCodeAsync(PhoneTemporaryCodeRequest phoneTemporaryCodeRequest)
        {
            var requestInfo = GetCreateTemporaryCodeRequestInfo(phoneTemporaryCodeRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<bool>> ValidateTemporaryCodeAsync(PhoneTemporaryCodeValidationRequest phoneTemporaryCodeValidationRequest)
        {
            var requestInfo = GetValidateTemporaryCodeRequestInfo(phoneTemporaryCodeValidationRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest)
        {
            return await _requestHandler.ExecuteAsync(GetLoginClerkRequestInfo(loginClerkRequest));
        }

        public async Task<ServiceResult<MemberLoginResponse>> RefreshTokenAsync(Guid refreshToken)
        {
            // A refresh returns a full MemberLoginResponse, the same shape as a fresh login.
            return await _requestHandler.ExecuteAsync(GetRefreshTokenRequestInfo(refreshToken));
        }

        public async Task<ServiceResult<MemberLoginResponse>> SignWithAppleAsync(SignWithAppleRequest request)
        {
            return await _requestHandler.ExecuteAsync(GetSignWithAppleRequestInfo(request));
        }

        public async Task<ServiceResult<ValidateMemberResult>> ValidateMemberLoginAsync(ValidateLoginRequest validateLoginRequest)
        {
            var requestInfo = GetValidateMemberLoginRequestInfo(validateLoginRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }

        public async Task<ServiceResult<ValidateClerkResult>> ValidateClerkLoginAsync(
            ValidateClerkLoginRequest validateClerkLoginRequest)
        {
            var requestInfo = GetValidateClerkLoginRequestInfo(validateClerkLoginRequest);

            return await _requestHandler.ExecuteAsync(requestInfo);
        }
    }
}
