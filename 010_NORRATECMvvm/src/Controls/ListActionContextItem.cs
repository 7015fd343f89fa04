/*
 * A list-row control that scrolls horizontally and lets a one-finger swipe move between an
 * optional edit view, a main view and an optional delete view. Setting each template creates its
 * content as a ViewCell and appends that cell's View to one StackLayout, so the order in which the
 * templates are set is the order the views appear on screen. A pan recognizer stores the running
 * offsets and, when the gesture completes, moves focus one step and scrolls to the target view.
 * ScrollToInitialPosition scrolls to the main view without animation and sets focus to it.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class ListActionContextItem : ScrollView
    {
        /// <summary>
        /// Each template is only read in OnPropertyChanged, when a non-null value is assigned.
        /// </summary>
        public static readonly BindableProperty EditItemTemplateProperty = BindableProperty.Create(nameof(EditItemTemplate), typeof(DataTemplate), typeof(ListActionContextItem));

        public static readonly BindableProperty MainItemTemplateProperty = BindableProperty.Create(nameof(MainItemTemplate), typeof(DataTemplate), typeof(ListActionContextItem));
        public static readonly BindableProperty DeleteItemTemplateProperty = BindableProperty.Create(nameof(DeleteItemTemplate), typeof(DataTemplate), typeof(ListActionContextItem));

        /// <summary>
        /// The scroll view's only content, holding the created views side by side with no gaps.
        /// </summary>
        private readonly StackLayout _stackLayout;

        public DataTemplate EditItemTemplate
        {
            get => (DataTemplate)GetValue(EditItemTemplateProperty);
            set => SetValue(EditItemTemplateProperty, value);
        }

        public DataTemplate MainItemTemplate
        {
            get => (DataTemplate)GetValue(MainItemTemplateProperty);
            set => SetValue(MainItemTemplateProperty, value);
        }

        public DataTemplate DeleteItemTemplate
        {
            get => (DataTemplate)GetValue(DeleteItemTemplateProperty);
            set => SetValue(DeleteItemTemplateProperty, value);
        }

        /// <summary>
        /// Starts as Main, the enum's default, before any swipe or ScrollToInitialPosition call.
        /// </summary>
        private FocusedElement _focusedGrid;

        private View _editView;
        private View _mainView;
        private View _deleteView;

        /// <summary>
        /// Latest offsets from Running updates, read once the gesture completes.
        /// </summary>
        private double _totalX;
        private double _totalY;

        public ListActionContextItem()
        {
            Orientation = ScrollOrientation.Horizontal;
            _stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var panGestureRecognizer = new PanGestureRecognizer
            {
                TouchPoints = 1
            };

            // Offsets are stored only while Running, so a completed gesture is judged by the last
            // Running values.
            panGestureRecognizer.PanUpdated += async (s, e) =>
            {
                switch (e.StatusType)
                {
                    case GestureStatus.Running:
                        _totalX = e.TotalX;
                        _totalY = e.TotalY;
                        break;
                    // A swipe counts only when the horizontal distance is larger than the vertical
                    // one. For example, TotalX -40 with TotalY 10 is a left swipe, while TotalX
                    // -10 with TotalY 30 does nothing.
                    case GestureStatus.Completed:
                        // Swipe to left
                        if (_totalX < 0 && Math.Abs(_totalX) > Math.Abs(_totalY))
                        {
                            // A left swipe moves Edit to Main and Main to Delete; from Delete it
                            // does nothing.
                            switch (_focusedGrid)
                            {
                                case FocusedElement.Main:
                                    if (_deleteView != null)
                                    {
                                        // Focus changes only after the scroll finishes, and only
                                        // when the target view exists.
                                        await ScrollToAsync(_deleteView, ScrollToPosition.Center, true);
                                        _focusedGrid = FocusedElement.Delete;
                                    }
                                    break;
                                case FocusedElement.Edit:
                                    if (_mainView != null)
                                    {
                                        await ScrollToAsync(_mainView, ScrollToPosition.Center, true);
                                        _focusedGrid = FocusedElement.Main;
                                    }
                                    break;
                            }
                        }
                        // Swipe to right
                        else if (_totalX > 0 && Math.Abs(_totalX) > Math.Abs(_totalY))
                        {
                            switch (_focusedGrid)
                            {
                                case FocusedElement.Main:
                                    if (_editView != null)
                                    {
                                        await ScrollToAsync(_editView, ScrollToPosition.Center, true);
                                        _focusedGrid = FocusedElement.Edit;
                                    }
                                    break;
                                case FocusedElement.Delete:
                                    if (_mainView != null)
                                    {
                                        // Coming back from Delete, the main view is aligned to the
                                        // start instead of centered.
                                        await ScrollToAsync(_mainView, ScrollToPosition.Start, true);
                                        _focusedGrid = FocusedElement.Main;
                                    }
                                    break;
                            }
                        }

                        // Offsets are cleared after every completed gesture, so the next gesture
                        // starts from zero.
                        _totalX = 0;
                        _totalY = 0;
                        break;
                }
            };

            GestureRecognizers.Add(panGestureRecognizer);

            Content = _stackLayout;
        }

        public async Task ScrollToInitialPosition()
        {
            // The main view is centered when an edit view is there, otherwise aligned to the
            // start.
            var initialScrollToPosition = ScrollToPosition.Center;
            if (_editView == null)
                initialScrollToPosition = ScrollToPosition.Start;

            await ScrollToAsync(_mainView, initialScrollToPosition, false);
            _focusedGrid = FocusedElement.Main;
        }

        /// <summary>
        /// Each non-null template assignment creates its content and appends the view to the end of
        /// the row.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            switch(propertyName)
            {
                case nameof(EditItemTemplate):
                    if (EditItemTemplate != null)
                    {
                        // The template must produce a ViewCell, or this cast throws.
                        var element = (ViewCell)EditItemTemplate.CreateContent();
                        _editView = element.View;
                        _stackLayout.Children.Add(_editView);
                    }
                    break;
                case nameof(MainItemTemplate):
                    if (MainItemTemplate != null)
                    {
                        var element = (ViewCell)MainItemTemplate.CreateContent();
                        _mainView = element.View;
                        _stackLayout.Children.Add(_mainView);
                    }
                    break;
                case nameof(DeleteItemTemplate):
                    if (DeleteItemTemplate != null)
                    {
                        var element = (ViewCell)DeleteItemTemplate.CreateContent();
                        _deleteView = element.View;
                        _stackLayout.Children.Add(_deleteView);
                    }
                    break;
            }            
        }

        enum FocusedElement
        {
            Main,
            Edit,
            Delete
        }
    }
}
