/*
 * Portal pages with explicit numbers from 1 to 19, plus CustomButton set apart at 9999; zero names
 * no page.
 */
namespace ApiService.DTO.Enums
{
    public enum PortalPageEnum
    {
        CustomButton = 9999,
        Clerks = 1,
        Products = 2,
        Printers = 3,
        Transactions = 4,
        Terminals = 5,
        MemberSetup = 6,
        MenuFlows = 7,
        CashDeposits = 8,
        ClockInOut = 9,
        Reports = 10,
        PortalConfig = 11,
        Schedules = 12,
        StockProduction = 13,
        Wages = 14,
        Dashboard = 15,
        /// <summary>
        /// Stocktakes is 16 and StockAdjustments 17 despite the listing order; the explicit
        /// numbers, not the order, fix each value.
        /// </summary>
        StockAdjustments = 17,
        Stocktakes = 16,
        TableDesigner = 18,
        LocalOffers = 19,
    }
}
