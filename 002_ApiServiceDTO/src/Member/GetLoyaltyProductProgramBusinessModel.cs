/*
 * A loyalty product program with name, description, an int Target and the ids of its products.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Member
{
    public class GetLoyaltyProductProgramBusinessModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Target { get; set; }

        public IEnumerable<long> ProductIds { get; set; }
    }
}
