/*
 * Exposes the application's version string as a read-only property.
 */
namespace NORRATEC.Interfaces
{
    public interface IFileHelper
    {
        string AppVersion { get; }
    }
}
