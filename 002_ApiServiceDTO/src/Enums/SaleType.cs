/*
 * Kinds of sale record, with explicit values 0 to 14 covering ordinary sales, resets, transfers
 * and clock events; Sale is the only value at zero.
 */
namespace ApiService.DTO.Enums
{
  public enum SaleType
  {
    Sale = 0,
    NoSale = 1,
    ReportReset = 2,
    Wastage = 3,
    CancelledSale = 4,
    ProductionSheet = 5,
    AccountPayment = 6,
    TableSummary = 7,
    PaidInOrOut = 8,
    MemberSummary = 9,
    AccountBalanceTransfer = 10,
    ReportResetError = 11,
    ClockOrBreakInOrOut = 12,
    CashTransfer = 13,
    ProductsNotSold = 14,
  }
}
