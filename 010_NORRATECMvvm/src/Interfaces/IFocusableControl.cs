/*
 * Control that sets its own focus and reports the outcome as a bool.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IFocusableControl
	{
		bool SetFocus();
	}
}
