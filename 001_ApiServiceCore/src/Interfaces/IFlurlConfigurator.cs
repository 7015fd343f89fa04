/*
 * Provides a single-call configuration hook for the Flurl HTTP library.
 */
namespace ApiService.Core.Interfaces
{
    public interface IFlurlConfigurator
    {
        void Configure();
    }
}
