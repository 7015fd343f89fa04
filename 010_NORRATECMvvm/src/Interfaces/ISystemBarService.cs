/*
 * Sets the color of status bar content to a given color.
 */
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface ISystemBarService
	{
		void SetStatusBarContentColor(Color statusBarContentColor);
	}
}
