/*
 * Returns cached images by URL and raises WhenCachedImageChanged with the URL and the new cached
 * file.
 */
using System;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IImageCacheService
    {
        event Action<Uri, INorratecCachedFile> WhenCachedImageChanged;
        Task<INorratecCachedFile> GetImageAsync(Uri imageUrl);
    }
}
