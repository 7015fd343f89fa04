/*
 * Colour and margin animations for Xamarin.Forms elements. ColorTo and MarginTo start an Animate
 * run and return a task that completes with its cancelled flag. ColorTo only hands each colour to
 * the caller's callback and sets no property itself. GetBackgroundColorToAnimationCallback gives
 * just a step function, which CustomMoveAnimation wraps in an Animation to fade a popup page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Extensions
{
    public static class ViewExtensions
    {
        public static Task<bool> ColorTo(
            this VisualElement self,
            string name,
            Color fromColor,
            Color toColor,
            Action<Color> callback,
            uint length = 250,
            Easing easing = null)
        {
            return ColorAnimation(
                self,
                name,
                t => Color.FromRgba(
                    fromColor.R + t * (toColor.R - fromColor.R),
                    fromColor.G + t * (toColor.G - fromColor.G),
                    fromColor.B + t * (toColor.B - fromColor.B),
                    fromColor.A + t * (toColor.A - fromColor.A)),
                callback,
                length,
                easing);
        }
        /// <summary>
        /// Gives an animation step that moves the element's background colour from its colour at
        /// the time of this call to targetColor, by t from 0 to 1.
        /// </summary>
        public static Action<double> GetBackgroundColorToAnimationCallback(this VisualElement self, Color targetColor)
        {
            // The start colour is taken once here, so the step interpolates from the colour at
            // this call, not from the colour when the animation starts.
            var fromColor = self.BackgroundColor;
            return t => self.BackgroundColor = Color.FromRgba(
                fromColor.R + t * (targetColor.R - fromColor.R),
                fromColor.G + t * (targetColor.G - fromColor.G),
                fromColor.B + t * (targetColor.B - fromColor.B),
                fromColor.A + t * (targetColor.A - fromColor.A));
        }

        private static Task<bool> ColorAnimation(
            VisualElement element,
            string name,
            Func<double, Color> transform,
            Action<Color> callback,
            uint length,
            Easing easing)
        {
            // A null easing means a linear rate of change.
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // Frames come every 16 ms, about 60 per second, over length milliseconds.
            element.Animate(
                name,
                transform,
                callback,
                16,
                length,
                easing,
                (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }

        public static Task<bool> MarginTo(
            this View self,
            string name,
            Thickness toMargin,
            uint length = 250,
            Easing easing = null)
        {
            easing = easing ?? Easing.Linear;
            var taskCompletionSource = new TaskCompletionSource<bool>();
            // Same timing, easing and task result as ColorAnimation, but the margin is set
            // directly.
            self.Animate(
                name,
                t => new Thickness(
                        self.Margin.Left + t * (toMargin.Left - self.Margin.Left),
                        self.Margin.Top + t * (toMargin.Top - self.Margin.Top),
                        self.Margin.Right + t * (toMargin.Right - self.Margin.Right),
                        self.Margin.Bottom + t * (toMargin.Bottom - self.Margin.Bottom)),
                h => self.Margin = h,
                16,
                length,
                easing,
                (v, c) => taskCompletionSource.SetResult(c));
            return taskCompletionSource.Task;
        }
    }
}
