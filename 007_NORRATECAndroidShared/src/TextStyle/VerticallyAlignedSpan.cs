/*
 * A text span that draws its text at a fixed size and shifts it vertically to line up with the
 * surrounding text.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace NORRATEC.Android.Shared.TextStyle
{
    public class VerticallyAlignedSpan : SuperscriptSpan
    {
        private readonly double _fontSize;

        public VerticallyAlignedSpan(double fontSize)
        {
            _fontSize = fontSize;
        }

        public override void UpdateDrawState(TextPaint textPaint)
        {
            var originalTextAscent = textPaint.Ascent();

            textPaint.TextSize = (float)_fontSize;

            var spannedTextMetrics = textPaint.GetFontMetrics();

            if (spannedTextMetrics == null)
            {
                return;
            }

            var spannedTextAscent = spannedTextMetrics.Ascent;

            // Ascents are negative, and the shift is half the original ascent minus half the
            // span's; an original ascent of -40 with a span ascent of -20 gives -10, raising the
            // smaller text by 10 px.
            textPaint.BaselineShift += (int)(originalTextAscent - (originalTextAscent * 0.5f) -
                                             (spannedTextAscent - (spannedTextAscent * 0.5f)));
        }

        public override void UpdateMeasureState(TextPaint textPaint)
        {
            UpdateDrawState(textPaint);
        }
    }
}
