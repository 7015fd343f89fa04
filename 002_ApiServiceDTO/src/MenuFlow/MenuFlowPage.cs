/*
 * One page of a menu flow with its products, holding quantity limits, special price settings, a
 * price change mode and value, and kiosk display options as stored values.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.MenuFlow
{
    public class MenuFlowPage
    {
        public int PageIdentifier { get; set; }

        public int? PageNo { get; set; }

        public string PageName { get; set; }

        public string PageDescription { get; set; }

        public int? PageMinQuantity { get; set; }

        public int? PageMaxQuantity { get; set; }

        /// <summary>
        /// SpecialPriceQuantity, SpecialPrice and PriceChangeValue are nullable, and nothing in
        /// this model computes a price from them.
        /// </summary>
        public int? SpecialPriceQuantity { get; set; }

        public decimal? SpecialPrice { get; set; }

        public SpecialPriceSelectionRule SpecialPriceSelection { get; set; }

        public PriceChangeMode PriceChangeMode { get; set; }

        public decimal? PriceChangeValue { get; set; }

        public IEnumerable<MenuFlowProduct> Products { get; set; }

        public bool HideFromKiosk { get; set; }

        public DisplayGroupDisplayStyle DisplayStyle { get; set; }
    }
}
