// Stand-in for Xamarin.Forms.Platform.Android (the Android device info): a phone screen of
// 360 x 640 dp at 3x density, in portrait, since there is no display to read.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessDeviceInfo : DeviceInfo
    {
        private const double Density = 3;

        public HeadlessDeviceInfo()
        {
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(ScaledScreenSize.Width * Density, ScaledScreenSize.Height * Density);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => Density;
    }
}
