/*
 * Gets the clerk asynchronously or the current clerk synchronously, as a
 * CacheableLocalClerkBusinessModel subtype T that the caller chooses, wrapped in ServiceResult.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using LocalStorageService.DTO.Clerks;

namespace BusinessLogic.Interfaces
{
    public interface IClerkBusinessLogic
    {
        Task<ServiceResult<T>> GetClerkAsync<T>(CancellationToken cancellationToken)
            where T : CacheableLocalClerkBusinessModel;

        ServiceResult<T> GetCurrentClerk<T>() where T : CacheableLocalClerkBusinessModel;
    }
}
