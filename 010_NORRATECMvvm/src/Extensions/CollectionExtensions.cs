/*
 * Helpers for counting, chunking, bulk-adding and removing by predicate. Each changes or reads the
 * given collection item by item rather than building a replacement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NORRATEC.Mvvm.Extensions
{
    public static class CollectionExtensions
    {
        public static int Count(this IEnumerable source)
        {
            // ICollection reports its count directly; any other sequence is enumerated in full to
            // count it.
            if (source is ICollection collection)
                return collection.Count;
            return Enumerable.Count(source.Cast<object>());
        }

        public static IEnumerable<IEnumerable<T>> BatchBy<T>(this IEnumerable<T> source, int batchSize)
        {
            // Iterator method, so nothing runs until the first batch is requested. Then the whole
            // source is copied once into a list.
            var currentList = source.ToList();
            // Example: 7 items with batchSize 3 give ranges starting at 0, 3 and 6 with lengths 3,
            // 3 and 1.
            for (int i =0; i< currentList.Count; i += batchSize)
            {
                yield return currentList.GetRange(i, Math.Min(batchSize, currentList.Count - i));
            }
        }
        public static void AddRange<T>(this ObservableCollection<T> source, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                // Items are added one at a time, so each Add raises its own CollectionChanged
                // event.
                source.Add(item);
            }
        }
        public static void Remove<T>(this ICollection<T> source, Func<T, bool> predicate)
        {
            // ToList takes a snapshot of the matches first, because removing from source while
            // enumerating it would invalidate the enumerator.
            foreach (var item in source.Where(predicate).ToList())
            {
                source.Remove(item);
            }
        }
    }
}
