/*
 * Shows a day and month from a DayMonthModel as the only item of a LinePicker and keeps an
 * attached Label's text color in step with focus. Setting SelectedValue runs SetDisplayValue
 * through the bindable property's change callback, which rebuilds the item list from the model's
 * Month and Day. The focus handlers swap LabelControl's color only when it still holds the other
 * of the two configured colors.
 */
using System;
using System.Linq;

using NORRATEC.Mvvm.Models;

using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls
{
    public class DayMonthPicker : LinePicker
    {
        #region Properties

        private const string BirthdayDateFormat = "MMMM, dd";

        public Color LabelDefaultColor
        {
            get
            {
                return (Color)GetValue(LabelDefaultColorProperty);
            }
            set
            {
                SetValue(LabelDefaultColorProperty, value);
            }
        }

        public Color LabelFocusColor
        {
            get
            {
                return (Color)GetValue(LabelFocusColorProperty);
            }
            set
            {
                SetValue(LabelFocusColorProperty, value);
            }
        }

        public Label LabelControl
        {
            get
            {
                return (Label)GetValue(LabelControlProperty);
            }
            set
            {
                SetValue(LabelControlProperty, value);
            }
        }

        /// <summary>
        /// A plain property, not bindable, so changing it does not reformat a value already shown
        /// until SetDisplayValue runs again.
        /// </summary>
        public string DisplayDateFormat { get; set; } = BirthdayDateFormat;

        public string Placeholder { get; set; }

        #endregion

        public DayMonthModel SelectedValue
        {
            get
            {
                return (DayMonthModel)GetValue(SelectedValueProperty);
            }
            set
            {
                SetValue(SelectedValueProperty, value);
            }
        }

        #region BindabelProperty

        public static readonly BindableProperty LabelDefaultColorProperty = BindableProperty.Create(
            propertyName: "LabelDefaultColor",
            returnType: typeof(Color),
            declaringType: typeof(DayMonthPicker),
            defaultValue: default(Color),
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty LabelFocusColorProperty = BindableProperty.Create(
            propertyName: "LabelFocusColor",
            returnType: typeof(Color),
            declaringType: typeof(DayMonthPicker),
            defaultValue: default(Color),
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty LabelControlProperty = BindableProperty.Create(
            propertyName: "LabelControl",
            returnType: typeof(Label),
            declaringType: typeof(DayMonthPicker),
            defaultValue: default(Label),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// The callback fires only when the bound value actually changes, and is the usual path
        /// into SetDisplayValue.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(
            propertyName: nameof(SelectedValue),
            returnType: typeof(DayMonthModel),
            declaringType: typeof(DayMonthPicker),
            defaultValue: default(DayMonthModel),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((DayMonthPicker)bindable).SetDisplayValue((DayMonthModel)newValue));

        #endregion

        public DayMonthPicker() : base()
        {
            Focused += LineEntry_Focused;
            Unfocused += LineEntry_Unfocused;
        }

        /// <summary>
        /// A label whose color matches neither configured color, such as one set elsewhere, is left
        /// untouched here and in the focus handler.
        /// </summary>
        private void LineEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (LabelControl != null && LabelControl.TextColor == LabelFocusColor)
            {
                LabelControl.TextColor = LabelDefaultColor;
            }
        }

        private void LineEntry_Focused(object sender, FocusEventArgs e)
        {
            if (LabelControl != null && LabelControl.TextColor == LabelDefaultColor)
            {
                LabelControl.TextColor = LabelFocusColor;
            }
        }

        /// <summary>
        /// Public, so callers can also refresh the display directly, for example after changing
        /// DisplayDateFormat or Placeholder.
        /// </summary>
        public void SetDisplayValue(DayMonthModel value)
        {
            // Clearing first keeps the list at no more than one entry.
            Items.Clear();

            // A model whose IsChanged is not true is handled like null and shows the placeholder.
            if (value != null && value.IsChanged == true)
            {
                // The fixed year 2016 is a leap year, so month 2 with day 29 still forms a valid
                // date; month 3 and day 7 with the default format yield "March, 07" in an English
                // culture.
                var displayValue = new DateTime(2016, value.Month, value.Day).ToString(DisplayDateFormat);

                Items.Add(displayValue);

                SelectedItem = Items.FirstOrDefault();
            }
            else
            {
                // Clearing the selection lets the picker show its Title as the placeholder text.
                SelectedItem = null;

                Title = Placeholder;
            }
        }
    }
}
