using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using NORRATEC.Mvvm.Validation.Rules;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Validation
{
    /// <summary>
    /// A view model field of type T with its validation rules. Controls bind to Value; Validate
    /// checks every rule against it and lists one error message per failing rule.
    /// </summary>
    public class ValidatableObject<T> : BindableObject, IValidatableObject
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(
            nameof(Value), typeof(T), typeof(ValidatableObject<T>), default(T), BindingMode.TwoWay, propertyChanged: OnValuePropertyChanged);

        public T Value
        {
            get => (T)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Checked in order of priority, rules with a priority before those without.
        /// </summary>
        public IList<IValidationRule> Rules { get; } = new List<IValidationRule>();

        public string DisplayName { get; set; }

        public int? ValidationPriority { get; set; }

        /// <summary>
        /// Null validates always; false skips the rules and leaves the value valid.
        /// </summary>
        public Func<IValidatableObject, bool> CanValidate { get; set; }

        public ObservableCollection<ValidationMessage> Errors { get; } = new ObservableCollection<ValidationMessage>();

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public event EventHandler<ValidationResultEventArgs> Validated;

        public event EventHandler<ValidationResultEventArgs> ValidationReset;

        public event EventHandler ValueChanged;

        public bool Validate() => Validate(Rules);

        public bool Validate(IValidationRule rule) => Validate(new[] { rule });

        /// <summary>
        /// Checks only the added rules of type TRule; with none added the value is valid.
        /// </summary>
        public bool ValidateRule<TRule>()
            where TRule : IValidationRule
            => Validate(Rules.OfType<TRule>().Cast<IValidationRule>());

        public void Reset()
        {
            Errors.Clear();
            ValidationReset?.Invoke(this, new ValidationResultEventArgs(true, Errors.ToList()));
        }

        public void ForceMessage(ValidationMessage message)
        {
            Errors.Add(message);
        }

        public object GetValue() => Value;

        private bool Validate(IEnumerable<IValidationRule> rules)
        {
            Errors.Clear();

            if (CanValidate == null || CanValidate(this))
            {
                var value = Converter == null
                    ? Value
                    : Converter.Convert(Value, typeof(object), ConverterParameter, CultureInfo.CurrentCulture);

                var orderedRules = rules.OrderByDescending(rule => rule.ValidationPriority.HasValue).ThenBy(rule => rule.ValidationPriority);
                foreach (var rule in orderedRules.Where(rule => !rule.Check(value)).ToList())
                {
                    Errors.Add(new ValidationMessage
                    {
                        DisplayName = DisplayName,
                        Message = rule.ValidationMessage,
                        Type = ValidationMessageType.Error
                    });
                }
            }

            var isValid = !Errors.Any();
            Validated?.Invoke(this, new ValidationResultEventArgs(isValid, Errors.ToList()));
            return isValid;
        }

        private static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var validatableObject = (ValidatableObject<T>)bindable;
            validatableObject.ValueChanged?.Invoke(validatableObject, EventArgs.Empty);
        }
    }
}
