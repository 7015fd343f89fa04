// Stand-in for Mono.Android (Android.Text.TextPaint): the paint a span changes for its text.
using Android.Graphics;

namespace Android.Text
{
    public class TextPaint : Paint
    {
        public int BaselineShift { get; set; }
    }
}
