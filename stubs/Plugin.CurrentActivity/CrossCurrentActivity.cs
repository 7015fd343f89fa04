// Stand-in for Plugin.CurrentActivity (CrossCurrentActivity): the shared tracker of the app's
// current activity.
namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }
}
