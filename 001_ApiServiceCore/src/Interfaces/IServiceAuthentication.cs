/*
 * Holds a scheme and parameter pair used for authorization, passed to the service caller.
 */
namespace ApiService.Core.Interfaces
{
    public interface IServiceAuthentication
    {
        string Scheme { get; }
        string Parameter { get; }
    }
}
