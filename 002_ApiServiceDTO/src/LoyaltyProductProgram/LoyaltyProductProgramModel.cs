using System.Collections.Generic;

namespace ApiService.DTO.LoyaltyProductProgram
{
    /// <summary>
    /// A buy-N-get-one program over the listed products.
    /// </summary>
    public class LoyaltyProductProgramModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int Target { get; set; }

        public IEnumerable<long> ProductIds { get; set; }
    }
}
