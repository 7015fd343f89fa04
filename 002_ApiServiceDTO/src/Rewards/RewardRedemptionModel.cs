/*
 * Pairs redemption arguments with the result they produced.
 */
namespace ApiService.DTO.Rewards
{
    public class RewardRedemptionModel
    {
        public RewardRedemptionArgumentsModel Arguments { get; set; }
        
        public RewardRedemptionResultModel Result { get; set; }
    }
}
