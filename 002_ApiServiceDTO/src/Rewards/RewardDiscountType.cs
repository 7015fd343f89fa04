/*
 * Reward discount kinds; None is -1, so Amount is zero and Percentage is 1.
 */
namespace ApiService.DTO.Rewards
{
    public enum RewardDiscountType
    {
        None = -1,
        Amount ,
        Percentage
    }
}
