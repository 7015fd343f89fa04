/*
 * Same shape as the product program model but without Target.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Member
{
    public class LoyaltyProgramBusinessModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public IEnumerable<long> ProductIds { get; set; }
    }
}
