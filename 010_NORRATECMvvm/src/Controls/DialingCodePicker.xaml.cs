/*
 * Shows a dialing-code picker with the chosen country's flag next to it. The constructor loads the
 * full flag and prefix table once. Assigning CountryCodes joins that table with the allowed
 * assignments into _dialingCodes, which is copied into the picker's ItemsSource, so picker indices
 * and list indices line up. Picking a row loads its flag from an SVG resource embedded in this
 * assembly and writes the row's country id to SelectedCountryId, which binds two-way; setting that
 * id from outside moves the picker to the matching row. The other bindable properties forward
 * font, colour and arrow settings to the inner views.
 */
using ApiService.DTO.LoyaltyApp;
using FFImageLoading.Svg.Forms;
using NORRATEC.Mvvm.Constants;
using NORRATEC.Mvvm.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NORRATEC.Mvvm.Controls 
{
    public partial class DialingCodePicker : ContentView
    {
        /// <summary>
        /// Loaded once, in the constructor. _dialingCodes holds the picker items in picker order.
        /// </summary>
        IEnumerable<DialingCodeWithFlag> _dialingCodesWithFlags;
        /// <summary>
        /// Stays null until CountryCodes first receives an enumerable, which is why
        /// OnSelectedCountryIdChanged checks it for null before searching.
        /// </summary>
        IList<DialingCodeModel> _dialingCodes;
        public DialingCodePicker()
        {
            // Must run first, since it creates CodePicker, CountryFlag, RootStack and the other
            // named views used below.
            InitializeComponent();

            // One table covering every country; CountryCodes later narrows it to the permitted
            // prefixes.
            _dialingCodesWithFlags = CountryTools.GetSVGCountryFlagsWithDialingCodes(); 

            CodePicker.SelectedIndexChanged += (s, e) => {
                // Index -1 occurs while OnCountryCodesChanged clears the selection before
                // rebuilding the list, so there is no row to show a flag for.
                if (CodePicker.SelectedIndex == -1) return;

                var selectedItem = CodePicker.SelectedItem as DialingCodeModel;
                if(selectedItem != null)
                {
                    // The flag path is looked up as an embedded resource of this control's
                    // assembly, so the flag SVGs must be compiled into it.
                    var assembly = Assembly.GetAssembly(typeof(DialingCodePicker));
                    // The path comes from _dialingCodes by index rather than from selectedItem;
                    // this only works because ItemsSource is a copy of that same list in the same
                    // order.
                    var flag = _dialingCodes[CodePicker.SelectedIndex].FlagSvgPath;
                    CountryFlag.Source = SvgImageSource.FromResource(flag, assembly);
                    // Runs OnSelectedCountryIdChanged, which finds this same row again, and
                    // through the two-way binding pushes the id to the bound source.
                    SelectedCountryId = selectedItem.CountryId;
                }
            };

            CodePicker.PropertyChanged += (s, e) =>
            {
                // After ItemsSource is replaced, the flag is refreshed if the picker still reports
                // a selected row; by then _dialingCodes already holds the new list.
                if (e.PropertyName == "ItemsSource")
                {
                    if (CodePicker.SelectedIndex != -1)
                    {
                        CountryFlag.Source = SvgImageSource.FromResource(_dialingCodes[CodePicker.SelectedIndex].FlagSvgPath, Assembly.GetAssembly(typeof(DialingCodePicker)));
                    }
                }
                else if (e.PropertyName == "Height")
                {
                    // Non-positive heights, such as before the first layout pass, are skipped so
                    // the root layout is not collapsed; otherwise the row takes the picker's
                    // height.
                    if(CodePicker.Height > 0)
                    {
                        RootStack.HeightRequest = CodePicker.Height;
                    }
                }
            };
            // A tap anywhere on the root layout, including the flag and arrow, focuses the picker
            // as if it had been tapped directly.
            RootStack.GestureRecognizers.Add( new TapGestureRecognizer { Command = new Command(() => CodePicker.Focus()) });
        }

        /// <summary>
        /// Only prefixes present both here and in the flag table become picker rows.
        /// </summary>
        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryCodes
        {
            get => (IEnumerable<LoyaltyAppCountryAssignmentModel>)GetValue(CountryCodesProperty);
            set => SetValue(CountryCodesProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        /// <summary>
        /// Holds 0 until a row is chosen or a value is bound; because the binding is two-way,
        /// picker choices flow back to the source.
        /// </summary>
        public int SelectedCountryId
        {
            get => (int)GetValue(SelectedCountryIdProperty);
            set => SetValue(SelectedCountryIdProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public string ArrowSvgSource
        {
            get => (string)GetValue(ArrowSvgSourceProperty);
            set => SetValue(ArrowSvgSourceProperty, value);
        }

        public Color UnderlineColor
        {
            get => (Color)GetValue(UnderlineColorProperty);
            set => SetValue(UnderlineColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Setting this rebuilds the list of rows and selects the one of SelectedCountryId, or else
        /// the first one.
        /// </summary>
        public static readonly BindableProperty CountryCodesProperty = BindableProperty.Create(nameof(CountryCodes),
                                                                                                    typeof(IEnumerable<LoyaltyAppCountryAssignmentModel>),
                                                                                                    typeof(DialingCodePicker),
                                                                                                    propertyChanged: OnCountryCodesChanged);
        private static void OnCountryCodesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // With the index at -1 while _dialingCodes and ItemsSource are replaced, the
            // constructor's handlers skip flag lookups, so no old index is applied to the new
            // list.
            control.CodePicker.SelectedIndex = -1;
            if(newValue is IEnumerable<LoyaltyAppCountryAssignmentModel> countryCodes)
            {
                // Relies on _dialingCodesWithFlags having been loaded in the constructor. The inner
                // join keeps only prefixes that have both a flag entry and an allowed assignment.
                // A duplicated prefix on either side yields one row per pair.
                control._dialingCodes = (from dcwf in control._dialingCodesWithFlags
                                         join dc in countryCodes
                                         on dcwf.DialingCode equals dc.PhonePrefix
                                         select new DialingCodeModel(dc.CountryId, dcwf.DialingCode, dcwf.FlagSymbol, dc.IsDefault))
                                       .OrderByDescending(x => x.IsDefault)
                                       .ThenBy(x => x.DialingCode).ToList();
                // Rows are ordered with defaults first, then by dialing code. For example, rows
                // 49, 43 (default) and 41 give the order 43, 41, 49, and 43 sits at index 0. An
                // empty join leaves no row to select.
                if (control._dialingCodes.Any())
                {
                    // ToList hands the picker its own copy, so both lists hold the same rows in
                    // the same order but are separate list objects.
                    control.CodePicker.ItemsSource = control._dialingCodes.ToList();
                    // An already chosen country keeps its row; otherwise index 0, a default country
                    // whenever one is marked default. Selecting it raises SelectedIndexChanged,
                    // which sets the flag and writes SelectedCountryId back.
                    var chosenCountry = control._dialingCodes.FirstOrDefault(x => x.CountryId == control.SelectedCountryId);
                    // If SelectedCountryId is still 0 and no row has CountryId 0, index 0 is
                    // chosen and its id is written back through SelectedIndexChanged.
                    control.CodePicker.SelectedIndex = chosenCountry != null ? control._dialingCodes.IndexOf(chosenCountry) : 0;
                }
                else
                {
                    // _dialingCodes stays an empty list here, so OnSelectedCountryIdChanged finds
                    // nothing to select.
                    control.CodePicker.ItemsSource = null;
                }
            }
            else
            {
                // A null or non-matching value empties the picker; _dialingCodes is not reassigned
                // on this path and keeps its previous rows.
                control.CodePicker.ItemsSource = null;
            }
            
        }

        public static readonly BindableProperty SelectedCountryIdProperty = BindableProperty.Create(nameof(SelectedCountryId),
                                                                                                            typeof(int),
                                                                                                            typeof(DialingCodePicker),
                                                                                                            propertyChanged: OnSelectedCountryIdChanged,
                                                                                                            defaultBindingMode: BindingMode.TwoWay);
        private static void OnSelectedCountryIdChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // A value that is not an int is ignored.
            if(newValue is int newCountryId)
            {
                // Before the first non-empty CountryCodes the id is only stored;
                // OnCountryCodesChanged later uses it to choose the initial row.
                if(control._dialingCodes != null && control._dialingCodes.Any())
                {
                    var selectedCountry = control._dialingCodes.FirstOrDefault(x => x.CountryId == newCountryId);
                    // An id with no row leaves the current selection and flag unchanged, even
                    // though the property itself now holds the new value.
                    if (selectedCountry != null)
                    {
                        // If several rows share the id, for example two prefixes for one country,
                        // the first in list order is selected.
                        control.CodePicker.SelectedIndex = control._dialingCodes.IndexOf(selectedCountry);
                    }
                }
            }
        }

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily),
                                                                                                     typeof(string),
                                                                                                     typeof(DialingCodePicker),
                                                                                                     propertyChanged: OnFontFamilyChanged);
        private static void OnFontFamilyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // Forwarded unchanged to the inner picker each time the bound value changes.
            control.CodePicker.FontFamily = (string)newValue;
        }

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize),
                                                                                                   typeof(double),
                                                                                                   typeof(DialingCodePicker),
                                                                                                   propertyChanged: OnFontSizeChanged);
        private static void OnFontSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // Change callbacks do not run for the unset default of 0, so the inner picker keeps
            // its own size until a value is assigned.
            control.CodePicker.FontSize = (double)newValue;
        }

        public static readonly BindableProperty ArrowSvgSourceProperty = BindableProperty.Create(nameof(ArrowSvgSource),
                                                                                                         typeof(string),
                                                                                                         typeof(DialingCodePicker),
                                                                                                         propertyChanged: OnArrowSvgSourceChanged);
        private static void OnArrowSvgSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // A value that is not a string is passed on as null.
            control.Arrow.Source = newValue as string;
        }

        public static readonly BindableProperty UnderlineColorProperty = BindableProperty.Create(nameof(UnderlineColor),
                                                                                                         typeof(Color),
                                                                                                         typeof(DialingCodePicker),
                                                                                                         propertyChanged: OnUnderlineColorChanged);
        private static void OnUnderlineColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // Only the underline view's colour is changed; the picker's own colours are not
            // affected.
            control.Underline.Color = (Color)newValue;
        }

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor),
                                                                                                    typeof(Color),
                                                                                                    typeof(DialingCodePicker),
                                                                                                    propertyChanged: OnTextColorChanged);
        private static void OnTextColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (DialingCodePicker)bindable;
            // Applies to the picker's text only; the flag image is unaffected.
            control.CodePicker.TextColor = (Color)newValue;
        }
    }
}
