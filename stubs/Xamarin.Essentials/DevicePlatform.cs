// Stand-in for Xamarin.Essentials.DevicePlatform: the name of the platform the app runs on.
using System;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _devicePlatform;

        public static DevicePlatform Android { get; } = new DevicePlatform(nameof(Android));
        public static DevicePlatform iOS { get; } = new DevicePlatform(nameof(iOS));
        public static DevicePlatform UWP { get; } = new DevicePlatform(nameof(UWP));
        /// <summary>
        /// Only these four platforms exist in this stub, while Xamarin.Essentials also defines
        /// macOS, tvOS, watchOS and Tizen.
        /// </summary>
        public static DevicePlatform Unknown { get; } = new DevicePlatform(nameof(Unknown));

        private DevicePlatform(string devicePlatform) => _devicePlatform = devicePlatform ?? throw new ArgumentNullException(nameof(devicePlatform));

        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);

        public bool Equals(DevicePlatform other) => string.Equals(_devicePlatform, other._devicePlatform, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _devicePlatform?.GetHashCode() ?? 0;

        public override string ToString() => _devicePlatform ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }
}
