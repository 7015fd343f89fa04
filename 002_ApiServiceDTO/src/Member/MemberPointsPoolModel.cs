/*
 * A member's points in one points pool, with its description.
 */
namespace ApiService.DTO.Member
{
    public class MemberPointsPoolModel
    {
        public int PointsPoolId { get; set; }

        public string Description { get; set; }

        public decimal Points { get; set; }
    }
}
