/*
 * Loads the signed-in clerk from the server, wraps it in a caller-chosen cacheable model and keeps
 * it in the cache; it can later return that cached clerk without a server call. GetClerkAsync
 * first asks for the current user, then fetches the clerk by that user's id. GetCurrentClerk only
 * reads what an earlier GetClerkAsync stored.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Interfaces;
using BusinessLogic.Shared;
using BusinessLogic.Interfaces;
using CacheService.Abstraction;
using LocalStorageService.DTO.Clerks;

namespace BusinessLogic.Services
{
    public class ClerkBusinessLogic : IClerkBusinessLogic
    {
        private readonly IClerkService _clerkService;
        private readonly ICacheService _cacheService;

        public ClerkBusinessLogic(IClerkService clerkService, ICacheService cacheService)
        {
            _clerkService = clerkService;
            _cacheService = cacheService;
        }

        public async Task<ServiceResult<T>> GetClerkAsync<T>(CancellationToken cancellationToken)
            where T : CacheableLocalClerkBusinessModel
        {
            var authDataResponse = await _clerkService.GetCurrentUserAsync(cancellationToken);

            if (authDataResponse.Exception != null)
            {
                return new ServiceResult<T>(authDataResponse.ResponseCode, authDataResponse.Exception);
            }

            var authData = authDataResponse.Response;

            if (authData == null)
            {
                // Having no signed-in user is not an error: the result carries a default value
                // with the server's status code, and the cache is left untouched.
                return new ServiceResult<T>(default(T), authDataResponse.ResponseCode);
            }

            // The old cached entry for T is removed before the clerk request, so if that request
            // fails the cache holds no clerk of this type.
            _cacheService.Delete<T>();

            return await GetClerkAsync<T>(authData);

            async Task<ServiceResult<TLocal>> GetClerkAsync<TLocal>(ApiService.DTO.Auth.AuthData authData) where TLocal : CacheableLocalClerkBusinessModel
            {
                var clerkResponse = await _clerkService.GetClerkAsync(authData.UserId, cancellationToken);

                if (clerkResponse.Exception != null)
                {
                    return new ServiceResult<TLocal>(clerkResponse.ResponseCode, clerkResponse.Exception);
                }

                var serverClerk = clerkResponse.Response;

                if (serverClerk == null)
                {
                    return new ServiceResult<TLocal>(default(TLocal), clerkResponse.ResponseCode);
                }

                // T must have a public constructor taking a ClerkBusinessModel; otherwise
                // CreateInstance throws and the exception propagates out of GetClerkAsync.
                var clerk = (TLocal) System.Activator.CreateInstance(
                    typeof(TLocal), 
                    new BusinessLogic.Shared.ClerkBusinessLogic.ClerkBusinessModel(authData, serverClerk));

                _cacheService.Add(clerk);

                return new ServiceResult<TLocal>(clerk, clerkResponse.ResponseCode);
            }
        }

        public ServiceResult<T> GetCurrentClerk<T>() where T : CacheableLocalClerkBusinessModel
        {
            var clerks = _cacheService.Get<T>();

            // An empty or missing cache yields a result holding null.
            var clerk = clerks?.FirstOrDefault();

            return new ServiceResult<T>(clerk);
        }
    }
}
