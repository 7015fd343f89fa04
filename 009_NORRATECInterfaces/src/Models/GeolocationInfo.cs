/*
 * Snapshot of the device's geolocation state, set once in the constructor;
 * HasGeolocationPermissions is worked out there rather than passed in.
 */
namespace NORRATEC.Interfaces.Models
{
    public record GeolocationInfo
    {
        public bool IsGeolocationAvailable { get; }

        public bool IsGeolocationEnabled { get; }

        public bool IsGeolocationPermissionGranted { get; }

        public bool HasGeolocationPermissions { get; }

        public GeolocationInfo(
            bool isGeolocationAvailable,
            bool isGeolocationEnabled,
            bool isGeolocationPermissionGranted)
        {
            IsGeolocationAvailable = isGeolocationAvailable;
            IsGeolocationEnabled = isGeolocationEnabled;
            IsGeolocationPermissionGranted = isGeolocationPermissionGranted;
            // True only when all three flags hold; for example, available and enabled but with
            // permission not granted gives false.
            HasGeolocationPermissions =
                IsGeolocationAvailable && IsGeolocationEnabled && IsGeolocationPermissionGranted;
        }
    }
}
