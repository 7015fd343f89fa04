/*
 * Holds an amount before and after a discount was applied.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class AppliedDiscount
    {
        public decimal ValueBefore { get; set; }

        public decimal ValueAfter { get; set; }
    }
}
