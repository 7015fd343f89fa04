// Stand-in for Xamarin.AndroidX.Fragment (AndroidX.Fragment.App.FragmentActivity): an activity
// that can host fragments; nothing of fragments is used.
using Android.App;

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity
    {
    }
}
