/*
 * Shows an app update popup asynchronously and returns a bool.
 */
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IUIInjectionService
    {
        Task<bool> ShowAppUpdatePopupAsync();
    }
}
