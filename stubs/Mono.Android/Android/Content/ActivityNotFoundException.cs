// Stand-in for Mono.Android (Android.Content.ActivityNotFoundException): no activity on the phone
// handles the intent.
using Android.Util;

namespace Android.Content
{
    public class ActivityNotFoundException : AndroidRuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
