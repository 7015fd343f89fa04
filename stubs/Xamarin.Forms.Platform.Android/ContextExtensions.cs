// Stand-in for Xamarin.Forms.Platform.Android (ContextExtensions): device-independent units to the
// screen's pixels.
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    public static class ContextExtensions
    {
        public static float ToPixels(this Context self, double dp) => (float)(dp * self.Resources.DisplayMetrics.Density);
    }
}
