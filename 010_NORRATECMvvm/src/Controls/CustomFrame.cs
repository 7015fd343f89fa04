/*
 * Extends Frame with shadow offset, opacity, radius and color settings, a border width and a
 * bindable HasCustomShadow switch that defaults to false. Nothing in this class reads these
 * values; it only stores them.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class CustomFrame : Frame
    {
        public float CustomShadowXOffset { get; set; }
        public float CustomShadowYOffset { get; set; }
        public float CustomShadowOpacity { get; set; }
        public float CustomShadowRadius { get; set; }
        public Color CustomShadowColor { get; set; }
        public double BorderWidth { get; set; }
        public bool HasCustomShadow
        {
            get => (bool)GetValue(HasCustomShadowProperty);
            set => SetValue(HasCustomShadowProperty, value);
        }
        public static readonly BindableProperty HasCustomShadowProperty = BindableProperty.CreateAttached("HasCustomShadow", typeof(bool), typeof(CustomFrame), false);

    }
}
