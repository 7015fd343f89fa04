// Stand-in for Mono.Android (Android.Graphics.Paint): text drawing settings. The font is the
// phone's default sans-serif, whose ascent (the height above the baseline, negative upwards) is
// 0.928 of the text size.
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        private const float AscentRatio = -0.928f;

        public float TextSize { get; set; } = 12f;

        public float Ascent() => TextSize * AscentRatio;

        public FontMetrics GetFontMetrics() => new FontMetrics(Ascent());

        public class FontMetrics : Java.Lang.Object
        {
            public FontMetrics(float ascent)
            {
                Ascent = ascent;
            }

            public float Ascent;
        }
    }
}
