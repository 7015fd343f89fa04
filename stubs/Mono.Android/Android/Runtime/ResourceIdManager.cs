// Stand-in for Mono.Android (Android.Runtime.ResourceIdManager): on a device it renumbers a
// library's resource ids to the app's. Here the ids the generated Resource classes hold are final,
// so there is nothing to renumber.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
