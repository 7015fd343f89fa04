/*
 * Value-type product summary with ids, name, PLU, descriptions, POS display text and notes;
 * assigning it copies every field.
 */
namespace ApiService.DTO.Product
{
    public struct ProductModel
    {
        public long ProductId { get; set; }

        public string Name { get; set; }

        public long PLU { get; set; }

        public string ProductDescription { get; set; }

        public string POSDisplay { get; set; }

        public string ProductInformation { get; set; }

        public string ProductNotes { get; set; }
    }
}
