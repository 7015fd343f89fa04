namespace CacheService.Abstraction
{
    /// <summary>
    /// Gives the folder the cache database file lives in.
    /// </summary>
    public interface IDatabaseFilePathResolver
    {
        string GetDatabasesFolderPath();
    }
}
