using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A view model that loads itself, without a parameter, when its page is created.
    /// </summary>
    public interface IInitialize
    {
        Task InitializeAsync();
    }
}
