/*
 * Wraps an IRequestHandler so that every GET or send first sets the request context through the
 * subclass hook. When a response comes back with status 440, the handler refreshes the session and
 * repeats the call. To refresh, it reads the logged user from IAuthManager, posts that user's
 * refresh token to the subclass endpoint, saves the new AuthData on success, resets the context
 * and sends the original request again. If the refresh fails, the overridable
 * HandleRefreshTokenExpired decides whether to retry anyway. Otherwise the error handler is told
 * and the caller gets back the original 440 response.
 */
using System;
using System.Threading.Tasks;
using ApiService.Core.DTO;
using ApiService.Core.Enums;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.Interfaces;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Abstraction
{
    public abstract class JwtRequestHandlerBase : IJwtRequestHandler
    {
        /// <summary>
        /// The integer value of the response code is compared with this number; any other code,
        /// whether success or failure, goes back to the caller untouched.
        /// </summary>
        private const int SessionTimedOutStatusCode = 440;

        protected readonly IAuthManager _authManager;
        protected readonly IRequestHandler _requestHandler;
        private readonly IErrorHandler _errorHandler;

        /// <summary>
        /// Format string whose {0} is replaced by the user's refresh token Guid through
        /// string.Format.
        /// </summary>
        protected abstract string RefreshTokenEndpoint { get; }

        /// <summary>
        /// Runs before every request and again after each refresh attempt, so the request handler
        /// always carries the token that is currently stored.
        /// </summary>
        protected abstract Task SetRequestHandlerContext();

        protected JwtRequestHandlerBase(IRequestHandler requestHandler, IAuthManager authManager,
            IErrorHandler errorHandler)
        {
            _requestHandler = requestHandler;
            _authManager = authManager;
            _errorHandler = errorHandler;
        }

        public async Task<ServiceResult<T>> GetRequest<T>(string query, Func<T, T> dataGetter, params object[] queryParams)
        {
            await SetRequestHandlerContext();
            var response = await _requestHandler.GetRequest(query, dataGetter, queryParams);

            if ((int)response.ResponseCode != SessionTimedOutStatusCode)
            {
                return response;
            }

            // A null result means there is no logged user, or the refresh failed and no retry was
            // asked for; in both cases the original 440 response is returned.
            var error401Handler = await HandleSessionExpiredAsync(ActionType.Get, query, dataGetter, null, queryParams);

            return error401Handler ?? response;
        }

        public async Task<ServiceResult<T>> SendRequest<T>(ActionType action, string query, Func<T, T> dataGetter, object postData)
        {
            await SetRequestHandlerContext();
            var response = await _requestHandler.SendRequest(action, query, dataGetter, postData);
            if ((int)response.ResponseCode != SessionTimedOutStatusCode)
            {
                return response;
            }

            // Non-GET calls pass their body along and leave queryParams empty, so the replay after
            // a refresh uses SendRequest with the same postData.
            var error401Handler = await HandleSessionExpiredAsync(action, query, dataGetter, postData);

            return error401Handler ?? response;
        }

        /// <summary>
        /// Returns null when there is no logged user or when a failed refresh is not retried.
        /// Otherwise it returns the result of one repeated request.
        /// </summary>
        private async Task<ServiceResult<T>> HandleSessionExpiredAsync<T>(ActionType action, string query, Func<T, T> dataGetter,
            object postData, params object[] queryParams)
        {
            var user = await _authManager.GetLoggedUserAsync();

            // Without a logged user there is no refresh token, so the caller falls back to the
            // response it already has.
            if (user == null)
                return null;
            
            var refreshToken = user.AuthData.RefreshToken;
            
            var refreshTokenResult = await _requestHandler
                .SendRequest<MemberLoginResponse>(
                    ActionType.Post, 
                    string.Format(RefreshTokenEndpoint, refreshToken), 
                    r => r,
                    null);

            // Only a 201 Created response with no exception counts as a successful refresh. For
            // example, a 200 OK is handled as a failure.
            if (refreshTokenResult.Exception != null || refreshTokenResult.ResponseCode != System.Net.HttpStatusCode.Created)
            {
                var refreshExpiredResult = await HandleRefreshTokenExpired();

                if (refreshExpiredResult.RetryRequest)
                {
                    // The context is set again because the HandleRefreshTokenExpired override may
                    // have changed the stored user or token.
                    await SetRequestHandlerContext();

                    var retryRefreshRequestResult = action == ActionType.Get
                        ? await _requestHandler.GetRequest(query, dataGetter, queryParams)
                        : await _requestHandler.SendRequest(action, query, dataGetter, postData);
                                
                    // A second 440 is reported to the error handler, but that response is still
                    // returned rather than refreshed again.
                    if ((int)retryRefreshRequestResult.ResponseCode == SessionTimedOutStatusCode)
                    {
                        _errorHandler.HandleJwtSessionError("COULDN'T REQUEST FOR NEW SESSION");
                    }
                    
                    return retryRefreshRequestResult;
                }

                _errorHandler.HandleJwtSessionError("SESSION EXPIRED");
                return null;
            }
            
            // Both tokens are replaced, so the old refresh token is not used again. The internal
            // setter of AuthData allows this assignment inside this assembly.
            user.AuthData = new AuthData(
                refreshTokenResult.Response.AccessToken, refreshTokenResult.Response.RefreshToken);
                    
            // The user must be saved before the context is reset, because JwtRequestHandler reads
            // the access token back from the auth manager.
            await _authManager.SaveLoggedUserAsync(user);

            await SetRequestHandlerContext();
            
            // The request is repeated exactly once; a 440 here is returned to the caller without
            // another refresh.
            return action == ActionType.Get
                ? await _requestHandler.GetRequest(query, dataGetter, queryParams)
                : await _requestHandler.SendRequest(action, query, dataGetter, postData);
        }

        /// <summary>
        /// By default no retry is made, so a failed refresh ends in the "SESSION EXPIRED" error and
        /// a null result.
        /// </summary>
        protected virtual Task<Handlers.RefreshJwtTokenExpiredResult> HandleRefreshTokenExpired()
        {
            return Task.FromResult(new Handlers.RefreshJwtTokenExpiredResult
            {
                RetryRequest = false
            });
        }
    }
}
