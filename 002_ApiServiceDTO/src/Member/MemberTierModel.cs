/*
 * A member tier as numeric id and description.
 */
namespace ApiService.DTO.Member
{
    public class MemberTierModel
    {
        public int TierId { get; set; }

        public string TierDescription { get; set; }
    }
}
