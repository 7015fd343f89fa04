/*
 * Adds five colour settings to a switch: one for the thumb, and a background and a border colour
 * for each of the off and on states. Each is a bindable property, so styles, XAML and data binding
 * can set it. Every one defaults to Color.Default, and the class only stores these values without
 * drawing with them itself.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class CustomSwitch : Switch
    {
        /// <summary>
        /// nameof keeps the registered key equal to the wrapper property's name even after a
        /// rename, which binding by name relies on.
        /// </summary>
        public static readonly BindableProperty SwitchThumbColorProperty =
            BindableProperty.Create(nameof(SwitchThumbColor), typeof(Color), typeof(CustomSwitch), Color.Default);

        public static readonly BindableProperty SwitchOffBackgroundColorProperty =
            BindableProperty.Create(nameof(SwitchOffBackgroundColor), typeof(Color), typeof(CustomSwitch), Color.Default);

        public static readonly BindableProperty SwitchOnBackgroundColorProperty =
            BindableProperty.Create(nameof(SwitchOnBackgroundColor), typeof(Color), typeof(CustomSwitch), Color.Default);

        public static readonly BindableProperty SwitchOffBorderColorProperty =
            BindableProperty.Create(nameof(SwitchOffBorderColor), typeof(Color), typeof(CustomSwitch), Color.Default);

        public static readonly BindableProperty SwitchOnBorderColorProperty =
            BindableProperty.Create(nameof(SwitchOnBorderColor), typeof(Color), typeof(CustomSwitch), Color.Default);

        public Color SwitchThumbColor
        {
            // Reads from the bindable store rather than a field, so a bound or styled value is
            // what comes back; the cast holds because the property was created with type Color.
            get => (Color)GetValue(SwitchThumbColorProperty);
            set => SetValue(SwitchThumbColorProperty, value);
        }

        public Color SwitchOffBackgroundColor
        {
            get => (Color)GetValue(SwitchOffBackgroundColorProperty);
            set => SetValue(SwitchOffBackgroundColorProperty, value);
        }

        public Color SwitchOnBackgroundColor
        {
            get => (Color)GetValue(SwitchOnBackgroundColorProperty);
            set => SetValue(SwitchOnBackgroundColorProperty, value);
        }

        public Color SwitchOffBorderColor
        {
            get => (Color)GetValue(SwitchOffBorderColorProperty);
            set => SetValue(SwitchOffBorderColorProperty, value);
        }

        public Color SwitchOnBorderColor
        {
            get => (Color)GetValue(SwitchOnBorderColorProperty);
            set => SetValue(SwitchOnBorderColorProperty, value);
        }
    }
}
