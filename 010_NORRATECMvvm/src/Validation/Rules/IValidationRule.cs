namespace NORRATEC.Mvvm.Validation.Rules
{
	/// <summary>
	/// A single check with its own message and optional priority.
	/// </summary>
	public interface IValidationRule
	{
		/// <summary>
		/// Optional
		/// </summary>
		int? ValidationPriority { get; set; }

		/// <summary>
		/// Returns a validation message used if Check returns false
		/// Usually will by set by the Validator.GetValidationMessage
		/// method
		/// </summary>
		string ValidationMessage { get; }

		/// <summary>
		/// Used to run the validation
		/// </summary>
		bool Check(object value);
	}
}
