// Stand-in for Mono.Android (Android.Text.Style.SuperscriptSpan): raises its text's baseline by
// half the ascent.
namespace Android.Text.Style
{
    public class SuperscriptSpan : Java.Lang.Object
    {
        public virtual void UpdateDrawState(TextPaint textPaint)
        {
            textPaint.BaselineShift += (int)(textPaint.Ascent() / 2);
        }

        public virtual void UpdateMeasureState(TextPaint textPaint)
        {
            textPaint.BaselineShift += (int)(textPaint.Ascent() / 2);
        }
    }
}
