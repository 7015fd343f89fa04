// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup.Pages.PopupPage): a content page shown above
// the app's pages by the popup stack, with its animation and the hooks around it.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public PopupPage()
        {
            // A popup dims what lies under it.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
        }

        /// <summary>
        /// Null shows and removes the page without animation.
        /// </summary>
        public IPopupAnimation Animation { get; set; }

        protected virtual void OnAppearingAnimationBegin()
        {
        }

        protected virtual void OnAppearingAnimationEnd()
        {
        }

        protected virtual void OnDisappearingAnimationBegin()
        {
        }

        protected virtual void OnDisappearingAnimationEnd()
        {
        }

        internal void PreparingAnimation(bool animate)
        {
            if (animate && Animation != null)
            {
                Animation.Preparing(Content, this);
            }
        }

        internal void DisposingAnimation(bool animate)
        {
            if (animate && Animation != null)
            {
                Animation.Disposing(Content, this);
            }
        }

        internal async Task AppearingAnimation(bool animate)
        {
            OnAppearingAnimationBegin();
            if (animate && Animation != null)
            {
                await Animation.Appearing(Content, this);
            }

            OnAppearingAnimationEnd();
        }

        internal async Task DisappearingAnimation(bool animate)
        {
            OnDisappearingAnimationBegin();
            if (animate && Animation != null)
            {
                await Animation.Disappearing(Content, this);
            }

            OnDisappearingAnimationEnd();
        }
    }
}
