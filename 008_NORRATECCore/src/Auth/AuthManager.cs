/*
 * Keeps the signed-in user and its token pair in platform secure storage under three fixed keys.
 * The user is stored as Json.NET text with type names, and the tokens as plain strings, with the
 * refresh token read back as a Guid. Reads return default when a value is missing or unreadable;
 * an unreadable user also clears all three keys. Saving writes the user first, then the tokens,
 * and any failure clears the keys and rethrows. ClearLoggedUserTokens keeps the user, so
 * afterwards GetLoggedUserAsync can still return a user while GetAuthDataAsync returns default.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Interfaces;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Core.Auth
{
    public class AuthManager : IAuthManager
    {
        /// <summary>
        /// These keys are shared by every read, save and clear method here; a value saved under one
        /// key is only found through that same constant.
        /// </summary>
        private const string UserKey = "user";
        private const string AccessTokenKey = "accessToken";
        private const string RefreshTokenKey = "refreshToken";

        private readonly ILogger _logger;

        public AuthManager(ILogger logger)
        {
            _logger = logger;
        }

        public async Task<User> GetLoggedUserAsync()
        {
            try
            {
                var jsonUser = await SecureStorage.GetAsync(UserKey);
                // A missing or empty value means no one is signed in, so this returns default
                // rather than throwing.
                if (string.IsNullOrEmpty(jsonUser)) return default;

                // The settings must match those in SaveUserAsync, because the stored JSON carries
                // type names written with them.
                var user = JsonConvert.DeserializeObject<User>(jsonUser, GetJsonSerializerSettings());
                return user;
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                // Unreadable user data clears the user and its tokens, so the app falls back to a
                // signed-out state.
                ClearLoggedUser();
                return default;
            }
        }

        public async Task<AuthData> GetAuthDataAsync()
        {
            try
            {
                var accessToken = await SecureStorage.GetAsync(AccessTokenKey);
                // Both tokens must be present: if the access token is missing, the refresh token
                // is not read at all.
                if (string.IsNullOrEmpty(accessToken)) return default;

                var refreshToken = await SecureStorage.GetAsync(RefreshTokenKey);
                if (string.IsNullOrEmpty(refreshToken)) return default;

                // new Guid(string) throws FormatException on text that is not a GUID; the catch
                // below returns default but, unlike the user read, leaves the stored tokens in
                // place.
                var refreshTokenGuid = new Guid(refreshToken);

                var authData = new AuthData(accessToken, refreshTokenGuid);
                return authData;
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                return default;
            }
        }

        public async Task<UserType> GetLoggedUserTypeAsync()
        {
            try
            {
                var loggedUser = await GetLoggedUserAsync();
                // An unreadable stored user also lands here, since GetLoggedUserAsync returns
                // default after clearing storage.
                if (loggedUser is null) throw new Exception("User is not logged in");

                return loggedUser.Type;
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                // The exception is logged here and still reaches the caller, so callers must
                // handle the signed-out case themselves.
                throw;
            }
        }

        public async Task SaveLoggedUserAsync(User user, AuthData authData)
        {
            try
            {
                // The user is saved before the tokens; if either write fails, nothing stays stored
                // and the error is logged and rethrown, so the caller knows nothing was saved.
                await SaveUserAsync(user);
                await SaveAuthDataAsync(authData);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                ClearLoggedUser();
                throw;
            }
        }

        public async Task SaveAuthDataAsync(AuthData authData)
        {
            try
            {
                // Each key is removed before it is set. If the refresh token write fails after the
                // access token was written, GetAuthDataAsync then returns default because the
                // refresh token is missing.
                SecureStorage.Remove(AccessTokenKey);
                await SecureStorage.SetAsync(AccessTokenKey, authData.AccessToken);
                SecureStorage.Remove(RefreshTokenKey);
                // Guid.ToString() gives the hyphenated form, which new Guid(string) in
                // GetAuthDataAsync parses back.
                await SecureStorage.SetAsync(RefreshTokenKey, authData.RefreshToken.ToString());
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                throw;
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, so the catch blocks that call this never receive a
        /// second exception.
        /// </summary>
        public void ClearLoggedUser()
        {
            try
            {
                SecureStorage.Remove(UserKey);
                SecureStorage.Remove(AccessTokenKey);
                SecureStorage.Remove(RefreshTokenKey);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }

        /// <summary>
        /// Only the tokens go; the user record stays, so code that checks for a user still sees
        /// one.
        /// </summary>
        public void ClearLoggedUserTokens()
        {
            try
            {
                SecureStorage.Remove(AccessTokenKey);
                SecureStorage.Remove(RefreshTokenKey);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }

        private static async Task SaveUserAsync(User user)
        {
            // Thrown outside any catch here; SaveLoggedUserAsync logs and rethrows it.
            if (user is null) throw new ArgumentNullException(UserKey);

            // TypeNameHandling.Objects writes a $type entry for each object; GetLoggedUserAsync
            // reads it back with the same settings.
            var jsonUser = JsonConvert.SerializeObject(user, GetJsonSerializerSettings());

            SecureStorage.Remove(UserKey);
            await SecureStorage.SetAsync(UserKey, jsonUser);
        }

        /// <summary>
        /// A new settings object is built on each call, so callers cannot change each other's
        /// settings.
        /// </summary>
        private static JsonSerializerSettings GetJsonSerializerSettings()
        {
            return new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Objects,
                ContractResolver = new DefaultContractResolver()
            };
        }
    }
}
