// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup.Services.PopupNavigation): the app-wide popup
// stack. Headless, showing a popup does the platform's part: its elements are marked as rendered
// (so they measure and lay out), it is laid out over the device screen under the current
// Application, and it gets the page lifecycle (appearing, disappearing) and its animation steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public sealed class PopupNavigation : IPopupNavigation
    {
        private static readonly Lazy<IPopupNavigation> LazyInstance = new Lazy<IPopupNavigation>(() => new PopupNavigation());

        private readonly object _stackLock = new object();
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        private PopupNavigation()
        {
        }

        public static IPopupNavigation Instance => LazyInstance.Value;

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (_stackLock)
                {
                    return _popupStack.ToArray();
                }
            }
        }

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            if (!Popup.IsInitialized)
            {
                throw new InvalidOperationException("You must call Rg.Plugins.Popup.Popup.Init() before using PopupNavigation.");
            }

            lock (_stackLock)
            {
                if (_popupStack.Contains(page))
                {
                    throw new InvalidOperationException("The page has been pushed already. Remove the page before pushing it again.");
                }
            }

            page.PreparingAnimation(animate);

            lock (_stackLock)
            {
                _popupStack.Add(page);
            }

            if (page.Parent == null)
            {
                page.Parent = Application.Current;
            }

            SetRendered(page, true);
            page.DescendantAdded += OnDescendantAdded;

            var screen = Device.Info.ScaledScreenSize;
            page.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
            page.SendAppearing();

            await page.AppearingAnimation(animate);
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (_stackLock)
            {
                // Taken off the stack first, so a second removal of the same page is refused
                // while the first is still animating.
                if (!_popupStack.Remove(page))
                {
                    throw new InvalidOperationException("The page has not been pushed yet or has been removed already.");
                }
            }

            await page.DisappearingAnimation(animate);

            page.SendDisappearing();
            page.DisposingAnimation(animate);

            page.DescendantAdded -= OnDescendantAdded;
            SetRendered(page, false);

            if (page.Parent == Application.Current)
            {
                page.Parent = null;
            }
        }

        private static void SetRendered(Element element, bool rendered)
        {
            foreach (var visualElement in new[] { element }.Concat(element.Descendants()).OfType<VisualElement>())
            {
                visualElement.IsPlatformEnabled = rendered;
            }
        }

        private static void OnDescendantAdded(object sender, ElementEventArgs e) => SetRendered(e.Element, true);
    }
}
