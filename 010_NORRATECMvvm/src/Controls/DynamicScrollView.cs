/*
 * Builds a scrollable stack of views, one per item of ItemsSource, each made from ItemTemplate,
 * bound to its item and wired to a tap command. It can add a custom last item, a drop shadow on
 * the final view and a bottom spacer. Render does all the building and runs whenever ItemsSource
 * is assigned. Every other setting is read only at that moment, so it must be set before the
 * source, or Render must be called again. When right/left swiping is on, each swipe moves a
 * centred position one child through the layout and reports it through Swiped and
 * SelectedItemIndex.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Input;
using NORRATEC.Mvvm.Effects;
using NORRATEC.Mvvm.NorratecEventArgs.Gestures;
using Xamarin.Forms;
using SwipeDirection = NORRATEC.Mvvm.Enums.SwipeDirection;

namespace NORRATEC.Mvvm.Controls
{
    [Obsolete("Please don't use this as it might be removed anytime.")]
    public sealed class DynamicScrollView : ScrollView
    {
        /// <summary>
        /// Only assigning a new collection triggers Render; adding to or removing from the same
        /// collection is not watched here, so the views stay as first built.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(
                nameof(ItemsSource),
                typeof(IEnumerable),
                typeof(DynamicScrollView),
                null,
                BindingMode.TwoWay);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(
                nameof(ItemTemplate),
                typeof(DataTemplate),
                typeof(DynamicScrollView));


        public static readonly BindableProperty LastItemTemplateProperty =
            BindableProperty.Create(
                nameof(LastItemTemplate),
                typeof(DataTemplate),
                typeof(DynamicScrollView));

        public static readonly BindableProperty SelectedCommandProperty =
            BindableProperty.Create(
                nameof(SelectedCommand),
                typeof(ICommand),
                typeof(DynamicScrollView));

        public static readonly BindableProperty LastItemSelectedCommandProperty =
            BindableProperty.Create(
                nameof(LastItemSelectedCommand),
                typeof(ICommand),
                typeof(DynamicScrollView));

        public static readonly BindableProperty SelectedCommandParameterProperty =
            BindableProperty.Create(
                nameof(SelectedCommandParameter),
                typeof(object),
                typeof(DynamicScrollView));

        public static readonly BindableProperty LastItemSelectedCommandParameterProperty =
            BindableProperty.Create(
                nameof(LastItemSelectedCommandParameter),
                typeof(object),
                typeof(DynamicScrollView));

        public static readonly BindableProperty DisableScrollingProperty =
            BindableProperty.Create(
                nameof(DisableScrolling),
                typeof(bool),
                typeof(DynamicScrollView),
                false);

        /// <summary>
        /// Written by the swipe handler after each swipe; nothing in this class reads it back, so
        /// setting it from outside does not scroll.
        /// </summary>
        public static readonly BindableProperty SelectedItemIndexProperty =
            BindableProperty.Create(
                nameof(SelectedItemIndex),
                typeof(int),
                typeof(DynamicScrollView),
                0);

        /// <summary>
        /// Rebuilt from scratch by each Render and set as Content; the swipe handler is attached to
        /// this instance, so it goes away with it.
        /// </summary>
        private CustomStackLayout _layout;
        /// <summary>
        /// Position of the centred child within _layout.Children, not within ItemsSource; reset to
        /// 0 by Render and moved by one per accepted swipe.
        /// </summary>
        private int _currentItemSourceIndex;

        /// <summary>
        /// Gate against overlapping swipes: false until the first Render completes and while a
        /// swipe scroll is awaited.
        /// </summary>
        private bool _canSwipe;
        private bool _swipeRightLeftEnabled;

        public event EventHandler<ItemTappedEventArgs> ItemSelected;

        public int SelectedItemIndex
        {
            get => (int)GetValue(SelectedItemIndexProperty);

            set => SetValue(SelectedItemIndexProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);

            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);

            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate LastItemTemplate
        {
            get => (DataTemplate)GetValue(LastItemTemplateProperty);

            set => SetValue(LastItemTemplateProperty, value);
        }

        public ICommand SelectedCommand
        {
            get => (ICommand)GetValue(SelectedCommandProperty);

            set => SetValue(SelectedCommandProperty, value);
        }

        public ICommand LastItemSelectedCommand
        {
            get => (ICommand)GetValue(LastItemSelectedCommandProperty);

            set => SetValue(LastItemSelectedCommandProperty, value);
        }

        public object SelectedCommandParameter
        {
            get => GetValue((SelectedCommandParameterProperty));

            set => SetValue(SelectedCommandParameterProperty, value);
        }

        public object LastItemSelectedCommandParameter
        {
            get => GetValue((LastItemSelectedCommandParameterProperty));

            set => SetValue(LastItemSelectedCommandParameterProperty, value);
        }

        public bool DisableScrolling
        {
            get => (bool)GetValue(DisableScrollingProperty);

            set => SetValue(DisableScrollingProperty, value);
        }

        /// <summary>
        /// Read only in Render, like the layout, shadow, custom-last-item and bottom-padding
        /// properties below; changing them afterwards has no effect until Render runs again.
        /// </summary>
        public int Spacing { get; set; }

        public LayoutOptions InternalVerticalOptions { get; set; } = LayoutOptions.Start;

        public bool HasLastItemShadow { get; set; }

        public float ShadowYOffset { get; set; }

        public float ShadowXOffset { get; set; }

        public float ShadowOpacity { get; set; }

        public float ShadowRadius { get; set; }

        public Color ShadowColor { get; set; }

        public EventHandler<SwipeEventArgs> Swiped;

        public bool SwipeRightLeftEnabled
        {
            get => _swipeRightLeftEnabled;
            // Only switches DisableScrolling on, never off, and only if Orientation is already
            // Horizontal when this is set; setting Orientation afterwards does not revisit it. The
            // swipe handler is attached only if this is true when Render runs.
            set
            {
                _swipeRightLeftEnabled = value;

                if (_swipeRightLeftEnabled && Orientation == ScrollOrientation.Horizontal)
                {
                    DisableScrolling = true;
                }
            }
        }

        public bool ShowsVerticalScrollIndicator { get; set; }

        public bool ShowsHorizontalScrollIndicator { get; set; }

        public bool HasCustomLastItem { get; set; }

        public double? InternalBottomPadding { get; set; }

        ///  <summary>
        /// Handle `PropertyChanged`.
        /// </summary> 
        /// <param name="propertyName"> The property name being changed </param>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // Let the base do what they need
            base.OnPropertyChanged(propertyName);

            // On source collections changed, bind the new source collection
            if (propertyName == nameof(ItemsSource))
            {
                Render();
            }
        }

        public void Render()
        {
            // If either is null the current Content is left as it is, as happens when ItemsSource
            // is assigned before ItemTemplate.
            if (ItemTemplate != null && ItemsSource != null)
            {
                _currentItemSourceIndex = 0;
                _layout = new CustomStackLayout
                {
                    Orientation = Orientation == ScrollOrientation.Vertical
                        ? StackOrientation.Vertical
                        : StackOrientation.Horizontal,
                    Spacing = Spacing,
                    VerticalOptions = InternalVerticalOptions
                };

                // itemIndex is shared across iterations, so each item copies it into index below;
                // a closure capturing itemIndex directly would see the final count instead.
                var itemIndex = 0;
                foreach (var item in ItemsSource)
                {
                    var index = itemIndex;
                    // A set SelectedCommand is shared by every item and receives commandParameter;
                    // otherwise each item gets its own command that ignores its parameter and
                    // raises ItemSelected with the source, the item and its position.
                    var command = SelectedCommand ?? new Command(obj =>
                    {
                        var e = new ItemTappedEventArgs(ItemsSource, item, index);
                        ItemSelected?.Invoke(this, e);
                    });

                    // With no SelectedCommandParameter the tapped item itself is passed, so a
                    // shared SelectedCommand can tell items apart.
                    var commandParameter = SelectedCommandParameter ?? item;

                    // ItemTemplate must create a ViewCell; any other content gives a null view and
                    // the next line throws.
                    var itemView = (ItemTemplate.CreateContent() as ViewCell)?.View;
                    itemView.BindingContext = item;
                    itemView.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = command, CommandParameter = commandParameter, NumberOfTapsRequired = 1
                    });

                    _layout.Children.Add(itemView);
                    itemIndex++;
                }

                if (HasCustomLastItem)
                {
                    // This closure captures itemIndex after the loop has finished, so the last
                    // item reports the item count as its index: with three items, taps report 0, 1
                    // and 2, and the custom last item 3 with a null item.
                    var command = LastItemSelectedCommand ?? new Command(obj =>
                    {
                        var e = new ItemTappedEventArgs(ItemsSource, null, itemIndex);
                        ItemSelected?.Invoke(this, e);
                    });

                    var commandParameter = LastItemSelectedCommandParameter;

                    // LastItemTemplate must be set and create a ViewCell when HasCustomLastItem is
                    // true. No BindingContext is assigned here, so this view is not bound to any
                    // single item.
                    var itemView = (LastItemTemplate.CreateContent() as ViewCell)?.View;
                    itemView.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = command, CommandParameter = commandParameter, NumberOfTapsRequired = 1
                    });

                    _layout.Children.Add(itemView);
                }

                // Runs before the bottom spacer is added, so the shadow lands on the custom last
                // item if there is one, otherwise on the view of the final source item.
                if (HasLastItemShadow && _layout.Children.Any())
                {
                    var lastItemIndex = _layout.Children.Count - 1;

                    _layout.Children[lastItemIndex].Effects.Add(new DropShadowEffect
                    {
                        XOffset = ShadowXOffset,
                        YOffset = ShadowYOffset,
                        Opacity = ShadowOpacity,
                        Radius = ShadowRadius,
                        Color = ShadowColor
                    });
                }

                if (SwipeRightLeftEnabled)
                {
                    // Left advances to the next child and Right goes back to the previous one;
                    // ElementAtOrDefault gives null past either end, so at the edges the index
                    // stays put and no scroll happens. Because it counts layout children, the
                    // custom last item and the bottom spacer are reachable positions too.
                    _layout.Swiped += async (sender, e) =>
                    {
                        if (_canSwipe)
                        {
                            // Cleared before awaiting the scroll so swipes arriving during the
                            // animation are dropped rather than queued.
                            _canSwipe = false;
                            switch (e.Direction)
                            {
                                case SwipeDirection.Left:
                                {
                                    var itemToBeScrolled =
                                        _layout.Children.ElementAtOrDefault(_currentItemSourceIndex + 1);

                                    if (itemToBeScrolled != null)
                                    {
                                        _currentItemSourceIndex++;
                                        await ScrollToAsync(itemToBeScrolled
                                            , ScrollToPosition.Center
                                            , true);
                                    }

                                    break;
                                }
                                case SwipeDirection.Right:
                                {
                                    var itemToBeScrolled =
                                        _layout.Children.ElementAtOrDefault(_currentItemSourceIndex - 1);

                                    if (itemToBeScrolled != null)
                                    {
                                        _currentItemSourceIndex--;

                                        await ScrollToAsync(itemToBeScrolled
                                            , ScrollToPosition.Center
                                            , true);
                                    }

                                    break;
                                }
                                case SwipeDirection.NotClear:
                                    break;
                            }

                            // Raised after every accepted swipe, including NotClear ones and
                            // swipes stopped at an end, which carry the unchanged index.
                            Swiped?.Invoke(this, new SwipeEventArgs(e.Direction, _currentItemSourceIndex));
                            SelectedItemIndex = _currentItemSourceIndex;
                            _canSwipe = true;
                        }
                    };
                }

                if(InternalBottomPadding.HasValue)
                {
                    // An empty Grid of the requested height gives trailing space inside the stack,
                    // added last so it follows everything else.
                    _layout.Children.Add(new Grid{HeightRequest = InternalBottomPadding.Value});
                }
                
                Content = _layout;
                // Swipes are accepted only from here on, once the new layout is in place.
                _canSwipe = true;
            }
        }
    }
}
