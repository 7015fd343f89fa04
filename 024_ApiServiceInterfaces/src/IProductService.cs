/*
 * Product calls: a single product, products with ingredients per location, recipe ingredients for
 * one or many products, lookups and categories. Three members reach a deprecated endpoint and are
 * marked Obsolete, pointing callers to GetProductsWithIngredientsAsync. Some runners return a
 * different type from their builder, so a builder's result cannot always stand in for its
 * runner's.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Product;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>ProductService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IProductService
    {
        GetRequestInfo<ProductModel> GetProductRequestInfo(long productId);

        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        GetRequestInfo<IEnumerable<ProductWithIngredients>> GetProductsRequestInfo(IEnumerable<long> productIds, int locationNo);

        GetRequestInfo<IEnumerable<ProductRecipeModel>> GetProductsWithIngredientsRequestInfo(IEnumerable<long> productIds, int locationNo);

        /// <summary>
        /// Recipe ingredients come back as a paged list, either for one product id here or for a
        /// sequence of ids in the overload below.
        /// </summary>
        GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(long productId);

        GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(IEnumerable<long> products);

        GetRequestInfo<PaginatedList<ProductLookupModel>> GetProductLookupRequestInfo(ProductLookupRequestModel productLookupRequestModel);

        /// <summary>
        /// This lookup returns a dictionary from long id to string and can leave out system
        /// products. The overload above instead takes a ProductLookupRequestModel and returns a
        /// paged list.
        /// </summary>
        GetRequestInfo<IDictionary<long, string>> GetProductLookupRequestInfo(bool excludeSystemProducts = false);

        GetRequestInfo<IDictionary<int, string>> GetProductCategoriesRequestInfo();

        Task<ServiceResult<ProductModel>> GetProductAsync(long productId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns one ProductWithIngredients, although the only builder for that endpoint is the
        /// plural one.
        /// </summary>
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        Task<ServiceResult<ProductWithIngredients>> GetProductAsync(long productId, int locationNo, CancellationToken cancellationToken);

        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        Task<ServiceResult<IEnumerable<ProductWithIngredients>>> GetProductsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<IEnumerable<ProductRecipeModel>>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(long productId, CancellationToken cancellationToken);

        Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>> GetProductRecipeIngredientAsync(IEnumerable<long> products, CancellationToken cancellationToken);

        /// <summary>
        /// This runner yields a plain IEnumerable of ProductLookupModel, while its builder gives a
        /// PaginatedList.
        /// </summary>
        Task<ServiceResult<IEnumerable<ProductLookupModel>>> GetProductLookupAsync(ProductLookupRequestModel productLookupRequestModel, CancellationToken cancellationToken);

        Task<ServiceResult<IDictionary<long, string>>> GetProductLookupAsync(CancellationToken cancellationToken, bool excludeSystemProducts = false);

        /// <summary>
        /// Categories come back as ProductCategoryLookupModel items, while
        /// GetProductCategoriesRequestInfo yields a dictionary from int to string.
        /// </summary>
        Task<ServiceResult<IEnumerable<ProductCategoryLookupModel>>> GetProductCategoriesAsync(CancellationToken cancellationToken);
    }
}
