/*
 * Holds the order in progress: the chosen location, order type, optional pickup time, and a cart
 * created and owned by this object. StartOrder sets all three selections together unless they
 * match the current ones, and Clear resets them and empties the cart. GetOnlineOrder turns the
 * current state into an OnlineOrderBusinessModel and reads Location and OrderType, so StartOrder
 * must come first. Disposing the order also disposes the cart.
 */
using System;
using System.Linq;
using NORRATEC.Extensions.BaseObjects;
using NORRATEC.Extensions;
using ApiService.DTO.OnlineOrder;
using ApiService.Common.Extensions;
using BusinessLogic.Core.Extensions;
using System.Reactive.Disposables;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Models
{
    public abstract class NorratecCurrentOrder<TLocation, TOrderType, TCart> : NotifyPropertyChanged, IDisposable
        where TLocation : LocationModelBase
        where TOrderType : NorratecOrderTypeModel
        where TCart : NorratecCart<NorratecCartItem>, new()
    {
        private readonly CompositeDisposable _disposable;

        private bool _isDisposed;

        private TLocation _location;

        private TOrderType _orderType;

        private TimeSpan? _selectedPickUpTime;

        public TCart Cart { get; }

        public TLocation Location
        {
            get => _location;
            private set => SetProperty(ref _location, value);
        }

        public TOrderType OrderType
        {
            get => _orderType;
            private set => SetProperty(ref _orderType, value);
        }

        public TimeSpan? SelectedPickUpTime
        {
            get => _selectedPickUpTime;
            private set => SetProperty(ref _selectedPickUpTime, value);
        }

        protected NorratecCurrentOrder()
        {
            _disposable = new CompositeDisposable();

            Cart = new TCart();

            // Registering the cart here means disposing the order disposes the cart and, through
            // it, the cart's items.
            _disposable.Add(Cart);
        }

        public virtual void StartOrder(TLocation location, TOrderType orderType, TimeSpan? selectedPickUpTime = null)
        {
            // An identical selection returns early, so no property-change notifications are
            // raised.
            if (IsOrderEqual(location, orderType, selectedPickUpTime)) return;

            Location = location;
            OrderType = orderType;
            SelectedPickUpTime = selectedPickUpTime;
        }

        public void Clear()
        {
            // The cart is emptied but not disposed, so the same Cart instance stays in use.
            Location = default;

            OrderType = default;

            SelectedPickUpTime = default;

            Cart.Clear();
        }

        protected bool IsOrderEqual(TLocation location, TOrderType orderType, TimeSpan? selectedPickUpTime = null)
        {
            // Static Equals is null-safe and uses each type's own equality.
            return Equals(location, Location) && Equals(orderType, OrderType) &&
                   selectedPickUpTime == SelectedPickUpTime;
        }

        public OnlineOrderBusinessModel GetOnlineOrder(string saleName, long? memberId, int minimumPickupTime, string promoCode = null)
        {
            // With no selected time, the pickup is now plus minimumPickupTime minutes: at 12:00
            // with 15, that is 12:15. A selected time is treated as an offset from today's
            // midnight, so 13:30 gives today at 13:30.
            var pickUpDate = SelectedPickUpTime == null
                ? DateTime.Now.AddMinutes(minimumPickupTime).ToApiDateTime()
                : DateTime.Today.Add(SelectedPickUpTime.Value).ToApiDateTime();

            var onlineOrder = new OnlineOrderBusinessModel
                {
                    SaleName = saleName,
                    MemberId = memberId,
                    PickupLocation = Location.LocationNo,
                    OrderTypeId = OrderType.Id,
                    OrderedDate = DateTime.Now.ToApiDateTime()
                }
                .FillOrderItems(Cart.Items.OfType<NorratecProduct>().ToOnlineOrderItemModels())
                .FillPickUpDate(pickUpDate)
                .FillMenuFlowActivations(Cart.Items.OfType<NorratecMenuFlow>().ToMenuFlowActivations());

            // The promo code is applied last, to the fully filled order.
            return onlineOrder.FillPromoCodeRedemption(promoCode);
        }

        protected void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing)
            {
                // Disposes the cart registered in the constructor.
                _disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
