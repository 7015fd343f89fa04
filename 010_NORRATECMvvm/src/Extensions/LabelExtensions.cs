/*
 * Animates a label's font size to a target and returns a task whose result is the cancelled flag
 * from Animate.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Extensions
{
    public static class LabelExtensions
    {
        public static Task<bool> FontSizeTo(
            this Label self,
            string name,
            double toFontSize,
            uint length = 250,
            Easing easing = null)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // The start size is read from FontSize on every tick, so each step moves the size a
            // fraction t of the gap still left.
            self.Animate(
                name,
                t => self.FontSize + t * (toFontSize - self.FontSize),
                h => self.FontSize = h,
                16,
                length,
                easing,
                (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
    }
}
