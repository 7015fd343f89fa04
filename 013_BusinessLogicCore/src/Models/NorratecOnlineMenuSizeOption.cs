/*
 * Product id and PLU pair for one size option, copied from either an API size option or a product
 * sizing option, so both sources give the same shape.
 */
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Models
{
    public class NorratecOnlineMenuSizeOption
    {
        public long ProductId { get; }

        public long Plu { get; }

        public NorratecOnlineMenuSizeOption(ProductSizeOption productSizeOption)
        {
            ProductId = productSizeOption.ProductId;

            Plu = productSizeOption.Plu;
        }

        public NorratecOnlineMenuSizeOption(NorratecProductSizingOption productSizeOption)
        {
            ProductId = productSizeOption.ProductId;

            Plu = productSizeOption.Plu;
        }
    }
}
