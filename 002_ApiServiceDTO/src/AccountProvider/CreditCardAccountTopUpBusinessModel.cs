/*
 * Immutable input for topping up a provider account by credit card: the provider to credit, the
 * amount to add, and a PaymentRequest from the credit card DTOs, all set once through the
 * constructor.
 */
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public readonly struct CreditCardAccountTopUpBusinessModel
    {
        public AccountProviderType Provider { get; }

        public decimal Amount { get; }

        public PaymentRequest PaymentRequest { get; }

        public CreditCardAccountTopUpBusinessModel(AccountProviderType provider, decimal amount, PaymentRequest paymentRequest)
        {
            Provider = provider;
            Amount = amount;
            PaymentRequest = paymentRequest;
        }
    }
}
