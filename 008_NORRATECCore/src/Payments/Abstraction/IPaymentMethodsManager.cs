/*
 * Stored list of saved cards. It can be read, replaced whole, added to, cleared, or have one entry
 * removed by card id. One card can also be marked as the one used most recently.
 */
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using ApiService.Core.Authentication;

namespace NORRATEC.Core.Payments.Abstraction
{
    public interface IPaymentMethodsManager
    {
        Task<IEnumerable<PaymentData>> GetPaymentMethodsAsync();

        /// <summary>
        /// The card id is matched against each entry's CardId.
        /// </summary>
        Task SetPaymentMethodToRecentlyUsedAsync(long cardId);

        Task ReplacePaymentMethodsWithAsync(IEnumerable<PaymentData> paymentMethods);

        Task AddPaymentMethodAsync(PaymentData paymentData);

        void ClearPaymentMethods();

        Task RemovePaymentMethodAsync(long id);
    }
}
