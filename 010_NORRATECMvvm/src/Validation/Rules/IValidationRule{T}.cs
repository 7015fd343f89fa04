/*
 * Typed rule contract that adds a Check overload taking T directly.
 */
namespace NORRATEC.Mvvm.Validation.Rules
{
	public interface IValidationRule<T> : IValidationRule
	{
		bool Check(T value);
	}
}
