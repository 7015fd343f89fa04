/*
 * A generic list guarded by one private lock that reports every change through
 * INotifyCollectionChanged and INotifyPropertyChanged for data binding. Each mutator changes the
 * inner List under the lock and captures the index and items the event needs while still inside
 * it. It then hands an event args object to Notify. Notify raises Count (only when the size
 * changed), then the indexer, then the collection event, either queued to the main thread through
 * Xamarin.Essentials or directly on the caller's thread. Reads take the lock, and enumeration
 * walks an array copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Collections.Concurrent
{
    /// <summary>
    /// List guarded by a lock that tells bound views about each change. Enumeration walks a snapshot.
    /// Events are raised after the lock is left, on the main thread unless turned off at construction.
    /// </summary>
    public class ConcurrentObservableList<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Count and Item[] are the property names that bindings watch for a collection's size and
        /// indexer.
        /// </summary>
        private const string CountPropertyName = "Count";
        private const string IndexerPropertyName = "Item[]";

        private readonly object _syncRoot = new object();
        private readonly List<T> _items;
        private readonly bool _notifyOnMainThread;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public ConcurrentObservableList()
            : this(null, true)
        {
        }

        public ConcurrentObservableList(IEnumerable<T> items)
            : this(items, true)
        {
        }

        /// <param name="items">starting items; null for none</param>
        /// <param name="notifyOnMainThread">raise the change events on the main thread</param>
        public ConcurrentObservableList(IEnumerable<T> items, bool notifyOnMainThread)
        {
            // The starting items are copied, so later changes to the source sequence do not reach
            // this list.
            _items = items == null ? new List<T>() : new List<T>(items);
            _notifyOnMainThread = notifyOnMainThread;
        }

        public T this[int index]
        {
            get
            {
                lock (_syncRoot) return _items[index];
            }
            set
            {
                T oldItem;
                lock (_syncRoot)
                {
                    // The old item is read under the same lock as the write, so the Replace event
                    // names exactly the value that was overwritten.
                    oldItem = _items[index];
                    _items[index] = value;
                }

                // A replace keeps the size, so Count is not announced.
                Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, oldItem, index), false);
            }
        }

        public int Count
        {
            get
            {
                lock (_syncRoot) return _items.Count;
            }
        }

        public bool IsReadOnly => false;

        public void Add(T item)
        {
            int index;
            lock (_syncRoot)
            {
                // The index is taken under the lock before the add, so it is where this item
                // landed even if other threads add right after.
                index = _items.Count;
                _items.Add(item);
            }

            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
        }

        public void Insert(int index, T item)
        {
            lock (_syncRoot)
            {
                _items.Insert(index, item);
            }

            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
        }

        public bool Remove(T item)
        {
            int index;
            lock (_syncRoot)
            {
                index = _items.IndexOf(item);
                // Nothing was removed, so no event is raised.
                if (index < 0)
                    return false;

                _items.RemoveAt(index);
            }

            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index), true);
            return true;
        }

        public void RemoveAt(int index)
        {
            T item;
            lock (_syncRoot)
            {
                item = _items[index];
                _items.RemoveAt(index);
            }

            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index), true);
        }

        public void Clear()
        {
            lock (_syncRoot)
            {
                _items.Clear();
            }

            // Reset carries no items, so listeners must reread the whole list.
            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
        }

        /// <summary>
        /// Replaces all items in one step and raises a single reset.
        /// </summary>
        public void ReplaceWith(IEnumerable<T> items)
        {
            var newItems = items == null ? new List<T>() : new List<T>(items);

            lock (_syncRoot)
            {
                _items.Clear();
                _items.AddRange(newItems);
            }

            // One Reset replaces a remove and an add per item, so listeners reread only once.
            Notify(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
        }

        public bool Contains(T item)
        {
            lock (_syncRoot) return _items.Contains(item);
        }

        public int IndexOf(T item)
        {
            lock (_syncRoot) return _items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_syncRoot) _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            T[] snapshot;
            lock (_syncRoot)
            {
                snapshot = _items.ToArray();
            }

            return ((IEnumerable<T>)snapshot).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void Notify(NotifyCollectionChangedEventArgs args, bool countChanged)
        {
            void Raise()
            {
                if (countChanged)
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(CountPropertyName));
                }

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(IndexerPropertyName));
                CollectionChanged?.Invoke(this, args);
            }

            // When events are queued from another thread, handlers run later, and the list may
            // have changed further by then; the args describe the change as it was made.
            if (_notifyOnMainThread)
            {
                MainThread.BeginInvokeOnMainThread(Raise);
            }
            else
            {
                // With main-thread notification off, handlers run synchronously on the thread that
                // made the change, after it has released the lock.
                Raise();
            }
        }
    }
}
