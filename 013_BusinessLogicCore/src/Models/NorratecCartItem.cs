/*
 * Abstract cart item whose Quantity, TotalPrice and IsFavorite raise change notifications. Setting
 * Quantity passes RecalculateTotalPrice to SetProperty as a callback, and that refreshes
 * TotalPrice from the subclass's GetTotalPrice. TotalPrice stays 0 until Quantity is set or
 * RecalculateTotalPrice is called.
 */
using BusinessLogic.Core.Interfaces;
using NORRATEC.Extensions.BaseObjects;
using NorratecCartItemType = Cart.Interfaces.NorratecCartItemType;

namespace BusinessLogic.Core.Models
{
    public abstract class NorratecCartItem : NotifyPropertyChanged, INorratecCartItem
    {
        private decimal _totalPrice;

        private bool _isFavorite;

        private int _quantity;

        public NorratecCartItemType Type { get; }

        public string Name { get; }

        public string Description { get; }

        public decimal TotalPrice
        {
            get => _totalPrice;
            // Private setter, so TotalPrice changes only through RecalculateTotalPrice.
            private set => SetProperty(ref _totalPrice, value);
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            protected set => SetProperty(ref _isFavorite, value);
        }

        public int Quantity
        {
            get => _quantity;
            set => SetProperty(ref _quantity, value, RecalculateTotalPrice);
        }

        protected NorratecCartItem(NorratecCartItemType type, string name, string description)
        {
            Type = type;
            Name = name;
            Description = description;
        }

        /// <summary>
        /// Public, so callers can refresh the price after other changes that GetTotalPrice depends
        /// on.
        /// </summary>
        public void RecalculateTotalPrice()
        {
            TotalPrice = GetTotalPrice();
        }

        protected abstract decimal GetTotalPrice();
    }
}
