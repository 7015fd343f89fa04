using ApiService.DTO.OnlineMenu;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.OnlineMenu
{
    /// <summary>
    /// Represents an online menu
    /// mapped to MposApi DTO
    /// </summary>
    public class LocalOnlineMenuResponseModel : OnlineMenuResponseModel, ICacheableItem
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
        /// Represents an online menu
        /// mapped to MposApi DTO
        /// </summary>
        public LocalOnlineMenuResponseModel() 
        { }

        /// <summary>
        /// Represents an online menu
        /// mapped to MposApi DTO
        /// </summary>
        /// <param name="model">online menu</param>
        public LocalOnlineMenuResponseModel(OnlineMenuResponseModel model)
        {
            // Only Id and Name are copied. Pages are stored as separate records that carry MenuId,
            // so nested members of the base type, if any, are not carried over by this
            // constructor.
            Id   = model.Id;
            Name = model.Name;
        }
        #endregion
    }
}
