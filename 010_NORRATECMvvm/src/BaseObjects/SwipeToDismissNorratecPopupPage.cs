/*
 * Turns a popup page into one that, on iOS, the user can drag off toward one edge to dismiss. A
 * single-finger pan moves Content with the finger, records how far it has travelled as
 * SwipePercentage, and fades the page background in step. On release, a swipe below
 * PercentageToDismiss plays the opening animation again to bring the popup back, and any larger
 * swipe closes it through the view model in BindingContext. The chosen side is stored only in the
 * CustomMoveAnimation's positions, so the same setting controls which edge the popup slides in
 * from, slides out to and is swiped toward.
 */
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.Implementations;
using NORRATEC.Mvvm.Interfaces.Abstractions;
using System;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
    /// <summary>
    /// Represents base type for swipe to dismiss NORRATEC popup pages.
    /// </summary>
    /// <typeparam name="T">Optional result that is returned when popup is closed.</typeparam>
    public abstract class SwipeToDismissNorratecPopupPage<T> : NorratecPopupPageBase<T>
    {
        #region Private Members

        /// <summary>
        /// Created only on iOS and null on other platforms, which is why every use of it sits
        /// behind the same platform check.
        /// </summary>
        private readonly PanGestureRecognizer _swipeToDismissPanGestureRecognizer;
        /// <summary>
        /// Holds the durations, easings and positions behind the public properties, and supplies
        /// OriginalPopupBackgroundColor, which the pan handler fades from.
        /// </summary>
        private readonly CustomMoveAnimation _customMoveAnimation;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets popup side from which swipe to dismiss will start.
        /// </summary>
        public SwipeToDismissPopupSide SwipeToDismissPopupSide
        {
            // No separate field backs this property: the getter maps PositionOut back to a side,
            // and the setter writes both PositionIn and PositionOut.
            get => GetSwipeToDismissPopupSide();
            set => SetSwipeToDismissPopupSide(value);
        }

        /// <summary>
        /// Gets or sets duration of opening animation.
        /// </summary>
        public uint DurationIn
        {
            // The same instance is assigned to Animation in the constructor, so values set here
            // change the animation the page actually plays.
            get => _customMoveAnimation.DurationIn;
            set => _customMoveAnimation.DurationIn = value;
        }

        /// <summary>
        /// Gets or sets duration of closing animation.
        /// </summary>
        public uint DurationOut
        {
            get => _customMoveAnimation.DurationOut;
            set => _customMoveAnimation.DurationOut = value;
        }

        /// <summary>
        /// Gets or sets <see cref="Easing"/> to use when popup opens.
        /// </summary>
        public Easing EasingIn
        {
            get => _customMoveAnimation.EasingIn;
            set => _customMoveAnimation.EasingIn = value;
        }

        /// <summary>
        /// Gets or sets <see cref="Easing"/> to use when popup closes.
        /// </summary>
        public Easing EasingOut
        {
            get => _customMoveAnimation.EasingOut;
            set => _customMoveAnimation.EasingOut = value;
        }

        /// <summary>
        /// Gets or sets percentage of swipe needed to dismiss popup.
        /// </summary>
        public uint PercentageToDismiss { get; set; } = 20;

        /// <summary>
        /// Gets current percentage of swipe.
        /// </summary>
        public double SwipePercentage { get; private set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SwipeToDismissNorratecPopupPage{T}"/> class.
        /// </summary>
        protected SwipeToDismissNorratecPopupPage()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // One touch point restricts the recognizer to single-finger pans.
                _swipeToDismissPanGestureRecognizer = new PanGestureRecognizer { TouchPoints = 1 };
                // The handler is attached once here, while the recognizer itself joins and leaves
                // Content's gesture list with each appearance.
                _swipeToDismissPanGestureRecognizer.PanUpdated += OnSwipeToDismissPanGestureRecognizerPanUpdated;
            }

            _customMoveAnimation = new CustomMoveAnimation
            {
                EasingIn = Easing.CubicOut,
                EasingOut = Easing.CubicInOut
            };
            // Animation and _customMoveAnimation are the same object, so later changes through the
            // forwarding properties take effect without reassigning it.
            Animation = _customMoveAnimation;
        }

        #endregion

        #region Private and protected methods

        /// <inheritdoc />
        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Content must already be set when the page appears. Adding here and removing in
                // OnDisappearing keeps the recognizer on Content only while the page is shown, and
                // no more than once.
                Content.GestureRecognizers.Add(_swipeToDismissPanGestureRecognizer);
            }

            base.OnAppearing();
        }

        /// <inheritdoc />
        protected override void OnDisappearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Content.GestureRecognizers.Remove(_swipeToDismissPanGestureRecognizer);
            }

            base.OnDisappearing();
        }

        #endregion

        #region Event Handlers

        private async void OnSwipeToDismissPanGestureRecognizerPanUpdated(object sender, PanUpdatedEventArgs args)
        {
            // While the pan is running, TotalX and TotalY are offsets from where the gesture
            // started, and each branch below only counts movement toward the configured side.
            if (args.StatusType == GestureStatus.Running)
            {
                switch (SwipeToDismissPopupSide)
                {
                    case SwipeToDismissPopupSide.FromBottom:
                    {
                        // Limit gesture recognizer on Y axis
                        if (args.TotalY > 0)
                        {
                            // Downward drags count. For example, TotalY 150 on a Content height of
                            // 600 gives 25, which is above the default threshold of 20.
                            SwipePercentage = (args.TotalY / Content.Height) * 100;
                            Content.TranslationY = args.TotalY;
                        }
                        else
                        {
                            // A drag in the opposite direction resets both values to 0, so the
                            // content never moves past its resting position.
                            SwipePercentage = 0;
                            Content.TranslationY = 0;
                        }

                        break;
                    }

                    case SwipeToDismissPopupSide.FromTop:
                    {
                        // Limit gesture recognizer on Y axis
                        if (args.TotalY < 0)
                        {
                            // Upward drags give a negative TotalY, and Math.Abs makes the
                            // percentage positive. For example, -120 of 600 gives 20.
                            SwipePercentage = Math.Abs((args.TotalY / Content.Height) * 100);
                            Content.TranslationY = args.TotalY;
                        }
                        else
                        {
                            SwipePercentage = 0;
                            Content.TranslationY = 0;
                        }

                        break;
                    }
                    case SwipeToDismissPopupSide.FromLeft:
                    {
                        // Limit gesture recognizer on X axis
                        if (args.TotalX < 0)
                        {
                            // Leftward drags count, measured against Content.Width rather than
                            // height.
                            SwipePercentage = Math.Abs((args.TotalX / Content.Width) * 100);
                            Content.TranslationX = args.TotalX;
                        }
                        else
                        {
                            SwipePercentage = 0;
                            Content.TranslationX = 0;
                        }

                        break;
                    }
                    case SwipeToDismissPopupSide.FromRight:
                    {
                        // Limit gesture recognizer on X axis
                        if (args.TotalX > 0)
                        {
                            // Rightward drags count. For example, 90 of a width of 300 gives 30.
                            SwipePercentage = (args.TotalX / Content.Width) * 100;
                            Content.TranslationX = args.TotalX;
                        }
                        else
                        {
                            SwipePercentage = 0;
                            Content.TranslationX = 0;
                        }

                        break;
                    }
                    default:
                        // Only an enum value outside the four defined sides reaches this branch.
                        throw new ArgumentOutOfRangeException(nameof(SwipeToDismissPopupSide), $"{SwipeToDismissPopupSide} is not supported.");
                }

                // Change background color alpha channel by percentage of swipe
                BackgroundColor = new Color(
                    _customMoveAnimation.OriginalPopupBackgroundColor.R,
                    _customMoveAnimation.OriginalPopupBackgroundColor.G,
                    _customMoveAnimation.OriginalPopupBackgroundColor.B,
                    _customMoveAnimation.OriginalPopupBackgroundColor.A * (1 - (SwipePercentage / 100)));
            }

            // SwipePercentage still holds the last value computed while the pan was running, so
            // both a completed and a cancelled gesture are judged by how far the content had
            // moved.
            if (args.StatusType == GestureStatus.Canceled || args.StatusType == GestureStatus.Completed)
            {
                // The comparison is strict. With the default of 20, a swipe of 19.9 snaps back,
                // while exactly 20 closes the popup.
                if (SwipePercentage < PercentageToDismiss)
                {
                    // Runs the animation's opening step on Content, bringing it back from its
                    // dragged position instead of closing.
                    await _customMoveAnimation.Appearing(Content, this);
                }
                else
                {
                    // Closing is handed to the view model rather than done by the page.
                    ClosePopup();
                }
            }
        }


        #endregion

        #region Private methods

        private void ClosePopup()
        {
            // The non-generic interface is tested first, so a binding context implementing both
            // interfaces takes that branch.
            switch (BindingContext)
            {
                case INorratecPopupViewModel vm:
   
                    vm.ClosePopup();
                    break;
                case INorratecPopupViewModel<T> vmG:
              
                    // The generic view model is closed with default(T) as its result, which is
                    // null when T is a reference type.
                    vmG.ClosePopup.Invoke(default);
                    break;
                default:
                    // Any other binding context, including null, ends in this exception.
                    throw new ArgumentNullException(nameof(BindingContext), $"ViewModel should implement INorratecPopupViewModel interface");
            }
        }

        private SwipeToDismissPopupSide GetSwipeToDismissPopupSide()
        {
            // Only PositionOut is read. Because the setter always writes the same side to both
            // positions, this matches PositionIn unless the animation is changed elsewhere.
            switch (_customMoveAnimation.PositionOut)
            {
                case MoveAnimationOptions.Left:
                    return SwipeToDismissPopupSide.FromLeft;
                case MoveAnimationOptions.Right:
                    return SwipeToDismissPopupSide.FromRight;
                case MoveAnimationOptions.Top:
                    return SwipeToDismissPopupSide.FromTop;
                case MoveAnimationOptions.Bottom:
                    return SwipeToDismissPopupSide.FromBottom;
                default:
                    // Any position with no matching swipe side throws here. The exception escapes
                    // the property getter and also the pan handler, which reads the side on each
                    // running update.
                    throw new ArgumentOutOfRangeException(nameof(_customMoveAnimation.PositionOut), $"{_customMoveAnimation.PositionOut} is not supported.");
            }
        }

        private void SetSwipeToDismissPopupSide(SwipeToDismissPopupSide swipeToDismissPopupSide)
        {
            switch (swipeToDismissPopupSide)
            {
                case SwipeToDismissPopupSide.FromBottom:
                    // Setting both positions together makes the popup enter from and leave toward
                    // the edge it is swiped to.
                    _customMoveAnimation.PositionIn = MoveAnimationOptions.Bottom;
                    _customMoveAnimation.PositionOut = MoveAnimationOptions.Bottom;
                    break;
                case SwipeToDismissPopupSide.FromTop:
                    _customMoveAnimation.PositionIn = MoveAnimationOptions.Top;
                    _customMoveAnimation.PositionOut = MoveAnimationOptions.Top;
                    break;
                case SwipeToDismissPopupSide.FromLeft:
                    _customMoveAnimation.PositionIn = MoveAnimationOptions.Left;
                    _customMoveAnimation.PositionOut = MoveAnimationOptions.Left;
                    break;
                case SwipeToDismissPopupSide.FromRight:
                    _customMoveAnimation.PositionIn = MoveAnimationOptions.Right;
                    _customMoveAnimation.PositionOut = MoveAnimationOptions.Right;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(swipeToDismissPopupSide), $"{swipeToDismissPopupSide} is not supported.");
            }
        }

        #endregion
    }

    /// <summary>
    /// Represents base type for swipe to dismiss NORRATEC popup pages.
    /// </summary>
    public abstract class SwipeToDismissNorratecPopupPage : SwipeToDismissNorratecPopupPage<object>
    {
    }
}
