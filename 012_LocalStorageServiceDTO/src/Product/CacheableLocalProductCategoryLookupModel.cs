/*
 * Caches a product category lookup entry, just its id and description, as a CacheableItem.
 */
using ApiService.DTO.Product;
using ApiService.DTO.Tags;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Product
{
    public partial class CacheableLocalProductCategoryLookupModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalProductCategoryLookupModel()
        {

        }

        /// <summary>
        /// Copies Id and Description; a null argument throws on the first read.
        /// </summary>
        public CacheableLocalProductCategoryLookupModel(ProductCategoryLookupModel productCategoryModel)
        {
            Id = productCategoryModel.Id;
            Description = productCategoryModel.Description;
        }
    }
}
