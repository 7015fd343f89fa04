/*
 * Pairs a product category id with its description for lookups.
 */
namespace ApiService.DTO.Product
{
    public class ProductCategoryLookupModel
    {
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
