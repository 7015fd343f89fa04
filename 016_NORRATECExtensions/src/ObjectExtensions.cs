using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// provides extension methods for any value
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Null, an empty string, a sequence without items and the type's default value (e.g.
        /// DateTime.MinValue) count as empty.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this T value)
        {
            switch (value)
            {
                case null:
                    return true;
                case string text:
                    return text.Length == 0;
                case ICollection collection:
                    return collection.Count == 0;
                case IEnumerable enumerable:
                    var enumerator = enumerable.GetEnumerator();
                    try
                    {
                        return !enumerator.MoveNext();
                    }
                    finally
                    {
                        (enumerator as IDisposable)?.Dispose();
                    }
                default:
                    return EqualityComparer<T>.Default.Equals(value, default);
            }
        }

        /// <summary>
        /// Returns the value, or throws ArgumentNullException naming it when it is null.
        /// </summary>
        public static T Guard<T>(this T value, string name, string message = null)
        {
            if (value == null)
            {
                throw message == null ? new ArgumentNullException(name) : new ArgumentNullException(name, message);
            }

            return value;
        }

        /// <summary>
        /// JSON of the object, or null when it cannot be serialized.
        /// </summary>
        public static string SafeSerializeObject(this object value)
        {
            try
            {
                return JsonConvert.SerializeObject(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Starts a matcher: the result of the first predicate that matches the value wins.
        /// </summary>
        public static Matcher<T, TResult> When<T, TResult>(this T value, Func<T, bool> predicate, TResult result)
            => new Matcher<T, TResult>(value).When(predicate, result);
    }
}
