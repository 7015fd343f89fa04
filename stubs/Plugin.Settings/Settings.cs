// Stand-in for the Plugin.Settings implementation: a key/value store held in memory for the life of
// the process (the device's preferences file does not exist here). A value is read back only as the
// type it was saved as; any other key or type gives the caller's default.
using System.Collections.Concurrent;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public sealed class Settings : ISettings
    {
        private readonly ConcurrentDictionary<string, object> _values = new ConcurrentDictionary<string, object>();

        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);

        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value);

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        public bool AddOrUpdateValue(string key, int value) => Set(key, value);

        public void Clear() => _values.Clear();

        private T Get<T>(string key, T defaultValue) =>
            _values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;

        /// <summary>
        /// A null value removes the key, so the next read gives the default again.
        /// </summary>
        private bool Set(string key, object value)
        {
            if (value is null)
                _values.TryRemove(key, out _);
            else
                _values[key] = value;

            return true;
        }
    }
}
