/*
 * Declares the same save and remove members as IWidgetService, under a separate interface.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IiOSWidgetService
	{
		Task SaveMemberDataAsync(string qrCodeUrl);

		void RemoveMemberData();

	}
}
