// Stand-in for Plugin.FacebookClient (CrossFacebookClient): the shared client instance.
namespace Plugin.FacebookClient
{
    public static class CrossFacebookClient
    {
        public static IFacebookClient Current { get; } = new FacebookClientManager();
    }
}
