using System;
using NORRATEC.Interfaces;

namespace CacheService.Abstraction
{
    /// <summary>
    /// File store keyed by the URL a file was downloaded from.
    /// </summary>
    public interface IFileLocalStorageService
    {
        INorratecCachedFile Get(Uri url);

        INorratecCachedFile Save(INorratecDownloadResult downloadResult);

        void DeleteAll();
    }
}
