using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// provides extension methods for collections
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Counts the number of items in the collection. Optimized for ICollections
        /// </summary>
        /// <param name="source">collections</param>
        /// <returns>count</returns>
        public static int Count(this IEnumerable source)
        {
            // Optimized check for ICollection.
            // Though unlikely, ICollection can be implemented explicitly and then IEnumerable.Count should be used
            // (for backwards compat), but ICollection.Count should be used if it's public, similar to this:
            // https://github.com/dotnet/runtime/blob/4146203b7098a2cf291f311f79fdab6a95f3bfdc/src/libraries/Common/src/System/Collections/IEnumerableHelpers.cs#L110-L119
            if (source is ICollection c)
            {
                return c.Count;
            }

            return source.Cast<object>().Count();
        }

        /// <summary>
        /// Buffers the whole source once, so it is enumerated a single time. Each batch holds
        /// batchSize items except the last. Example: 7 items with size 3 give batches of 3, 3 and
        /// 1.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> BatchBy<T>(
            this IEnumerable<T> source,
            int batchSize)
        {
            var items = source.ToList();

            int i = 0;

            while (i < items.Count)
            {
                // GetRange copies the items, so later changes to the list do not reach batches
                // already yielded.
                yield return items.GetRange(i, Math.Min(batchSize, items.Count - i));
                i += batchSize;
            }
        }

        public static void AddRange<T>(this ICollection<T> source, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                source.Add(item);
            }
        }

        /// <summary>
        /// Removes every item that matches the predicate.
        /// </summary>
        public static void Remove<T>(this ICollection<T> source, Func<T, bool> predicate)
        {
            // ToList takes a snapshot first, because removing while enumerating the live
            // collection would invalidate the enumerator.
            foreach (T item in source.Where(predicate).ToList())
            {
                source.Remove(item);
            }
        }

        /// <summary>
        /// Recursively collects all descendants. Each level's children come before that level's own
        /// items, so the roots end up last.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> root, Func<T, IEnumerable<T>> childrenSelector)
        {
            var collection = root.ToList();

            return collection.SelectMany(x => Flatten(childrenSelector(x), childrenSelector)).Concat(collection);
        }

        /// <summary>
        /// Checks for null here, before the collection is built, so the error names this argument.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source), $"{nameof(source)} must not be null.");
            }

            return new ObservableCollection<T>(source);
        }
    }
}
