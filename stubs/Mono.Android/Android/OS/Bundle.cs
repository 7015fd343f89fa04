// Stand-in for Mono.Android (Android.OS.Bundle): typed values under string keys (saved state,
// intent extras, event parameters). Each value keeps the Java type it was put as.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle bundle)
        {
            if (bundle != null)
            {
                foreach (var entry in bundle._values)
                {
                    _values[entry.Key] = entry.Value;
                }
            }
        }

        public ICollection<string> KeySet() => _values.Keys;

        /// <summary>
        /// The value as put (boxed), or null.
        /// </summary>
        public object Get(string key) => _values.TryGetValue(key, out var value) ? value : null;

        public string GetString(string key) => Get(key) as string;

        public bool GetBoolean(string key, bool defaultValue) => Get(key) is bool value ? value : defaultValue;

        public void PutString(string key, string value) => _values[key] = value;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public void PutShort(string key, short value) => _values[key] = value;

        public void PutByte(string key, sbyte value) => _values[key] = value;

        public void PutInt(string key, int value) => _values[key] = value;

        public void PutLong(string key, long value) => _values[key] = value;

        public void PutFloat(string key, float value) => _values[key] = value;

        public void PutDouble(string key, double value) => _values[key] = value;

        public void PutParcelableArray(string key, IParcelable[] value) => _values[key] = value;
    }
}
