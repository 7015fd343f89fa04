using NORRATEC.Mvvm.Validation.Rules;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Validation
{
    /// <summary>
    /// A validatable bound value with priority, conversion and error events.
    /// </summary>
    public interface IValidatableObject
    {
		/// <summary>
		/// Optional, used if you want to use an alias name for validation
		/// instead of a property name and get a more specific message
		/// </summary>
		string DisplayName { get; set; }

		/// <summary>
		/// Higher value determines rule priority
		/// </summary>
		int? ValidationPriority { get; }

		/// <summary>
		/// Used to control validation,
		/// Example: validation applies to new entities and doesn't apply to updated ones
		/// </summary>
		Func<IValidatableObject, bool> CanValidate { get; set; }

		/// <summary>
		/// List of validations errors
		/// </summary>
		ObservableCollection<ValidationMessage> Errors { get; }

		/// <summary>
		/// used to convert value before validation applies 
		/// </summary>
		IValueConverter Converter { get; }

		/// <summary>
		/// used to send additional parameter for converter
		/// </summary>
		object ConverterParameter { get; }

		/// <summary>
		/// Validates all rules against the bound value.
		/// Returns true when all rules pass or when no rules are added
		/// </summary>
		bool Validate();

		/// <summary>
		/// Validates one rule against the bound value
		/// </summary>
		bool Validate(IValidationRule rule);

		/// <summary>
		/// Validates with one rule that could be added by its type
		/// </summary>
		bool ValidateRule<TRule>()
			where TRule : IValidationRule;

		/// <summary>
		/// Cleans up all validation errors
		/// </summary>
		void Reset();

		/// <summary>
		/// Adds a custom message to the error list
		/// </summary>
		void ForceMessage(ValidationMessage message);

		/// <summary>
		/// Get the bound value
		/// </summary>
		object GetValue();

		/// <summary>
		/// Event is raised when validation is triggered
		/// </summary>
		event EventHandler<ValidationResultEventArgs> Validated;

		/// <summary>
		/// Event is raised when errors list is reset
		/// </summary>
		event EventHandler<ValidationResultEventArgs> ValidationReset;

        /// <summary>
        /// Event raised when value changed in <see cref="BindableObject"/>
        /// property and trying to validate it
        /// </summary>
        event EventHandler ValueChanged;
    }
}
