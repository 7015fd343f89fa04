/*
 * Writes, deletes and locates files under a DirectoryType folder with an optional subdirectory
 * that defaults to null. Both CreateOrUpdateFileAsync overloads, one for a stream and one for a
 * byte array, return a string.
 */
using System.IO;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces
{
    public interface ILocalFileService
    {
        Task<string> CreateOrUpdateFileAsync(string fileName, Stream fileContentStream, DirectoryType directoryType, string subdirectory = null);
        Task<string> CreateOrUpdateFileAsync(string fileName, byte[] fileContent, DirectoryType directoryType, string subdirectory = null);
        void DeleteFile(string localFilePath);
        string GetPath(string fileName, DirectoryType directoryType, string subdirectory = null);
    }
}
