/*
 * Opens a URL in an external browser, with an optional controls color.
 */
using System.Drawing;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IExternalBrowserService
    {
        Task OpenAsync(string url, Color? controlColor = null);
    }
}
