using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    /// <summary>
    /// Starts the headless Forms platform once, as the app's activity does, and runs the Mvvm tests
    /// one at a time: they share Application.Current and the popup stack.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class FormsCollection : ICollectionFixture<FormsFixture>
    {
        public const string Name = "Mvvm on headless Forms";
    }

    public class FormsFixture
    {
        public FormsFixture()
        {
            var activity = new HostActivity();
            Forms.Init(activity, null);
            Rg.Plugins.Popup.Popup.Init(activity);
        }

        /// <summary>
        /// Makes a new Application current with the page as its main page, laid out on the screen.
        /// </summary>
        public static Application StartApp(Page mainPage)
        {
            var app = new Application { MainPage = mainPage };
            Application.Current = app;
            var screen = Device.Info.ScaledScreenSize;
            mainPage.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
            return app;
        }

        /// <summary>
        /// Does what the platform renderer does when the user moves focus to or from the element.
        /// </summary>
        public static void SetUserFocus(VisualElement element, bool focused)
            => element.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        /// <summary>
        /// Does what the platform scroll renderer does: records each scroll request and reports it
        /// finished.
        /// </summary>
        public static List<ScrollToRequestedEventArgs> RenderScrolls(ScrollView scrollView)
        {
            var requests = new List<ScrollToRequestedEventArgs>();
            var controller = (IScrollViewController)scrollView;
            controller.ScrollToRequested += (s, e) =>
            {
                requests.Add(e);
                controller.SendScrollFinished();
            };
            return requests;
        }

        /// <summary>
        /// Waits for an animation started by a property change, which nobody can await.
        /// </summary>
        public static async Task WaitUntilAsync(Func<bool> condition)
        {
            for (var i = 0; i < 500 && !condition(); i++)
            {
                await Task.Delay(10);
            }

            Assert.True(condition());
        }

        private sealed class HostActivity : Context
        {
        }
    }
}
