using ApiService.DTO.Rewards;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Rewards
{
    /// <summary>
    /// Represents member product reward.
    /// </summary>
    public class LocalMemberProductRewardModel : MemberProductRewardModel, ICacheableItem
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
    }
}
