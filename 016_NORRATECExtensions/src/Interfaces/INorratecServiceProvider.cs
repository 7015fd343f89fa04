/*
 * Contract for registering services from a container type, then resolving them plainly, awaitably,
 * or through a try variant.
 */
using System.Threading.Tasks;

namespace NORRATEC.Extensions.Interfaces
{
    public interface INorratecServiceProvider
    {
        void RegisterServices<TContainer>() where TContainer : class, new();
        T ResolveService<T>();
        Task<T> ResolveServiceAsync<T>();
        T TryResolveService<T>();
    }
}
