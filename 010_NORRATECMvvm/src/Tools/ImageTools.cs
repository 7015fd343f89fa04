using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Tools
{
    /// <summary>
    /// The images embedded in the app's assembly, by file name.
    /// </summary>
    public static class ImageTools
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".svg" };

        /// <summary>
        /// Keyed by file name, e.g. "logo.png" for the resource "App.Images.logo.png"; empty until
        /// LoadAppImages has run.
        /// </summary>
        public static IReadOnlyDictionary<string, ImageSource> AppImages { get; private set; } = new Dictionary<string, ImageSource>();

        /// <summary>
        /// Replaces AppImages with the images embedded in appAssembly. Where two resources share a
        /// file name, the first in the assembly's order is kept.
        /// </summary>
        public static void LoadAppImages(Assembly appAssembly)
        {
            var images = new Dictionary<string, ImageSource>(StringComparer.OrdinalIgnoreCase);

            foreach (var resourceName in appAssembly.GetManifestResourceNames())
            {
                var extension = Path.GetExtension(resourceName);
                if (!ImageExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }

                var nameWithoutExtension = Path.GetFileNameWithoutExtension(resourceName);
                var fileName = nameWithoutExtension.Substring(nameWithoutExtension.LastIndexOf('.') + 1) + extension;
                if (images.ContainsKey(fileName))
                {
                    continue;
                }

                images[fileName] = string.Equals(extension, ".svg", StringComparison.OrdinalIgnoreCase)
                    ? SvgImageSource.FromResource(resourceName, appAssembly)
                    : ImageSource.FromResource(resourceName, appAssembly);
            }

            AppImages = images;
        }
    }
}
