/*
 * Extends Button with extra values for a disabled look, underlining and haptic feedback on click.
 * The class adds no behaviour of its own and only stores these values for whatever reads them.
 */
using NORRATEC.Mvvm.Interfaces.Enums;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class ExtendedButton : Button
    {
        public static readonly BindableProperty DisabledButtonOpacityProperty =
            BindableProperty.Create("DisabledButtonOpacity", typeof(double?), typeof(ExtendedButton), null, BindingMode.TwoWay);

        public static readonly BindableProperty DisabledButtonColorProperty =
            BindableProperty.Create(
                "DisabledButtonColor",
                typeof(Color),
                typeof(ExtendedButton),
                default(Color),
                BindingMode.TwoWay);

        /// <summary>
        /// Null, the default, means no disabled opacity has been set, which a plain double could
        /// not express.
        /// </summary>
        public double? DisabledButtonOpacity
        {
            get => (double?)GetValue(DisabledButtonOpacityProperty);
            set => SetValue(DisabledButtonOpacityProperty, value);
        }

        public Color DisabledButtonColor
        {
            get => (Color)GetValue(DisabledButtonColorProperty);
            set => SetValue(DisabledButtonColorProperty, value);
        }

        public bool IsUnderlined { get; set; }

        public bool HasHapticOnClick { get; set; }

        public HapticType HapticType { get; set; }
    }
}
