/*
 * Reward for one product; its menu-flow list defaults to an empty sequence instead of null.
 */
using System.Collections.Generic;
using System.Linq;

namespace ApiService.DTO.Rewards
{
    public class MemberProductRewardModel: MemberBaseRewardModel
    {
        public long Plu { get; set; }
        public long ProductId { get; set; }
        public IEnumerable<AssociatedMenuFlow> AssociatedMenuFlows { get; set; } = Enumerable.Empty<AssociatedMenuFlow>();
    }
}
