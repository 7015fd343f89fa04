/*
 * Contract exposing a single parameterless operation, RetrieveFromCache, returning nothing.
 */
namespace NORRATEC.Extensions.Interfaces
{
    public interface ICachedSubject
    {
        void RetrieveFromCache();
    }
}
