/*
 * Apple Pay contract: a synchronous availability flag, plus calls that return an ApplePayToken for
 * a full purchase request or a plain top-up amount.
 */
using System.Threading.Tasks;
using ApiService.DTO.CreditCard.ApplePay;
using NORRATEC.Core.Payments.Models;

namespace NORRATEC.Core.Payments.Abstraction
{
    public interface IApplePayService
    {
        bool CanMakePayments { get; }
        Task<ApplePayToken> PayAsync(PlatformPaymentPurchaseRequest applePayRequest);
        Task<ApplePayToken> TopUpAsync(decimal totalToPay);
    }
}
