using System.Collections.Generic;

namespace ApiService.DTO.MenuFlow
{
    /// <summary>
    /// A combo (menu flow) with its pages of products to choose from.
    /// </summary>
    public class MenuFlowDetailsModel
    {
        public int MenuFlowId { get; set; }

        public string MenuFlowName { get; set; }

        public decimal? OverridePrice { get; set; }

        public bool IsInPromotion { get; set; }

        public IEnumerable<MenuFlowPage> Pages { get; set; }
    }
}
