/*
 * Links a product to one modifier by id and name.
 */
namespace ApiService.DTO.Product
{
    public struct ProductModifier
    {
        public long ProductId { get; set; }

        public int ModifierId { get; set; }

        public string Modifier { get; set; }
    }
}
