/*
 * Another CacheableItem subclass with only an empty public constructor.
 */
using CacheService.Abstraction;

namespace LocalStorageService.DTO.Rewards
{
    public class CacheableLocalMemberSaleDiscountRewardModel : CacheableItem
    {
        public CacheableLocalMemberSaleDiscountRewardModel()
        {

        }
    }
}
