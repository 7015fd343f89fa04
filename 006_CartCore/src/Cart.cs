/*
 * Keeps cart items in an in-memory list in insertion order, and its predicate-based lookup and
 * removal act only on the first match.
 */
using Cart.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cart.Core
{
    public class Cart<T> where T : class, ICartItem
    {
        public int Count
        {
            get
            {
                return _items.Count;
            }
        }
        private readonly List<T> _items = new List<T>();

        public void Add(T item)
        {
            _items.Add(item);
        }

        public void Add(IEnumerable<T> items)
        {
            _items.AddRange(items);
        }

        /// <summary>
        /// Returns the internal list itself, so enumeration sees later adds and removes, and
        /// changing the cart mid-enumeration throws.
        /// </summary>
        public IEnumerable<T> Get()
        {
            return _items;
        }

        /// <summary>
        /// Yields null when nothing matches, since T is a class.
        /// </summary>
        public T Get(Func<T, bool> predicate)
        {
            return _items.Find(new Predicate<T>(predicate));
        }
        public void Clear()
        {
            _items.Clear();
        }

        public void Remove(T item)
        {
            _items.Remove(item);
        }

        public bool Any()
        {
            return _items.Any();
        }
        public bool Any(Func<T, bool> predicate)
        {
            return _items.Any(predicate);
        }

        /// <summary>
        /// Removes only the first match, so any other matching items stay in the cart.
        /// </summary>
        public void Remove(Func<T, bool> predicate)
        {
            var item = Get(predicate);
            if (item != null)
            {
                Remove(item);
            }
        }
    }
}
