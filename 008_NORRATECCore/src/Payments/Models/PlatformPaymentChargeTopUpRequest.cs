/*
 * Immutable value passed to IPlatformPaymentService.TopUpAsync. PlatformPaymentService rejects a
 * Total of zero or less before contacting any wallet.
 */
using ApiService.DTO.Enums;

namespace NORRATEC.Core.Payments.Models
{
    public readonly struct PlatformPaymentChargeTopUpRequest
    {
        public decimal Total { get; }
        public AccountProviderType ProviderType { get; }

        public PlatformPaymentChargeTopUpRequest(decimal totalAmount, AccountProviderType providerType)
        {
            Total = totalAmount;
            ProviderType = providerType;
        }
    }
}
