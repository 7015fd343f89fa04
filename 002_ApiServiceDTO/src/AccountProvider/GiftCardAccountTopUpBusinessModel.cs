/*
 * Immutable input for topping up a provider account from a gift card, identified by its card
 * number and PIN, with all four values set once through the constructor.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public readonly struct GiftCardAccountTopUpBusinessModel
    {
        public string CardNumber { get; }

        public string Pin { get; }

        public AccountProviderType Provider { get; }

        /// <summary>
        /// Optional; null means no loyalty product program id was given with the top-up.
        /// </summary>
        public long? LoyaltyProductProgramId { get; }

        public GiftCardAccountTopUpBusinessModel(string cardNumber, string pin, AccountProviderType provider, long? loyaltyProductProgramId)
        {
            CardNumber = cardNumber;
            Pin = pin;
            Provider = provider;
            LoyaltyProductProgramId = loyaltyProductProgramId;
        }
    }
}
