/*
 * Declares a picker view with a bindable selected index and item source, plus text color, font
 * family and font size as plain properties; no drawing or selection logic is defined here.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class CustomPicker : View
    {
        /// <summary>
        /// SelectedIndex defaults to -1 and binds two-way by default, so changes made by the view
        /// flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex", typeof(int), typeof(CustomPicker), -1, BindingMode.TwoWay);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(CustomPicker), null, BindingMode.OneWay);

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Color TextColor { get; set; }
        public string FontFamily { get; set; }
        public double FontSize { get; set; }

    }
}
