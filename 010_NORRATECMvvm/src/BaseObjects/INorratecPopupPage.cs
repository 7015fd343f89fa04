/*
 * Popup page contracts: an optional bar text color, plus closing and closed completion sources
 * typed by T.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
	public interface INorratecPopupPage
	{
		Color? BarTextColor { get; }
	}

	public interface INorratecPopupPage<T> : INorratecPopupPage
	{
		System.Threading.Tasks.TaskCompletionSource<T> PageClosingTaskCompletionSource { get; }
		System.Threading.Tasks.TaskCompletionSource<T> PageClosedTaskCompletionSource { get; }
    }
}
