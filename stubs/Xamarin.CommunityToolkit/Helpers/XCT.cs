// Stand-in for Xamarin.CommunityToolkit (Xamarin.CommunityToolkit.Helpers.XCT): the toolkit's
// start call, which apps make so the toolkit assembly is loaded with the app. Nothing of the
// toolkit is used beyond it.
namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
        }
    }
}
