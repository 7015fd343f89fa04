using System;
using System.Collections.Generic;
using System.Linq;

namespace NORRATEC.Extensions.Collections
{
    /// <summary>
    /// provides extension methods for sequences
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Copies the items, so later changes to the source do not reach the returned list.
        /// </summary>
        public static IReadOnlyList<T> ToReadOnlyList<T>(this IEnumerable<T> source) => source.ToList().AsReadOnly();

        /// <summary>
        /// Sequence holding the single item.
        /// </summary>
        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Keeps the first item of each key, in source order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var keys = new HashSet<TKey>();

            foreach (var item in source)
            {
                if (keys.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }
    }
}
