using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using LocalStorageService.DTO.Product;

namespace BusinessLogic.Interfaces
{
    public interface IProductBusinessLogic
    {
        /// <summary>
        /// Product categories from the cache, or from the server when none are cached or an update is forced.
        /// </summary>
        Task<ServiceResult<IEnumerable<T>>> GetProductCategoriesAsync<T>(CancellationToken cancellationToken, bool forceUpdate = false)
            where T : CacheableLocalProductCategoryLookupModel;
    }
}
