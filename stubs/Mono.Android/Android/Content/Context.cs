// Stand-in for Mono.Android (Android.Content.Context): the host's handle on the running app
// that platform initialisers (Forms.Init, Popup.Init) are given. Abstract as on the device: the
// host passes its activity.
namespace Android.Content
{
    public abstract class Context
    {
    }
}
