using System;
using System.IO;
using ApiService.Common.Enums;
using NORRATEC.Interfaces;

namespace ApiService.Core.Models
{
    /// <summary>
    /// Result of a streamed download. The stream is read once into memory on first use, so the
    /// data can be used any number of times; without a stream the data is empty.
    /// </summary>
    public class NorratecDownloadResult : INorratecDownloadResult
    {
        private readonly Stream _stream;
        private byte[] _data;

        public Uri Url { get; }
        public HttpResponseStatusCode ResponseCode { get; }
        public Exception Exception { get; }
        public string RawContent { get; }

        /// <summary>
        /// The last segment of the URL path.
        /// </summary>
        public string FileName => Path.GetFileName(Url?.AbsolutePath);

        public NorratecDownloadResult(Uri url, HttpResponseStatusCode responseCode, Stream stream = null, string rawContent = null)
        {
            Url = url;
            ResponseCode = responseCode;
            _stream = stream;
            RawContent = rawContent;
        }

        public NorratecDownloadResult(Uri url, HttpResponseStatusCode responseCode, Exception exception)
            : this(url, responseCode)
        {
            Exception = exception;
        }

        public void UseDataStream(Action<MemoryStream> streamAction)
        {
            using (var memoryStream = new MemoryStream(GetData(), false))
            {
                streamAction(memoryStream);
            }
        }

        public T UseDataStream<T>(Func<MemoryStream, T> streamAction)
        {
            using (var memoryStream = new MemoryStream(GetData(), false))
            {
                return streamAction(memoryStream);
            }
        }

        public void Dispose()
        {
            _stream?.Dispose();
        }

        private byte[] GetData()
        {
            if (_data == null)
            {
                using (var buffer = new MemoryStream())
                {
                    _stream?.CopyTo(buffer);
                    _data = buffer.ToArray();
                }
            }

            return _data;
        }
    }
}
