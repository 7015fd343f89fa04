/*
 * Immutable request to charge an account, set once through the constructor: the amount, the online
 * order it pays for, whether that order should be marked validated when the charge succeeds, and
 * which account provider handles the charge.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.AccountProvider
{
    public readonly struct AccountChargeRequest
    {
        public decimal Amount { get; }

        public long OnlineOrderId { get; }
        
        public bool SetOrderAsValidatedOnSuccess { get; }

        public AccountProviderType AccountProvider { get; }

        public AccountChargeRequest(decimal amount, long onlineOrderId, bool setOrderAsValidatedOnSuccess,
            AccountProviderType accountProvider)
        {
            Amount = amount;
            OnlineOrderId = onlineOrderId;
            SetOrderAsValidatedOnSuccess = setOrderAsValidatedOnSuccess;
            AccountProvider = accountProvider;
        }
    }
}
