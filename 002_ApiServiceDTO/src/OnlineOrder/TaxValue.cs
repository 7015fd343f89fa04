/*
 * One named tax with its percentage and value.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class TaxValue
    {
        public string TaxName { get; set; }

        public decimal Percentage { get; set; }

        public decimal Value { get; set; }
    }
}
