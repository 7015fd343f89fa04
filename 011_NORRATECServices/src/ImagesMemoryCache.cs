/*
 * A string-keyed memory cache of cached image files, keyed by URL text.
 */
using NORRATEC.Extensions.Collections;
using NORRATEC.Interfaces;

namespace NORRATEC.Services
{
    public class ImagesMemoryCache : NorratecMemoryCache<string, INorratecCachedFile>
    {
        public ImagesMemoryCache()
        {
        }
    }
}
