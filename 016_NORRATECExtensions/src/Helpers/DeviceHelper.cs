using NORRATEC.Extensions.Interfaces;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Helpers
{
    public class DeviceHelper : IDeviceHelper
    {
        /// <summary>
        /// Only full Internet access counts; local or constrained access does not.
        /// </summary>
        public bool HasInternet => Connectivity.NetworkAccess == NetworkAccess.Internet;
    }
}
