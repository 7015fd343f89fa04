/*
 * Refers to one menu flow by id from a reward.
 */
namespace ApiService.DTO.Rewards
{
    public class AssociatedMenuFlow
    {
        public int MenuFlowId { get; set; }
    }
}
