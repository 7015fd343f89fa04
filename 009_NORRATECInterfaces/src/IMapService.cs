/*
 * Opens maps asynchronously from a single OpenMapArgs argument.
 */
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces
{
    public interface IMapService
    {
        Task OpenMapsAsync(OpenMapArgs openMapArgs);
    }
}
