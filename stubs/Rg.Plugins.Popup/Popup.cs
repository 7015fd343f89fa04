// Stand-in for Rg.Plugins.Popup (Rg.Plugins.Popup.Popup): the platform start of the popup layer.
// Until it has run, PopupNavigation refuses to show popups, as on the device.
using Android.Content;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Context context)
        {
            IsInitialized = true;
        }
    }
}
