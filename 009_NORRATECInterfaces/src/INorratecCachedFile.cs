/*
 * A cached download entry with a timestamp, expiry flag, file name, source URL and a settable
 * IsDownloading flag. It offers synchronous stream access and cancellable asynchronous stream
 * access, plus UpdateData from another entry.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface INorratecCachedFile
    {
        DateTime Timestamp { get; }
        bool IsExpired { get; }
        string Filename { get; }
        bool IsDownloading { get; set; }
        Uri Url { get; }

        void UpdateData(INorratecCachedFile data);
        Stream GetDataStream();
        Task<Stream> GetDataStreamAsync(CancellationToken cancellationToken);
    }
}
