/*
 * A disposable download result whose data is reached only through UseDataStream callbacks given a
 * MemoryStream, optionally returning a value.
 */
using System;
using System.IO;

namespace NORRATEC.Interfaces
{
    public interface INorratecDownloadResult : IDisposable
    {
        Uri Url { get; }
        string FileName { get; }
        void UseDataStream(Action<MemoryStream> streamAction);
        T UseDataStream<T>(Func<MemoryStream, T> streamAction);
    }
}
