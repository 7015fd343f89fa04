/*
 * Google Pay contract: turns an amount into a GooglePayToken and reports asynchronously whether
 * payments are possible.
 */
using System.Threading.Tasks;
using ApiService.DTO.CreditCard.GooglePay;
using NORRATEC.Core.Payments.Models;

namespace NORRATEC.Core.Payments.Abstraction
{
    public interface IGooglePayService
    {
        Task<GooglePayToken> PayAsync(decimal totalToPay);
        Task<bool> CanMakePaymentsAsync();
    }
}
