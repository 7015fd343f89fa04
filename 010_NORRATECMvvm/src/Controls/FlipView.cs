/*
 * Shows one of two views stacked in a single grid cell and turns between them with a Y-axis flip
 * whenever IsFlipped changes. When assigned, the back view is parked at 90 degrees, or on Android
 * at 89 degrees and fully transparent. Each flip can scale the whole control down first. It then
 * rotates the visible side away over half of FlipAnimationLength and the other side in over the
 * other half, then scales back to 1. IsAnimationRunning keeps flips from overlapping and is
 * cleared by the flip methods themselves.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class FlipView : ContentView
    {
        public static readonly BindableProperty FrontViewProperty =
            BindableProperty.Create(
                nameof(FrontView),
                typeof(View),
                typeof(FlipView),
                null,
                BindingMode.Default,
                null,
                FrontViewPropertyChanged);

        public static readonly BindableProperty BackViewProperty =
            BindableProperty.Create(
                nameof(BackView),
                typeof(View),
                typeof(FlipView),
                null,
                BindingMode.Default,
                null,
                BackViewPropertyChanged);

        public static readonly BindableProperty IsFlippedProperty =
            BindableProperty.Create(
                nameof(IsFlipped),
                typeof(bool),
                typeof(FlipView),
                false,
                BindingMode.TwoWay,
                null,
                IsFlippedPropertyChanged);

        /// <summary>
        /// Set true by IsFlippedPropertyChanged before a flip and false by the flip method at its
        /// end; while true, IsFlipped changes start no animation.
        /// </summary>
        public static readonly BindableProperty IsAnimationRunningProperty =
            BindableProperty.Create(
                nameof(IsAnimationRunning),
                typeof(bool),
                typeof(FlipView),
                false,
                BindingMode.TwoWay);

        private readonly Grid _contentGrid;
        /// <summary>
        /// Used when FlipAnimationLength is 0: 200 ms per half turn. With a ScaleAnimation set, a
        /// default flip takes 100 + 200 + 200 + 100 = 600 ms.
        /// </summary>
        private const uint DefaultFlipAnimationLength = 400;
        private const uint DefaultScaleAnimationLength = 100;
        /// <summary>
        /// The incoming side starts here and turns to DefaultBackViewRotateYTo; the outgoing side
        /// starts at 360 and turns to 270, a 90-degree turn.
        /// </summary>
        private const int DefaultBackViewRotationY = 90;
        private const int DefaultBackViewRotateYTo = 0;
        private const int DefaultFrontViewRotationY = 360;
        private const int DefaultFrontViewRotateYTo = 270;

        public EventHandler BackToFrontFlipped;
        private double _scaleAnimation;
        private uint _flipAnimationLength;
        private uint _scaleAnimationLength;

        public View FrontView
        {
            get => (View)GetValue(FrontViewProperty);
            set => SetValue(FrontViewProperty, value);
        }

        public View BackView
        {
            get => (View)GetValue(BackViewProperty);
            set => SetValue(BackViewProperty, value);
        }

        public bool IsAnimationRunning
        {
            get => (bool)GetValue(IsAnimationRunningProperty);
            set => SetValue(IsAnimationRunningProperty, value);
        }

        public bool IsFlipped
        {
            get => (bool)GetValue(IsFlippedProperty);
            set => SetValue(IsFlippedProperty, value);
        }

        /// <summary>
        /// Target scale during a flip, e.g. 0.9 to shrink slightly; 0 or below skips both scale
        /// steps.
        /// </summary>
        public double ScaleAnimation
        {
            get => _scaleAnimation;
            set
            {
                _scaleAnimation = value;
                OnPropertyChanged(nameof(ScaleAnimation));
            }
        }

        public uint FlipAnimationLength
        {
            get
            {
                // A uint is never below 0, so this only catches 0, the unset value.
                if (_flipAnimationLength <= 0)
                {
                    return DefaultFlipAnimationLength;
                }

                return _flipAnimationLength;
            }
            set
            {
                _flipAnimationLength = value;
                OnPropertyChanged(nameof(FlipAnimationLength));
            }
        }

        public uint ScaleAnimationLength
        {
            get
            {
                if (_scaleAnimationLength <= 0)
                {
                    return DefaultScaleAnimationLength;
                }

                return _scaleAnimationLength;
            }
            set
            {
                _scaleAnimationLength = value;
                OnPropertyChanged(nameof(ScaleAnimationLength));
            }
        }

        public FlipView()
        {
            // Front and back are added as children of this Grid, which has no rows or columns, so
            // they overlap in the same cell.
            _contentGrid = new Grid();
            Content = _contentGrid;
        }

        private static void FrontViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null value leaves the grid unchanged; another view takes the old one's place.
            if (newValue != null)
            {
                var control = (FlipView)bindable;
                if (oldValue is View oldView)
                {
                    control._contentGrid.Children.Remove(oldView);
                }
                control._contentGrid.Children.Add(control.FrontView);
            }
        }

        private static void BackViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The new back view gets the same starting pose the flips use, so it starts out of
            // view.
            if (newValue != null)
            {
                var control = (FlipView)bindable;
                if (oldValue is View oldView)
                {
                    control._contentGrid.Children.Remove(oldView);
                }

                if (Device.RuntimePlatform == Device.Android)
                {
                    control.BackView.Opacity = 0;
                    control.BackView.RotationY = 89;
                }
                else
                {
                    control.BackView.RotationY = DefaultBackViewRotationY;
                }

                control._contentGrid.Children.Add(control.BackView);
            }
        }

        private static async void IsFlippedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (FlipView)bindable;

            // A change arriving while a flip runs starts no animation then; once the flip ends, the
            // side the property holds by then is flipped to.
            if (!control.IsAnimationRunning)
            {
                control.IsAnimationRunning = true;
                if ((bool)newValue)
                {
                    await control.FlipFromFrontToBackAsync();
                }
                else
                {
                    await control.FlipFromBackToFrontAsync();
                }

                // IsAnimationRunning is already false here because the flip method cleared it, so
                // the recursive call runs. For example, setting true and then false mid-flip turns
                // back to the front once the first flip ends.
                if (control.IsFlipped != (bool)newValue)
                {
                    IsFlippedPropertyChanged(bindable, newValue, control.IsFlipped);
                }
            }
        }

        /// <summary>
        /// FrontView and BackView must both be set; both are dereferenced without a null check.
        /// </summary>
        private async Task FlipFromFrontToBackAsync()
        {
            // Stops animations running on the control itself, such as a scale, before the poses
            // are reset.
            this.CancelAnimations();

            // Poses are reset before animating so every flip starts from the same angles, whatever
            // a previous flip left behind.
            FrontView.RotationY = DefaultFrontViewRotationY;

            if (Device.RuntimePlatform == Device.Android)
            {
                BackView.RotationY = 89;
            }
            else
            {
                BackView.RotationY = DefaultBackViewRotationY;
            }

            if (ScaleAnimation > 0)
            {
                await this.ScaleTo(ScaleAnimation, ScaleAnimationLength);
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android the front stops at 271, one degree short of 270. The sides are then
                // swapped by opacity, matching the back view that was made transparent at 89
                // degrees.
                await FrontView.RotateYTo(DefaultFrontViewRotateYTo + 1, FlipAnimationLength / 2, Easing.CubicIn);
                FrontView.Opacity = 0;
                BackView.Opacity = 1;
            }
            else
            {
                await FrontView.RotateYTo(DefaultFrontViewRotateYTo, FlipAnimationLength / 2, Easing.CubicIn);
            }

            // Second half: the back turns from 90 (89 on Android) to 0.
            await BackView.RotateYTo(
                DefaultBackViewRotateYTo,
                FlipAnimationLength / 2,
                Easing.CubicOut);

            if (ScaleAnimation > 0)
            {
                await this.ScaleTo(1, ScaleAnimationLength);
            }

            IsAnimationRunning = false;
        }

        private async Task FlipFromBackToFrontAsync()
        {
            this.CancelAnimations();

            // Mirror of the front-to-back flip with the roles swapped: the back starts at 360 and
            // turns away, and the front starts at 90 (89 on Android) and turns in.
            BackView.RotationY = DefaultFrontViewRotationY;

            if (Device.RuntimePlatform == Device.Android)
            {
                FrontView.RotationY = 89;
            }
            else
            {
                FrontView.RotationY = DefaultBackViewRotationY;
            }

            if (ScaleAnimation > 0)
            {
                await this.ScaleTo(ScaleAnimation, ScaleAnimationLength);
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                await BackView.RotateYTo(DefaultFrontViewRotateYTo - 1, FlipAnimationLength / 2, Easing.CubicIn);
                BackView.Opacity = 0;
                FrontView.Opacity = 1;
            }
            else
            {
                await BackView.RotateYTo(DefaultFrontViewRotateYTo, FlipAnimationLength / 2, Easing.CubicIn);
            }

            // The front turns to 1 degree here on every platform, not 0 as the back does in the
            // other direction.
            await FrontView.RotateYTo(
                DefaultBackViewRotateYTo + 1,
                FlipAnimationLength / 2,
                Easing.CubicOut);

            if (ScaleAnimation > 0)
            {
                await this.ScaleTo(1, ScaleAnimationLength);
            }

            IsAnimationRunning = false;
            // Raised after IsAnimationRunning is cleared, so a handler may set IsFlipped again and
            // start a new flip; the front-to-back flip raises no such event.
            BackToFrontFlipped?.Invoke(this, new EventArgs());
        }
    }
}
