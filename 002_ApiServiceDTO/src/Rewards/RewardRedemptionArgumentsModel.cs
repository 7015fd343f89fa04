/*
 * Identifies the reward and the redemption code to redeem.
 */
namespace ApiService.DTO.Rewards
{
    public class RewardRedemptionArgumentsModel
    {
        public string RewardId { get; set; }
        
        public string RedemptionCode { get; set; }
    }
}
