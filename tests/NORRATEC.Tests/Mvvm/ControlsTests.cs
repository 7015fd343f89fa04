/*
 * Drives the custom controls through their public properties and through simulated gestures, then
 * inspects the child views they build. Carousel indicators are read through each button's ClassId.
 * The pickers are read through their inner named Picker and Image. The scroll-based views are
 * checked through the scroll requests that FormsFixture.RenderScrolls collects, and the flip view
 * through opacities once its animation has ended. Taps and pans are sent straight to the gesture
 * recognizers through the helpers at the bottom. Several tests push popups onto the one
 * PopupNavigation stack, so they all run in the Forms collection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Mvvm.Controls;
using NORRATEC.Mvvm.Effects;
using SwipeDirection = NORRATEC.Mvvm.Enums.SwipeDirection;
using NORRATEC.Mvvm.Models;
using NORRATEC.Mvvm.NorratecEventArgs.Gestures;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    [Collection(FormsCollection.Name)]
    public class ControlsTests
    {
        [Fact]
        public void CarouselIndicatorsStyleTheSelectedAndVisitedIndicators()
        {
            // ItemsSource is set last, so each of the three buttons is built with the styles
            // already set.
            var indicators = new CarouselIndicators
            {
                SelectedBackgroundColor = Color.Red,
                UnselectedBackgroundColor = Color.Gray,
                AlreadyVisitedBackgroundColor = Color.Blue,
                ShowAlreadyVisitedState = true,
                BorderWidth = 2,
                ItemsSource = new[] { "a", "b", "c" }
            };
            // The control holds a single StackLayout with one indicator button per item.
            var buttons = ((StackLayout)indicators.Children.Single()).Children;

            // Position starts at 0, so only the first button is Selected.
            Assert.Equal(new[] { "Selected", "Unselected", "Unselected" }, buttons.Select(b => b.ClassId));
            Assert.All(buttons.Cast<Button>(), b => Assert.Equal(2, b.BorderWidth));

            // Jumping from 0 to 2 marks the old position AlreadyVisited, but index 1 stays
            // Unselected because it was never selected.
            indicators.Position = 2;
            Assert.Equal(new[] { "AlreadyVisited", "Unselected", "Selected" }, buttons.Select(b => b.ClassId));

            ((TapGestureRecognizer)buttons[1].GestureRecognizers.Single()).SendTapped((View)buttons[1]);
            // After the tap on the second button, Position is 1. Index 2, visited earlier, goes
            // back to Unselected because it is now ahead of the selection, while index 0 stays
            // AlreadyVisited.
            Assert.Equal(1, indicators.Position);
            Assert.Equal(new[] { "AlreadyVisited", "Selected", "Unselected" }, buttons.Select(b => b.ClassId));
            // AlreadyVisited buttons take AlreadyVisitedBackgroundColor, blue here.
            Assert.Equal(Color.Blue, buttons[0].BackgroundColor);
        }

        [Fact]
        public void CarouselIndicatorsWithoutVisitedStateKeepOneSelected()
        {
            // ShowAlreadyVisitedState is not set, so stepping through the positions leaves no
            // visited trail and only the current button is Selected.
            var indicators = new CarouselIndicators { ItemsSource = new[] { "a", "b", "c", "d" } };
            var buttons = ((StackLayout)indicators.Children.Single()).Children;

            indicators.Position = 1;
            indicators.Position = 2;
            indicators.Position = 3;

            Assert.Equal(new[] { "Unselected", "Unselected", "Unselected", "Selected" }, buttons.Select(b => b.ClassId));
        }

        [Fact]
        public void CarouselIndicatorsColourChangeKeepsTheStepsNotReachedUnselected()
        {
            var indicators = new CarouselIndicators { ShowAlreadyVisitedState = true, ItemsSource = new[] { "a", "b", "c", "d" } };
            indicators.Position = 1;

            // A colour change restyles every button. The assert shows that the restyle keeps each
            // state and does not mark steps 2 and 3 as visited.
            indicators.SelectedBackgroundColor = Color.Red;

            var buttons = ((StackLayout)indicators.Children.Single()).Children;
            Assert.Equal(new[] { "AlreadyVisited", "Selected", "Unselected", "Unselected" }, buttons.Select(b => b.ClassId));
        }

        [Fact]
        public void CustomFrameKeepsItsOwnShadowFlagApartFromTheFrameShadow()
        {
            // HasCustomShadow and the inherited HasShadow are separate, so setting one does not
            // change the other.
            var frame = new CustomFrame { HasShadow = false, HasCustomShadow = true };

            Assert.True(frame.HasCustomShadow);
            Assert.False(frame.HasShadow);
        }

        [Fact]
        public void DayMonthPickerShowsTheChosenDayOrItsPlaceholder()
        {
            var label = new Label { TextColor = Color.Black };
            var picker = new DayMonthPicker
            {
                DisplayDateFormat = "MM-dd", Placeholder = "Birthday",
                LabelControl = label, LabelDefaultColor = Color.Black, LabelFocusColor = Color.Orange
            };

            // With IsChanged true, the picker lists the formatted date as its only item and
            // selects it. The MM-dd format gives 02-29, with no year involved.
            picker.SelectedValue = new DayMonthModel { Day = 29, Month = 2, IsChanged = true };
            Assert.Equal(new[] { "02-29" }, picker.Items);
            Assert.Equal("02-29", picker.SelectedItem);

            // With IsChanged false, the items are cleared and the Placeholder becomes the Title,
            // even though the day and month are valid.
            picker.SelectedValue = new DayMonthModel { Day = 1, Month = 1, IsChanged = false };
            Assert.Empty(picker.Items);
            Assert.Equal("Birthday", picker.Title);

            // Gaining focus switches the linked label to LabelFocusColor, and losing it restores
            // LabelDefaultColor.
            FormsFixture.SetUserFocus(picker, true);
            Assert.Equal(Color.Orange, label.TextColor);
            FormsFixture.SetUserFocus(picker, false);
            Assert.Equal(Color.Black, label.TextColor);
        }

        [Fact]
        public void DayMonthPickerBoundToAValueShowsIt()
        {
            var picker = new DayMonthPicker { DisplayDateFormat = "dd-MM", BindingContext = new BirthdayViewModel() };

            // The binding is set after BindingContext, so the view model's 14 July reaches the
            // displayed item at once, in dd-MM order.
            picker.SetBinding(DayMonthPicker.SelectedValueProperty, nameof(BirthdayViewModel.Birthday));

            Assert.Equal("14-07", picker.SelectedItem);
        }

        [Fact]
        public async Task DialingCodePickerOffersTheAppsCountriesWithFlagsDefaultFirst()
        {
            var picker = new DialingCodePicker
            {
                FontSize = 18,
                CountryCodes = new[]
                {
                    new LoyaltyAppCountryAssignmentModel { CountryId = 10, PhonePrefix = 44 },
                    new LoyaltyAppCountryAssignmentModel { CountryId = 20, PhonePrefix = 61, IsDefault = true },
                    new LoyaltyAppCountryAssignmentModel { CountryId = 30, PhonePrefix = 49 }
                }
            };
            var codePicker = picker.FindByName<Picker>("CodePicker");
            var flag = picker.FindByName<Image>("CountryFlag");

            // The default prefix 61 comes first, then 44. Prefix 49 for CountryId 30 is left out,
            // which matches the SVG flag list checked in HelpersTests (61, 44, 48, 1).
            Assert.Equal(new[] { "+61", "+44" }, codePicker.Items);
            // Nothing was chosen, so the default assignment sets SelectedCountryId to 20.
            Assert.Equal(20, picker.SelectedCountryId);
            // The flag image is a stream source, and its text is read to show which embedded flag
            // was picked.
            Assert.Contains("au flag", await ReadAsync(flag.Source));
            Assert.Equal(18, codePicker.FontSize);

            // CountryId 10 selects index 1 (+44) and swaps the flag.
            picker.SelectedCountryId = 10;
            Assert.Equal(1, codePicker.SelectedIndex);
            Assert.Contains("uk flag", await ReadAsync(flag.Source));

            // CountryId 30 is not listed, so the selection stays at index 1 instead of moving or
            // clearing.
            picker.SelectedCountryId = 30;
            Assert.Equal(1, codePicker.SelectedIndex);
        }

        [Fact]
        public void DialingCodePickerKeepsTheBoundCountryWhenTheCodesArrive()
        {
            // The bound CountryId is set before any country codes exist.
            var phone = new PhoneViewModel { CountryId = 10 };
            var picker = new DialingCodePicker { BindingContext = phone };
            picker.SetBinding(DialingCodePicker.SelectedCountryIdProperty, nameof(PhoneViewModel.CountryId));

            // When the codes arrive, the bound country 10 is kept and not replaced by the default
            // 20, so index 1 is selected and the view model still holds 10.
            picker.CountryCodes = new[]
            {
                new LoyaltyAppCountryAssignmentModel { CountryId = 10, PhonePrefix = 44 },
                new LoyaltyAppCountryAssignmentModel { CountryId = 20, PhonePrefix = 61, IsDefault = true }
            };

            Assert.Equal(1, picker.FindByName<Picker>("CodePicker").SelectedIndex);
            Assert.Equal(10, phone.CountryId);
        }

        [Fact]
        public void DynamicScrollViewRendersItsItemsAndReportsTaps()
        {
            var tapped = new List<ItemTappedEventArgs>();
            // HasCustomLastItem adds one extra child built from LastItemTemplate after the items.
            // HasLastItemShadow gives that child a DropShadowEffect.
            var view = new DynamicScrollView
            {
                ItemTemplate = new DataTemplate(() => new ViewCell { View = new Label() }),
                LastItemTemplate = new DataTemplate(() => new ViewCell { View = new Button() }),
                HasCustomLastItem = true,
                HasLastItemShadow = true
            };
            view.ItemSelected += (s, e) => tapped.Add(e);
            view.ItemsSource = new[] { "a", "b" };
            // The items are rendered into a layout, and the extra last child sits at index 2.
            var children = ((Layout<View>)view.Content).Children;

            Assert.Equal(new object[] { "a", "b" }, children.Take(2).Select(c => c.BindingContext));
            // Tapping item 1 reports "b" at index 1. Tapping the extra child reports a null item
            // at index 2, which equals the item count.
            Tap(children[1]);
            Tap(children[2]);

            Assert.Equal(new object[] { "b", null }, tapped.Select(t => t.Item));
            Assert.Equal(new[] { 1, 2 }, tapped.Select(t => t.ItemIndex));
            Assert.IsType<DropShadowEffect>(children[2].Effects.Single());
        }

        [Fact]
        public async Task SwipesScrollTheDynamicViewOneItemAtATimeWithinItsItems()
        {
            var swipes = new List<SwipeEventArgs>();
            // A horizontal orientation with swipe enabled makes the view page one item per swipe.
            var view = new DynamicScrollView
            {
                Orientation = ScrollOrientation.Horizontal,
                SwipeRightLeftEnabled = true,
                ItemTemplate = new DataTemplate(() => new ViewCell { View = new Label() })
            };
            // Scroll capture starts before any items exist, so every scroll the swipes cause is
            // recorded.
            var scrolls = FormsFixture.RenderScrolls(view);
            view.Swiped += (s, e) => swipes.Add(e);
            view.ItemsSource = new[] { "a", "b" };
            var layout = (CustomStackLayout)view.Content;

            // Right at index 0 stays at 0 because there is no earlier item. The first left moves
            // to 1. The second left stays at 1 because there are only two items, which gives 0, 1,
            // 1.
            layout.OnSwiped(new SwipeEventArgs(SwipeDirection.Right, 0));
            layout.OnSwiped(new SwipeEventArgs(SwipeDirection.Left, 0));
            layout.OnSwiped(new SwipeEventArgs(SwipeDirection.Left, 0));
            // Swipes are reported asynchronously, so the test waits for all three before
            // asserting.
            await FormsFixture.WaitUntilAsync(() => swipes.Count == 3);

            // Paging by swipe turns normal scrolling off.
            Assert.True(view.DisableScrolling);
            Assert.Equal(new[] { 0, 1, 1 }, swipes.Select(s => s.Index));
            // Only one scroll request exists, to the second child, because the two swipes clamped
            // at the ends did not scroll.
            Assert.Same(layout.Children[1], scrolls.Single().Element);
            Assert.Equal(1, view.SelectedItemIndex);
        }

        [Fact]
        public async Task ListActionContextItemSwipesBetweenEditMainAndDelete()
        {
            // Three cells of width 300 sit side by side: edit, main and delete.
            var item = new ListActionContextItem
            {
                EditItemTemplate = new DataTemplate(() => new ViewCell { View = new Label { Text = "edit", WidthRequest = 300 } }),
                MainItemTemplate = new DataTemplate(() => new ViewCell { View = new Label { Text = "main", WidthRequest = 300 } }),
                DeleteItemTemplate = new DataTemplate(() => new ViewCell { View = new Label { Text = "delete", WidthRequest = 300 } })
            };
            FormsFixture.StartApp(new ContentPage());
            var popup = new PopupPage { Content = item };
            // The item is shown once inside a popup so its content size can be checked: three
            // cells of 300 give 900.
            await PopupNavigation.Instance.PushAsync(popup, false);
            Assert.Equal(900, item.ContentSize.Width);
            await PopupNavigation.Instance.RemovePageAsync(popup, false);
            // Capture starts after the popup is removed, so only the initial scroll and the swipes
            // below are recorded.
            var scrolls = FormsFixture.RenderScrolls(item);
            var pan = (IPanGestureController)item.GestureRecognizers.Single();

            // The scroll to the main cell is the first recorded request.
            await item.ScrollToInitialPosition();
            // Five pans give three more requests. From main, left reaches delete, and the repeated
            // left finds nothing further. Two rights go back through main to edit. The mostly
            // vertical pan (x 10, y 40) scrolls nothing.
            Swipe(pan, item, -80);
            Swipe(pan, item, -80);
            Swipe(pan, item, 80);
            Swipe(pan, item, 80);
            Swipe(pan, item, 10, totalY: 40);
            await FormsFixture.WaitUntilAsync(() => scrolls.Count == 4);

            Assert.Equal(new[] { "main", "delete", "main", "edit" }, scrolls.Select(s => ((Label)s.Element).Text));
            // The return to main from the delete side scrolls with ScrollToPosition.Start.
            Assert.Equal(ScrollToPosition.Start, scrolls[2].Position);
        }

        [Fact]
        public async Task FlipViewTurnsToTheBackAndReportsTheWayBack()
        {
            var front = new Label();
            var back = new Label();
            // A FlipAnimationLength of 40 keeps each flip short.
            var flipView = new FlipView { FrontView = front, BackView = back, FlipAnimationLength = 40 };
            var flippedBack = 0;
            flipView.BackToFrontFlipped += (s, e) => flippedBack++;

            // Before any flip the back face is hidden.
            Assert.Equal(0, back.Opacity);

            // After the flip the front is hidden and the back is shown, with its rotation back at
            // 0 so it faces the viewer.
            flipView.IsFlipped = true;
            await FormsFixture.WaitUntilAsync(() => !flipView.IsAnimationRunning);
            Assert.Equal(0, front.Opacity);
            Assert.Equal(1, back.Opacity);
            Assert.Equal(0, back.RotationY);

            // Flipping back raises BackToFrontFlipped and shows the front again.
            flipView.IsFlipped = false;
            await FormsFixture.WaitUntilAsync(() => flippedBack == 1);
            Assert.Equal(1, front.Opacity);

            // Flipping there and straight back still ends on the front and raises the event a
            // second time, so a reversal during the animation is not lost.
            flipView.IsFlipped = true;
            flipView.IsFlipped = false;
            await FormsFixture.WaitUntilAsync(() => flippedBack == 2);
            Assert.Equal(1, front.Opacity);
        }

        private sealed class PhoneViewModel
        {
            public int CountryId { get; set; }
        }

        private sealed class BirthdayViewModel
        {
            public DayMonthModel Birthday { get; } = new DayMonthModel { Day = 14, Month = 7, IsChanged = true };
        }

        /// <summary>
        /// Fires the view's single TapGestureRecognizer, with the view itself as sender.
        /// </summary>
        private static void Tap(View view) => ((TapGestureRecognizer)view.GestureRecognizers.Single()).SendTapped(view);

        /// <summary>
        /// Sends start, one update with the total offset, then completion, all with gesture id 1,
        /// to act as a single pan.
        /// </summary>
        private static void Swipe(IPanGestureController pan, Element sender, double totalX, double totalY = 0)
        {
            pan.SendPanStarted(sender, 1);
            pan.SendPan(sender, totalX, totalY, 1);
            pan.SendPanCompleted(sender, 1);
        }

        /// <summary>
        /// Reads the stream source's content as text so the chosen flag can be matched.
        /// </summary>
        private static async Task<string> ReadAsync(ImageSource source)
        {
            using (var reader = new StreamReader(await ((StreamImageSource)source).Stream(default)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
