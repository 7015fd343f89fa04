// Stand-in for Xamarin.Essentials.SecureStorage: the device's encrypted key/value store (Android
// Keystore / iOS Keychain). Here the values are kept in a file of the app's data folder, unencrypted
// (this host has no keystore), so they last from one start of the app to the next and nothing leaves
// the machine. Reading a key that was never set gives null, as on the device.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly AppDataFile Values = new AppDataFile("securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));

            return Task.FromResult(Values.Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            Values.Update(values => values[key] = value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Values.Update(values => values.Remove(key));

        public static void RemoveAll() => Values.Update(values => { values.Clear(); return true; });
    }
}
