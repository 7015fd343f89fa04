/*
 * Picker that can be told to show a given placeholder text.
 */
namespace NORRATEC.Mvvm.Interfaces
{
	public interface IPlaceholderPicker
	{
		void ShowPlaceholder(string placeholderText);
	}
}
