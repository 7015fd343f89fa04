/*
 * Saves member data from a QR code URL asynchronously, or removes it.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IWidgetService
	{
		Task SaveMemberDataAsync(string qrCodeUrl);

		void RemoveMemberData();

    }
}
