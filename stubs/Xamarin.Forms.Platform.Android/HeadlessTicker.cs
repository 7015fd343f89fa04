// Stand-in for Xamarin.Forms.Platform.Android (the Android animation ticker): a 16 ms timer in
// place of the display's frame callback. Steps, inserts and removals hold one lock, as the
// device runs them all on its UI thread.
using System;
using System.Threading;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessTicker : Ticker
    {
        private const int FrameMilliseconds = 16;

        private readonly object _frameLock = new object();
        private readonly Timer _timer;

        public HeadlessTicker()
        {
            _timer = new Timer(_ => OnFrame(), null, Timeout.Infinite, Timeout.Infinite);
        }

        public override int Insert(Func<long, bool> timeout)
        {
            lock (_frameLock)
            {
                return base.Insert(timeout);
            }
        }

        public override void Remove(int handle)
        {
            lock (_frameLock)
            {
                base.Remove(handle);
            }
        }

        protected override void EnableTimer() => _timer.Change(FrameMilliseconds, FrameMilliseconds);

        protected override void DisableTimer() => _timer.Change(Timeout.Infinite, Timeout.Infinite);

        private void OnFrame()
        {
            lock (_frameLock)
            {
                SendSignals(-1);
            }
        }
    }
}
