/*
 * Declares the closing flag shared by both popup view model contracts.
 */
namespace NORRATEC.Mvvm.BaseObjects
{
	public interface INorratecCommonPopupViewModel
	{
		bool IsPopupClosing { get; set; }
	}
}
