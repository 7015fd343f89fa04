/*
 * Generic cart that holds items in a concurrent observable list and raises change notifications
 * for Items, TotalPrice and TotalCount after each mutation. Add subscribes to each item's Quantity
 * changes, so a quantity edit made later also refreshes both totals. Remove, Clear and Dispose run
 * BeforeRemoveItemAction for each item, which ends that subscription and disposes the item if it
 * implements IDisposable. Items taken out of the cart are therefore unusable afterwards.
 */
using System;
using System.Linq;
using NORRATEC.Extensions;
using NORRATEC.Extensions.BaseObjects;
using NORRATEC.Extensions.Collections.Concurrent;

namespace BusinessLogic.Core.Models
{
    public class NorratecCart<TCartItem> : NotifyPropertyChanged, IDisposable
        where TCartItem : NorratecCartItem
    {
        /// <summary>
        /// Maps each tracked item to its Quantity subscription, so the subscription can be disposed
        /// when the item leaves the cart.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<TCartItem, IDisposable> _cartItemsDisposables;

        private bool _isDisposed;

        public ConcurrentObservableList<TCartItem> Items { get; }

        /// <summary>
        ///     Total value of all items
        /// </summary>
        public decimal TotalPrice => Items.Sum(item => item.TotalPrice * item.Quantity);

        /// <summary>
        /// Sum of quantities. An empty cart gives 0.
        /// </summary>
        public int TotalCount => Items.Sum(item => item.Quantity);

        public NorratecCart()
        {
            _cartItemsDisposables = new System.Collections.Generic.Dictionary<TCartItem, IDisposable>();

            Items = new ConcurrentObservableList<TCartItem>();
        }

        public virtual void Add(TCartItem item, int? index = null)
        {
            // A null item is ignored and raises no notification.
            if (item == null) return;

            // A quantity of zero or less is forced to 1. This happens before the subscription
            // exists, so the change raises no cart total notification of its own.
            if (item.Quantity <= 0)
            {
                item.Quantity = 1;
            }

            // Subscribes before the item enters the list, so no quantity change on a listed item
            // goes unobserved.
            SubscribeItemObservables(item);

            if (index.HasValue)
            {
                // With an index the item is inserted at that position. ReplaceItemWith uses this
                // to keep the replaced item's slot.
                Items.Insert(index.Value, item);
            }
            else
            {
                Items.Add(item);
            }

            SendCartPropertiesChanged();
        }

        public virtual void Remove(TCartItem item)
        {
            if (item == null) return;

            // Ends the subscription and disposes the item before it leaves the list.
            BeforeRemoveItemAction(item);

            Items.Remove(item);

            SendCartPropertiesChanged();
        }

        public virtual void ReplaceItemWith(TCartItem itemToReplace, TCartItem newItem)
        {
            if (itemToReplace == null || newItem == null) return;

            // get index of itemToReplace
            var index = Items.IndexOf(itemToReplace);

            // If the item to replace is not in the cart, nothing changes. For example, replacing
            // the item at index 2 removes it, and the new item is then inserted at index 2.
            if (index < 0) return;

            // remove existing item
            Remove(itemToReplace);

            // add new item to same index
            Add(newItem, index);
        }

        public virtual void Clear()
        {
            // An empty cart returns early and raises no notifications.
            if (!Items.Any()) return;

            foreach (var item in Items)
            {
                BeforeRemoveItemAction(item);
            }

            Items.Clear();

            SendCartPropertiesChanged();
        }

        private void SubscribeItemObservables(TCartItem item)
        {
            // An item that is already tracked is not subscribed a second time.
            if (_cartItemsDisposables.ContainsKey(item)) return;

            // Each Quantity change on the item raises TotalPrice and TotalCount on the cart.
            var disposable = item.GetPropertyChangedObservable(nameof(NorratecCartItem.Quantity))
                .Subscribe(_ =>
                {
                    OnPropertyChanged(nameof(TotalPrice));
                    OnPropertyChanged(nameof(TotalCount));
                });

            _cartItemsDisposables.Add(item, disposable);
        }

        private void BeforeRemoveItemAction(TCartItem item)
        {
            // Items without a subscription are still disposed below if they are disposable.
            if (_cartItemsDisposables.TryGetValue(item, out var disposable))
            {
                // Dispose observables for item
                disposable.Dispose();
                _cartItemsDisposables.Remove(item);
            }

            // Check if item is disposable and dispose of it
            if (item is IDisposable disposableItem)
            {
                disposableItem.Dispose();
            }
        }

        private void SendCartPropertiesChanged()
        {
            OnPropertyChanged(nameof(Items));
            OnPropertyChanged(nameof(TotalPrice));
            OnPropertyChanged(nameof(TotalCount));
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first one.
            if (_isDisposed)
                return;

            if (disposing)
            {
                if (Items.Any())
                {
                    foreach (var item in Items)
                    {
                        BeforeRemoveItemAction(item);
                    }

                    // BeforeRemoveItemAction has already removed each entry, and this also drops
                    // any leftover entries.
                    _cartItemsDisposables.Clear();

                    Items.Clear();
                }
            }

            _isDisposed = true;
        }

        /// <summary>
        ///     Dispose all cart items. Items that also implement <see cref="IDisposable" /> will also be disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
