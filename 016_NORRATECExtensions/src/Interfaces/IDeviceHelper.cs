namespace NORRATEC.Extensions.Interfaces
{
    /// <summary>
    /// State of the device that services check before they call out.
    /// </summary>
    public interface IDeviceHelper
    {
        bool HasInternet { get; }
    }
}
