/*
 * Keeps the saved payment cards as one JSON array under a single secure-storage key, using default
 * Json.NET settings. Each change reads the whole list, edits it in memory and writes it back
 * through ReplacePaymentMethodsWithAsync. All errors are logged and swallowed: reads give an empty
 * list and writes return normally, so callers cannot tell whether a change was saved.
 */
using ApiService.Core.Authentication;
using ApiService.Core.Extensions;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace NORRATEC.Core.Payments
{
    public class PaymentMethodsManager : IPaymentMethodsManager
    {
        private const string PaymentMethodsKey = "paymentMethods";

        private readonly ILogger _logger;

        public PaymentMethodsManager(ILogger logger)
        {
            _logger = logger;
        }

        public async Task<IEnumerable<PaymentData>> GetPaymentMethodsAsync()
        {
            try
            {
                var json = await SecureStorage.GetAsync(PaymentMethodsKey);
                // No stored value means no saved cards, not an error.
                if (string.IsNullOrEmpty(json)) return Enumerable.Empty<PaymentData>();

                return JsonConvert.DeserializeObject<IEnumerable<PaymentData>>(json);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
                // Unreadable JSON also yields an empty list; a later AddPaymentMethodAsync would
                // then store a list holding only the new card.
                return Enumerable.Empty<PaymentData>();
            }
        }

        public async Task SetPaymentMethodToRecentlyUsedAsync(long cardId)
        {
            try
            {
                var payments = (await GetPaymentMethodsAsync()).ToList();
                var paymentMethod = payments.FirstOrDefault(x => x.CardId == cardId);

                // An entry with null card number and expiration date and card id 0 is taken as
                // "not found", and the stored list is left as it is.
                if (paymentMethod.CardNumber == null && paymentMethod.ExpirationDate == null && paymentMethod.CardId == 0) return;

                var recentlyPaymentMethod = paymentMethod.CopyWith(isRecentlyUsed: true);
                // Every entry with this card id is dropped and one marked copy is added at the
                // end; all others are copied unmarked. Example: cards 1, 2, 3 with cardId 2 give 1
                // (unmarked), 3 (unmarked), 2 (marked).
                var newPaymentMethodList = payments.Where(x => x.CardId != cardId).Select(x => x.CopyWith(isRecentlyUsed: false)).Append(recentlyPaymentMethod).ToList();
                await ReplacePaymentMethodsWithAsync(newPaymentMethodList);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        public async Task ReplacePaymentMethodsWithAsync(IEnumerable<PaymentData> paymentMethods)
        {
            try
            {
                // The old value is removed before serializing, so if serializing or writing fails,
                // no list remains stored; the error is only logged.
                SecureStorage.Remove(PaymentMethodsKey);

                var json = JsonConvert.SerializeObject(paymentMethods);

                await SecureStorage.SetAsync(PaymentMethodsKey, json);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }

        public async Task AddPaymentMethodAsync(PaymentData paymentData)
        {
            try
            {
                var paymentMethods = (await GetPaymentMethodsAsync()).ToList();
                // Duplicates are not checked: adding a card whose CardId is already present stores
                // both entries.
                paymentMethods.Add(paymentData);

                await ReplacePaymentMethodsWithAsync(paymentMethods);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }

        public async Task RemovePaymentMethodAsync(long id)
        {
            try
            {
                var paymentMethods = (await GetPaymentMethodsAsync()).ToList();

                // Find returns the first entry with this card id, so only one entry is removed
                // even if several share the id. The list is rewritten even when nothing matched.
                var paymentMethod = paymentMethods.Find(x => x.CardId == id);

                paymentMethods.Remove(paymentMethod);

                await ReplacePaymentMethodsWithAsync(paymentMethods);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }

        public void ClearPaymentMethods()
        {
            try
            {
                SecureStorage.Remove(PaymentMethodsKey);
            }
            catch (Exception exception)
            {
                _logger.Log(exception);
            }
        }
    }
}
