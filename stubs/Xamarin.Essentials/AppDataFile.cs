// Part of the device stand-ins (no type of Xamarin.Essentials): a small JSON file of keys and values
// in the app's data folder (FileSystem.AppDataDirectory), where the phone keeps what the app saves
// (preferences, keystore entries) between its starts. The file is read at each use, so it follows
// the folder the host or a test sets, and written at each change.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    internal sealed class AppDataFile
    {
        private static readonly object FileLock = new object();

        private readonly string _name;

        public AppDataFile(string name)
        {
            _name = name;
        }

        private string FilePath => Path.Combine(FileSystem.AppDataDirectory, _name);

        public Dictionary<string, string> Read()
        {
            lock (FileLock)
            {
                return File.Exists(FilePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                    : new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Reads the values, changes them and writes them back, as one step.
        /// </summary>
        public T Update<T>(Func<Dictionary<string, string>, T> change)
        {
            lock (FileLock)
            {
                var values = Read();
                var result = change(values);
                Directory.CreateDirectory(FileSystem.AppDataDirectory);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
                return result;
            }
        }
    }
}
