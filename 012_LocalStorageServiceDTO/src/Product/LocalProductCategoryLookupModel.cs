using ApiService.DTO.Product;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Product
{
    /// <summary>
    /// Represents Product Category
    /// </summary>
    public class LocalProductCategoryLookupModel : ProductCategoryLookupModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        #region constructors
        /// <summary>
        /// Represents Product Category
        /// </summary>
        public LocalProductCategoryLookupModel()
        { }

        /// <summary>
        /// Represents Product Category
        /// </summary>
        /// <param name="productCategoryModel">product category</param>
        public LocalProductCategoryLookupModel(ProductCategoryLookupModel productCategoryModel)
        {
            // Only Id and Description are copied. Any other member of the base type keeps its
            // default value, and the local key and cache time stay unset until the store fills
            // them.
            Id          = productCategoryModel.Id;
            Description = productCategoryModel.Description;
        }
        #endregion
    }
}
