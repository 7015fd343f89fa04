/*
 * One validation check: Validate runs it on a value, and IsValid keeps its last result.
 */
namespace NORRATEC.Mvvm.Common.Interfaces.Validation.Rules
{
    public interface IValidationRule
    {
        bool IsValid { get; }
        string ValidText { get; }
        string InvalidText { get; }
    }

    public interface IValidationRule<in T> : IValidationRule
    {
        bool Validate(T value);
    }
}
