// Stand-in for Xamarin.Essentials.DisplayInfo: a display's density (pixels per
// device-independent unit).
namespace Xamarin.Essentials
{
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double density)
        {
            Density = density;
        }

        public double Density { get; }
    }
}
