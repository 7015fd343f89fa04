/*
 * Reward that grants one menu flow, identified by id.
 */
namespace ApiService.DTO.Rewards
{
    public class MemberMenuFlowRewardModel: MemberBaseRewardModel
    {
        public int MenuFlowId { get; set; }
    }
}
