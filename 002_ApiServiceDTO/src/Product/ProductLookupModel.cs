/*
 * Lightweight product row for lookups: ids, PLU, category, optional price, display names, and a
 * single barcode alongside a list of barcodes.
 */
namespace ApiService.DTO.Product
{
    public class ProductLookupModel
    {
        public long Id { get; set; }

        public long PLU { get; set; }

        public int CategoryId { get; set; }

        public decimal? Price { get; set; }

        public string DisplayName { get; set; }

        public string Barcode { get; set; }

        public System.Collections.Generic.IEnumerable<string> Barcodes { get; set; }

        public string PosDisplayName { get; set; }
    }
}
