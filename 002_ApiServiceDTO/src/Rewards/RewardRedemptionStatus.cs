/*
 * Redemption state of a reward: NotRedeemed at zero, then Pending, then Redeemed.
 */
namespace ApiService.DTO.Rewards
{
    public enum RewardRedemptionStatus
    {
        NotRedeemed,
        Pending,
        Redeemed,
    }
}
