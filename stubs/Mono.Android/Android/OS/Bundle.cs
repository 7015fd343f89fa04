// Stand-in for Mono.Android (Android.OS.Bundle): the saved instance state an activity passes on
// to platform initialisers; a headless start has none to restore, so it carries no members yet.
namespace Android.OS
{
    public class Bundle
    {
    }
}
