/*
 * A tip as a decimal amount plus an optional percentage.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderTipModel
    {
        public decimal? Percentage { get; set; }

        public decimal Amount { get; set; }
    }
}
