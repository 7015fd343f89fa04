/*
 * Links a loyalty program to a loyalty app by their ids, with the link's own Id, a name and the
 * program's type.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyProgramAppAssignmentModel
    {
        public int Id { get; set; }

        public int LoyaltyAppId { get; set; }

        public int LoyaltyProgramId { get; set; }

        public string Name { get; set; }

        public LoyaltyProgramType LoyaltyProgramType { get; set; }
    }
}
