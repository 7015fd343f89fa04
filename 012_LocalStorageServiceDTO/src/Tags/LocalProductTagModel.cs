using CacheService.Abstraction;
using LiteDB;
using ApiService.DTO.Tags;
using System;

namespace LocalStorageService.DTO.Tags
{
    /// <summary>
    /// Represents a tag
    /// </summary>
    public class LocalProductTagModel : ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// unique identifier of the tag
        /// </summary>
        public long     Id              { get; set; }
        /// <summary>
        /// Name of the tag
        /// </summary>
        public string   Name            { get; set; }

        /// <summary>
        /// The product id associated to the tag
        /// </summary>
        public long ProductId { get; set; }

        #region constructors
        /// <summary>
        /// Default constructor, required for deserialization
        /// </summary>
        public LocalProductTagModel()
        {

        }

        /// <summary>
        /// Represents a tag
        /// </summary>
        /// <param name="tagModel">the tag model</param>
        /// <param name="productId">the product id associated to the tag</param>
        public LocalProductTagModel(TagModel tagModel, long productId)
        {
            // The copy leaves LocalStorageId at zero and TimeStamp at its default, so the caller
            // or the store must set them. ProductId comes from the argument rather than the tag,
            // because one tag can be stored once per product it belongs to.
            Id = tagModel.Id;
            Name = tagModel.Name;
            ProductId = productId;
        }
        #endregion
    }
}
