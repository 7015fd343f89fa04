/*
 * Turns Animation.Commit into an awaitable call: the finished callback runs the caller's own
 * callback, then completes a task that this method awaits.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Extensions
{
    public static class AnimationExtensions
    {
        public static async Task CommitAsync(this Animation animation, IAnimatable owner, string name, uint rate = 16u, uint length = 250u, Easing easing = null, Action<double, bool> finished = null, Func<bool> repeat = null)
        {
            var tcs = new TaskCompletionSource<bool>();
            animation.Commit(owner, name, rate, length, easing, (v, c) =>
                {
                    finished?.Invoke(v, c);
                    // TrySetResult rather than SetResult, so a second call of the finished
                    // callback does not throw.
                    tcs.TrySetResult(true);
                },
                repeat);
            await tcs.Task;
        }
    }
}
