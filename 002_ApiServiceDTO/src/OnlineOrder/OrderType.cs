/*
 * An order type with its future-ordering flag and nullable minimum and maximum days-ahead values.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OrderType
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public bool IsEnabledForFutureOrdering { get; set; }

        public int? FutureOrderingMinDaysAhead { get; set; }

        public int? FutureOrderingMaxDaysAhead { get; set; }
    }
}
