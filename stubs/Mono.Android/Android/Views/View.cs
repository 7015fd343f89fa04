// Stand-in for Mono.Android (Android.Views.View): a native view; its elevation is the depth the
// platform draws its shadow for, and it asks the phone for haptic feedback.
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public float Elevation { get; set; }

        /// <summary>
        /// The phone performs the feedback (see Instrumentation.HapticFeedbacks).
        /// </summary>
        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant)
        {
            AndroidDevice.PerformHapticFeedback(feedbackConstant);
            return true;
        }
    }
}
