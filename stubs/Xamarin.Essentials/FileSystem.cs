// Stand-in for Xamarin.Essentials.FileSystem: the app's private data folder. On this machine it is
// a folder of the user's local application data named after the running app, unless the host or a
// test sets another.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        private static string _appDataDirectory;

        public static string AppDataDirectory
        {
            get => _appDataDirectory ??= Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                AppDomain.CurrentDomain.FriendlyName);
            set => _appDataDirectory = value;
        }
    }
}
