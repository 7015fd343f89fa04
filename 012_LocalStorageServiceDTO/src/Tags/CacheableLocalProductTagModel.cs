/*
 * Caches a tag as a row tied to one product.
 */
using ApiService.DTO.Tags;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Tags
{
    public partial class CacheableLocalProductTagModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalProductTagModel()
        {

        }

        /// <summary>
        /// productId comes from the caller, so one tag used by products 5 and 9 gives two rows that
        /// share Id but have ProductId 5 and 9.
        /// </summary>
        public CacheableLocalProductTagModel(TagModel tagModel, long productId)
        {
            Id = tagModel.Id;
            Name = tagModel.Name;
            ProductId = productId;
        }
    }
}
