// Stand-in for the Plugin.Settings implementation: a key/value store kept in a file of the app's data
// folder (the device's preferences file), so the values last from one start of the app to the next.
// A value is kept with its type, as in the preferences file, and read back only as that type; any
// other key or type gives the caller's default.
using System;
using System.Globalization;
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Settings
{
    public sealed class Settings : ISettings
    {
        private readonly AppDataFile _values = new AppDataFile("settings.json");

        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);

        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value);

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        public bool AddOrUpdateValue(string key, int value) => Set(key, value);

        private T Get<T>(string key, T defaultValue)
        {
            var typeName = typeof(T).Name + ":";
            return _values.Read().TryGetValue(key, out var value) && value.StartsWith(typeName, StringComparison.Ordinal)
                ? (T)Convert.ChangeType(value.Substring(typeName.Length), typeof(T), CultureInfo.InvariantCulture)
                : defaultValue;
        }

        /// <summary>
        /// A null value removes the key, so the next read gives the default again.
        /// </summary>
        private bool Set<T>(string key, T value) => _values.Update(values =>
        {
            if (value is null)
                values.Remove(key);
            else
                values[key] = typeof(T).Name + ":" + Convert.ToString(value, CultureInfo.InvariantCulture);

            return true;
        });
    }
}
