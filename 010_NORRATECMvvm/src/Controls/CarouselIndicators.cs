/*
 * Draws one button per item of ItemsSource in a horizontal row and styles each as Selected,
 * Unselected or, when ShowAlreadyVisitedState is on, AlreadyVisited. Each button stores its state
 * name in ClassId, and Init reads those names back to decide which buttons to replace when
 * Position changes. Setting ItemsSource clears the row and rebuilds it at index 0. Changing any
 * color clears the row and rebuilds it at the current Position. Tapping a button writes its index
 * to Position, which re-enters Init through the property-changing callback, so taps, bindings and
 * code all follow the same path.
 */
using System;
using System.Collections;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace NORRATEC.Mvvm.Controls
{
    /// <summary>
    /// A custom version of carousel that provide states, selected, unselected and already visited
    /// </summary>
    public class CarouselIndicators : Grid
    {
        /// <summary>
        /// The grid's only child; its children are the indicator buttons, and a button's index here
        /// is the item index that Init compares with the position.
        /// </summary>
        private readonly StackLayout _indicators;

        public CarouselIndicators()
        {
            _indicators = new StackLayout { Orientation = StackOrientation.Horizontal };
            Children.Add(_indicators);
        }

        #region colors
        /// <summary>
        /// Every color property defaults to Transparent and calls ColorChanged, so any color change
        /// discards all buttons and rebuilds them with the new colors.
        /// </summary>
        public static BindableProperty SelectedBorderColorProperty =
            BindableProperty.CreateAttached("SelectedBorderColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);

        public static BindableProperty SelectedBackgroundColorProperty =
            BindableProperty.CreateAttached("SelectedBackgroundColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);

        public static BindableProperty UnselectedBorderColorProperty =
            BindableProperty.CreateAttached("UnselectedBorderColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);

        public static BindableProperty UnselectedBackgroundColorProperty =
            BindableProperty.CreateAttached("UnselectedBackgroundColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);

        public static BindableProperty AlreadyVisitedBackgroundColorProperty =
            BindableProperty.CreateAttached("AlreadyVisitedBackgroundColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);
        public static BindableProperty AlreadyVisitedBorderColorProperty =
            BindableProperty.CreateAttached("AlreadyVisitedBorderColor", typeof(Color), typeof(CarouselIndicators),
                Color.Transparent, BindingMode.OneWay, null, ColorChanged);
        #region setters getters
        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public Color SelectedBorderColor
        {
            get => (Color)GetValue(SelectedBorderColorProperty);
            set => SetValue(SelectedBorderColorProperty, value);
        }

        /// <summary>
        /// These are plain properties, not bindable ones: they default to 0 and are copied as they
        /// are to Button.Opacity, and a later change only shows on buttons built after it.
        /// </summary>
        public double UnselectedIndicatorOpacity { get; set; }

        public double SelectedIndicatorOpacity { get; set; }

        public double AlreadyVisitedIndicatorOpacity { get; set; }

        public Color SelectedBackgroundColor
        {
            get => (Color)GetValue(SelectedBackgroundColorProperty);
            set => SetValue(SelectedBackgroundColorProperty, value);
        }

        public Color UnselectedBorderColor
        {
            get => (Color)GetValue(UnselectedBorderColorProperty);
            set => SetValue(UnselectedBorderColorProperty, value);
        }

        public Color UnselectedBackgroundColor
        {
            get => (Color)GetValue(UnselectedBackgroundColorProperty);
            set => SetValue(UnselectedBackgroundColorProperty, value);
        }

        public Color AlreadyVisitedBackgroundColor
        {
            get => (Color)GetValue(AlreadyVisitedBackgroundColorProperty);
            set => SetValue(AlreadyVisitedBackgroundColorProperty, value);
        }

        public Color AlreadyVisitedBorderColor
        {
            get => (Color)GetValue(AlreadyVisitedBorderColorProperty);
            set => SetValue(AlreadyVisitedBorderColorProperty, value);
        }

        #endregion
        #endregion

        #region constants
        /// <summary>
        /// Registered as a property-changing callback, so PositionChanging runs before the new
        /// value is stored; that is why it passes newValue to Init instead of reading Position.
        /// </summary>
        public static readonly BindableProperty PositionProperty =
            BindableProperty.CreateAttached("Position", typeof(int), typeof(CarouselIndicators), 0,  BindingMode.TwoWay, null, null, PositionChanging);

        /// <summary>
        /// Any new list, null or empty included, resets the row to item 0; adding or removing items
        /// in the same list instance triggers no rebuild.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.CreateAttached("ItemsSource", typeof(IList), typeof(CarouselIndicators), null, BindingMode.TwoWay, null, ItemsChanged);

        /// <summary>
        /// Width, height and border width have no change callbacks, so new values only apply when
        /// buttons are next built.
        /// </summary>
        public static readonly BindableProperty IndicatorWidthProperty = BindableProperty.Create(nameof(IndicatorWidth), typeof(double), typeof(CarouselIndicators), (double)12, BindingMode.OneWay);
        public static readonly BindableProperty IndicatorHeightProperty = BindableProperty.Create(nameof(IndicatorHeight), typeof(double), typeof(CarouselIndicators), (double)12, BindingMode.OneWay);
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(CarouselIndicators), (double)0, BindingMode.OneWay);

        #endregion

        /// <summary>
        /// The member names are also the ClassId strings that Init matches literally, so renaming
        /// one breaks the incremental update.
        /// </summary>
        private enum State
        {
            Selected,
            Unselected,
            AlreadyVisited
        }




        #region indicators
        /// <summary>
        /// When false, neither the full build nor the update in Init ever produces an
        /// AlreadyVisited button.
        /// </summary>
        public bool ShowAlreadyVisitedState { get; set; }
        public int? IndicatorRadius { get; set; }

        public double? IndicatorsSpacing { get; set; }

        public double IndicatorWidth
        {
            get => (double)GetValue(IndicatorWidthProperty);
            set => SetValue(IndicatorWidthProperty, value);
        }

        public double IndicatorHeight
        {
            get => (double)GetValue(IndicatorHeightProperty);
            set => SetValue(IndicatorHeightProperty, value);
        }

        /// <summary>
        /// Position of the currently selected image.
        /// </summary>
        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        /// <summary>
        /// Gets or sets list of the images as a buttons.
        /// </summary>
        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
        /// <summary>
        /// When set, only the Selected button gets this width; the other buttons use
        /// IndicatorWidth.
        /// </summary>
        public double? SelectedIndicatorWidth { get; set; }
        /// <summary>
        /// Emptying the row makes the next Init take the full-build branch instead of the
        /// incremental one.
        /// </summary>
        private void Clear()
        {
            _indicators.Children.Clear();
        }

        /// <summary>
        /// If buttons already exist, Init rewrites only those whose state must change; otherwise it
        /// builds one button per item.
        /// </summary>
        private void Init(int position)
        {
            // A null list leaves the row as it is; ItemsChanged clears the row first, so setting
            // ItemsSource to null ends with an empty row.
            if (ItemsSource is null) return;
            // A null IndicatorsSpacing keeps the StackLayout's current spacing.
            _indicators.Spacing = IndicatorsSpacing ?? _indicators.Spacing;
            
            if (_indicators.Children.Count > 0)
            {
                for (var i = 0; i < _indicators.Children.Count; i++)
                {
                    // Every button after the new position is reset. For example, moving from 4
                    // to 2 makes buttons 3 and 4 Unselected.
                    if (((Button)_indicators.Children[i]).ClassId == "AlreadyVisited" ||  ((Button)_indicators.Children[i]).ClassId == "Selected" )
                    {
                        if (i > position)
                        {
                            _indicators.Children[i] = BuildButton(State.Unselected, i);
                            continue;
                        }
                    }

                    // Example with ShowAlreadyVisitedState on: a row built at 1 (AlreadyVisited,
                    // Selected, Unselected, Unselected) and then moved to 3 turns button 1 into
                    // AlreadyVisited and button 3 into Selected, while the skipped button 2
                    // matches no case and stays Unselected.
                    switch (((Button)_indicators.Children[i]).ClassId)
                    {
                        // The button already selected at the target is left alone, so selecting
                        // the same index again replaces nothing.
                        case "Selected" when i == position:
                            continue;
                        case "Selected":
                            _indicators.Children[i] = BuildButton(ShowAlreadyVisitedState ? State.AlreadyVisited : State.Unselected, i);
                            continue;
                        case "Unselected" when i == position :
                            _indicators.Children[i] = BuildButton(State.Selected, i);
                            continue;
                        // A visited button below the target keeps its state; only the one at the
                        // target becomes Selected.
                        case "AlreadyVisited" :
                        {
                            if (i == position)
                            {
                                _indicators.Children[i] = BuildButton(State.Selected, i);
                            }
                            continue;
                        }

                    }
                }
                return;
            }
            // Example: five items at position 2 with ShowAlreadyVisitedState on give
            // AlreadyVisited, AlreadyVisited, Selected, Unselected, Unselected; a position of 5 or
            // more selects nothing and leaves every button Unselected.
            for (var i = 0; i < ItemsSource.Count; i++)
            {
                Button button;
                if (position == i)
                {
                    button = BuildButton(State.Selected, i);
                }
                else if (ShowAlreadyVisitedState && position < ItemsSource.Count && i < position)
                {
                    button = BuildButton(State.AlreadyVisited, i);
                }
                else
                {
                    button = BuildButton(State.Unselected, i);
                }
                _indicators.Children.Add(button);
            }
        }

        /// <summary>
        /// Init replaces buttons instead of restyling them, so every state change creates a new
        /// button with its own tap gesture.
        /// </summary>
        private Button BuildButton(State state, int position)
        {
            // The cast applies before the division, so the default radius is the whole-number half
            // of IndicatorWidth (12 gives 6, and 13 also gives 6); IndicatorRadius overrides it.
            var button = new Button
            {
                
                HeightRequest = IndicatorHeight,
                CornerRadius = IndicatorRadius ?? (int)IndicatorWidth / 2,
                ClassId = state.ToString()
            };

            switch (state)
            {
                case State.Selected:
                    button.BackgroundColor = SelectedBackgroundColor;
                    button.BorderColor = SelectedBorderColor;
                    button.BorderWidth = BorderWidth;
                    button.Opacity = SelectedIndicatorOpacity;
                    button.WidthRequest = SelectedIndicatorWidth ?? IndicatorWidth;
                    break;
                case State.Unselected:
                    button.BackgroundColor = UnselectedBackgroundColor;
                    button.BorderColor = UnselectedBorderColor;
                    button.BorderWidth = BorderWidth;
                    button.Opacity = UnselectedIndicatorOpacity;
                    button.WidthRequest = IndicatorWidth;
                    break;
                case State.AlreadyVisited:
                    button.BackgroundColor = AlreadyVisitedBackgroundColor;
                    button.BorderColor = AlreadyVisitedBorderColor;
                    button.BorderWidth = BorderWidth;
                    button.Opacity = AlreadyVisitedIndicatorOpacity;
                    button.WidthRequest = IndicatorWidth;
                    break;
                default:
                    throw new Exception("Invalid state selected");
            }
            
            // The lambda captures this button's index, so a tap sets Position to it, which runs
            // PositionChanging and, through the two-way binding, updates the bound source.
            button.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() => { Position = position; }) 
            });

            return button;
        }

        private static void PositionChanging(object bindable, object oldValue, object newValue)
        {
            var ctrl = (CarouselIndicators)bindable;
            ctrl.Init(Convert.ToInt32(newValue));
        }

        /// <summary>
        /// A new list always starts highlighting the first item, whatever Position holds; Position
        /// itself is not reset here.
        /// </summary>
        private static void ItemsChanged(object bindable, object oldValue, object newValue)
        {
            var ctrl = (CarouselIndicators)bindable;
            ctrl.Clear();
            ctrl.Init(0);
        }
        /// <summary>
        /// The row is rebuilt from scratch because the incremental path in Init only swaps buttons
        /// whose state changes and would keep the old colors on the rest.
        /// </summary>
        private static void ColorChanged(object bindable, object oldValue, object newValue)
        {
            var ctrl = (CarouselIndicators)bindable;
            ctrl.Clear();
            ctrl.Init(ctrl.Position);
        }
        #endregion
    }
}
