using System;
using System.IO;
using CacheService.Abstraction;
using LiteDB;

namespace CacheService
{
    /// <summary>
    /// Opens the cache database file in the resolver's folder on first use and keeps it open
    /// until disposed.
    /// </summary>
    public class DatabaseProvider : IDatabaseProvider, IDisposable
    {
        public const string DatabaseFileName = "cache.db";

        private readonly Lazy<LiteDatabase> _database;

        public DatabaseProvider(IDatabaseFilePathResolver databaseFilePathResolver)
        {
            _database = new Lazy<LiteDatabase>(() => new LiteDatabase(new ConnectionString
            {
                Filename = Path.Combine(databaseFilePathResolver.GetDatabasesFolderPath(), DatabaseFileName)
            }));
        }

        public ILiteDatabase Database => _database.Value;

        public void Dispose()
        {
            if (_database.IsValueCreated)
                _database.Value.Dispose();
        }
    }
}
