// Stand-in for Xamarin.Essentials.SecureStorage: the device's encrypted key/value store (Android
// Keystore / iOS Keychain). Here the values are held in memory for the life of the process, so
// nothing leaves it. Reading a key that was never set gives null, as on the device.
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly ConcurrentDictionary<string, string> Values = new ConcurrentDictionary<string, string>();

        public static Task<string> GetAsync(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));

            return Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            Values[key] = value;
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Values.TryRemove(key, out _);

        public static void RemoveAll() => Values.Clear();
    }
}
