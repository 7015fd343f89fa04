/*
 * Serves product categories cache-first. A call returns the entries the cache holds for T, and
 * goes to the product service only when that cache is empty or forceUpdate is set. The service's
 * categories are then wrapped as T and added to the cache. Server failures come back as a result
 * carrying the response code and exception, and are not thrown here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using CacheService.Abstraction;
using LocalStorageService.DTO.Product;

namespace BusinessLogic.Services
{
    /// <summary>
    /// Loads product categories from the server and keeps them in the cache, keyed by the cached
    /// type, for later reads.
    /// </summary>
    public class ProductBusinessLogic : IProductBusinessLogic
    {
        private readonly IProductService _productService;
        private readonly ICacheService _cacheService;

        public ProductBusinessLogic(IProductService productService, ICacheService cacheService)
        {
            _productService = productService;
            _cacheService = cacheService;
        }

        /// <summary>
        /// T must have a constructor taking a ProductCategoryLookupModel, because the instances are
        /// created through Activator.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<T>>> GetProductCategoriesAsync<T>(CancellationToken cancellationToken, bool forceUpdate = false)
            where T : CacheableLocalProductCategoryLookupModel
        {
            // Deleting first keeps the fresh server list from being added beside the old entries;
            // if the fetch then fails, the cache stays empty.
            if (forceUpdate)
            {
                _cacheService.Delete<T>();
                return await GetProductCategoriesFromServerAsync<T>(cancellationToken);
            }

            var cachedCategories = _cacheService.Get<T>().ToList();

            // An empty cache counts as a miss, so when the server itself returns no categories,
            // every call goes back to it.
            return cachedCategories.Any()
                ? new ServiceResult<IEnumerable<T>>(cachedCategories)
                : await GetProductCategoriesFromServerAsync<T>(cancellationToken);
        }

        private async Task<ServiceResult<IEnumerable<T>>> GetProductCategoriesFromServerAsync<T>(CancellationToken cancellationToken)
            where T : CacheableLocalProductCategoryLookupModel
        {
            var categoriesResult = await _productService.GetProductCategoriesAsync(cancellationToken);

            // On failure nothing is added to the cache, and the caller gets the service's own
            // response code and exception.
            if (categoriesResult.Exception != null)
            {
                return new ServiceResult<IEnumerable<T>>(categoriesResult.ResponseCode, categoriesResult.Exception);
            }

            // Activator calls the T constructor that takes a category; a T without one fails here
            // at run time.
            var categories = categoriesResult.Response
                .Select(category => (T)Activator.CreateInstance(typeof(T), category))
                .ToList();

            _cacheService.Add(categories);

            return new ServiceResult<IEnumerable<T>>(categories, categoriesResult.ResponseCode);
        }
    }
}
