using CacheService.Abstraction;
using LiteDB;
using ApiService.DTO.Rewards;
using System;

namespace LocalStorageService.DTO.Rewards
{
    /// <summary>
    /// Represents get member rewards response data.
    /// </summary>
    public class LocalGetMemberRewardsResponseModel : GetMemberRewardsResponseModel, ICacheableItem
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

        #region constructors
        /// <summary>
        /// Represents get member rewards response data.
        /// </summary>
        public LocalGetMemberRewardsResponseModel()
        { }

        /// <summary>
        /// Represents get member rewards response data.
        /// </summary>
        /// <param name="getMemberRewardsResponseModel">get member rewards response</param>
        public LocalGetMemberRewardsResponseModel(GetMemberRewardsResponseModel getMemberRewardsResponseModel)
        {
            // Only the four reward lists are assigned, and by reference, so the cached record
            // shares the same list instances as the source response. A null list in the source
            // stays null here. Any reward list added to the base type later is not copied unless
            // it is added to this constructor.
            ProductRewards      = getMemberRewardsResponseModel.ProductRewards;
            ItemDiscountRewards = getMemberRewardsResponseModel.ItemDiscountRewards;
            MenuFlowRewards     = getMemberRewardsResponseModel.MenuFlowRewards;
            SaleDiscountRewards = getMemberRewardsResponseModel.SaleDiscountRewards;
        }
        #endregion
    }
}
