// Stand-in for Mono.Android (Android.Content.Res.Resources): the phone's own resources that apps
// look up by name (the status and navigation bar heights of a 3x screen: 24 dp and 48 dp).
using System.Collections.Generic;
using System.Linq;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources SystemResources = new Resources();

        private static readonly Dictionary<int, (string Name, float Dp)> SystemDimensions = new Dictionary<int, (string, float)>
        {
            [0x01050000] = ("status_bar_height", 24f),
            [0x01050001] = ("navigation_bar_height", 48f),
        };

        private Resources()
        {
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>
        /// 0 when no such resource exists.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage != "android" || defType != "dimen")
            {
                return 0;
            }

            return SystemDimensions.FirstOrDefault(d => d.Value.Name == name).Key;
        }

        public int GetDimensionPixelSize(int id)
        {
            if (!SystemDimensions.TryGetValue(id, out var dimension))
            {
                throw new NotFoundException($"Resource ID #0x{id:x}");
            }

            return (int)(dimension.Dp * DisplayMetrics.Density + 0.5f);
        }

        public class NotFoundException : AndroidRuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
