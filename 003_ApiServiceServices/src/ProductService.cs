/*
 * Builds GET request descriptions for the product endpoints and runs them through the shared
 * request handler. Each RequestInfo method appends path segments and query parameters to BaseUrl
 * with Flurl and fixes the expected response type. Each async method passes the matching request
 * info and the caller's token to _requestHandler.ExecuteAsync. Some async methods then reshape the
 * result: one keeps only the first product, one unwraps paged Items, and one maps an id-to-name
 * dictionary to category models. The ingredient endpoints behind the Obsolete members can still be
 * called, and their messages point to the recipes endpoint instead.
 */
using ApiService.Common.Extensions;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Product;
using ApiService.Interfaces;
using Flurl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;

namespace ApiService.Services
{
    /// <see cref="IProductService"/>
    public class ProductService : ApiServiceBase, IProductService
    {
        /// <summary>
        /// Path segment shared by most product routes, and also the query parameter name for the id
        /// list in the bulk recipe-ingredient request.
        /// </summary>
        private const string Products = "products";
        /// <summary>
        /// Used after the product segment, as in products/ingredients/location/{locationNo} and
        /// products/{productId}/ingredients.
        /// </summary>
        private const string Ingredients = "ingredients";
        /// <summary>
        /// Comes just before the location number in both the ingredients and recipes routes.
        /// </summary>
        private const string Location = "location";
        /// <summary>
        /// Query parameter name under which the product id collection is sent to the ingredients
        /// and recipes endpoints.
        /// </summary>
        private const string ProductIDs = "productIDs";
        /// <summary>
        /// Appears after the products segment for the paged lookup and before it for the id-to-name
        /// lookup, so the order of the two segments selects the endpoint.
        /// </summary>
        private const string Lookup = "lookup";

        /// <inheritdoc cref="ApiServiceBase(IRequestHandler)" />
        public ProductService(IRequestHandler requestHandler) : base(requestHandler) { }

        /// <inheritdoc cref="IProductService.GetProductRequestInfo(long)" />
        public GetRequestInfo<ProductModel> GetProductRequestInfo(long productId) => new GetRequestInfo<ProductModel>(
            BaseUrl
                .AppendPathSegments(Products, productId));

        /// <inheritdoc cref="IProductService.GetProductsRequestInfo(IEnumerable{long},int)" />
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        public GetRequestInfo<IEnumerable<ProductWithIngredients>> GetProductsRequestInfo(IEnumerable<long> productIds, int locationNo) => new GetRequestInfo<IEnumerable<ProductWithIngredients>>(
            BaseUrl
                .AppendPathSegments(Products, Ingredients, Location, locationNo)
                .SetCollectionQueryParam(ProductIDs, productIds));

        /// <inheritdoc cref="IProductService.GetProductsWithIngredientsRequestInfo(IEnumerable{long}, int)" />
        public GetRequestInfo<IEnumerable<ProductRecipeModel>> GetProductsWithIngredientsRequestInfo(IEnumerable<long> productIds, int locationNo) => new GetRequestInfo<IEnumerable<ProductRecipeModel>>(
            BaseUrl
                .AppendPathSegments(Products, "recipes", Location, locationNo)
                .SetCollectionQueryParam(ProductIDs, productIds));

        /// <inheritdoc cref="IProductService.GetProductRecipeIngredientRequestInfo(long)" />
        public GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(long productId) =>
           new GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>>(
               BaseUrl
                   .AppendPathSegments(
                       Products,
                       productId,
                       Ingredients));

        /// <inheritdoc cref="IProductService.GetProductRecipeIngredientRequestInfo(IEnumerable{long})" />
        public GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>> GetProductRecipeIngredientRequestInfo(IEnumerable<long> products) =>
           new GetRequestInfo<PaginatedList<ProductRecepieIngredientModel>>(
               BaseUrl
                   .AppendPathSegments(Products,
                       Ingredients)
                   .SetCollectionQueryParam(Products, products));

        /// <summary>
        /// Targets products/lookup and maps every field of the request model to a query parameter.
        /// LocationNo and Filter are explicitly removed when null, so LocationNo 5 with a null
        /// Filter gives locationNo=5 and no filter key. The false argument for filter is Flurl's
        /// isEncoded flag, so Flurl encodes the filter text. Paging and tag filters are added by
        /// their own extension methods after the plain parameters.
        /// </summary>
        public GetRequestInfo<PaginatedList<ProductLookupModel>> GetProductLookupRequestInfo(ProductLookupRequestModel productLookupRequestModel) =>
            new GetRequestInfo<PaginatedList<ProductLookupModel>>(
                BaseUrl
                    .AppendPathSegments(Products, Lookup)
                    .SetQueryParam("locationNo", productLookupRequestModel.LocationNo, NullValueHandling.Remove)
                    .SetQueryParam("filter", productLookupRequestModel.Filter, false, NullValueHandling.Remove)
                    .SetCollectionQueryParam("familyIds", productLookupRequestModel.FamilyIds)
                    .SetQueryParam("memberId", productLookupRequestModel.MemberId)
                    .SetQueryParam("priceLevelId", productLookupRequestModel.PriceLevelId)
                    .SetQueryParam("isActive", productLookupRequestModel.IsActive)
                    .SetQueryParam("pricingDate", productLookupRequestModel.PricingDate)
                    .SetQueryParam("includeBarcodes", productLookupRequestModel.IncludeBarcodes)
                    .SetPagingArgsQueryParam(productLookupRequestModel.PageNo,
                    productLookupRequestModel.PageSize)
                     .SetTagFilterArgsQueryParam(productLookupRequestModel.TagFilterArgs));

