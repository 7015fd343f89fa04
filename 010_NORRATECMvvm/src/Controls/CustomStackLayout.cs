/*
 * Passes swipes reported through OnSwiped to Swiped subscribers, with this layout as the sender.
 */
using System;
using NORRATEC.Mvvm.NorratecEventArgs.Gestures;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    [Obsolete("Please don't use this as it might be removed anytime.")]
    public sealed class CustomStackLayout : StackLayout
    {
        public event EventHandler<SwipeEventArgs> Swiped;

        public void OnSwiped(SwipeEventArgs args)
        {
            // With no subscribers the null-conditional call makes the swipe a no-op.
            Swiped?.Invoke(this, args);
        }
    }
}
