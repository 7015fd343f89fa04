using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A view model that loads itself from the parameter it is navigated with. Separate from
    /// <see cref="IInitialize"/>, so a view model is initialized once whichever it implements.
    /// </summary>
    public interface IInitializeWith<TParam>
    {
        Task InitializeAsync(TParam parameter);
    }
}
