// Stand-in for Xamarin.Forms.Platform.Android (the Android system resources provider): the
// resources the platform adds under an Application. Headless there is no system theme, so the
// dictionary is empty.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessSystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
