/*
 * Status bar contract: read its height, hide it, or show it.
 */
namespace NORRATEC.Mvvm.Interfaces
{
	public interface IStatusBarService
	{
		double GetHeight();

		void HideStatusBar();

		void ShowStatusBar();
	}
}
