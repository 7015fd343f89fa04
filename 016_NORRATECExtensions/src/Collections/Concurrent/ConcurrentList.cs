/*
 * A generic list in which every member takes one private lock around an inner List, so each single
 * call is atomic. ReplaceWith swaps all contents at once, and AsReadOnly and enumeration return
 * array copies taken under the lock. A sequence of calls is not atomic: a Count check followed by
 * the indexer can meet a list that another thread has shortened in between.
 */
using System.Collections;
using System.Collections.Generic;

namespace NORRATEC.Extensions.Collections.Concurrent
{
    /// <summary>
    /// List guarded by a lock; enumeration walks a snapshot, so the list may change meanwhile.
    /// </summary>
    public class ConcurrentList<T> : IList<T>, IReadOnlyList<T>
    {
        /// <summary>
        /// The single lock for _items; no member touches _items without it.
        /// </summary>
        private readonly object _syncRoot = new object();
        private readonly List<T> _items = new List<T>();

        public T this[int index]
        {
            get { lock (_syncRoot) return _items[index]; }
            set { lock (_syncRoot) _items[index] = value; }
        }

        public int Count
        {
            get { lock (_syncRoot) return _items.Count; }
        }

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            lock (_syncRoot) _items.Add(item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            lock (_syncRoot) _items.AddRange(items);
        }

        /// <summary>
        /// Replaces all items in one step.
        /// </summary>
        public void ReplaceWith(IEnumerable<T> items)
        {
            // The source is copied before the lock is taken, so a slow or failing source never
            // holds the lock. Readers see either the old items or the new ones, never an empty
            // list in between.
            var newItems = new List<T>(items);

            lock (_syncRoot)
            {
                _items.Clear();
                _items.AddRange(newItems);
            }
        }

        /// <summary>
        /// Snapshot of the current items.
        /// </summary>
        public IReadOnlyList<T> AsReadOnly()
        {
            lock (_syncRoot) return _items.ToArray();
        }

        public void Clear()
        {
            lock (_syncRoot) _items.Clear();
        }

        public bool Contains(T item)
        {
            lock (_syncRoot) return _items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_syncRoot) _items.CopyTo(array, arrayIndex);
        }

        public int IndexOf(T item)
        {
            lock (_syncRoot) return _items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            lock (_syncRoot) _items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            lock (_syncRoot) return _items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            lock (_syncRoot) _items.RemoveAt(index);
        }

        /// <summary>
        /// Enumerates a copy, so changes made during the loop neither show up nor throw.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => AsReadOnly().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
