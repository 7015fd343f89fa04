using System.Collections.Generic;
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;

namespace ApiService.DTO.OnlineMenu
{
    /// <summary>
    /// An item on an online menu page: a product (ProductId, Plu) or a combo (MenuFlowId).
    /// </summary>
    public class OnlineMenuProductResponseModel
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        public string PosDescription { get; set; }

        public decimal? Price { get; set; }

        public decimal? MinimumPrice { get; set; }

        /// <summary>
        /// When true the menu shows MinimumPrice ("from") instead of Price.
        /// </summary>
        public bool DisplayMinimumPrice { get; set; }

        public decimal? Kilojoules { get; set; }

        public IEnumerable<DietaryTag> DietaryTags { get; set; }

        public int? MenuFlowId { get; set; }

        public long? ProductId { get; set; }

        public long? Plu { get; set; }

        public int DisplayIndex { get; set; }

        public ProductExclusionState State { get; set; }

        public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }

        public bool HasSizeOptions { get; set; }

        public int? MinQty { get; set; }

        public int? MaxQty { get; set; }

        public decimal? StockAmount { get; set; }
    }
}
