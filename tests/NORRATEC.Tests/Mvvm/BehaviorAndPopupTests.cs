/*
 * Exercises two MVVM pieces against a live Xamarin.Forms setup: a behavior that turns a named
 * event into a command call, and a swipe-to-dismiss popup whose slide direction follows its swipe
 * side. The behavior tests raise TextChanged by setting Entry.Text and record what the command
 * receives. The popup tests push and remove through the shared PopupNavigation stack, so they
 * start an app first. They run in the Forms collection, which xUnit does not run in parallel with
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Behaviors;
using NORRATEC.Mvvm.Enums;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    [Collection(FormsCollection.Name)]
    public class BehaviorAndPopupTests
    {
        [Fact]
        public void EventToCommandRunsTheBoundCommandWithTheConvertedEventArgs()
        {
            var received = new List<object>();
            // The anonymous binding context exposes a Changed command. The behavior gets it
            // through the Command binding set below, not through direct assignment.
            var entry = new Entry { BindingContext = new { Changed = new Command(received.Add) } };
            // With no CommandParameter, the event args go through EventArgsConverter, so the
            // command receives the new text instead of the TextChangedEventArgs.
            var behavior = new EventToCommandBehavior { EventName = nameof(Entry.TextChanged), EventArgsConverter = new NewTextConverter() };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, "Changed");
            entry.Behaviors.Add(behavior);

            entry.Text = "hi";

            Assert.Equal(new object[] { "hi" }, received);
        }

        [Fact]
        public void AnExplicitParameterWinsAndACommandThatMayNotRunIsSkipped()
        {
            var received = new List<object>();
            var canRun = true;
            var entry = new Entry();
            // A fixed CommandParameter is passed as it is, instead of anything taken from the
            // event args.
            entry.Behaviors.Add(new EventToCommandBehavior
            {
                EventName = nameof(Entry.TextChanged),
                Command = new Command(received.Add, _ => canRun),
                CommandParameter = "fixed"
            });

            entry.Text = "a";
            // Turning canRun off before the second change shows that CanExecute is checked on
            // every event, so "b" never reaches the list.
            canRun = false;
            entry.Text = "b";

            Assert.Equal(new object[] { "fixed" }, received);
            // An event name that Entry does not have throws ArgumentException as soon as the
            // behavior is attached.
            Assert.Throws<ArgumentException>(() => new Entry().Behaviors.Add(new EventToCommandBehavior { EventName = "NoSuchEvent" }));
        }

        [Fact]
        public async Task SwipeToDismissPopupSlidesInAndOutFromItsSide()
        {
            // PopupNavigation needs a running app with a main page before anything can be pushed.
            FormsFixture.StartApp(new ContentPage());
            var viewModel = new PopupViewModel();
            var content = new BoxView { HeightRequest = 200, VerticalOptions = LayoutOptions.End };
            // Durations of 60 in and 60 out keep the awaited animations short.
            var popup = new SheetPopup { Content = content, BindingContext = viewModel, DurationIn = 60, DurationOut = 60 };
            // The background colour is captured before showing so the asserts can show that the
            // animations leave it as it was.
            var dim = popup.BackgroundColor;

            await PopupNavigation.Instance.PushAsync(popup);

            Assert.Contains(popup, PopupNavigation.Instance.PopupStack);
            Assert.Equal(0, content.TranslationY);
            Assert.Equal(dim, popup.BackgroundColor);
            Assert.Equal(SwipeToDismissPopupSide.FromBottom, popup.SwipeToDismissPopupSide);

            var translations = new List<double>();
            // Every TranslationY change during removal is recorded to capture the slide-out path.
            content.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(View.TranslationY))
                {
                    translations.Add(content.TranslationY);
                }
            };
            await PopupNavigation.Instance.RemovePageAsync(popup);

            Assert.DoesNotContain(popup, PopupNavigation.Instance.PopupStack);
            // The second-to-last value is 200, the content's requested height, so the content slid
            // fully off the bottom. The last step resets it to zero for the next showing.
            Assert.Equal(200, translations[translations.Count - 2]);
            Assert.Equal(0, content.TranslationY);
            Assert.Equal(dim, popup.BackgroundColor);
            // Removal completes the popup's closed task, so code awaiting it can resume.
            Assert.True(popup.PageClosedTaskCompletionSource.Task.IsCompleted);
        }

        [Fact]
        public async Task APopupEnteringFromTheLeftAndLeavingDownwardsShowsItsContentEachTime()
        {
            FormsFixture.StartApp(new ContentPage());
            var content = new BoxView { HeightRequest = 200, VerticalOptions = LayoutOptions.End };
            var popup = new SheetPopup { Content = content, BindingContext = new PopupViewModel(), DurationIn = 60, DurationOut = 60 };
            // The cast requires the popup's Animation to be a CustomMoveAnimation and fails
            // otherwise.
            var animation = (NORRATEC.Mvvm.Implementations.CustomMoveAnimation)popup.Animation;
            animation.PositionIn = MoveAnimationOptions.Left;

            // The popup is shown twice to check that the content is back at 0,0 on the second
            // push, so an exit downwards leaves no offset for the next entry from the left.
            for (var showing = 0; showing < 2; showing++)
            {
                await PopupNavigation.Instance.PushAsync(popup);
                Assert.Equal((0.0, 0.0), (content.TranslationX, content.TranslationY));
                await PopupNavigation.Instance.RemovePageAsync(popup);
            }
        }

        [Fact]
        public void TheSwipeSideSetsWhereThePopupEntersAndLeaves()
        {
            // Setting the side sets both the entry and the exit position of the animation.
            var popup = new SheetPopup { SwipeToDismissPopupSide = SwipeToDismissPopupSide.FromLeft };
            var animation = (NORRATEC.Mvvm.Implementations.CustomMoveAnimation)popup.Animation;

            Assert.Equal(MoveAnimationOptions.Left, animation.PositionIn);
            Assert.Equal(MoveAnimationOptions.Left, animation.PositionOut);
            Assert.Equal(SwipeToDismissPopupSide.FromLeft, popup.SwipeToDismissPopupSide);

            // With entry Left and exit Center, no side matches the pair, so reading the side
            // throws ArgumentOutOfRangeException.
            animation.PositionOut = MoveAnimationOptions.Center;
            Assert.Throws<ArgumentOutOfRangeException>(() => popup.SwipeToDismissPopupSide);
        }

        /// <summary>
        /// An empty subclass that lets the test create the base popup page.
        /// </summary>
        private sealed class SheetPopup : SwipeToDismissNorratecPopupPage
        {
        }

        private sealed class PopupViewModel : INorratecPopupViewModel
        {
            public bool IsPopupClosing { get; set; }

            public Action ClosePopup { get; set; }
        }

        /// <summary>
        /// Unwraps TextChangedEventArgs to its NewTextValue. ConvertBack is never called by the
        /// behavior in these tests.
        /// </summary>
        private sealed class NewTextConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => ((TextChangedEventArgs)value).NewTextValue;

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
