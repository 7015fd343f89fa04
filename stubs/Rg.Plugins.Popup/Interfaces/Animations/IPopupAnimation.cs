// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup.Interfaces.Animations.IPopupAnimation): the
// four steps the popup stack runs around showing and removing a page.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation
    {
        /// <summary>
        /// Runs before the page is added to the stack.
        /// </summary>
        void Preparing(View content, PopupPage page);

        /// <summary>
        /// Runs after the page has left the stack.
        /// </summary>
        void Disposing(View content, PopupPage page);

        Task Appearing(View content, PopupPage page);

        Task Disappearing(View content, PopupPage page);
    }
}
