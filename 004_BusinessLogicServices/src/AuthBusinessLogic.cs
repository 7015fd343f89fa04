/*
 * Signs in members, social-media members and clerks through the auth service. When sign-in
 * succeeds, it stores the signed-in user with the returned access and refresh tokens in the auth
 * manager. Each public method returns the service result unchanged whether or not anything was
 * stored, so callers inspect the same result either way. The private LoginUserAsync overloads are
 * chosen by the static types of their arguments and differ only in the user object they build.
 */
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;

namespace BusinessLogic.Services
{
    public class AuthBusinessLogic : IAuthBusinessLogic
    {
        private readonly IAuthService _authService;
        private readonly IAuthManager _authManager;

        public AuthBusinessLogic(IAuthService authService, IAuthManager authManager)
        {
            _authService = authService;
            _authManager = authManager;
        }

        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(MemberLoginRequest memberLoginRequest)
        {
            var result = await _authService.LoginMemberAsync(memberLoginRequest);

            // Only a result with no exception, a Created status and a response body counts as a
            // successful sign-in; any other status, including a plain Success, skips storing the
            // user.
            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            await LoginUserAsync(result.Response, memberLoginRequest);

            return result;
        }

        public async Task<ServiceResult<MemberLoginResponse>> LoginMemberAsync(LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            var result = await _authService.LoginMemberAsync(socialMediaMemberLoginRequest);

            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            await LoginUserAsync(result.Response, socialMediaMemberLoginRequest);

            return result;
        }

        public async Task<ServiceResult<ClerkLoginResponse>> LoginClerkAsync(LoginClerkRequest loginClerkRequest)
        {
            var result = await _authService.LoginClerkAsync(loginClerkRequest);

            if (result.Exception != null || result.ResponseCode != ApiService.Common.Enums.HttpResponseStatusCode.Created || result.Response == null)
            {
                return result;
            }

            await LoginUserAsync(result.Response, loginClerkRequest);

            return result;
        }

        private async Task LoginUserAsync(MemberLoginResponse result, MemberLoginRequest memberLoginRequest)
        {
            var authData = new ApiService.Core.Authentication.AuthData(result.AccessToken, result.RefreshToken);
            // The member is stored with its login, password, login type and mobile phone country
            // id alongside the tokens.
            var taskUser = new TaskMember(memberLoginRequest.Login, memberLoginRequest.Password, memberLoginRequest.LoginType, memberLoginRequest.MobilePhoneCountryId);

            // An exception thrown here propagates to the public method's caller even though the
            // server sign-in already succeeded.
            await _authManager.SaveLoggedUserAsync(taskUser, authData);
        }

        private async Task LoginUserAsync(MemberLoginResponse result, LoginSocialMediaMemberRequest socialMediaMemberLoginRequest)
        {
            var authData = new ApiService.Core.Authentication.AuthData(result.AccessToken, result.RefreshToken);
            // Social-media users are stored by the external access token and app id from the
            // request, not by a login and password.
            var socialMediaMember = new SocialMediaMember(socialMediaMemberLoginRequest.AccessToken, socialMediaMemberLoginRequest.AppId);

            await _authManager.SaveLoggedUserAsync(socialMediaMember, authData);
        }

        private async Task LoginUserAsync(ClerkLoginResponse clerkLoginResponse, LoginClerkRequest loginClerkRequest)
        {
            var authData = new ApiService.Core.Authentication.AuthData(clerkLoginResponse.AccessToken, clerkLoginResponse.RefreshToken);
            var taskUser = new TaskClerk(loginClerkRequest.Login, loginClerkRequest.Password, loginClerkRequest.LoginType);

            await _authManager.SaveLoggedUserAsync(taskUser, authData);
        }
    }
}
