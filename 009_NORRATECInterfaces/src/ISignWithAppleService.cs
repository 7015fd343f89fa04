/*
 * Reports whether Sign in with Apple is available, and runs it returning a bool.
 */
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface ISignWithAppleService
    {
        bool IsSignWithAppleAvailable { get; }
        Task<bool> SignWithAppleAsync();
    }
}
