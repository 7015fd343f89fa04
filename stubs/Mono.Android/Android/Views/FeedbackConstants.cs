// Stand-in for Mono.Android (Android.Views.FeedbackConstants): the kinds of haptic feedback a view
// asks the phone for.
namespace Android.Views
{
    public enum FeedbackConstants
    {
        LongPress = 0,
        Confirm = 16,
        Reject = 17
    }
}
