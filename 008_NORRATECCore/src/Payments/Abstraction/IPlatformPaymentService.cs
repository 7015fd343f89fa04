/*
 * Wallet payment contract: pay for an order or top up an account, with results as PaymentResult,
 * and check whether the device can pay.
 */
using NORRATEC.Core.Payments.Models;
using NORRATEC.Interfaces.Models;
using System.Threading.Tasks;

namespace NORRATEC.Core.Payments.Abstraction
{
    public interface IPlatformPaymentService
    {
        Task<PaymentResult> PayAsync(PlatformPaymentPurchaseRequest paymentPurchaseRequest);
        Task<PaymentResult> TopUpAsync(PlatformPaymentChargeTopUpRequest chargeTopUpRequest);
        Task<bool> CanMakePaymentsAsync();
    }
}
