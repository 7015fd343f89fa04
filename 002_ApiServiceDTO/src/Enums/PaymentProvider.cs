/*
 * Payment gateways numbered from 1, so zero names no provider.
 */
namespace ApiService.DTO.Enums
{
    public enum PaymentProvider
    {
        CardConnect = 1,

        Converge = 2,

        PaymentExpress = 3,
        TrsCheckoutV2 = 4
    }
}
