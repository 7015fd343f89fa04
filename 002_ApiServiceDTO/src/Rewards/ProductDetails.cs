/*
 * Pairs a product PLU with its product id.
 */
namespace ApiService.DTO.Rewards
{
    public class ProductDetails
    {
        public long PLU { get; set; }
        public long ProductId { get; set; }
    }
}
