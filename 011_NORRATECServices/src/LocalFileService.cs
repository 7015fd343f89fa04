/*
 * Stores files under the app data directory, in one folder per directory type with an optional
 * subfolder, and supplies the databases folder path. Both write overloads get their path from one
 * helper that creates missing folders, then overwrite the whole file; the stream overload first
 * buffers the stream into memory.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using CacheService.Abstraction;
using Xamarin.Essentials;

namespace NORRATEC.Services
{
    public class LocalFileService : ILocalFileService, IDatabaseFilePathResolver
    {
        public string GetDatabasesFolderPath()
        {
            var databasePath = Path.Combine(FileSystem.AppDataDirectory, "Databases");
            // CreateDirectory does not fail when the folder already exists, so callers always
            // receive an existing folder.
            Directory.CreateDirectory(databasePath);
            return databasePath;
        }

        public async Task<string> CreateOrUpdateFileAsync(string fileName, Stream fileContentStream, DirectoryType directoryType, string subdirectory = null)
        {
            var localFilePath = GetLocalFilePath(fileName, directoryType, subdirectory);
            var fileContent = GetBytesFromStream(fileContentStream);

            // FileMode.Create truncates an existing file, so shorter new content leaves no old
            // bytes behind.
            using (var fileStream = File.Open(localFilePath, FileMode.Create))
            {
                await fileStream.WriteAsync(fileContent, 0, fileContent.Length);
            }

            return localFilePath;
        }

        public async Task<string> CreateOrUpdateFileAsync(string fileName, byte[] fileContent, DirectoryType directoryType, string subdirectory = null)
        {
            var localFilePath = GetLocalFilePath(fileName, directoryType, subdirectory);

            using (var fileStream = File.Open(localFilePath, FileMode.Create))
            {
                await fileStream.WriteAsync(fileContent, 0, fileContent.Length);
            }

            return localFilePath;
        }

        public void DeleteFile(string localFilePath)
        {
            if(File.Exists(localFilePath))
                File.Delete(localFilePath);
        }

        public string GetPath(string fileName, DirectoryType directoryType, string subdirectory = null)
        {
            return GetLocalFilePath(fileName, directoryType, subdirectory);
        }

        private static byte[] GetBytesFromStream(Stream fileContentStream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Copies from the stream's current position, and the caller's stream is left open.
                fileContentStream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        private static string GetLocalFilePath(string fileName, DirectoryType directoryType, string subdirectory = null)
        {
            // The enum member's name becomes the folder name, giving
            // AppData/MemberName/subdirectory/fileName; Path.Combine skips an empty segment, so a
            // null subdirectory yields AppData/MemberName/fileName.
            var path = Path.Combine(
                FileSystem.AppDataDirectory,
                directoryType.ToString(),
                subdirectory ?? string.Empty);

            Directory.CreateDirectory(path);

            return Path.Combine(
                path,
                fileName);
        }
    }
}
