/*
 * Tax settings for a location and media: whether tax is inclusive, the tax name and an optional
 * percentage.
 */
namespace ApiService.DTO.Transactions
{
    public class TransactionLocationTaxInfoModel
    {
        public bool IsInclusive { get; set; }
        public int LocationNo { get; set; }
        public int MediaId { get; set; }
        public int MediaNo { get; set; }
        public string TaxName { get; set; }
        public double? TaxPercentage { get; set; }
    }
}
