using LiteDB;

namespace CacheService.Abstraction
{
    /// <summary>
    /// Holds the one open cache database.
    /// </summary>
    public interface IDatabaseProvider
    {
        ILiteDatabase Database { get; }
    }
}
