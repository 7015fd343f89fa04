// Stand-in for Xamarin.Essentials.BrowserLaunchOptions: how the browser is to show a page.
using System.Drawing;

namespace Xamarin.Essentials
{
    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; } = BrowserLaunchMode.SystemPreferred;

        public Color? PreferredControlColor { get; set; }
    }
}
