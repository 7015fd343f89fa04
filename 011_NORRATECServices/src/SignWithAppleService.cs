/*
 * Signs the user in with Apple and stores the result: it gets the Apple account from the platform
 * service, sends its details to the auth service and, on success, saves an AppleUser with the
 * returned access and refresh tokens. Every failure path, including exceptions, ends in false.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using ApiService.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using ApiService.DTO.Auth;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Services
{
    public class SignWithAppleService : ISignWithAppleService
    {
        private readonly IAuthService _authService;
        private readonly ISignWithAppleIosService _signWithAppleIosService;
        private readonly ILogger _logger;
        private readonly IAuthManager _authManager;
        private readonly IDeviceHelper _deviceHelper;

        /// <summary>
        /// The property pattern also treats a missing platform service as unavailable, so platforms
        /// without one always report false.
        /// </summary>
        public bool IsSignWithAppleAvailable => _signWithAppleIosService is { IsAvailable: true };

        public SignWithAppleService(
            IAuthService authService,
            ILogger logger,
            IAuthManager authManager,
            IDeviceHelper deviceHelper,
            ISignWithAppleIosService signWithAppleIosService)
        {
            _authService = authService;
            _logger = logger;
            _authManager = authManager;
            _deviceHelper = deviceHelper;
            _signWithAppleIosService = signWithAppleIosService;
        }

        public async Task<bool> SignWithAppleAsync()
        {
            // Returns before touching the platform service, which may be null here, and skips the
            // whole flow with no internet.
            if (!IsSignWithAppleAvailable || !_deviceHelper.HasInternet)
            {
                return false;
            }

            try
            {
                var appleAccount = await _signWithAppleIosService.SignWithAppleAsync();

                var serviceResult = await _authService.SignWithAppleAsync(new SignWithAppleRequest(
                    appleAccount.Email,
                    appleAccount.Name,
                    appleAccount.FamilyName,
                    appleAccount.Token,
                    appleAccount.UserId));

                // A failed service result saves nothing and returns false.
                if (serviceResult.IsSuccess)
                {
                    var user = new AppleUser(appleAccount.UserId, appleAccount.Email);
                    var authData = new AuthData(serviceResult.Response.AccessToken, serviceResult.Response.RefreshToken);
                    await _authManager.SaveLoggedUserAsync(user, authData);
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Exceptions from the platform sign-in, the auth request or saving are logged and
                // reported only as false.
                _logger.Log(e);
                return false;
            }
        }
    }
}
