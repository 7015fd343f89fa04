// Stand-in for Xamarin.Forms.Platform.Android (the Android application store used for the
// image cache): a folder under the user's local application data.
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class HeadlessIsolatedStorageFile : IIsolatedStorageFile
    {
        private static readonly string Root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "Xamarin.Forms.Headless");

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Resolve(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Resolve(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Resolve(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Resolve(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
            => Task.FromResult<Stream>(File.Open(Resolve(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            => Task.FromResult<Stream>(File.Open(Resolve(path), mode, access, share));

        private static string Resolve(string path)
        {
            Directory.CreateDirectory(Root);
            return Path.Combine(Root, path);
        }
    }
}
