/*
 * Signs a member in through the Facebook SDK, exchanges the Facebook token with the backend API,
 * and saves the returned API tokens through IAuthManager. SignInAsync is gated by CanSignInAsync.
 * It then runs the Facebook login with public_profile and email read permissions and confirms a
 * live token. Finally it reads the Facebook app id and calls the API. If a step fails after
 * Facebook login succeeded, the method signs out of Facebook so no Facebook session is left
 * without a matching API session. Exceptions are logged and reported as an Error result rather
 * than thrown.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;
using Plugin.FacebookClient;
using System;
using System.Threading;
using System.Threading.Tasks;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Services
{
    public sealed class FacebookLoginService : IFacebookLoginService
    {
        private readonly IAuthService _authService;
        private readonly IAuthManager _authManager;
        private readonly IAppInstanceSettings _appInstanceSettings;
        private readonly IFacebookSettingsProvider _facebookSettingsProvider;
        private readonly ILogger _logger;

        public FacebookLoginService(IAuthService authService, IAuthManager authManager, IAppInstanceSettings appInstanceSettings, IFacebookSettingsProvider facebookSettingsProvider, ILogger logger)
        {
            _authService = authService;
            _authManager = authManager;
            _appInstanceSettings = appInstanceSettings;
            _facebookSettingsProvider = facebookSettingsProvider;
            _logger = logger;
        }

        public async Task<bool> CanSignInAsync(CancellationToken cancellationToken)
        {
            // Settings come from the provider on each call, and sign-in also needs the client
            // initialized flag and platform login support.
            var settings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);

            return settings.CanUse &&
                    _appInstanceSettings.IsFacebookClientInitialized &&
                    CrossFacebookClient.Current.IsLoginSupported;
        }

        public bool IsSignedIn()
        {
            // A session counts only with an initialized client, a non-empty token and an expiry
            // later than the current UTC time.
            return _appInstanceSettings.IsFacebookClientInitialized
                && !string.IsNullOrEmpty(CrossFacebookClient.Current.ActiveToken)
                && CrossFacebookClient.Current.TokenExpirationDate > DateTime.UtcNow;
        }

        public void SignOut()
        {
            try
            {
                // Checking IsSignedIn first means Logout is called only while a live session
                // exists.
                if (IsSignedIn())
                {
                    CrossFacebookClient.Current.Logout();
                }
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public async Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken)
        {
            try
            {
                var canSignIn = await CanSignInAsync(cancellationToken);
                if (!canSignIn)
                {
                    return new FacebookLoginResult(FacebookActionStatus.Error);
                }

                var result = await CrossFacebookClient.Current.LoginAsync(new[] { "public_profile", "email" }, FacebookPermissionType.Read);

                // A cancelled or failed login, a false Data flag or a missing token returns
                // Facebook's own status, and no sign-out is attempted.
                if (result.Status != FacebookActionStatus.Completed || !result.Data || !IsSignedIn())
                {
                    return new FacebookLoginResult(result.Status);
                }

                var settings = await _facebookSettingsProvider.GetSettingsAsync(cancellationToken);
                // Without an app id the API call cannot be made, so the fresh Facebook session is
                // ended.
                if (!settings.AppId.HasValue)
                {
                    SignOut();
                    return new FacebookLoginResult(FacebookActionStatus.Error);
                }

                var apiLogInSuccessful = await ApiLogInMemberAsync(CrossFacebookClient.Current.ActiveToken, settings.AppId.Value);
                if (!apiLogInSuccessful)
                {
                    SignOut();
                    return new FacebookLoginResult(FacebookActionStatus.Error);
                }

                return new FacebookLoginResult(FacebookActionStatus.Completed);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                return new FacebookLoginResult(FacebookActionStatus.Error);
            }
        }

        /// <summary>
        /// Returns false when the API rejects the token; member data is saved only after a
        /// successful response.
        /// </summary>
        private async Task<bool> ApiLogInMemberAsync(string facebookAccessToken, int facebookAppId)
        {
            var apiResult = await _authService.LoginMemberAsync(new LoginSocialMediaMemberRequest
            {
                AccessToken = facebookAccessToken,
                AppId = facebookAppId
            });

            if (!apiResult.IsSuccess)
            {
                return false;
            }

            await SaveLoggedMemberAsync(facebookAccessToken, facebookAppId, apiResult.Response);

            return true;
        }

        private async Task SaveLoggedMemberAsync(string facebookAccessToken, int facebookAppId, MemberLoginResponse loginMemberResponse)
        {
            // The saved user keeps the Facebook token and app id, while authData holds the API's
            // own access and refresh tokens.
            var user = new SocialMediaMember(facebookAccessToken, facebookAppId);
            var authData = new AuthData(loginMemberResponse.AccessToken, loginMemberResponse.RefreshToken);
            await _authManager.SaveLoggedUserAsync(user, authData);
        }
    }
}