        /// <inheritdoc cref="IProductService.GetProductLookupRequestInfo(bool)"/>
        public GetRequestInfo<IDictionary<long, string>> GetProductLookupRequestInfo(bool excludeSystemProducts = false) =>
            new GetRequestInfo<IDictionary<long, string>>(
                BaseUrl
                    .AppendPathSegments(Lookup, Products)
                    .SetQueryParam("excludeSystemProducts", excludeSystemProducts));


        /// <inheritdoc cref="IProductService.GetProductCategoriesRequestInfo()"/>
        public GetRequestInfo<IDictionary<int, string>> GetProductCategoriesRequestInfo() =>
            new GetRequestInfo<IDictionary<int, string>>(
                BaseUrl
                    .AppendPathSegments(Lookup, "productCategories"));


        /// <inheritdoc cref="IProductService.GetProductAsync(long, CancellationToken)" />
        public async Task<ServiceResult<ProductModel>> GetProductAsync(long productId, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetProductRequestInfo(productId), cancellationToken);

        /// <inheritdoc cref="IProductService.GetProductAsync(long, int, CancellationToken)" />
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        public async Task<ServiceResult<ProductWithIngredients>> GetProductAsync(long productId, int locationNo, CancellationToken cancellationToken)
        {
            // Wraps the single id in a list so that the multi-product ingredients endpoint can
            // serve one product.
            var result = await _requestHandler.ExecuteAsync(GetProductsRequestInfo(new List<long> { productId }, locationNo), cancellationToken);
            // Only the first product is kept, and a null or empty response gives a null product.
            // The status code, message and exception are copied unchanged, and the last argument
            // is null.
            return new ServiceResult<ProductWithIngredients>(result.Response?.FirstOrDefault(), result.ResponseCode, result.Message, result.Exception, null);
        }

        /// <inheritdoc cref="IProductService.GetProductsAsync(IEnumerable{long}, int, CancellationToken)" />
        [Obsolete("The endpoint that is called by this method is deprecated. Please use GetProductsWithIngredientsAsync() instead.")]
        public async Task<ServiceResult<IEnumerable<ProductWithIngredients>>> GetProductsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken)
        {
            // Calls the same Obsolete ingredients endpoint as the single-product overload, with
            // every id sent in one request.
            var result = await _requestHandler.ExecuteAsync(GetProductsRequestInfo(productIds, locationNo), cancellationToken);
            // The result is rebuilt from the response and status fields of the handler's result,
            // with null as the last argument.
            return new ServiceResult<IEnumerable<ProductWithIngredients>>(result.Response, result.ResponseCode, result.Message, result.Exception, null);
        }

        /// <inheritdoc cref="IProductService.GetProductsWithIngredientsAsync(IEnumerable{long}, int, CancellationToken)" />
        public async Task<ServiceResult<IEnumerable<ProductRecipeModel>>> GetProductsWithIngredientsAsync(IEnumerable<long> productIds, int locationNo, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetProductsWithIngredientsRequestInfo(productIds, locationNo), cancellationToken);

        /// <inheritdoc cref="IProductService.GetProductRecipeIngredientAsync(long, CancellationToken)" />
        public async Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>>
            GetProductRecipeIngredientAsync(long productId, CancellationToken cancellationToken) =>
            await _requestHandler.ExecuteAsync(GetProductRecipeIngredientRequestInfo(productId), cancellationToken);

        /// <inheritdoc cref="IProductService.GetProductRecipeIngredientAsync(IEnumerable{long}, CancellationToken)" />
        public async Task<ServiceResult<PaginatedList<ProductRecepieIngredientModel>>>
           GetProductRecipeIngredientAsync(IEnumerable<long> products, CancellationToken cancellationToken) =>
           await _requestHandler.ExecuteAsync(GetProductRecipeIngredientRequestInfo(products), cancellationToken);

        /// <summary>
        /// Reduces the paged lookup response to its Items, so page numbers and totals do not reach
        /// the caller.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ProductLookupModel>>> GetProductLookupAsync(
            ProductLookupRequestModel productLookupRequestModel, CancellationToken cancellationToken)
        {
            // The request info comes from the lookup builder above, so any query parameters that
            // were removed for null values are also absent from this call.
            var result = await _requestHandler.ExecuteAsync(GetProductLookupRequestInfo(productLookupRequestModel),
                cancellationToken);
            // A null response or null Items becomes an empty sequence, so this result's Response
            // is never null, even when the call failed.
            return new ServiceResult<IEnumerable<ProductLookupModel>>(result.Response?.Items ?? Enumerable.Empty<ProductLookupModel>(),
                result.ResponseCode, result.Message, result.Exception, null);
        }


        /// <inheritdoc cref="IProductService.GetProductLookupAsync(CancellationToken, bool)" />
        public async Task<ServiceResult<IDictionary<long, string>>> GetProductLookupAsync(
            CancellationToken cancellationToken, bool excludeSystemProducts = false) =>
            await _requestHandler.ExecuteAsync(GetProductLookupRequestInfo(excludeSystemProducts), cancellationToken);

        /// <inheritdoc cref="IProductService.GetProductCategoriesAsync(CancellationToken)" />
        public async Task<ServiceResult<IEnumerable<ProductCategoryLookupModel>>> GetProductCategoriesAsync(CancellationToken cancellationToken) =>
            (await _requestHandler.ExecuteAsync(GetProductCategoriesRequestInfo(), cancellationToken)).Map(r => r?.Select(x => new ProductCategoryLookupModel { Id = x.Key, Description = x.Value }) ?? Enumerable.Empty<ProductCategoryLookupModel>());
    }
}
