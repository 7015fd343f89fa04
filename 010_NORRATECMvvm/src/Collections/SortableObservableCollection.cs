using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NORRATEC.Mvvm.Collections
{
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public void SortBy<TKey>(Func<T, TKey> selector)
        {
            var sortedItems = this.Items.OrderBy(selector);
            ApplySort(sortedItems);
        }

        public void SortBy<TKey>(Func<T, TKey> selector, IComparer<TKey> comparer)
        {
            var sortedItems = this.Items.OrderBy(selector, comparer);
            ApplySort(sortedItems);
        }

        public void SortByDescending<TKey>(Func<T, TKey> selector)
        {
            var sortedItems = this.Items.OrderByDescending(selector);
            ApplySort(sortedItems);
        }

        private void ApplySort(IEnumerable<T> sortedItems)
        {
            // Snapshot taken before any Move, so the target order stays fixed while Items shifts.
            var sortedItemsList = sortedItems.ToList();

            for (var i = 0; i < sortedItemsList.Count; i++)
            {
                // Puts the i-th sorted item at index i, working front to back, taking it from behind
                // the items already placed so an equal one among them is not moved. For example,
                // [c,a,b] becomes [a,c,b], then [a,b,c]. This raises Move events, not a Reset.
                this.Move(this.Items.ToList().IndexOf(sortedItemsList[i], i), i);
            }
        }
    }
}
