/*
 * Plays haptic feedback on Android by mapping the shared HapticType to a platform
 * FeedbackConstants value and performing it on the decor view of whichever activity is current at
 * call time.
 */
using System;
using Android.Views;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Plugin.CurrentActivity;

namespace NORRATEC.Android.Shared.Services
{
    /// <summary>
    /// The Android haptics behind HapticFeedbackService: the current activity's window performs
    /// the feedback the type names.
    /// </summary>
    public class HapticService : IHapticService
    {
        public void RunFeedback(HapticType hapticType)
        {
            CrossCurrentActivity.Current.Activity.Window.DecorView.PerformHapticFeedback(ToFeedbackConstant(hapticType));
        }

        private static FeedbackConstants ToFeedbackConstant(HapticType hapticType)
        {
            // Success maps to Confirm, Warning to LongPress and Error to Reject; any other value
            // throws rather than playing nothing.
            switch (hapticType)
            {
                case HapticType.Success:
                    return FeedbackConstants.Confirm;
                case HapticType.Warning:
                    return FeedbackConstants.LongPress;
                case HapticType.Error:
                    return FeedbackConstants.Reject;
                default:
                    throw new ArgumentOutOfRangeException(nameof(hapticType), hapticType, null);
            }
        }
    }
}
