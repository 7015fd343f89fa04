using ApiService.DTO.Member;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// Represents Member's tier
    /// </summary>
    public class LocalMemberTierModel : MemberTierModel, ICacheableItem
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
        /// Represents Member's tier
        /// </summary>
        public LocalMemberTierModel()
        { }
        /// <summary>
        /// Represents Member's tier
        /// </summary>
        /// <param name="model">member tier</param>
        public LocalMemberTierModel(MemberTierModel model)
        {
            // Both members of the tier are copied. The local key and cache time keep their
            // defaults, zero and DateTime.MinValue, until the store sets them.
            TierDescription = model.TierDescription;
            TierId 		    = model.TierId;
        }
        #endregion
    }
}
