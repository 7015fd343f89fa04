// Stand-in for Xamarin.AndroidX.Core (AndroidX.Core.Graphics.Drawable): the namespace, which the
// push service imports; none of its members is used.
namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
    }
}
